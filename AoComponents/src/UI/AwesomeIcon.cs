using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AoComponents.UI
{
    /// <summary>
    /// The FontAwesome 4 glyphs the program draws; the value is the glyph's code point.
    /// </summary>
    public enum IconType
    {
        Star = 0xF005,
        Download = 0xF019,
        Upload = 0xF093,
        Wrench = 0xF0AD
    }

    /// <summary>
    /// Draws a FontAwesome glyph filling the control, in ActiveColor while enabled and in
    /// InActiveColor while disabled.
    /// </summary>
    public class AwesomeIcon : PictureBox
    {
        private static readonly Lazy<PrivateFontCollection> s_fonts = new Lazy<PrivateFontCollection>(LoadFonts);
        private IconType _iconType = IconType.Star;
        private Color _activeColor = Color.Black;
        private Color _inActiveColor = Color.DimGray;

        public IconType IconType
        {
            get { return _iconType; }
            set { _iconType = value; Invalidate(); }
        }

        public Color ActiveColor
        {
            get { return _activeColor; }
            set { _activeColor = value; Invalidate(); }
        }

        public Color InActiveColor
        {
            get { return _inActiveColor; }
            set { _inActiveColor = value; Invalidate(); }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            var families = s_fonts.Value.Families;
            if (families.Length == 0 || Width <= 0 || Height <= 0)
                return;

            var size = Math.Min(Width, Height) * 0.8f;
            using (var font = new Font(families[0], size, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(Enabled ? ActiveColor : InActiveColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                pe.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                pe.Graphics.DrawString(char.ConvertFromUtf32((int)IconType), font, brush, ClientRectangle, format);
            }
        }

        private static PrivateFontCollection LoadFonts()
        {
            var fonts = new PrivateFontCollection();
            var data = Resources.fontawesome_webfont;
            var memory = Marshal.AllocCoTaskMem(data.Length);
            try
            {
                Marshal.Copy(data, 0, memory, data.Length);
                fonts.AddMemoryFont(memory, data.Length);
            }
            catch (Exception)
            {
                // Without the font no glyph is drawn; the rest of the item still works.
                Marshal.FreeCoTaskMem(memory);
            }
            // The font data must stay in memory as long as the collection is used: for the
            // whole run.
            return fonts;
        }
    }
}
