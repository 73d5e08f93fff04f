/*
 * Owner-draws two cells of the device list from the AddonsRenderOptions that each
 * DispositivoListViewItem carries. For the addons cell, the options are mapped to string tags in a
 * fixed order, and one image is looked up per tag in ImagenesAddon. The images are scaled to the
 * row height and joined into one strip, cached by tag sequence. The name cell gets an optional
 * button-colour dot, then an optional multicast error icon, then the item's Text in the remaining
 * width. Both handlers cast the drawn item to DispositivoListViewItem, so they suit only lists
 * filled with that type.
 */
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views.ListaDispositivos.Rendering
{
    public class DispositivosItemRenderer
    {
        private const string NOT_SAME_SUBNET_KEY = "not_same_subnet";

        private const string SPL_CONECTADO_KEY = "splConectado";

        private const string SPL_DESCONECTADO_KEY = "splDesconectado";

        private const string STORAGE_NOT_READY = "gate_sd_not_ready";

        /// <summary>
        /// Composed strips are keyed by their tags joined with ';'. Entries are never removed, and
        /// the key leaves out height, so a strip keeps the height it was first built at.
        /// </summary>
        private readonly Dictionary<string, Bitmap> _addonsBitmapCache = new Dictionary<string, Bitmap>();

        /// <summary>
        /// SIP entries are keyed by enum name to match ConvertOptionsToTags, and NOK401 maps to
        /// null so that state yields no tag. Every SIP state that reaches ConvertOptionsToTags
        /// needs an entry here, because the indexer throws on a missing key.
        /// </summary>
        private Dictionary<string, Image> ImagenesAddon = new Dictionary<string, Image> {
            {
                System.Enum.GetName(typeof(Evbeto.AIP.SipState), Evbeto.AIP.SipState.NOK401),
                null
            },
            {
                System.Enum.GetName(typeof(Evbeto.AIP.SipState), Evbeto.AIP.SipState.Error),
                Resources.SipFallo
            },
            {
                 System.Enum.GetName(typeof(Evbeto.AIP.SipState), Evbeto.AIP.SipState.CallInProgress),
                Resources.SipTelefono
            },
            {

                System.Enum.GetName(typeof(Evbeto.AIP.SipState), Evbeto.AIP.SipState.Registered),
                Resources.SipOK
            },
            {
                System.Enum.GetName(typeof(Evbeto.AIP.SipState), Evbeto.AIP.SipState.Registering),
                Resources.SipRegistrando
            },
            {
                SPL_DESCONECTADO_KEY,
                Resources.splDesconectado
            },
            {
                SPL_CONECTADO_KEY,
                Resources.splConectado
            },
            {
                NOT_SAME_SUBNET_KEY,
                Resources.warning
            },
            {
                STORAGE_NOT_READY,
                Resources.sd_warning_2x
            }
        };

        public void DibujaSubItemAddons(DrawListViewSubItemEventArgs e) {
            ListView listView = e.Item.ListView;
            DispositivoListViewItem dispositivo = (DispositivoListViewItem)e.Item;
            // Drawn entirely by hand: the default background, then the selection fill, then the
            // icon strip.
            e.DrawDefault = false;
            e.DrawBackground();
            if (e.Item.Selected) {
                // Selected rows use the highlight brush only while the list has focus, and the
                // menu bar brush otherwise.
                Brush brush = listView.Focused ? SystemBrushes.Highlight : SystemBrushes.MenuBar;
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            var tags = ConvertOptionsToTags(dispositivo.Addons).ToArray();
            if (!tags.Any()) {
                return;
            }
            // Example: a bounds height of 20 gives a 17-pixel strip, placed 3 pixels from the left
            // and (20 - 17) / 2 = 1 pixel down.
            Bitmap imageToDraw = GetAddonImageFromCacheOrCreateOne(e.Bounds.Height - 3, tags);
            Point location = e.Bounds.Location;
            location.Offset(3, (e.Bounds.Height - imageToDraw.Height) / 2);
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawImage(imageToDraw, location);
        }

        public void DibujaSubItemNombre(DrawListViewSubItemEventArgs e) {
            // DrawDefault is switched off only after the cast succeeds. DeviceNotFound and
            // DeviceNotValid exceptions are swallowed, leaving whatever was already painted.
            e.DrawDefault = true;
            try {
                DispositivoListViewItem lastDisp = (DispositivoListViewItem)e.Item;
                var parentList = e.Item.ListView;
                e.DrawDefault = false;
                e.DrawBackground();
                DrawCustomBackground(e, parentList);
                var nextPoint = Point.Empty;
                if (lastDisp.Addons.ButtonOnOffColor != null) {
                    // Example: a bounds height of 20 gives a circle of radius 4 centred at (4,
                    // 10), an 8x8 square from (0, 6) shifted into the cell. The next element then
                    // starts 8 + 3 = 11 pixels in.
                    Rectangle markArea = Rectangle.Round(GetRectCoordsFromPolar(4, e.Bounds.Height / 2f, 4f));
                    markArea.Offset(e.Bounds.Location);
                    DrawButtonColorIcon(e, markArea, lastDisp.Addons.ButtonOnOffColor.Value);

                    nextPoint.Offset(markArea.Width + 3, 0);
                }
                if (lastDisp.Addons.HasMulticastIssues) {
                    // The error icon is fixed at 16x16 from the top of the cell, not scaled to the
                    // row height.
                    Rectangle markArea = new Rectangle(nextPoint, new Size(16, 16));
                    markArea.Offset(e.Bounds.Location);
                    e.Graphics.DrawImage(Resources.error, markArea);
                    nextPoint.Offset(markArea.Width + 3, 0);
                }

                // The text gets whatever width is left after the icons.
                Size textSize = new Size(e.Bounds.Width - nextPoint.X, e.Bounds.Height);
                Rectangle textArea = new Rectangle(nextPoint, textSize);
                textArea.Offset(e.Bounds.Location);
                // Uses the item's hiding Text property, the first shown cell's text set by
                // SetColumnOrder.
                DrawCustomText(e, lastDisp.Text, textArea);
            } catch (Evbeto.AIP.DeviceNotFoundException) {
            } catch (Evbeto.AIP.DeviceNotValidException) {
            }
        }

        private static void DrawCustomText(DrawListViewSubItemEventArgs e, string text, Rectangle textArea) {
            Color foreColor = e.Item.Selected && e.Item.ListView.Focused ? SystemColors.HighlightText : e.Item.ForeColor;
            TextFormatFlags textFlags = TextFormatFlags.VerticalCenter;
            // The ellipsis decision measures the subitem's own text, not the text argument.
            if (TextRenderer.MeasureText(e.SubItem.Text, e.SubItem.Font).Width >= textArea.Width) {
                textFlags |= TextFormatFlags.EndEllipsis;
            }
            TextRenderer.DrawText(e.Graphics, text, e.SubItem.Font, textArea, foreColor, textFlags);
        }

        private static void DrawButtonColorIcon(DrawListViewSubItemEventArgs e, RectangleF markArea, ButtonColor buttonColor) {
            // The outer ellipse forms the border. Shrinking the area by 1 on each side and filling
            // again leaves a 1-pixel ring, white on selected rows.
            Color buttonBorder = e.Item.Selected ? Color.White : Color.Black;
            Color buttonFill = System.Drawing.Color.FromArgb(buttonColor.R, buttonColor.G, buttonColor.B);
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var borderBrush = new SolidBrush(buttonBorder)) {
                e.Graphics.FillEllipse(borderBrush, markArea);
            }
            markArea.Inflate(-1f, -1f);
            using (var fillBrush = new SolidBrush(buttonFill)) {
                e.Graphics.FillEllipse(fillBrush, markArea);
            }
        }

        private static void DrawCustomBackground(DrawListViewSubItemEventArgs e, ListView parentList) {
            if (e.Item.Selected) {
                Brush selectionBrush = parentList.Focused ? SystemBrushes.Highlight : SystemBrushes.MenuBar;
                e.Graphics.FillRectangle(selectionBrush, e.Bounds);
            }
        }

        /// <summary>
        /// Returns the square that bounds a circle; for (4, 10, 4) it is left 0, top 6, right 8,
        /// bottom 14.
        /// </summary>
        private static RectangleF GetRectCoordsFromPolar(float xCenter, float yCenter, float radius) {
            return RectangleF.FromLTRB(xCenter - radius, yCenter - radius, xCenter + radius, yCenter + radius);
        }

        /// <summary>
        /// Tag order sets icon order from left to right: SIP, SPL link, subnet warning, storage.
        /// Null options yield no tags. Multicast issues and button colour are drawn in the name
        /// cell, not here.
        /// </summary>
        private IEnumerable<string> ConvertOptionsToTags(AddonsRenderOptions options) {
            if (options != null) {
                if (options.CurrentSipState.HasValue) {
                    string sipTag = System.Enum.GetName(typeof(Evbeto.AIP.SipState), options.CurrentSipState);
                    if (ImagenesAddon[sipTag] != null) {
                        yield return sipTag;
                    }
                }
                if (options.IsSplConnected.HasValue) {
                    yield return options.IsSplConnected.Value ? SPL_CONECTADO_KEY : SPL_DESCONECTADO_KEY;
                }
                if (options.NotInSamePCSubnet) {
                    yield return NOT_SAME_SUBNET_KEY;
                }
                if (options.HasStorageIssues) {
                    yield return STORAGE_NOT_READY;
                }
            }
        }

        /// <summary>
        /// Example: height 17 and a 32x16 image give an aspect ratio of 2 and a 34x17 copy. Adding
        /// a 17x17 icon makes the strip 34 + 17 + 3 = 54 pixels wide. The scaled copies are
        /// disposed after drawing; the dictionary images are not.
        /// </summary>
        private Bitmap CreateAddonImage(int height, string[] tags) {
            List<Bitmap> images = new List<Bitmap>();
            var inputImages = from tag in tags
                              select ImagenesAddon[tag] into image
                              select new {
                                  image,
                                  aspectRatio = 1f * image.Width / image.Height
                              } into i
                              select new {
                                  img = i.image,
                                  size = new Size((int)Math.Round((double)((float)height * i.aspectRatio)), height)
                              };

            foreach (var t in inputImages) {
                images.Add(new Bitmap(t.img, t.size));
            }
            int currentOffsetX = 0;
            int totalImgWidth = images.Sum((Bitmap b) => b.Width) + 3 * (images.Count - 1);
            Bitmap resultImage = new Bitmap(totalImgWidth, height, PixelFormat.Format32bppArgb);
            using (Graphics graph = Graphics.FromImage(resultImage)) {
                graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                foreach (Bitmap bitmap2 in images) {
                    Point location = new Point(currentOffsetX, 0);
                    graph.DrawImageUnscaled(bitmap2, location);
                    currentOffsetX += bitmap2.Width + 3;
                    bitmap2.Dispose();
                }
            }
            return resultImage;
        }

        private Bitmap GetAddonImageFromCacheOrCreateOne(int height, string[] tags) {
            string cacheKey = string.Join(";", tags);
            // Builds a strip only the first time a tag sequence is seen. Later rows reuse the same
            // Bitmap, which stays owned by the cache.
            if (!_addonsBitmapCache.ContainsKey(cacheKey)) {
                _addonsBitmapCache[cacheKey] = CreateAddonImage(height, tags);
            }
            return _addonsBitmapCache[cacheKey];
        }
    }
}
