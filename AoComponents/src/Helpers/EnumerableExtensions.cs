/*
 * Adds ForEach and a read-only snapshot to any sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Helpers
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>
        /// The list is a copy, so later changes to the source don't show through.
        /// </summary>
        public static IReadOnlyCollection<T> AsReadOnlyCollection<T>(this IEnumerable<T> items)
            => items.ToList().AsReadOnly();
    }
}
