using System.Drawing;

namespace AoComponents
{
	/// <summary>
	/// The product's name and splash image.
	/// </summary>
	public static class Branding
	{
		public const string ApplicationName = "AIP Go";

		/// <summary>
		/// Blank placeholder: the product's splash art is not part of the sources.
		/// </summary>
		public static Image SplashImage
		{
			get
			{
				var imagen = new Bitmap(400, 240);
				using (var g = Graphics.FromImage(imagen))
				{
					g.Clear(Color.WhiteSmoke);
				}
				return imagen;
			}
		}
	}
}
