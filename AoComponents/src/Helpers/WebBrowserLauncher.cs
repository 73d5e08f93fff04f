/*
 * Builds vendor web addresses from the current UI language and opens them with the system's
 * default handler. Product pages exist only for the models listed in ProductPages. Each page path
 * is the main page path plus the model's segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AoComponents.Helpers
{
    public static class WebBrowserLauncher
    {
        /// <summary>
        /// Maps a model name to its page path segment; lookups on these keys are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, string> ProductPages = new Dictionary<string, string>
        {
            ["AIP-PLAYER"] = "AIP-PLAYER",
            ["AIP-3010"] = "AIP-3010",
            ["AIP-1020"] = "AIP-1020",
            ["AIP-STREAMER"] = "AIP-STREAMER",
            ["AIP-4010"] = "AIP-4010",
            ["AIP-GATE"] = "AIP-GATE",
            ["AIP-SPL"] = "AIP-SPL"
        };

        public static Uri EvbetoAipProducts { get => ConcatUri(EvbetoMainPage, "ip-audio"); }

        public static Uri EvbetoContact { get => ConcatUri(EvbetoMainPage, "contact"); }

        /// <summary>
        /// The path segment is the UI culture's two-letter language code, so Spanish gives a main
        /// page ending in /es.
        /// </summary>
        public static Uri EvbetoMainPage { get => FormatUri("https://www.audio-vendor.example/{0}", TwoLettersCountry); }

        /// <summary>
        /// Devuelve una lista de modelos que tienen una pagina asociada
        /// </summary>
        public static IEnumerable<string> ModelsInWeb
        {
            get
            {
                return ProductPages.Keys;
            }
        }

        private static string TwoLettersCountry
        {
            get
            {
                return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            }
        }

        public static Uri GetProductPage(string model)
        {
            // Unknown models, including names with different casing, throw before any address is
            // built.
            if (!ModelsInWeb.Contains(model))
                throw new ArgumentException("Model does not have a known webpage");

            return ConcatUri(EvbetoMainPage, ProductPages[model]);
        }

        public static void Open(Uri url)
        {
            // The shell opens the URL with the default browser; under Mono on Linux Process.Start finds no
            // handler for a URL, so the desktop's launcher (xdg-open) is asked directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", url.ToString());
            else
                System.Diagnostics.Process.Start(url.ToString());
        }

        public static void OpenProductPage(string model)
        {
            // An unknown model throws here, so nothing is launched.
            Uri uriModel = GetProductPage(model);
            Open(uriModel);
        }

        private static Uri ConcatUri(Uri baseUri, params object[] args)
        {
            // Example: base path "/es" with "contact" joins to "/es/contact". Resolving it against
            // the base Uri replaces the base path with this one.
            IEnumerable<string> partialPaths = new[] { baseUri.LocalPath }.Concat(args).Select(o => o.ToString());
            string path = string.Join("/", partialPaths);
            return new Uri(baseUri, path);
        }

        private static Uri FormatUri(string uri, params object[] args)
        {
            return new Uri(string.Format(uri, args));
        }
    }
}
