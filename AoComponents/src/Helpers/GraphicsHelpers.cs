/*
 * Builds new Bitmaps filled with one color, optionally with a rectangular outline. The caller owns
 * the returned Bitmap and must dispose it; the Graphics and Pen are disposed before returning.
 */
using System.Drawing;

namespace AoComponents.Helpers
{
    public static class GraphicsHelpers
    {
        public static Bitmap CreateSolidColorImage(int width, int height, Color color)
        {
            var bitmap = new Bitmap(width, height);

            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(color);

            return bitmap;
        }

        public static Bitmap CreateSolidImageWithFrame(int width, int height, Color color, int frameWidth, Color frameColor)
        {
            var bitmap = new Bitmap(width, height);

            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(color);

                using (var pen = new Pen(frameColor, frameWidth))
                {
                    var rect = new Rectangle(0, 0, width, height);
                    // The outline is drawn over the fill that was already cleared, using the full
                    // bitmap size as the rectangle.
                    graphics.DrawRectangle(pen, rect);
                }
            }

            return bitmap;
        }
    }
}
