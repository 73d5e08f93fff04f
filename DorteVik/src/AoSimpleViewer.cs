/*
 * Shows one bitmap at a time, resampled so one side is 1080 pixels and drawn centred and fitted to
 * the client area, and changes images through a scaling transition driven by Application.Idle.
 * SetImagen stores the normalized image as the next one and arms the transition. Each Idle tick
 * then grows _fadeFactor by the measured elapsed time, and Render shrinks the old image while the
 * new one grows over it. When the factor reaches 1, the new image becomes current and
 * EndTransition fires. Wheel zoom lets OnCambioZoom set _escenaActual, the part of the current
 * image that Render stretches over the fitted rectangle. The control disposes the bitmaps it
 * replaces.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
namespace DorteVik
{
    /// <summary>
    /// Needs a running WinForms message loop, since transitions advance only from Application.Idle.
    /// </summary>
    public class AoSimpleViewer : Control
    {
        private double _acumulador;
        private BorderStyle _borde;
        /// <summary>
        /// Stays Empty until SetViewPort runs on a size or parent-visibility change; Render clips
        /// to it, so nothing is drawn before then.
        /// </summary>
        private Rectangle _clipActual;
        private int _contadorIdles;
        /// <summary>
        /// Source rectangle in normalized-image pixels that Render uses outside transitions; zoom
        /// shrinks it and OnCambioZoom keeps it inside the image.
        /// </summary>
        private Rectangle _escenaActual;
        private double _factorEscalaImagen;
        /// <summary>
        /// Divisor of the fade step, exposed as Velocidad and read on each tick: larger values slow
        /// the transition, even one already running.
        /// </summary>
        private float _fadeDeltaDiv;
        /// <summary>
        /// Transition progress: 0.001 when armed and clamped to 1 when done; Render scales the new
        /// image by it and the old one by its complement.
        /// </summary>
        private float _fadeFactor;
        protected bool _fading;
        protected Bitmap _imagenActual;
        protected Bitmap _imagenSiguiente;
        private int _padding;
        /// <summary>
        /// Set by OnBeginTransition; the next Idle tick turns it into _fading, so the transition
        /// starts on the message loop, not inside SetImagen.
        /// </summary>
        private bool _startFading;
        private Stopwatch _sw;
        private Point _zoomCentro;
        /// <summary>
        /// When the anchor equals this, OnCambioZoom reuses _posicionEscenaAnterior instead of
        /// mapping it again, so repeated wheel steps without moving the mouse keep the same image
        /// point centred.
        /// </summary>
        private Point _posicionZoomAnterior;
        private Point _posicionEscenaAnterior;
        private bool _zoomEnabled;
        private double _zoomFactor;
        public event EventHandler BeginTransition;
        public event EventHandler EndTransition;
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public AoSimpleViewer()
        {
            _fading = false;
            _startFading = false;
            _fadeDeltaDiv = 10f;
            _fadeFactor = 1f;
            _contadorIdles = 0;
            _padding = 1;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            _imagenActual = null;
            _imagenSiguiente = null;
            _clipActual = Rectangle.Empty;
            Application.Idle += new EventHandler(Application_Idle);
            _logger.Info("SimpleViewer instanciado");
            // The first tick of every transition restarts this stopwatch, so time before the
            // transition is never counted.
            _sw = Stopwatch.StartNew();
            _escenaActual = Rectangle.Empty;
        }
        /// <summary>
        /// Counts ticks and sums their time; past 1000 ms it keeps only the remainder and restarts
        /// the count, e.g. 990 + 20 leaves 10 and a count of 0.
        /// </summary>
        private void Acumular(double milliseconds)
        {
            _contadorIdles++;
            double num = _acumulador + milliseconds;
            _acumulador = num;
            if (num > 1000)
            {
                _acumulador = num - 1000;
                _contadorIdles = 0;
            }
        }
        /// <summary>
        /// Acts only during a transition: the first tick after OnBeginTransition switches
        /// _startFading to _fading and advances by 0 ms, and later ticks advance by the time since
        /// the previous tick ended.
        /// </summary>
        protected void Application_Idle(object sender, EventArgs e)
        {
            double milisegundos = 0;
            if (_startFading)
            {
                _fading = true;
                _startFading = false;
                milisegundos = 0;
            }
            else if (_fading)
            {
                milisegundos = ComputeTimeSlice();
            }
            if (_fading)
            {
                Acumular(milisegundos);
                CalcularFade(milisegundos);
                // Restarts the stopwatch so the next slice starts at the end of this tick.
                ComputeTimeSlice();
            }
        }
        /// <summary>
        /// Adds (elapsed ms / 20) / Velocidad to _fadeFactor; with Velocidad 10 and 20 ms slices
        /// each tick adds 0.1, so a transition takes about 200 ms. At 1 the old image is disposed,
        /// the next one becomes current, and EndTransition is raised after the repaint request.
        /// </summary>
        private void CalcularFade(double milisegundos)
        {
            bool flag = false;
            float num = (float)((double)(float)(milisegundos / 20) / (double)_fadeDeltaDiv) + _fadeFactor;
            _fadeFactor = num;
            _logger.Debug(string.Format("Calculando fade: {0}", num));
            if ((double)_fadeFactor >= 1)
            {
                _logger.Debug("Fading terminado.");
                _imagenActual.Dispose();
                _imagenActual = _imagenSiguiente;
                _imagenSiguiente = null;
                _fadeFactor = 1f;
                _fading = false;
                flag = true;
            }
            Invalidate();
            if (flag)
            {
                OnEndTransition(new EventArgs());
            }
        }
        /// <summary>
        /// Returns the milliseconds since the last restart and restarts, so consecutive calls
        /// measure consecutive slices.
        /// </summary>
        private double ComputeTimeSlice()
        {
            _sw.Stop();
            double totalMilliseconds = _sw.Elapsed.TotalMilliseconds;
            _sw.Reset();
            _sw.Start();
            return totalMilliseconds;
        }
        private void DibujarBorde(Graphics g)
        {
            switch (_borde)
            {
                case BorderStyle.FixedSingle:
                    Color black = Color.Black;
                    Rectangle clientRectangle = ClientRectangle;
                    ControlPaint.DrawBorder(g, clientRectangle, black, ButtonBorderStyle.Solid);
                    return;
                case BorderStyle.Fixed3D:
                    {
                        Rectangle rectangle2 = ClientRectangle;
                        ControlPaint.DrawBorder3D(g, rectangle2, Border3DStyle.Raised);
                        return;
                    }
            }
        }
        protected double GetFactorEscala()
        {
            return _factorEscalaImagen;
        }
        /// <summary>
        /// Relates the fitted current image to the 1080-pixel side from NormalizarImagen. If the
        /// fitted width equals the client width, the result is width / 1080 times the client's
        /// height over width; otherwise it is fitted height / 1080, e.g. 540 gives 0.5. Exceptions
        /// give 0.
        /// </summary>
        private double GetFactorEscalaActual()
        {
            Rectangle rectanguloImagenActual = GetRectanguloImagenActual();
            double num = 0;
            try
            {
                if (rectanguloImagenActual.Width == ClientRectangle.Width)
                {
                    num = rectanguloImagenActual.Width / 1080d;
                    return (double)ClientRectangle.Height / (double)ClientRectangle.Width * num;
                }
                return rectanguloImagenActual.Height / 1080d;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Fits the image to the client area keeping its proportions, subtracts Padding once from
        /// each side length, scales by factor and centres the result. Landscape starts from the
        /// full width and falls back to the full height when too tall, and other orientations do
        /// the reverse; Ratio serves as height per unit width for Landscape and width per unit
        /// height otherwise. Example: client 800x600, Landscape, Ratio 0.5625, Padding 1, factor 1
        /// gives 800x450, then 799x449 at (0.5, 75.5), and Rectangle.Ceiling yields (1, 76, 799,
        /// 449). A null image gives Empty.
        /// </summary>
        private Rectangle CalcularRectanguloDibujo(Bitmap imagen, double factor)
        {
            if (imagen == null)
            {
                return Rectangle.Empty;
            }
            Size size = imagen.Size;
            AoOrientador aoOrientador = new AoOrientador(size);
            double num4;
            double num2;
            double num;
            Rectangle clientRectangle;
            if (aoOrientador.Orientacion == AoOrientacion.Landscape)
            {
                clientRectangle = ClientRectangle;
                num2 = clientRectangle.Width;
                float ratio = aoOrientador.Ratio;
                num4 = ratio * num2;
                Rectangle rectangle2 = ClientRectangle;
                if (num4 > rectangle2.Height)
                {
                    Rectangle clientRectangle2 = ClientRectangle;
                    num4 = clientRectangle2.Height;
                    num2 = num4 / ratio;
                }
            }
            else
            {
                clientRectangle = ClientRectangle;
                num4 = clientRectangle.Height;
                float ratio2 = aoOrientador.Ratio;
                num2 = ratio2 * num4;
                Rectangle rectangle3 = ClientRectangle;
                if (num2 > rectangle3.Width)
                {
                    Rectangle clientRectangle3 = ClientRectangle;
                    num2 = clientRectangle3.Width;
                    num4 = num2 / ratio2;
                }
            }
            num = _padding;
            num2 = (num2 - num) * factor;
            num4 = (num4 - num) * factor;
            clientRectangle = ClientRectangle;
            double num3 = (clientRectangle.Width - num2) * 0.5;
            clientRectangle = ClientRectangle;
            double num5 = (clientRectangle.Height - num4) * 0.5;
            return Rectangle.Ceiling(new RectangleF((float)num3, (float)num5, (float)num2, (float)num4));
        }
        protected Rectangle GetRectanguloEscena()
        {
            return _escenaActual;
        }
        protected Rectangle GetRectanguloImagenActual()
        {
            return CalcularRectanguloDibujo(_imagenActual, 1);
        }
        /// <summary>
        /// During a transition this reports the next image's size, otherwise the current one's,
        /// placed at the origin; without a current image it returns Empty.
        /// </summary>
        protected Rectangle GetRectanguloImagenReal()
        {
            Bitmap imagenActual = _imagenActual;
            if (imagenActual == null)
            {
                return Rectangle.Empty;
            }
            Size size = default(Size);
            if (_fading)
            {
                size = new Size(_imagenSiguiente.Width, _imagenSiguiente.Height);
            }
            else
            {
                size = new Size(_imagenActual.Width, imagenActual.Height);
            }
            return new Rectangle(Point.Empty, size);
        }
        /// <summary>
        /// Returns a new bitmap whose Landscape width, or otherwise height, is 1080 pixels, with
        /// the other side taken from Ratio and rounded; the caller's bitmap is not stored or
        /// disposed here.
        /// </summary>
        private Bitmap NormalizarImagen(Bitmap imgSrc)
        {
            Size size = imgSrc.Size;
            AoOrientador aoOrientador = new AoOrientador(size);
            SizeF sizeF = default(SizeF);
            if (aoOrientador.Orientacion == AoOrientacion.Landscape)
            {
                sizeF = new SizeF(1080f, aoOrientador.Ratio * 1080f);
            }
            else
            {
                sizeF = new SizeF(aoOrientador.Ratio * 1080f, 1080f);
            }
            return new Bitmap((Image)imgSrc, Size.Round(sizeF));
        }
        /// <summary>
        /// BeginTransition handlers run now, before _fading turns true on the next Idle tick.
        /// </summary>
        protected virtual void OnBeginTransition(EventArgs e)
        {
            _fadeFactor = 0.001f;
            _startFading = true;
            if (BeginTransition != null)
            {
                BeginTransition(this, e);
            }
        }
        private void OnBordeCambiado()
        {
            Invalidate();
        }
        /// <summary>
        /// Scene size is image size over the factor, e.g. 1920x1080 at 1.4 gives 1371x771. A moved
        /// anchor is mapped proportionally from the fitted rectangle into the previous scene and
        /// remembered, while an unchanged one reuses that point. The scene is centred on the point,
        /// then pushed back inside the image.
        /// </summary>
        protected void OnCambioZoom()
        {
            if (_imagenActual == null)
            {
                return;
            }
            Rectangle escenaActual = _escenaActual;
            int num = (int)Math.Round((double)_imagenActual.Width / _zoomFactor);
            int num2 = (int)Math.Round((double)_imagenActual.Height / _zoomFactor);
            _escenaActual.Width = num;
            _escenaActual.Height = num2;
            Rectangle rectangle = new Rectangle(Point.Empty, _imagenActual.Size);
            Rectangle rectanguloImagenActual = GetRectanguloImagenActual();
            // Changes the field itself from client coordinates to coordinates relative to the
            // fitted image's corner.
            _zoomCentro.Offset(-rectanguloImagenActual.X, -rectanguloImagenActual.Y);
            Point point;
            if (_zoomCentro != _posicionZoomAnterior)
            {
                _posicionZoomAnterior = _zoomCentro;
                double num3 = (double)escenaActual.Width / (double)rectanguloImagenActual.Width * _zoomCentro.X;
                float num4 = escenaActual.X + (float)num3;
                double num5 = (double)escenaActual.Height / (double)rectanguloImagenActual.Height * _zoomCentro.Y;
                float num6 = escenaActual.Y + (float)num5;
                point = Point.Round(new PointF(num4, num6));
                _posicionEscenaAnterior = point;
            }
            else
            {
                point = _posicionEscenaAnterior;
            }
            int num7 = _escenaActual.Width / 2;
            _escenaActual.X = point.X - num7;
            int num8 = _escenaActual.Height / 2;
            _escenaActual.Y = point.Y - num8;
            // X equals Left, so these offsets are 0 or minus the width: the scene moves to X 0 or
            // to image width minus scene width, e.g. width 1920, scene 1371, point 1800 gives
            // Right 2486, so X becomes 549.
            if (_escenaActual.Left < rectangle.Left)
            {
                int num9 = _escenaActual.X - _escenaActual.Left;
                _escenaActual.X = rectangle.Left + num9;
            }
            else if (_escenaActual.Right > rectangle.Right)
            {
                int num10 = _escenaActual.X - _escenaActual.Right;
                _escenaActual.X = rectangle.Right + num10;
            }
            if (_escenaActual.Top < rectangle.Top)
            {
                int num11 = _escenaActual.Y - _escenaActual.Top;
                _escenaActual.Y = rectangle.Top + num11;
            }
            else if (_escenaActual.Bottom > rectangle.Bottom)
            {
                int num12 = _escenaActual.Y - _escenaActual.Bottom;
                _escenaActual.Y = rectangle.Bottom + num12;
            }
        }
        protected virtual void OnEndTransition(EventArgs e)
        {
            if (EndTransition != null)
            {
                EndTransition(this, e);
            }
        }
        /// <summary>
        /// Application.Idle is static, so without this the control would stay referenced and keep
        /// getting ticks after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Application.Idle -= new EventHandler(Application_Idle);
            base.Dispose(disposing);
        }
        /// <summary>
        /// The wheel moves the factor in steps of 0.4, clamped to 1..3 (1, 1.4, 1.8, 2.2, 2.6, 3).
        /// The scene is recomputed only when the factor changed. With ZoomEnabled off the wheel
        /// does nothing.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!_zoomEnabled)
            {
                return;
            }
            bool flag = false;
            if (e.Delta > 0 && (double)_zoomFactor < 3)
            {
                _zoomFactor = Math.Min((double)(_zoomFactor + 0.4), 3);
                flag = true;
            }
            else if (e.Delta < 0 && (double)_zoomFactor > 1)
            {
                _zoomFactor = Math.Max((double)(_zoomFactor - 0.4), 1);
                flag = true;
            }
            if (flag)
            {
                _zoomCentro = PointToClient(MousePosition);
                OnCambioZoom();
                Invalidate();
            }
        }
        /// <summary>
        /// The border is drawn before Render sets its clip, so _clipActual does not limit it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DibujarBorde(e.Graphics);
            Render(e.Graphics);
            base.OnPaint(e);
        }
        /// <summary>
        /// Rebuilds the clip from the client size and refreshes the cached scale factor, which
        /// depends on the fitted rectangle; OnSizeChanged does the same plus a repaint.
        /// </summary>
        protected override void OnParentVisibleChanged(EventArgs e)
        {
            SetViewPort();
            _logger.Debug("Viewport configurado");
            RecalcularFactorEscalaActual();
            base.OnParentVisibleChanged(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            SetViewPort();
            _logger.Debug("Viewport configurado");
            Invalidate();
            RecalcularFactorEscalaActual();
            base.OnResize(e);
        }
        public void RecalcularFactorEscalaActual()
        {
            _factorEscalaImagen = GetFactorEscalaActual();
        }
        /// <summary>
        /// Outside a transition this draws the _escenaActual part of the current image over its
        /// fitted rectangle. During one it draws both whole images, the old at 1 - factor and the
        /// next at factor on top, with the factor first floored to three decimals, e.g. 0.4567
        /// becomes 0.456.
        /// </summary>
        private void Render(Graphics g)
        {
            g.SetClip(_clipActual);
            if (!_fading)
            {
                Bitmap imagenActual = _imagenActual;
                if (imagenActual != null)
                {
                    Rectangle rectangle = CalcularRectanguloDibujo(imagenActual, 1);
                    g.DrawImage(_imagenActual, rectangle, _escenaActual, GraphicsUnit.Pixel);
                }
                return;
            }
            if (_imagenActual != null && _imagenSiguiente != null)
            {
                double value = Math.Floor((_fadeFactor * 1000d)) / 1000d;
                Rectangle rectangle2 = CalcularRectanguloDibujo(_imagenSiguiente, value);
                Rectangle rectangle3 = CalcularRectanguloDibujo(_imagenActual, 1 - value);
                g.DrawImage(_imagenActual, rectangle3);
                g.DrawImage(_imagenSiguiente, rectangle2);
                return;
            }
            if (_logger.IsWarnEnabled)
            {
                _logger.Warn("Falta una imagen para hacer fading");
            }
        }
        /// <summary>
        /// At factor 1 the scene equals the image size, so OnCambioZoom's clamping puts it at the
        /// origin whatever the anchor.
        /// </summary>
        protected void ResetZoom()
        {
            _zoomFactor = 1;
            _zoomCentro = Point.Empty;
            _posicionZoomAnterior = Point.Empty;
            OnCambioZoom();
        }
        /// <summary>
        /// Transitions only when an image is shown and the control is Visible, else replaces
        /// directly. If a transition is running, its next image becomes current at once, the old
        /// one is disposed, and the new image becomes next; zoom resets to the whole next image.
        /// </summary>
        public virtual void SetImagen(Bitmap imagen)
        {
            if (_imagenActual != null && Visible)
            {
                Bitmap imagenSiguiente = _imagenSiguiente;
                if (imagenSiguiente != null)
                {
                    _imagenActual.Dispose();
                    _imagenActual = imagenSiguiente;
                }
                _imagenSiguiente = NormalizarImagen(imagen);
                OnBeginTransition(new EventArgs());
                RecalcularFactorEscalaActual();
                _zoomFactor = 1;
                Size size = _imagenSiguiente.Size;
                // Render ignores the scene until the transition ends and this image is current.
                Rectangle escenaActual = new Rectangle(Point.Empty, size);
                _escenaActual = escenaActual;
                Point point = new Point(_imagenSiguiente.Width / 2, _imagenSiguiente.Height / 2);
                _zoomCentro = point;
                Invalidate();
            }
            else
            {
                SetImagenSinTransicion(imagen);
            }
        }
        /// <summary>
        /// Drops any pending next image and cancels a transition, armed or running, without raising
        /// EndTransition; zoom resets to the whole image.
        /// </summary>
        public virtual void SetImagenSinTransicion(Bitmap imagen)
        {
            if (_imagenActual != null)
            {
                _imagenActual.Dispose();
            }
            _imagenActual = NormalizarImagen(imagen);
            if (_imagenSiguiente != null)
            {
                _imagenSiguiente.Dispose();
                _imagenSiguiente = null;
            }
            _startFading = false;
            _fadeFactor = 1f;
            _fading = false;
            RecalcularFactorEscalaActual();
            _zoomFactor = 1;
            Size size = _imagenActual.Size;
            Rectangle escenaActual = new Rectangle(Point.Empty, size);
            _escenaActual = escenaActual;
            Point point = new Point(_imagenActual.Width / 2, _imagenActual.Height / 2);
            _zoomCentro = point;
            Invalidate();
        }
        private void SetViewPort()
        {
            Size size = ClientRectangle.Size;
            Point location = new Point(0, 0);
            Rectangle clipActual = new Rectangle(location, size);
            _clipActual = clipActual;
        }
        public BorderStyle Borde
        {
            get
            {
                return _borde;
            }
            set
            {
                _borde = value;
                OnBordeCambiado();
            }
        }
        public double FactorZoom
        {
            get
            {
                return _zoomFactor;
            }
        }
        /// <summary>
        /// Changing it repaints but does not refresh the cached scale factor.
        /// </summary>
        public int Padding
        {
            get
            {
                return _padding;
            }
            set
            {
                _padding = value;
                Invalidate();
            }
        }
        public float Velocidad
        {
            get
            {
                return _fadeDeltaDiv;
            }
            set
            {
                _fadeDeltaDiv = value;
            }
        }
        /// <summary>
        /// Turning zoom off resets the factor to 1 and the scene to the whole image; turning it on
        /// changes nothing until the wheel moves.
        /// </summary>
        public bool ZoomEnabled
        {
            get
            {
                return _zoomEnabled;
            }
            set
            {
                if (_zoomEnabled != value)
                {
                    _zoomEnabled = value;
                    if (!value)
                    {
                        _zoomFactor = 1;
                        OnCambioZoom();
                        Invalidate();
                    }
                }
            }
        }
    }
}
