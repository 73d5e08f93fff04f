/*
 * Argument guards that throw at once on null or blank input.
 */
using System;

namespace Evbeto.AIP.GateApiClient.Helpers
{
    internal static class Ensure
    {
        public static void ArgumentNotNull(object value, string name)
        {
            if (value == null) throw new ArgumentNullException(name);
        }

        public static void ArgumentNotNullOrEmpty(string value, string name)
        {
            ArgumentNotNull(value, name);

            // This runs after the null check, so null yields ArgumentNullException, while an empty
            // or whitespace-only string yields ArgumentException.
            if (string.IsNullOrWhiteSpace(value)) throw new ArgumentException("String cannot be empty or white space", name);
        }
    }
}
