/*
 * Shows a panel image scaled to fit the control at its own aspect ratio, paints a coloured
 * rectangle for each button zone, and lets the user pick a zone by clicking. Zones come from a
 * resource as rectangles relative to the image, and _portview maps them to client pixels; it is
 * recomputed on resize and whenever the image is reloaded. A click hit-tests the zones, raises the
 * changing and changed events and repaints. Each button's on/off state, set through the indexer,
 * chooses blue or gray, and the selected zone is painted red.
 */
using AoComponents.Model;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace AoComponents.UI
{
    using Properties;

    public class Aip1020Panel : Control
    {
        /// <summary>
        /// Client-area rectangle where the image is drawn; zone rectangles are projected into it
        /// both for painting and for click hit-testing.
        /// </summary>
        private Rectangle _portview; // referente de lo que se dinuja y se captura en el mouse
        private Bitmap _image; // imagen que contiene los dibujos
        /// <summary>
        /// Named zones loaded from the resource, whose names are looked up in ButtonMap.
        /// </summary>
        private IList<DescripcionRegion> _zonas; // zonas interactivas
        /// <summary>
        /// Holds a zone name after the talk-to-k9 mapping; an empty string means nothing is
        /// selected.
        /// </summary>
        private string _nombreZonaSeleccionada; // Zona actual, a dibujar con color rojo

        public Aip1020Panel()
        {
            // Loads the image before _zonas is assigned, which is why OnPaint checks _zonas for
            // null.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            CargarImagen();
            _zonas = DescripcionRegionSerializer.Deserializar(Resources.RegionesAip1020);
            // Empty matches no ButtonMap key, so SelectedButton reports None until a zone is
            // clicked.
            _nombreZonaSeleccionada = "";
        }

        public Aip1020Button SelectedButton
        {
            get
            {
                // Names with no button, such as the empty string, give None instead of throwing.
                if (!ButtonMap.ContainsKey(_nombreZonaSeleccionada))
                {
                    return Aip1020Button.None;
                }

                return ButtonMap[_nombreZonaSeleccionada];
            }
        }

        public object SelectedItem
        {
            get
            {
                return this[SelectedButton];
            }
        }

        /// <summary>
        /// Per-button on/off state; a button that was never set reads as false.
        /// </summary>
        public bool this[Aip1020Button button]
        {
            get
            {
                if (!_items.ContainsKey(button))
                {
                    return false;
                }

                return _items[button];
            }
            set
            {
                // Writing an unchanged value returns early, so no repaint is queued.
                if (this[button] == value)
                {
                    return;
                }

                _items[button] = value;
                Invalidate();
            }
        }

        public event EventHandler SelectedButtonChanged;

        public event EventHandler SelectedItemChanged;

        public event EventHandler SelectedButtonChanging;

        private bool _showBorder;

        public bool ShowBorder
        {
            get
            {
                return _showBorder;
            }
            set
            {
                if (_showBorder == value)
                {
                    return;
                }
                _showBorder = value;
                OnShowBorderChanged();
            }
        }

        private void OnShowBorderChanged()
        {
            ShowBorderChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }
        public event EventHandler ShowBorderChanged;


        private bool _esModuloExtension;

        /// <summary>
        /// Switches between the standard and extension images, and also makes the talk zone act as
        /// key k9 (see SelectNameTalkOrKey9).
        /// </summary>
        public bool EsModuloExtension
        {
            get
            {
                return _esModuloExtension;
            }
            set
            {
                if (_esModuloExtension == value)
                {
                    return;
                }
                _esModuloExtension = value;
                OnEsModuloExtensionChanged();
            }
        }

        private void OnEsModuloExtensionChanged()
        {
            EsModuloExtensionChanged?.Invoke(this, EventArgs.Empty);
            // Reloading the image also recomputes _portview and invalidates.
            CargarImagen();
        }
        public event EventHandler EsModuloExtensionChanged;

        private readonly SolidBrush _redBrush = new SolidBrush(Color.FromArgb(255, 0, 0));
        private readonly SolidBrush _blueBrush = new SolidBrush(Color.FromArgb(33, 33, 255));
        private readonly SolidBrush _inactiveBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Gray));
        private readonly SolidBrush _cabeceraBrush = new SolidBrush(Color.White);            

        /// <summary>
        /// Backing store for the indexer; only buttons that have been written get an entry.
        /// </summary>
        private Dictionary<Aip1020Button, bool> _items = new Dictionary<Aip1020Button, bool>();

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _redBrush.Dispose();
                _blueBrush.Dispose();
                _inactiveBrush.Dispose();
                _cabeceraBrush.Dispose();
                _image.Dispose();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Reads the current cursor position rather than e.Location, converted to client
            // coordinates so it can be compared with the projected zones.
            var pt = PointToClient(MousePosition);
            // SingleOrDefault throws if more than one zone contains the point, so the zones must
            // not overlap.
            var target = _zonas.SingleOrDefault(d => d.Region.GetScreenRectangle(_portview).Contains(pt));
            // A click outside every zone leaves this empty, which clears the selection.
            var nuevaZona = "";

            if (target != null)
            {
                nuevaZona = SelectNameTalkOrKey9(target);
            }

            if (_nombreZonaSeleccionada != nuevaZona)
            {
                // The changing event fires before the field is updated, so its handlers still see
                // the old SelectedButton.
                OnSelectedButtonChanging();
                _nombreZonaSeleccionada = nuevaZona;
                OnSelectedButtonChanged();
            }
        }

        private void OnSelectedButtonChanging()
        {
            SelectedButtonChanging?.Invoke(this, EventArgs.Empty);
        }

        private void OnSelectedButtonChanged()
        {
            SelectedButtonChanged?.Invoke(this, EventArgs.Empty);
            // SelectedItem is derived from SelectedButton, so both events fire together.
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);

            Invalidate();
        }

        private void CargarImagen()
        {
            if (_image != null)
            {
                // Frees the old bitmap before the other one replaces it.
                _image.Dispose();
                _image = null;
            }

            _image = EsModuloExtension ? Resources.SilkprintAip1020Ex : Resources.SilkprintAip1020;

            RecalcularPortView();
            Invalidate();
        }

        private void RecalcularPortView()
        {
            if (_image == null)
            {
                _portview = Rectangle.Empty;
                return;
            }
            // Height-to-width ratio, used to fit the image by width or by height.
            var proportions = 1f * _image.Height / _image.Width;

            var usable = SizeF.Empty;
            // Fits by width when the scaled height fits. Example: a 200x100 image gives 0.5; in a
            // 300x200 control 150 <= 200, so the area is 300x150 at (0,25); in a 400x100 control
            // 200 > 100, so it is 200x100 at (100,0).
            if (Width * proportions <= Height)
            {
                usable.Width = Width;
                usable.Height = Width * proportions;
            }
            else
            {
                usable.Height = Height;
                usable.Width = Height / proportions;
            }

            var topLeft = new PointF((Width - usable.Width) / 2f, (Height - usable.Height) / 2f);
            _portview = Rectangle.Round(new RectangleF(topLeft, usable));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;

            if (_image != null)
            {
                if (_zonas != null)
                {
                    // Fills are painted first and the image is drawn over them, so they show only
                    // where the image lets them through.
                    FillBotonesNumericos(g);
                    FillBotonesOperacion(g);
                }

                g.DrawImage(_image, _portview);

                if (_zonas != null && DesignMode)
                {
                    // Green zone outlines are drawn only at design time, on top of the image.
                    DrawZonas(g);
                }
            }

            if (DesignMode || ShowBorder)
            {
                // The border surrounds the whole client area, not just _portview.
                var rect = new Rectangle(Point.Empty, Size);
                ControlPaint.DrawBorder(g, rect, SystemColors.ActiveBorder, ButtonBorderStyle.Solid);
            }
        }

        private void FillBotonesNumericos(Graphics g)
        {
            // Zones whose names start with "k" are the numeric keys.
            var zonasNumericas = _zonas.Where(zona => zona.Nombre.StartsWith("k"));

            foreach (var zonaBoton in zonasNumericas)
            {
                var brush = GetBrushPorEstado(zonaBoton);
                g.FillRectangle(brush, TranslateToPortview(zonaBoton.Region));
            }

            if (EsModuloExtension)
            {
                // In extension mode the talk zone is painted like a numeric key; Single throws if
                // the resource has no "talk" zone.
                var talk = _zonas.Single(z => z.Nombre == "talk");
                var brush = GetBrushPorEstado(talk);
                g.FillRectangle(brush, TranslateToPortview(talk.Region));
            }
        }

        /// <summary>
        /// Red takes priority over blue, and blue over gray. Example: in extension mode clicking
        /// talk stores "k9", so the talk zone turns red and the button state read is Zone9.
        /// </summary>
        private Brush GetBrushPorEstado(DescripcionRegion zonaBoton)
        {
            var nombreBoton = SelectNameTalkOrKey9(zonaBoton);

            if (_nombreZonaSeleccionada == nombreBoton)
            {
                return _redBrush;
            }

            if (this[ButtonMap[nombreBoton]])
            {
                return _blueBrush;
            }

            return _inactiveBrush;
        }

        private void FillBotonesOperacion(Graphics g)
        {
            // Zones whose names start with "s" are the operation keys.
            var zonasNumericas = _zonas.Where(zona => zona.Nombre.StartsWith("s"));

            foreach (var zonaBoton in zonasNumericas)
            {
                var brush = GetBrushPorEstado(zonaBoton);
                g.FillRectangle(brush, TranslateToPortview(zonaBoton.Region));
            }
        }

        private void DrawZonas(Graphics g)
        {
            var zonas = _zonas.Select(d => d.Region);

            foreach (var region in zonas)
            {
                g.DrawRectangle(Pens.Green, TranslateToPortview(region));
            }
        }

        /// <summary>
        /// Paints the fixed background areas: the header in white, plus the divisor and talk areas
        /// in gray when present; Single requires exactly one "cabecera" zone.
        /// </summary>
        private void FillZonasNoInteractivas(Graphics g)
        {
            if (_zonas == null)
            {
                return;
            }

            var fondoCabecera = _zonas.Single(z => z.Nombre == "cabecera");
            g.FillRectangle(_cabeceraBrush, TranslateToPortview(fondoCabecera.Region));

            // El control numérico del 1020Ex no tiene divisor
            if (_zonas.Any(z => z.Nombre == "divisor"))
            {
                var fondoDivisor = _zonas.Single(z => z.Nombre == "divisor");
                g.FillRectangle(_inactiveBrush, TranslateToPortview(fondoDivisor.Region));
            }

            // No dibujar la zona inferior del talk derecha para 1020Ex
            if (!EsModuloExtension)
            {
                if (_zonas.Any(z => z.Nombre == "talk"))
                {
                    var fondoTalk = _zonas.Single(z => z.Nombre == "talk");
                    g.FillRectangle(_inactiveBrush, TranslateToPortview(fondoTalk.Region));
                }
            }
        }

        private Rectangle TranslateToPortview(RelativeRectangle region)
        {
            // Projects the relative rectangle into _portview and rounds it to whole pixels.
            return Rectangle.Round(region.GetScreenRectangle(_portview));
        }

        protected override void OnResize(EventArgs e)
        {
            // The portview depends on the control's size, so it is recomputed before repainting.
            RecalcularPortView();
            Invalidate();

            base.OnResize(e);
        }

        private string SelectNameTalkOrKey9(DescripcionRegion zona)
        {
            // The talk zone keeps its own name except in extension mode, where it stands for key
            // k9.
            if (!EsModuloExtension || (zona.Nombre != "talk"))
            {
                return zona.Nombre;
            }

            return "k9";
        }

        /// <summary>
        /// Zone names with no entry, such as "cabecera" or "divisor", have no button;
        /// GetBrushPorEstado indexes this map directly, so every painted "k" or "s" zone name must
        /// appear here.
        /// </summary>
        private static Dictionary<string, Aip1020Button> ButtonMap = new Dictionary<string, Aip1020Button>
        {
            { "k1", Aip1020Button.Zone1 },
            { "k2", Aip1020Button.Zone2 },
            { "k3", Aip1020Button.Zone3 },
            { "k4", Aip1020Button.Zone4 },
            { "k5", Aip1020Button.Zone5 },
            { "k6", Aip1020Button.Zone6 },
            { "k7", Aip1020Button.Zone7 },
            { "k8", Aip1020Button.Zone8 },
            { "k9", Aip1020Button.Zone9 },
            { "s1", Aip1020Button.Operation1 },
            { "s2", Aip1020Button.Operation2 },
            { "s3", Aip1020Button.Operation3 },
            { "s4", Aip1020Button.Operation4 },
            { "talk", Aip1020Button.Talk },
        };
    }
}
