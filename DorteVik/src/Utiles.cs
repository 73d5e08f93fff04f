using System;

namespace DorteVik
{
    internal static class Utiles
    {
        /// <summary>
        /// "XP", "Vista" or "7" for those Windows versions, the version number for other Windows
        /// versions, and the platform's name (such as "Unix") elsewhere.
        /// </summary>
        public static string GetOSVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
                return os.Platform.ToString();
            if (os.Version.Major == 5)
                return "XP";
            if (os.Version.Major == 6 && os.Version.Minor == 0)
                return "Vista";
            if (os.Version.Major == 6 && os.Version.Minor == 1)
                return "7";
            return os.Version.ToString();
        }
    }
}
