using System.Linq;

namespace Evbeto.AIP.Helpers
{
	/// <summary>
	/// Chart maths.
	/// </summary>
	public static class ChartMaths
	{
		/// <summary>
		/// Lerp implementation from the wikipedia entry on 
		/// linear interpolation: http://en.wikipedia.org/wiki/Linear_interpolation
		/// </summary>
		/// <returns>The lerp.</returns>
		/// <param name="start">Start.</param>
		/// <param name="end">End.</param>
		/// <param name="diffTime">Diff time.</param>
		public static double Lerp(double start, double end, double diffTime)
		{
			// diffTime is the fraction of the way from start to end: 0 gives start, 1 gives end,
			// and 0.25 between 10 and 20 gives 12.5.
			return start * (1.0 - diffTime) + end * diffTime;
		}

		/// <summary>
		/// Lerp the specified x0, y0, x1, y1 and x from the two point described 
		/// by the lowest and greatest value of x given an interpolation factor 
		/// (x)
		/// </summary>
		/// <param name="x0">The X coordinate.</param>
		/// <param name="y0">The Y coordinate.</param>
		/// <param name="x1">The X1 coordinate.</param>
		/// <param name="y1">The Y1 coordinate.</param>
		/// <param name="x">The x interpolation factor.</param>
		public static double Lerp(double x0, double y0, double x1, double y1, double x)
		{
			// Example: points (0,10) and (4,30) give slope 5, so x = 2 gives 20. Equal x0 and x1
			// divide by zero and give infinity or NaN.
			double slope = Slope(x0, y0, x1, y1);
			return slope * (x - x0) + y0;
		}

		/// <summary>
		/// Slope the specified x0, y0, x1 and y1.
		/// </summary>
		/// <param name="x0">The X coordinate.</param>
		/// <param name="y0">The Y coordinate.</param>
		/// <param name="x1">The X1 coordinate.</param>
		/// <param name="y1">The Y1 coordinate.</param>
		public static double Slope(double x0, double y0, double x1, double y1)
		{
			// Doubles do not throw on division by zero; equal x values give infinity or NaN.
			return (y1 - y0) / (x1 - x0);
		}

		/// <summary>
		/// Finds X coordinate for a given point y located between two points
		/// </summary>
		/// <param name="x0">The X coordinate.</param>
		/// <param name="y0">The Y coordinate.</param>
		/// <param name="x1">The X1 coordinate.</param>
		/// <param name="y1">The Y1 coordinate.</param>
		public static double XForY(double x0, double y0, double x1, double y1, double y2)
		{
			double m = Slope(x0, y0, x1, y1);
			// Inverse of Lerp: (0,10) and (4,30) with y2 = 20 give x = 2. A flat line (slope 0)
			// gives infinity or NaN.
			double x = x0 + (y2 - y0) / m;
			return x;
		}
	}
}
