using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Helpers
{
    /// <summary>
    /// Compares two objects field by field, or two sequences as sets.
    /// </summary>
    public static class ObjectComparer
    {
        /// <summary>
        /// The names of the public properties whose values differ between a and b, which are of
        /// the same type.
        /// </summary>
        public static IEnumerable<string> DiffFields(object a, object b)
        {
            return a.GetType().GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Where(p => !Equals(p.GetValue(a, null), p.GetValue(b, null)))
                .Select(p => p.Name)
                .ToArray();
        }

        public static bool HasSameElements(IEnumerable a, IEnumerable b)
        {
            return HasSameElements(a?.Cast<object>(), b?.Cast<object>(), EqualityComparer<object>.Default);
        }

        /// <summary>
        /// True when every element of each sequence is in the other; null equals only null.
        /// </summary>
        public static bool HasSameElements<T>(IEnumerable<T> a, IEnumerable<T> b, IEqualityComparer<T> comparer)
        {
            if (a == null || b == null)
                return a == null && b == null;
            return a.All(x => b.Contains(x, comparer)) && b.All(x => a.Contains(x, comparer));
        }
    }
}
