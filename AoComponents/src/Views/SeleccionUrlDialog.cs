/*
 * A Windows Forms dialog for entering a stream or playlist URL, with an optional channel name,
 * that enables Accept only after the controller has checked both. Each edit pushes the trimmed
 * text into a one-second debouncer, whose callback starts an async check. That check cancels the
 * previous one through its CancellationTokenSource, sets Ocupado, awaits the controller and writes
 * the result to UrlValida or ErrorNombre. Those properties, with MostrarNombreCanal, feed
 * RefrescarBotones, which is the one place that sets whether Accept is enabled. On Windows the
 * form also joins the clipboard viewer chain, and each clipboard change decides whether the Paste
 * button is visible.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using AoComponents.Controllers;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Playlists;
using TelveRel;
using DorteVik;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;

namespace AoComponents.Views {
    public class SeleccionUrlDialog: DialogBase, ISeleccionUrlView {
        /// <summary>
        /// Outcome of the last channel-name check; while the name panel is shown, only OK lets
        /// Accept become enabled.
        /// </summary>
        public enum TipoErrorNombre {
            Vacio,
            Existe,
            OK
        }

        private bool _debeMostrarNombreCanal;
        private Form _dialogoAyuda;
        /// <summary>
        /// Cancels the pending URL check. It is cancelled on every URL edit and on Cancel, and
        /// replaced by a fresh source at the start of each check.
        /// </summary>
        private CancellationTokenSource _cancellation = new CancellationTokenSource();
        /// <summary>
        /// Same role as _cancellation, but for the channel-name check.
        /// </summary>
        private CancellationTokenSource _cancellationNombre = new CancellationTokenSource();
        /// <summary>
        /// Window that followed this form in the clipboard viewer chain, as returned by
        /// SetClipboardViewer. Clipboard messages are forwarded to it, and it is handed back to
        /// ChangeClipboardChain when the form closes.
        /// </summary>
        private IntPtr _nextHandlerBChain;
        private ActionDebouncer<string> _nombreInputDebouncer;
        private bool _ocupado;
        private ActionDebouncer<string> _urlInputDebouncer;
        private TipoErrorNombre _errorNombre;
        private bool _urlValida;
        /// <summary>
        /// Result of the last URL check that completed, read by RefrescarEstadoValidacionUrl to
        /// build the status text.
        /// </summary>
        private IPlaylistInfo _playlistInfo;

        private IContainer components;
        private Label _lbUrl;
        private TextBox _txUrl;
        private Button _btAceptar;
        private Button _btCancelar;
        private Label _lbEstado;
        private Panel panel1;
        private Button _btPegar;
        private Panel panel2;
        private Button _btAyuda;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolTip _ttip;
        private Panel _panelNombre;
        private Label _lbNombreCanal;
        private TextBox _txNombreCanal;
        private ErrorProvider _errorProvider;
        private ProgressBar _progressbar;
        private TableLayoutPanel tableLayoutPanel2;

        public ISeleccionUrlController Controller {
            get {
                return InnerController as ISeleccionUrlController;
            }
        }

        public SeleccionUrlDialog() {
            InitializeComponent();
            _lbEstado.Text = "";

            _dialogoAyuda = GenerarDialogoAyuda();

            MostrarNombreCanal = false;
            // Name and URL edits go through debouncers with a one-second interval;
            // ComprobarNombreCanal and ComprobarUrlRemota are their callbacks.
            _nombreInputDebouncer = new ActionDebouncer<string>(TimeSpan.FromSeconds(1), ComprobarNombreCanal);
            _urlInputDebouncer = new ActionDebouncer<string>(TimeSpan.FromSeconds(1), ComprobarUrlRemota);

            // Visibility is bound by property name to MostrarNombreCanal and Ocupado, so these
            // strings must match the property names below.
            _panelNombre.DataBindings.Add("Visible", this, "MostrarNombreCanal");
            _progressbar.DataBindings.Add("Visible", this, "Ocupado");

            // Focus is requested only once the form is shown, because a control that is not yet
            // visible cannot take focus.
            Shown += (s, e) => {
                if (MostrarNombreCanal)
                    _txNombreCanal.Focus();
            };
        }

        public bool MostrarNombreCanal {
            get {
                return _debeMostrarNombreCanal;
            }
            set {
                SetProperty(ref _debeMostrarNombreCanal, value);
            }
        }

        public string NombreCanal {
            get {
                return _txNombreCanal.Text.Trim();
            }
        }

        public TipoErrorNombre ErrorNombre {
            get {
                return _errorNombre;
            }
            set {
                // A change of error state both re-evaluates Accept and updates the error icon
                // beside the name box.
                SetProperty(ref _errorNombre, value, () => {
                    RefrescarBotones();
                    RefrescarTextoErrorNombre();
                });
            }
        }

        public String Url {
            get {
                return _txUrl.Text;
            }
        }

        public Boolean UrlValida {
            get {
                return _urlValida;
            }
            set {
                SetProperty(ref _urlValida, value, RefrescarBotones);
            }
        }

        public Boolean Ocupado {
            get {
                return _ocupado;
            }
            set {
                SetProperty(ref _ocupado, value, RefrescarBotones);
            }
        }

        /// <summary>
        /// Turns each URL-check stage into the status label's text; any other state clears the
        /// label.
        /// </summary>
        public void Report(UrlCheckingState value) {
            switch(value) {
            case UrlCheckingState.Initializing:
                _lbEstado.Text = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.inicio");
                break;
            case UrlCheckingState.RequestingResource:
                _lbEstado.Text = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.abriendo");
                break;
            case UrlCheckingState.ReadingPlaylist:
                _lbEstado.Text = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.parseando");
                break;
            default:
                _lbEstado.Text = "";
                break;
            }
        }

        /**
         * Load Resources for given Culture
         **/
        protected override void LoadCultureResources() {
            base.LoadCultureResources();
            Text = ResourceManager.GetString("SeleccionUrlFrm.text");
            _lbUrl.Text = ResourceManager.GetString("SeleccionUrlFrm._lbUrl.text");
            _btPegar.Text = ResourceManager.GetString("SeleccionUrlFrm._btPegar.text");
            _lbNombreCanal.Text = ResourceManager.GetString("common.nombre");
            _btAceptar.Text = ResourceManager.GetString("common.aceptar");
            _btCancelar.Text = ResourceManager.GetString("common.cancelar");
            _btAyuda.Text = ResourceManager.GetString("configuradorconexionesfrm._btayudapuertos.text");
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            RefrescarBotones();
        }

        private void _btAceptar_Click(object sender, EventArgs e) {
            // Accept is enabled only after a URL check succeeded, and any edit of the URL box
            // resets UrlValida, so Url holds the text that was checked (the check itself used the
            // trimmed text).
            Controller.Aceptar(NombreCanal, new Uri(Url));
        }

        private void _btAyuda_Click(object sender, EventArgs e) {
            _dialogoAyuda.ShowDialog();
        }

        private void _btCancelar_Click(object sender, EventArgs e) {
            // Both pending checks are cancelled before the controller is told, so neither can
            // change the view's state afterwards through the normal path.
            DialogResult = DialogResult.Cancel;
            _cancellation.Cancel();
            _cancellationNombre.Cancel();
            Controller.Cancelar();
        }

        private void _btPegar_Click(object sender, EventArgs e) {
            // Replacing the text raises TextChanged, which starts a new check just as typing
            // would.
            _txUrl.Text = Clipboard.GetText(TextDataFormat.Text);
        }

        private void _txNombreCanal_TextChanged(object sender, EventArgs e) {
            _nombreInputDebouncer.Push(_txNombreCanal.Text.Trim());
        }

        private void _txUrl_TextChanged(object sender, EventArgs e) {
            // Accept is disabled at once on any edit and stays disabled until the debounced check
            // of the new text completes.
            _cancellation.Cancel();
            UrlValida = false;
            _urlInputDebouncer.Push(_txUrl.Text.Trim());
        }

        private void ComprobarNombreCanal(String nombre) {
            // The returned task is not awaited. The debouncer callback only starts the check, and
            // the async method catches its own exceptions.
            ComprobarNombreCanalAsync(nombre);
        }

        async private Task ComprobarNombreCanalAsync(String nombre) {
            Ocupado = true;
            // Cancels any earlier name check before creating the token used for this one.
            _cancellationNombre.Cancel();
            _cancellationNombre = new CancellationTokenSource();

            try {
                // Empty text, such as "   " after trimming, becomes Vacio without asking the
                // controller.
                if (String.IsNullOrEmpty(nombre)) {
                    ErrorNombre = TipoErrorNombre.Vacio;
                } else {
                    // True from the controller means the name is usable (OK); false maps to
                    // Existe.
                    Boolean comprobado = await Controller.ComprobarNombre(nombre, _cancellationNombre.Token);
                    ErrorNombre = comprobado ? TipoErrorNombre.OK : TipoErrorNombre.Existe;
                }
            } catch (OperationCanceledException) {
            } catch (Exception ex) {
                // Other failures are only written to debug output and leave ErrorNombre unchanged,
                // as does cancellation.
                Debug.WriteLine(ex);
            } finally {
                // Ocupado is cleared on every exit path, including cancellation.
                Ocupado = false;
            }
        }

        private void ComprobarUrlRemota(String urlAsString) {
            ComprobarUrlRemoteAsync(urlAsString);
        }

        async private Task ComprobarUrlRemoteAsync(String urlAsString) {
            Ocupado = true;
            _cancellation.Cancel();
            _cancellation = new CancellationTokenSource();

            Uri url;
            try {
                // Relative or malformed text is rejected here without contacting the controller.
                if (!Uri.TryCreate(urlAsString, UriKind.Absolute, out url)) {
                    UrlValida = false;
                } else {
                    CancellationToken cancellationToken = _cancellation.Token;
                    // The dialog itself is passed in, and its Report method maps check stages to
                    // the status label.
                    _playlistInfo = await Controller.ComprobarUrl(url, this, cancellationToken);

                    UrlValida = _playlistInfo.EsValido;
                    RefrescarEstadoValidacionUrl();
                }
            } catch (OperationCanceledException) {
            } catch (Exception ex) {
                // A failed check leaves the URL invalid. A cancelled one keeps UrlValida as the
                // last edit or check left it.
                Debug.WriteLine(ex);
                UrlValida = false;
            } finally {
                Ocupado = false;
            }
        }

        private void RefrescarEstadoValidacionUrl() {
            String estado = "";
            // The playlist cases pass the track count as a format argument; for example, 12
            // entries give Pistas.Length 12 in the localized message. Any other content type
            // reports the URL as not valid.
            switch (_playlistInfo.ContentType) {
            case UrlContentType.LocalFilePlaylist:
                estado = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.completado_playlistlocal_x", _playlistInfo.Pistas.Length);
                break;
            case UrlContentType.RemotePlaylist:
                estado = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.completado_playlistremota_x", _playlistInfo.Pistas.Length);
                break;
            case UrlContentType.RemoteStream:
                estado = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.completado_stream");
                break;
            default:
                estado = ResourceManager.GetString("SeleccionUrlFrm._lbEstado.completado_novalido");
                break;
            }

            _lbEstado.Text = estado;
        }

        protected override void OnClosed(EventArgs e) {
            // Don't forget to remove the new form from the clipboard viewer chain
            // The clipboard viewer chain is Windows-only; elsewhere the paste button is left as it is.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                ChangeClipboardChain(Handle, _nextHandlerBChain);
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                _nextHandlerBChain = SetClipboardViewer(Handle);
        }

        protected override void WndProc(ref Message m) {
            // Standard Win32 notifications sent to clipboard viewers: chain change and clipboard
            // content change.
            const int WM_CHANGECBCHAIN = 0x030D;
            const int WM_DRAWCLIPBOARD = 0x0308;
            switch (m.Msg) {
            case WM_DRAWCLIPBOARD: {
                    // Every viewer must pass WM_DRAWCLIPBOARD on to the next window, or windows
                    // later in the chain stop being notified.
                    OnClipboardCambio();
                    if (_nextHandlerBChain != IntPtr.Zero)
                        SendMessage(_nextHandlerBChain, m.Msg, m.WParam, m.LParam);
                    break;
                }
            case WM_CHANGECBCHAIN: {
                    // If the window leaving the chain is our successor, its own successor in
                    // LParam becomes our next window; otherwise the notice is passed along the
                    // chain.
                    if (_nextHandlerBChain == m.WParam)
                        _nextHandlerBChain = m.LParam;
                    else if (_nextHandlerBChain != IntPtr.Zero)
                        SendMessage(_nextHandlerBChain, m.Msg, m.WParam, m.LParam);
                    break;
                }
            }
            // Every message, including the two handled above, still reaches the base form's
            // handling.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Built once in the constructor and reused for every Help click.
        /// </summary>
        private static Form GenerarDialogoAyuda() {
            // The resource key follows the UI language; a Spanish culture, for example, gives
            // "ayuda_url_es".
            String key = String.Format("ayuda_url_{0}", CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
            Form dialogo = new Form();
            dialogo.SuspendLayout();
            dialogo.StartPosition = FormStartPosition.CenterScreen;
            dialogo.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialogo.MinimizeBox = false;
            dialogo.MaximizeBox = false;
            dialogo.ShowInTaskbar = false;
            dialogo.ShowIcon = false;
            dialogo.Size = new Size(640, 480);
            dialogo.AutoScroll = true;

            RichTextBox contenido = new RichTextBox();
            dialogo.Controls.Add(contenido);
            contenido.Dock = DockStyle.Fill;

            String rtf = Resources.ResourceManager.GetObject(key) as String;
            // Languages without a help text leave the box empty.
            if (rtf != null)
                contenido.Rtf = rtf;
            contenido.ReadOnly = true;
            contenido.DetectUrls = true;
            contenido.LinkClicked += LinkClick_Callback;

            dialogo.ResumeLayout();
            return dialogo;
        }

        private static void LinkClick_Callback(object sender, LinkClickedEventArgs e) {
            // Only links whose text starts with "https" are opened; all others are ignored.
            if (e.LinkText.StartsWith("https"))
                Process.Start(e.LinkText);
        }

        private void OnClipboardCambio() {
            Boolean mostrarPegar = false;
            if (Clipboard.ContainsText(TextDataFormat.Text)) {
                Uri url;
                String urlPegada = Clipboard.GetText(TextDataFormat.Text);
                if (Uri.TryCreate(urlPegada, UriKind.Absolute, out url)) {
                    // Paste is offered only when the text parses as an absolute URI, differs from
                    // the current URL box, and the controller accepts it.
                    mostrarPegar = (urlPegada != Url) && Controller.EsUrlValida(url);
                }
            }

            _btPegar.Visible = mostrarPegar;
        }

        private void RefrescarBotones() {
            // For example, when not busy, with UrlValida true and the name panel hidden, Accept is
            // enabled whatever ErrorNombre holds.
            _btAceptar.Enabled = !Ocupado && UrlValida && (!MostrarNombreCanal || ErrorNombre == TipoErrorNombre.OK);
        }

        private void RefrescarTextoErrorNombre() {
            // OK clears the icon. Existe and Vacio each show their own localized message next to
            // the name box.
            switch(ErrorNombre) {
            case TipoErrorNombre.OK:
                _errorProvider.Clear();
                break;
            case TipoErrorNombre.Existe:
                _errorProvider.SetError(_txNombreCanal, GetString("nuevocanalfrm.error.nombreexiste.text"));
                break;
            case TipoErrorNombre.Vacio:
                _errorProvider.SetError(_txNombreCanal, GetString("nuevocanalfrm.error.nombrevacio.text"));
                break;
            }
        }

        protected override void Dispose(bool disposing) {
            // components owns the tooltip and the error provider created in InitializeComponent.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one column with five rows: name panel, URL panel, status label, progress bar
        /// and button panel.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            _lbUrl = new Label();
            _txUrl = new TextBox();
            _btAceptar = new Button();
            _btCancelar = new Button();
            _lbEstado = new Label();
            panel1 = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            _btPegar = new Button();
            panel2 = new Panel();
            _btAyuda = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            _panelNombre = new Panel();
            _lbNombreCanal = new Label();
            _txNombreCanal = new TextBox();
            _progressbar = new ProgressBar();
            _ttip = new ToolTip(components);
            _errorProvider = new ErrorProvider(components);
            panel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            _panelNombre.SuspendLayout();
            ((ISupportInitialize)_errorProvider).BeginInit();
            SuspendLayout();

            // _lbUrl
            _lbUrl.AutoSize = true;
            _lbUrl.Location = new Point(13, 4);
            _lbUrl.Name = "_lbUrl";
            _lbUrl.Size = new Size(148, 13);
            _lbUrl.TabIndex = 0;
            _lbUrl.Text = "_DIRECCION DE EMISORA_";

            // _txUrl
            _txUrl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _txUrl.Location = new Point(3, 4);
            _txUrl.Name = "_txUrl";
            _txUrl.Size = new Size(414, 20);
            _txUrl.TabIndex = 0;
            _txUrl.TextChanged += _txUrl_TextChanged;

            // _btAceptar
            _btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btAceptar.Location = new Point(354, 5);
            _btAceptar.Name = "_btAceptar";
            _btAceptar.Size = new Size(75, 23);
            _btAceptar.TabIndex = 0;
            _btAceptar.Text = "_ACEPTAR_";
            _btAceptar.UseVisualStyleBackColor = true;
            _btAceptar.Click += _btAceptar_Click;

            // _btCancelar
            _btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btCancelar.DialogResult = DialogResult.Cancel;
            _btCancelar.Location = new Point(438, 5);
            _btCancelar.Name = "_btCancelar";
            _btCancelar.Size = new Size(75, 23);
            _btCancelar.TabIndex = 1;
            _btCancelar.Text = "_CANCELAR_";
            _btCancelar.UseVisualStyleBackColor = true;
            _btCancelar.Click += _btCancelar_Click;

            // _lbEstado
            _lbEstado.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _lbEstado.Location = new Point(15, 123);
            _lbEstado.Margin = new Padding(15, 0, 3, 0);
            _lbEstado.Name = "_lbEstado";
            _lbEstado.Size = new Size(510, 13);
            _lbEstado.TabIndex = 6;
            _lbEstado.Text = "_ESTADO_";
            _lbEstado.TextAlign = ContentAlignment.MiddleLeft;

            // panel1
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.AutoSize = true;
            panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(tableLayoutPanel2);
            panel1.Controls.Add(_lbUrl);
            panel1.Location = new Point(3, 70);
            panel1.Name = "panel1";
            panel1.Size = new Size(522, 50);
            panel1.TabIndex = 1;

            // tableLayoutPanel2
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Controls.Add(_txUrl, 0, 0);
            tableLayoutPanel2.Controls.Add(_btPegar, 1, 0);
            tableLayoutPanel2.Location = new Point(12, 21);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new Size(501, 29);
            tableLayoutPanel2.TabIndex = 9;

            // _btPegar
            _btPegar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btPegar.Location = new Point(423, 3);
            _btPegar.Name = "_btPegar";
            _btPegar.Size = new Size(75, 23);
            _btPegar.TabIndex = 1;
            _btPegar.Text = "_PEGAR_";
            _btPegar.UseVisualStyleBackColor = true;
            _btPegar.Click += _btPegar_Click;

            // panel2
            panel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel2.Controls.Add(_btAyuda);
            panel2.Controls.Add(_btAceptar);
            panel2.Controls.Add(_btCancelar);
            panel2.Location = new Point(3, 346);
            panel2.Name = "panel2";
            panel2.Size = new Size(522, 31);
            panel2.TabIndex = 2;

            // _btAyuda
            _btAyuda.Location = new Point(12, 5);
            _btAyuda.Name = "_btAyuda";
            _btAyuda.Size = new Size(75, 23);
            _btAyuda.TabIndex = 2;
            _btAyuda.Text = "_AYUDA_";
            _btAyuda.UseVisualStyleBackColor = true;
            _btAyuda.Click += _btAyuda_Click;

            // tableLayoutPanel1
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(panel2, 0, 4);
            tableLayoutPanel1.Controls.Add(_panelNombre, 0, 0);
            tableLayoutPanel1.Controls.Add(_lbEstado, 0, 2);
            tableLayoutPanel1.Controls.Add(_progressbar, 0, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(528, 380);
            tableLayoutPanel1.TabIndex = 0;

            // _panelNombre
            _panelNombre.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _panelNombre.AutoSize = true;
            _panelNombre.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _panelNombre.Controls.Add(_lbNombreCanal);
            _panelNombre.Controls.Add(_txNombreCanal);
            _panelNombre.Location = new Point(3, 3);
            _panelNombre.Margin = new Padding(3, 3, 3, 15);
            _panelNombre.Name = "_panelNombre";
            _panelNombre.Size = new Size(522, 49);
            _panelNombre.TabIndex = 0;

            // _lbNombreCanal
            _lbNombreCanal.AutoSize = true;
            _lbNombreCanal.Location = new Point(12, 8);
            _lbNombreCanal.Name = "_lbNombreCanal";
            _lbNombreCanal.Size = new Size(107, 13);
            _lbNombreCanal.TabIndex = 0;
            _lbNombreCanal.Text = "_NOMBRE_CANAL_";

            // _txNombreCanal
            _txNombreCanal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txNombreCanal.Location = new Point(12, 26);
            _txNombreCanal.MaxLength = 32;
            _txNombreCanal.Name = "_txNombreCanal";
            _txNombreCanal.Size = new Size(206, 20);
            _txNombreCanal.TabIndex = 0;
            _txNombreCanal.TextChanged += _txNombreCanal_TextChanged;

            // _progressbar
            _progressbar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _progressbar.Location = new Point(15, 139);
            _progressbar.Margin = new Padding(15, 3, 15, 3);
            _progressbar.MarqueeAnimationSpeed = 10;
            _progressbar.Name = "_progressbar";
            _progressbar.Size = new Size(498, 10);
            _progressbar.Style = ProgressBarStyle.Marquee;
            _progressbar.TabIndex = 9;

            // _errorProvider
            _errorProvider.ContainerControl = this;

            // SeleccionUrlDialog
            AcceptButton = _btAceptar;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = _btCancelar;
            ClientSize = new Size(528, 380);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SeleccionUrlDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SeleccionUrlDialog";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            _panelNombre.ResumeLayout(false);
            _panelNombre.PerformLayout();
            ((ISupportInitialize)_errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Windows API

        /// <summary>
        /// Win32 clipboard-chain calls, used only when the platform is Win32NT.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern bool ChangeClipboardChain(IntPtr hWndRemoveViewer, IntPtr hWndNewViewer);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #endregion
    }
}
