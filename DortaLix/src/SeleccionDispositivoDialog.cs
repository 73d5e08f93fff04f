namespace DortaLix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using AoComponents.UI.Legacy;
    using ZenteTo;
    using TelveRel.Tools;
    using Evbeto.AIP;
    using Evbeto.AIP.Services;

    /// <summary>
    /// <para>
    /// Esta clase se encarga de mostrar un cuadro de diálogo para seleccionar dispositivos.
    /// </para>
    /// </summary>
    ///
    public class SeleccionDispositivoDialog : Form, ICulturizable
    {
        private Container components;
        private IStreamJoiningObserver _streamObserver;
        private IDeviceControl _deviceControl;
        private ZenteToSet _aoDatos;
        private bool _soloLibres;
        private bool _soloReproductores;
        private bool _soloConectados;
        private Button _btAceptar;
        private Button _btCancelar;
        private Panel _panelLista;
        private DispositivosGroupListView _listaDispositivos;

        private string _filtroMac;

        private uint _canalExcuyente;


        public SeleccionDispositivoDialog(IDeviceControl deviceControl, IStreamJoiningObserver streamObserver)
        {
            try
            {
                InitializeComponent();

                _deviceControl = deviceControl;
                _streamObserver = streamObserver;
                _aoDatos = ZenteToProvider.GetInstance().DataSet;

                // Init must run after the fields above are set, because it passes _deviceControl to
                // the device list it creates.
                Init();
            }
            catch
            {
                // Releases whatever the partly built form already holds, then rethrows so the
                // caller sees the original exception unchanged.
                base.Dispose(true);
                throw;
            }
        }


        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                // The list is created in Init rather than by the designer, so it is disposed here
                // explicitly.
                var tmp = _listaDispositivos;

                if (tmp != null)
                    tmp.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Método requerido para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            _btAceptar = new Button();
            _btCancelar = new Button();
            _panelLista = new Panel();
            SuspendLayout();
            // 
            // _btAceptar
            // 
            _btAceptar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btAceptar.Location = new Point(12, 316);
            _btAceptar.Name = "_btAceptar";
            _btAceptar.Size = new Size(75, 23);
            _btAceptar.TabIndex = 1;
            _btAceptar.Text = "_ACEPTAR_";
            _btAceptar.UseVisualStyleBackColor = true;
            // 
            // _btCancelar
            // 
            _btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btCancelar.Location = new Point(205, 316);
            _btCancelar.Name = "_btCancelar";
            _btCancelar.Size = new Size(75, 23);
            _btCancelar.TabIndex = 2;
            _btCancelar.Text = "_CANCELAR";
            _btCancelar.UseVisualStyleBackColor = true;
            // 
            // _panelLista
            // 
            _panelLista.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _panelLista.Location = new Point(12, 12);
            _panelLista.Name = "_panelLista";
            _panelLista.Size = new Size(268, 298);
            _panelLista.TabIndex = 3;
            // 
            // SeleccionDispositivoDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(292, 351);
            Controls.Add(_panelLista);
            Controls.Add(_btCancelar);
            Controls.Add(_btAceptar);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "SeleccionDispositivoLannetor";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "_SELECCIONA_DISPOSITIVO_";
            ResumeLayout(false);
        }


        /// <summary>
        /// Indica si la lista puede tener varios dispositivos seleccionados.
        /// </summary>
        /// <value><c>true</c> si la lista puede tener varios dispositivos seleccionados; en caso contrario, <c>false</c>.</value>
        public bool Multiseleccion
        {
            // These properties keep their state in the list control created in Init, not in this
            // dialog.
            get { return _listaDispositivos.Multiselect; }
            set { _listaDispositivos.Multiselect = value; }
        }


        /// <summary>
        /// Indica si sólo se mostrarán dispositivos de tipo reproductor.
        /// </summary>
        /// <value>
        /// <c>true</c> si sólo se desea mostrar reproductores; en caso contrario, <c>false</c> y se
        /// mostrarán todos los dispositivos.
        /// </value>
        public bool SoloReproductores
        {
            get { return _listaDispositivos.SoloDispositivosMensajeables; }
            set { _listaDispositivos.SoloDispositivosMensajeables = value; }
        }


        public bool SoloConectados
        {
            get { return _listaDispositivos.SoloConectados; }
            set { _listaDispositivos.SoloConectados = value; }
        }


        /// Indica si se mostrarán solo dispositivos emisores o sólo receptores.
        public bool SoloEmisores
        {
            get { return _listaDispositivos.SoloEmisores; }
            set { _listaDispositivos.SoloEmisores = value; }
        }


        /// <summary>
        /// Direcciones MAC de los dispositivos que el usuario ha seleccionado.
        /// </summary>
        /// <value>Direcciones MAC de los dispositivos que el usuario ha seleccionado.</value>
        /// Sólo es valido si la ventana ha terminado como DialogResult.OK;
        public string[] DispositivosSeleccionados
        {
            get { return _listaDispositivos.MACsSeleccionadas; }
        }


        public string FiltroMAC
        {
            get { return ""; }

            set
            {
                if (value != _filtroMac)
                {
                    const string reReadHex = "[0-9a-fA-F](|[[0-9a-fA-F]])*";
                    // IsMatch is unanchored, so any value containing one hex digit, such as "zz1",
                    // is passed whole to the list. A blank or whitespace value clears the filter
                    // with "", and any other value leaves the current filter as it is. A null
                    // value reaches IsMatch and throws ArgumentNullException.
                    if (Regex.IsMatch(value, reReadHex))
                        _listaDispositivos.SetFiltroMACs(value);

                    else if (String.IsNullOrWhiteSpace(value))
                        _listaDispositivos.SetFiltroMACs("");
                }
            }
        }


        private void Init()
        {
            _soloLibres = false;
            // uint.MaxValue means no channel filter; LimpiarFiltroCanal restores the same value.
            _canalExcuyente = uint.MaxValue;
            _soloConectados = false;
            _filtroMac = "";

            _btAceptar.Click += _btAceptar_Click;
            _btCancelar.Click += _btCancelar_Click;

            // Crear y situar la lista de dispositivos.
            _listaDispositivos = new DispositivosGroupListView(_deviceControl, ZenteToProvider.GetInstance().DataSet);
            _panelLista.Controls.Add(_listaDispositivos);
            _listaDispositivos.Dock = DockStyle.Fill;
            _listaDispositivos.ItemSelectionChanged += _listaDispositivos_ItemSelectionChanged;

            // Accept stays disabled until the selection handler sees a selection, so OK is never
            // returned with nothing chosen.
            _btAceptar.Enabled = false;

            // Replaces the designer placeholder texts such as "_ACEPTAR_" with the current
            // language.
            CargarIdiomaActual();
        }


        void OnAceptar()
        {
            // DialogResult is set before Close, so the caller of ShowDialog receives it.
            DialogResult = DialogResult.OK;
            Close();
        }


        void OnCancelar()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }


        public void FiltrarCanal(uint idCanal)
        {
            // Passing uint.MaxValue here has the same effect as LimpiarFiltroCanal.
            if (idCanal != _canalExcuyente)
            {
                _canalExcuyente = idCanal;
            }
        }


        public void LimpiarFiltroCanal()
        {
            _canalExcuyente = uint.MaxValue;
        }


        public void SetFiltroTipo(Func<DeviceType, bool> filtro)
        {
            _listaDispositivos.SetFiltroTipo(filtro);
        }


        private void _btAceptar_Click(object sender, EventArgs e)
        {
            OnAceptar();
        }


        private void _btCancelar_Click(object sender, EventArgs e)
        {
            OnCancelar();
        }


        private void _listaDispositivos_ItemSelectionChanged(object sender, EventArgs e)
        {
            // In multiselect mode Accept needs a non-empty MACsSeleccionadas array; otherwise it
            // needs a non-null MACSeleccionada.
            if (_listaDispositivos.Multiselect)
                _btAceptar.Enabled = _listaDispositivos.MACsSeleccionadas.Length > 0;
            else
                _btAceptar.Enabled = _listaDispositivos.MACSeleccionada != null;
        }


        /// <inheritdoc />
        public virtual void CargarIdiomaActual()
        {
            var rm = new AppResourceManager();
            // Layout is suspended so that the text changes cause a single layout pass at
            // ResumeLayout.
            SuspendLayout();

            Text = rm.GetString("SeleccionDispositivoLannetor.Text");

            rm.BeginPrefix("common");
            _btAceptar.Text = rm.GetString("aceptar");
            _btCancelar.Text = rm.GetString("cancelar");
            rm.EndPrefix();

            ResumeLayout();
        }
    }
}
