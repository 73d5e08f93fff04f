/*
 * Builds a relative Uri from a composite format string and its arguments. It formats with the
 * invariant culture, so the output does not depend on the current locale.
 */
using System;
using System.Globalization;

namespace Evbeto.AIP.GateApiClient
{
    public static class StringExtensions
    {
        public static Uri FormatUri(string uri, params object[] args)
        {
            if (string.IsNullOrWhiteSpace(uri))
            {
                throw new ArgumentNullException("Empty or null string cannot be formated as Uri");
            }
            // For example, FormatUri("devices/{0}", 1.5) yields devices/1.5 whatever the current
            // culture.
            return new Uri(string.Format(CultureInfo.InvariantCulture, uri, args), UriKind.Relative);
        }
    }
}
