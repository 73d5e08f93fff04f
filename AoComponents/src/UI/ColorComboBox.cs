/*
 * Presents a drop-down list of NamedColor entries, each drawn as a colour swatch followed by its
 * name. The items are rebuilt from ColorCatalog, with an optional custom entry at index 0,
 * whenever the catalog, the custom colour or ShowCustomColorEntry changes, and the previous index
 * is kept when it is still in range. Colours are matched by ARGB value, and setting SelectedColor
 * to a colour that is not listed stores it as CustomColor, which rebuilds the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.UI
{
    public class ColorComboBox : ComboBox
    {
        private bool _showCustomColorEntry;
        private NamedColor _customColor;
        private NamedColor[] _colorCatalog = new NamedColor[0];

        /// <summary>
        /// Pixel spacing used around the swatch and between the swatch and the text.
        /// </summary>
        public int SampleMargin { get; set; } = 4;

        public ColorComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            // DropDownList prevents typed text, and OwnerDrawVariable makes OnMeasureItem and the
            // DrawItem handler run for each item.
            DrawMode = DrawMode.OwnerDrawVariable;

            DrawItem += ColorComboBox_DrawItem;
            // No selection has no colour to report; SelectedColor would throw at index -1.
            SelectedIndexChanged += (s, e) =>
            {
                if (SelectedIndex >= 0)
                    SelectedColorChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool ShowCustomColorEntry
        {
            get => _showCustomColorEntry;
            set
            {
                if (_showCustomColorEntry == value)
                {
                    return;
                }
                _showCustomColorEntry = value;
                OnColorCatalogChanged();
            }
        }


        public NamedColor[] ColorCatalog
        {
            get => _colorCatalog;
            set
            {
                if (_colorCatalog == value)
                {
                    return;
                }

                _colorCatalog = value;
                // Null becomes an empty array, so RefreshColors can always enumerate the catalog.
                if (_colorCatalog == null)
                {
                    _colorCatalog = new NamedColor[0];
                }

                OnColorCatalogChanged();
            }
        }

        private void OnColorCatalogChanged()
        {
            RefreshColors();
        }

        public NamedColor CustomColor
        {
            get => _customColor;
            set
            {
                if (_customColor == value)
                {
                    return;
                }

                _customColor = value;
                OnCustomColorChanged();
            }
        }

        public NamedColor SelectedColor
        {
            get { return (NamedColor)Items[SelectedIndex]; }
            set
            {
                // After CustomColor is set, the list is rebuilt and the colour is searched for
                // again. The custom entry is listed only when ShowCustomColorEntry is on and the
                // colour is not empty; otherwise the second search returns -1 and nothing is
                // selected.
                var index = IndexOfColor(value);
                if (index < 0)
                {
                    CustomColor = value;
                    SelectedIndex = IndexOfColor(value);
                    return;
                }
                SelectedIndex = index;
            }
        }

        private int IndexOfColor(NamedColor color)
        {
            var color32 = color.ToArgb();
            // Searches from the end, so when the custom entry and a catalog entry share an ARGB
            // value, the catalog entry wins.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (color32 == ((NamedColor)Items[i]).ToArgb())
                {
                    return i;
                }
            }
            return -1;
        }

        public event EventHandler SelectedColorChanged;

        private void OnCustomColorChanged()
        {
            RefreshColors();
        }

        private void RefreshColors()
        {
            // In the designer the list is left empty.
            if (DesignMode)
            {
                return;
            }
            var selectedIndex = SelectedIndex;

            // BeginUpdate and EndUpdate suppress redrawing while the list is cleared and refilled.
            BeginUpdate();
            Items.Clear();

            if (ShowCustomColorEntry && !CustomColor.IsEmpty)
            {
                Items.Add(CustomColor);
            }

            // Utilizar ColorCatalog.Select(d => d) picha si es wrappeado con cast
            Items.AddRange(ColorCatalog.Cast<object>().ToArray());

            EndUpdate();

            // Restores the old position when it still exists. Example: index 5 with 3 new items
            // gives 0; with no items it gives -1.
            SelectedIndex = Items.Count == 0 ? -1 : (selectedIndex < Items.Count ? selectedIndex : 0);
        }

        private void ColorComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0)
            {
                return;
            }

            var g = e.Graphics;
            // A square swatch whose side is the item height minus the margin. Example: a height of
            // 20 with margin 4 gives 16x16 at X+4, Y+2.
            var rect = new Rectangle()
            {
                X = e.Bounds.X + SampleMargin,
                Y = e.Bounds.Y + SampleMargin / 2,
                Width = e.Bounds.Height - SampleMargin,
                Height = e.Bounds.Height - SampleMargin
            };

            var namedColor = (NamedColor)Items[e.Index];
            // The same condition that RefreshColors uses to insert the custom entry, so index 0 is
            // labelled "Custom" only when that entry exists.
            var nombre = (ShowCustomColorEntry && !CustomColor.IsEmpty && e.Index == 0) ? "Custom" : namedColor.Name;

            using (var brush = new SolidBrush(namedColor.Color))
            {
                g.FillRectangle(brush, rect);
                g.DrawRectangle(Pens.Black, rect);

                e.Graphics.DrawString(nombre, e.Font, Brushes.Black, rect.Right + SampleMargin, rect.Y);
            }

            e.DrawFocusRectangle();
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);

            // Widens the item by the swatch width and adds margin height. Example: a height of 13
            // with margin 4 adds 9 to the width and gives 17, so the swatch is 13 pixels.
            e.ItemWidth += e.ItemHeight - SampleMargin;
            e.ItemHeight += SampleMargin;
        }
    }
}
