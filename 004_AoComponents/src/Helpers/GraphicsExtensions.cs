using System.Drawing;
using Evbeto.AIP;

namespace AoComponents.Helpers {
    public static class GraphicsExtensions {
        /// <summary>
        /// The icon wrapping the HICON is disposed and a clone is returned. The HICON from GetHicon
        /// is not destroyed here.
        /// </summary>
        public static Icon ToIcon(this Bitmap self) {
            using(var icon = Icon.FromHandle(self.GetHicon())) {
                return (Icon)icon.Clone();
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
