/*
 * Matches and strips case-insensitive name suffixes from a list, checking the suffixes in list
 * order.
 */
using System.Collections.Generic;

namespace TelveRel.Extensions
{
    internal static class StringArrayExtensions
    {
        public static bool HasPostfixFor(this IEnumerable<string> postfixes, string name)
        {
            foreach (var postfix in postfixes)
            {
                if (name.EndsWith(postfix,
                            System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static string TrimPostfix(this IEnumerable<string> postfixes, string name)
        {
            foreach (var postfix in postfixes)
            {
                // LastIndexOf finds the postfix anywhere in the name, not only at the end, and the
                // first postfix found wins: with ["View"], "MainViewForm" gives "Main".
                var lastIndexOf = name.LastIndexOf(postfix, System.StringComparison.InvariantCultureIgnoreCase);
                if (lastIndexOf >= 0)
                {
                    return name.Substring(0, lastIndexOf);
                }
            }
            // If no postfix is found, or the list is empty, the name comes back unchanged.
            return name;
        }
    }
}
