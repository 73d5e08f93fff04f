using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Evbeto.AIP.Helpers
{
	/// <summary>
	/// Enumerable helper.
	/// </summary>
	public static class EnumerableHelper
	{
		/// <summary>
		/// Cast the specified enumerable to the generic type.
		/// </summary>
		/// <param name="enumerable">IEnumerable.</param>
		/// <typeparam name="T">The type to cast to.</typeparam>
		public static IEnumerable<T> Cast<T>(IEnumerable enumerable)
		{
			// Lazy; an element that cannot be cast to T throws only when enumerated.
			return enumerable.Cast<T>();
		}

		/// <summary>
		/// Concatenates all the given enumerables into one
		/// </summary>
		/// <param name="args">IEnumerables.</param>
		/// <typeparam name="T">The type which makes the enumerables</typeparam>
		public static IEnumerable<T> ConcatAll<T>(params IEnumerable<T>[] args)
		{
			// Lazy; a null entry in args throws only when enumerated.
			return args.SelectMany(x => x);
		}
	}
}
