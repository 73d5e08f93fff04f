using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Panel that folds up to its header. The header shows a title between two action buttons;
    /// the body holds ControlesContenidos. AccionDesplegar says how the header folds and unfolds
    /// it: a click (Click, Vertical, Abajo, Izquierda), a double click, or the mouse passing over
    /// it, which only unfolds. Unfolded, the container is as tall as the header plus its contents;
    /// contents docked to fill keep the height it last had unfolded.
    /// </summary>
    public class ActionContainer : UserControl
    {
        private readonly Panel _cabecera = new Panel { Dock = DockStyle.Top };
        private readonly Panel _cuerpo = new Panel { Dock = DockStyle.Fill };
        private readonly Button _botonIzquierdo = CrearBoton(DockStyle.Left);
        private readonly Button _botonDerecho = CrearBoton(DockStyle.Right);
        private string _titulo = string.Empty;
        private Font _tituloFuente;
        private Color _tituloColor = SystemColors.ControlText;
        private bool _tituloCustomBackground;
        private bool _desplegado = true;
        private int _alturaDesplegada;
        private bool _ajustando;

        public event PaintEventHandler PintarFondoCabecera;
        public event CancelEventHandler Desplegando;
        public event CancelEventHandler Colapsando;
        public event EventHandler DesplegadoCambio;
        public event EventHandler AccionIzquierdaClick;
        public event EventHandler AccionDerechaClick;

        public ActionContainer()
        {
            _tituloFuente = Font;
            _cabecera.Controls.Add(_botonIzquierdo);
            _cabecera.Controls.Add(_botonDerecho);
            Controls.Add(_cuerpo);
            Controls.Add(_cabecera);
            AjustarCabecera();
            _alturaDesplegada = Height;

            _cabecera.Paint += Cabecera_Paint;
            _cabecera.Click += (s, e) => { if (SeDespliegaConClick) Desplegado = !Desplegado; };
            _cabecera.DoubleClick += (s, e) => { if (AccionDesplegar == ActionContainerDespliegue.DobleClick) Desplegado = !Desplegado; };
            _cabecera.MouseEnter += (s, e) => { if (AccionDesplegar == ActionContainerDespliegue.RatonEncima) Desplegado = true; };
            _botonIzquierdo.Click += (s, e) => AccionIzquierdaClick?.Invoke(this, e);
            _botonDerecho.Click += (s, e) => AccionDerechaClick?.Invoke(this, e);
            _cuerpo.ControlAdded += Cuerpo_ControlAdded;
            _cuerpo.ControlRemoved += (s, e) => e.Control.SizeChanged -= Contenido_SizeChanged;
        }

        public Control.ControlCollection ControlesContenidos
        {
            get { return _cuerpo.Controls; }
        }

        public ActionContainerDespliegue AccionDesplegar { get; set; }

        public bool Desplegado
        {
            get { return _desplegado; }
            set
            {
                if (_desplegado == value) return;
                var args = new CancelEventArgs();
                (value ? Desplegando : Colapsando)?.Invoke(this, args);
                if (args.Cancel) return;

                _desplegado = value;
                _cuerpo.Visible = value;
                AjustarAltura();
                DesplegadoCambio?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Titulo
        {
            get { return _titulo; }
            set { _titulo = value ?? string.Empty; _cabecera.Invalidate(); }
        }

        public Font TituloFuente
        {
            get { return _tituloFuente; }
            set { _tituloFuente = value; AjustarCabecera(); }
        }

        public Color TituloColor
        {
            get { return _tituloColor; }
            set { _tituloColor = value; _cabecera.Invalidate(); }
        }

        /// <summary>
        /// When set, the header's background is painted by the PintarFondoCabecera handlers.
        /// </summary>
        public bool TituloCustomBackground
        {
            get { return _tituloCustomBackground; }
            set { _tituloCustomBackground = value; _cabecera.Invalidate(); }
        }

        public Image ImagenBotonIzquierdo { get { return _botonIzquierdo.Image; } set { _botonIzquierdo.Image = value; } }
        public Image ImagenBotonDerecho { get { return _botonDerecho.Image; } set { _botonDerecho.Image = value; } }
        public Color BotonIzquierdoColorFondo { get { return _botonIzquierdo.BackColor; } set { _botonIzquierdo.BackColor = value; } }
        public Color BotonDerechoColorFondo { get { return _botonDerecho.BackColor; } set { _botonDerecho.BackColor = value; } }
        public bool BotonIzquierdoVisible { get { return _botonIzquierdo.Visible; } set { _botonIzquierdo.Visible = value; _cabecera.Invalidate(); } }
        public bool BotonDerechoVisible { get { return _botonDerecho.Visible; } set { _botonDerecho.Visible = value; _cabecera.Invalidate(); } }
        public bool BotonDerechoEnabled { get { return _botonDerecho.Enabled; } set { _botonDerecho.Enabled = value; } }

        private bool SeDespliegaConClick
        {
            get
            {
                switch (AccionDesplegar)
                {
                    case ActionContainerDespliegue.Click:
                    case ActionContainerDespliegue.Vertical:
                    case ActionContainerDespliegue.Abajo:
                    case ActionContainerDespliegue.Izquierda:
                        return true;
                }
                return false;
            }
        }

        private static Button CrearBoton(DockStyle dock)
        {
            var boton = new Button { Dock = dock, FlatStyle = FlatStyle.Flat, ImageAlign = ContentAlignment.MiddleCenter };
            boton.FlatAppearance.BorderSize = 0;
            return boton;
        }

        private void AjustarCabecera()
        {
            int alto = Math.Max(24, TextRenderer.MeasureText("Ag", _tituloFuente).Height + 6);
            _cabecera.Height = alto;
            _botonIzquierdo.Width = alto;
            _botonDerecho.Width = alto;
            _cabecera.Invalidate();
            AjustarAltura();
        }

        /// <summary>
        /// Contents that are not docked are stacked at the top of the body, keeping their height.
        /// </summary>
        private void Cuerpo_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control.Dock == DockStyle.None)
                e.Control.Dock = DockStyle.Top;
            _alturaDesplegada = Math.Max(_alturaDesplegada, _cabecera.Height + e.Control.Height);
            e.Control.SizeChanged += Contenido_SizeChanged;
            AjustarAltura();
        }

        private void Contenido_SizeChanged(object sender, EventArgs e)
        {
            if (_desplegado && ((Control)sender).Dock != DockStyle.Fill)
                AjustarAltura();
        }

        private void AjustarAltura()
        {
            if (_ajustando) return;
            _ajustando = true;
            var apilados = _cuerpo.Controls.Cast<Control>().Where(c => c.Dock != DockStyle.Fill).ToList();
            if (!_desplegado)
                Height = _cabecera.Height;
            else if (apilados.Count > 0)
                Height = _cabecera.Height + apilados.Sum(c => c.Height);
            else
                Height = _alturaDesplegada;
            _ajustando = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_desplegado && !_ajustando)
                _alturaDesplegada = Height;
        }

        private void Cabecera_Paint(object sender, PaintEventArgs e)
        {
            if (_tituloCustomBackground)
                PintarFondoCabecera?.Invoke(this, e);

            int izquierda = _botonIzquierdo.Visible ? _botonIzquierdo.Right + 4 : 4;
            int derecha = _botonDerecho.Visible ? _botonDerecho.Left : _cabecera.Width;
            var zona = Rectangle.FromLTRB(izquierda, 0, derecha, _cabecera.Height);
            TextRenderer.DrawText(e.Graphics, _titulo, _tituloFuente, zona, _tituloColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
