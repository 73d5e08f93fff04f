using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Evbeto.AIP;

namespace AoComponents.Helpers {
    public static class GraphicsExtensions {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The icon wrapping the HICON is disposed and a clone is returned. The HICON from GetHicon
        /// is destroyed here after cloning, on Windows only: user32 exists nowhere else.
        /// </summary>
        public static Icon ToIcon(this Bitmap self) {
            IntPtr hIcon = self.GetHicon();
            try {
                using(var icon = Icon.FromHandle(hIcon)) {
                    return (Icon)icon.Clone();
                }
            } finally {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    DestroyIcon(hIcon);
            }
        }

        /// <summary>
        /// Alpha is fully opaque because only R, G and B are passed.
        /// </summary>
        public static Color AsWinformsColor(this ButtonColor self) {
            return Color.FromArgb(self.R, self.G, self.B);
        }
    }
}
