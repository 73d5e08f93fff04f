/*
 * Edits the multicast group, base port, alternative communication and stream port ranges and TTL,
 * then applies them to the selected devices and/or to this server's saved settings. The
 * constructor loads the saved settings into the form. Each value pairs an input control with a
 * "default" check box, and the public properties read or write the effective value from that pair.
 * Ticking a default box stashes the user's value in _configTemp, so unticking brings it back. On
 * Aceptar, Validar runs first, then the device step and, if ticked, the server step; the dialog
 * closes only when every step that ran returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AoComponents.Data.Settings;
using AoComponents.Helpers;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;


namespace AoComponents.Views
{
    /// <summary>
    /// Dialogo para configurar las conexiones de los dispositivos con el
    /// servidor
    /// </summary>
    public partial class ConfiguradorConexionDialog : DialogBase
    {
        //dispositivos del sistema
        private readonly List<string> _dispositivos = new List<string>();

        //control pulsar
        private readonly IDeviceControl _dorteVik;
        /// <summary>
        /// Live connection whose values Init copies into _configTemp. These are the values that
        /// unticking a default box restores until the user edits or imports something else.
        /// </summary>
        private readonly IServerConnectionConfiguration _serverConnection;

        //configuración en edición temporal
        private ServerConnectionConfiguration _configTemp;
        
        /// <summary>
        /// When true, _chkDefault_CheckedChanged returns at once, so check boxes can be set in code
        /// without stashing or replacing control contents. Only BeginEdit and EndEdit change it.
        /// </summary>
        private bool _ignorarEventosCheck;


        /// <summary>
        /// Set in AplicarConfiguracionEsteServidor only when the user answers Yes to the restart
        /// question. It stays false on No, on Cancel, or when the server step does not run.
        /// </summary>
        public bool RequiereReiniciar { get; private set; }

        public ConfiguradorConexionDialog(IDeviceControl control,
            IServerConnectionConfiguration serverConnection)
        {
            // Must run first, because everything below, Init included, touches the
            // designer-created controls.
            InitializeComponent();

            _dorteVik = control;
            _serverConnection = serverConnection;

            // The saved settings are converted into the same ServerConnectionConfiguration shape
            // the rest of the dialog edits. Init then writes them into the controls.
            var conf = ConexionSettingsManager.Cargar();
            _configTemp = BuildServerConnection(conf.GrupoMulticast,
                conf.PuertoComunicaciones, conf.TTL, conf.PuertosAlternativosComunicaciones,
                conf.PuertosAlternativosCanales);

            Init();
        }

        #region Inicialización y finalización

        private void Init()
        {
            // Repeats the designer's limit of 128 characters on both port-range boxes, so the
            // limit holds even if the designer values change.
            _txPuertosAudio.MaxLength = 128;
            _txPuertosCom.MaxLength = 128;

            // All five default boxes share one handler, which dispatches by sender. They are
            // hooked before ConfiguracionAFormulario, so the property setters that tick boxes
            // during loading already run these handlers.
            _chkDefaultMulicast.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultPuertosAudio.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultPuertosCom.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultTtl.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultPuertoBase.CheckedChanged += _chkDefault_CheckedChanged;

            _btAceptar.Click += _btAceptar_Click;
            _btCancelar.Click += _btCancelar_Click;
            _txPuertosAudio.KeyPress += _txPuertos_KeyPress;
            _txPuertosCom.KeyPress += _txPuertos_KeyPress;
            _txPuertosAudio.LostFocus += _txPuertos_LostFocus;
            _txPuertosCom.LostFocus += _txPuertos_LostFocus;
            _btAyudaPuertoAudio.Click += _btAyudaPuertos_Click;
            _btAyudaPuertosCom.Click += _btAyudaPuertos_Click;
            _btCambiarDispositivos.Click += _btCambiarDispositivos_Click;
            _btImportar.Click += _btImportar_Click;
            _btExportar.Click += _btExportar_Click;

            //cargar datos del formulario
            ConfiguracionAFormulario(_configTemp);

            // The setters above may fire the default handlers, which stash whatever the controls
            // held before loading into _configTemp. These lines then overwrite every stashed field
            // with the live connection's values.
            _configTemp.MulticastGroup = _serverConnection.MulticastGroup;
            _configTemp.BaseComunicationsPort = _serverConnection.BaseComunicationsPort;
            _configTemp.TTL = _serverConnection.TTL;
            _configTemp.AltCommunicationsPortRange = _serverConnection.AltCommunicationsPortRange;
            _configTemp.AltStreamsPortRange = _serverConnection.AltStreamsPortRange;
            
            CargarIdiomaActual();
        }

        /// <summary>
        /// Replaces the designer placeholder texts, such as "_ACEPTAR_" or "checkBox1", with
        /// localized strings looked up by key.
        /// </summary>
        private void CargarIdiomaActual()
        {
            Text = GetString("ConfiguradorConexionesFrm.text");
            _chkConfigurarEsteServidor.Text = GetString("ConfiguradorConexionesFrm._chkConfigurarEsteServidor.text");
            _gboxDispositivos.Text = GetString("ConfiguradorConexionesFrm._gboxDispositivos.Text");
            // A chained assignment gives both help buttons the same localized text.
            _btAyudaPuertoAudio.Text =
            _btAyudaPuertosCom.Text = GetString("ConfiguradorConexionesFrm._btayudapuertos.text");
            _gboxPuertosCom.Text =
                GetString("ConfiguradorConexionesFrm._gboxPuertosCom.text");
            _lbInfoPuertosCom.Text = GetString("ConfiguradorConexionesFrm._lbInfoPuertosCom.text");
            _gboxPuertosAudio.Text = GetString("ConfiguradorConexionesFrm._gboxPuertosAudio.text");
            _lbInfoPuertosAudio.Text = GetString("ConfiguradorConexionesFrm._lbInfoPuertosAudio.text");
            _gboxMulticast.Text = GetString("ConfiguradorConexionesFrm._gboxMulticast.text");
            _lbInfoMulticast.Text = GetString("ConfiguradorConexionesFrm._lbInfoMulticast.text");
            _gboxTtl.Text = GetString("ConfiguradorConexionesFrm._gboxTtl.text");
            _lbInfoTtl.Text = GetString("ConfiguradorConexionesFrm._lbInfoTtl.Text");
            _btCambiarDispositivos.Text = GetString("ConfiguradorConexionesFrm._btCambiarDispositivos.Text");
            _btImportar.Text = GetString("ConfiguradorConexionesFrm._btImportar.text");
            _btExportar.Text = GetString("ConfiguradorConexionesFrm._btExportar.text");
            _lbPuertosAlternativos.Text = GetString("ConfiguradorConexionesFrm._lbPuertosAlternativos.text");
            _lbPuertoPrincipal.Text = GetString("ConfiguradorConexionesFrm._lbPuertoPrincipal.text");
            _btAceptar.Text = GetString("common.aceptar");
            _btCancelar.Text = GetString("common.cancelar");
            _chkDefaultMulicast.Text = GetString("common.pordefecto");
            _chkDefaultPuertosCom.Text = GetString("common.pordefecto");
            _chkDefaultPuertosAudio.Text = GetString("common.pordefecto");
            _chkDefaultTtl.Text = GetString("common.pordefecto");
            _chkDefaultPuertoBase.Text = GetString("common.pordefecto");

            _lbDispositivos.Text = GetString("common.dispositivos");
        }



        #endregion

        #region Manejo de dispositivos

        /// <summary>
        /// Rebuilds the list from _dispositivos. BeginUpdate and EndUpdate keep the ListView from
        /// redrawing once per item.
        /// </summary>
        private void ActualizarListaDispositivos()
        {
            _listaDispositivos.BeginUpdate();
            _listaDispositivos.Items.Clear();

            foreach (var mac in _dispositivos)
            {
                // A MAC that the device control no longer resolves (null) is left out of the view.
                // It still stays in _dispositivos and is still processed by
                // AplicarConfiguracionDispositivos.
                var d = _dorteVik.DeviceByMac(mac);

                if (d != null)
                {
                    // The MAC is kept in Tag, so an item can be mapped back to its device, while
                    // the list shows only the device name.
                    var lItem = new ListViewItem(d.Name) {Tag = mac};
                    _listaDispositivos.Items.Add(lItem);
                }

            }
            _listaDispositivos.EndUpdate();
        }

        #endregion

        #region Aplicar configuración

        /// <summary>
        /// Returns true when there is nothing to do or when the user confirmed. It returns false
        /// only when the warning is cancelled, and _btAceptar_Click then keeps the dialog open.
        /// </summary>
        private bool AplicarConfiguracionDispositivos()
        {
            if (_dispositivos.Count == 0)
                return true;

            BuildServerConnection(GrupoMulticast, PuertoBase, TTL, PuertosCom, PuertosAudio);
            // The device configuration carries the multicast group, base port, TTL and stream
            // ranges. The alternative communication ranges are not part of it.
            var config = BuildEmitterConnection(GrupoMulticast, PuertoBase,
                TTL, PuertosAudio);

            if (MessageBox.Show(GetString("configuradorconexionfrm.messagebox.avisocambioconfiguracion.text"),
                Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return false;

            // Each selected device first receives the new connection and is then rebooted.
            var helper = new DeviceConnectionHelper(_dorteVik);

            foreach (var mac in _dispositivos)
            {
                // A device that has disappeared raises DeviceNotFoundException. That device is
                // skipped and the loop goes on with the rest, while any other exception leaves the
                // method.
                try
                {
                    helper.SetConnection(mac, config);
                    _dorteVik.RebootDevice(mac);
                }
                catch (DeviceNotFoundException)
                {
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false when the box is unticked or the user cancels, and true when nothing
        /// changed or the settings were saved.
        /// </summary>
        private bool AplicarConfiguracionEsteServidor()
        {
            if (!_chkConfigurarEsteServidor.Checked)
                return false;

            var config = BuildServerConnection(GrupoMulticast, PuertoBase, TTL, PuertosCom, PuertosAudio);

            var actual = ConexionSettingsManager.Cargar();
            var actualConf = BuildServerConnection(actual.GrupoMulticast,
                actual.PuertoComunicaciones, actual.TTL, actual.PuertosAlternativosComunicaciones,
                actual.PuertosAlternativosCanales);

            // CompareTo returning 0 means the form's values equal the saved ones. In that case the
            // method only informs the user and saves nothing.
            if (config.CompareTo(actualConf) == 0)
            {
                MessageBox.Show(GetString("ConfiguradorConexionesFrm.MessageBox.EsteServidorYaConfigurado.text"),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }

            // Yes/No/Cancel: Yes saves and requests a restart, No saves without requesting one,
            // and Cancel saves nothing and returns false.
            var res = MessageBox.Show(GetString("configuradorconexionfrm.messagebox.reinicioapp.text"),
                Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);

            if (res != DialogResult.Cancel)
            {
                RequiereReiniciar = res == DialogResult.Yes;

                // Loads the full settings object and overwrites only the connection fields, so any
                // other saved data is written back unchanged. TTL is narrowed to short; the TTL
                // control is limited to 1–255.
                var man = new ConexionSettingsManager();
                var conf = man.CargarDatos();
                conf.GrupoMulticast = config.MulticastGroup;
                conf.PuertoComunicaciones = config.BaseComunicationsPort;
                conf.TTL = (short)config.TTL;
                conf.PuertosAlternativosCanales = config.AltStreamsPortRange;
                conf.PuertosAlternativosComunicaciones = config.AltCommunicationsPortRange;

                man.GuardarDatos(conf);
            }

            return res != DialogResult.Cancel;
        }

        #endregion

        #region Utilidad

        /// <summary>
        /// Effective multicast group: the library default while the box is ticked, otherwise the
        /// address control's text. The setter ticks the box exactly when the value equals that
        /// default.
        /// </summary>
        public string GrupoMulticast
        {
            get
            {
                return _chkDefaultMulicast.Checked ? DeviceConnection.DefaultMulticastGroup : _ipMulticast.Text;
            }

            set
            {
                _chkDefaultMulicast.Checked = value == DeviceConnection.DefaultMulticastGroup;
                _ipMulticast.Text = value;
            }
        }

        /// <summary>
        /// The getter parses the control's text rather than Value. The setter assigns Value, and a
        /// NumericUpDown throws ArgumentOutOfRangeException outside its 1025–65535 range.
        /// </summary>
        public int PuertoBase
        {
            get
            {
                return _chkDefaultPuertoBase.Checked
                    ? DeviceConnection.DefaultBaseComunicationsPort
                    : Convert.ToInt32(_nudPuertoBase.Text);
            }

            set
            {
                _chkDefaultPuertoBase.Checked = value == DeviceConnection.DefaultBaseComunicationsPort;
                _nudPuertoBase.Value = value;
            }
        }

        /// <summary>
        /// Same pattern as GrupoMulticast. A range string equal to the server default ticks the
        /// box, and any other string, including an empty one, unticks it.
        /// </summary>
        public string PuertosAudio
        {
            get
            {
                return _chkDefaultPuertosAudio.Checked
                    ? ServerConnectionConfiguration.DefaultAltStreamsPortRange
                    : _txPuertosAudio.Text;
            }
            set
            {
                _chkDefaultPuertosAudio.Checked =
                    value == ServerConnectionConfiguration.DefaultAltStreamsPortRange;
                _txPuertosAudio.Text = value;
            }
        }

        public string PuertosCom
        {
            get
            {
                return _chkDefaultPuertosCom.Checked
                    ? ServerConnectionConfiguration.DefaultAltComunicationsPortsRange
                    : _txPuertosCom.Text;
            }
            set
            {
                _chkDefaultPuertosCom.Checked =
                    value == ServerConnectionConfiguration.DefaultAltComunicationsPortsRange;
                _txPuertosCom.Text = value;
            }
        }

        /// <summary>
        /// The TTL control accepts 1 to 255, so the setter throws for values outside that range.
        /// For example, assigning 64 shows 64 and ticks the box only if 64 equals
        /// DeviceConnection.DefaultTTL.
        /// </summary>
        public int TTL
        {
            get
            {
                return _chkDefaultTtl.Checked ? DeviceConnection.DefaultTTL : Convert.ToInt32(_nudTTL.Text);
            }

            set
            {
                _chkDefaultTtl.Checked = value == DeviceConnection.DefaultTTL;
                _nudTTL.Value = value;
            }
        }


        #endregion

        # region Formularios

        /// <summary>
        /// Pushes every value through the property setters, so each default box ends up ticked or
        /// unticked to match the incoming configuration.
        /// </summary>
        private void ConfiguracionAFormulario(ServerConnectionConfiguration cnx)
        {
            GrupoMulticast = cnx.MulticastGroup;
            PuertoBase = cnx.BaseComunicationsPort;
            PuertosCom = cnx.AltCommunicationsPortRange;
            PuertosAudio = cnx.AltStreamsPortRange;
            TTL = cnx.TTL;
        }

        #endregion

        #region Validación

        /// <summary>
        /// Collects all errors on the ErrorProvider instead of stopping at the first, so the user
        /// sees every bad field at once. Returns true only when no check failed.
        /// </summary>
        private bool Validar()
        {
            var error = false;

            // Clears the icons left by an earlier attempt before the checks run again.
            _errores.Clear();
            _errores.SetIconAlignment(_txPuertosCom, ErrorIconAlignment.MiddleLeft);
            _errores.SetIconAlignment(_txPuertosAudio, ErrorIconAlignment.MiddleLeft);
            _errores.SetIconAlignment(_nudPuertoBase, ErrorIconAlignment.MiddleLeft);

            //validar cadenas de puertos
            if (!_chkDefaultPuertosAudio.Checked && !CheckFormatoPuertos(_txPuertosAudio.Text))
            {
                error |= true;
                _errores.SetError(_txPuertosAudio, GetString("ConfiguradorConexionesFrm.Errores.malFormatoPuertos.text"));
            }

            if (!_chkDefaultPuertosCom.Checked && !CheckFormatoPuertos(_txPuertosCom.Text))
            {
                error |= true;
                _errores.SetError(_txPuertosCom, GetString("ConfiguradorConexionesFrm.errores.malFormatoPuertos.text"));
            }

            //validar dirección multicast
            if (!_chkDefaultMulicast.Checked)
            {
                IPv4Network network;

                // Parses the address with a /24 prefix, then separately requires it to be
                // multicast. Each failure has its own message on the same control.
                if (!IPv4Network.TryParse(_ipMulticast.Text, 24, out network))
                {
                    error |= true;
                    _errores.SetError(_ipMulticast, GetString("ConfiguradorConexionesFrm.errores.direccionNoValid"));
                }
                else if (!network.IPAddress.IsIPv4Multicast())
                {
                    error |= true;
                    _errores.SetError(_ipMulticast, GetString("ConfiguradorConexionesFrm.errores.direccionNoMulticast"));
                }
            }

            //validar rangos
            if (!error)
            {
                var cmErrores = false;
                var cpErrores = false;
                var peErrores = false;

                var rangosCom = PortRangeCollection.FromString(_txPuertosCom.Text);
                var rangosEmision = PortRangeCollection.FromString(_txPuertosAudio.Text);
                var rbase = new PortRange((ushort)_nudPuertoBase.Value);

                var msgError = GetString("ConfiguradorConexionesFrm.errores.ChoquePuertos.Text");

                // Each collision marks both fields involved. Audio vs. communication ranges marks
                // the audio and communication boxes, communication vs. base marks the
                // communication box and base port, and audio vs. base marks the audio box and base
                // port.
                if (rangosEmision.CheckCollisions(rangosCom))
                {
                    error |= true;
                    peErrores = true;
                    cpErrores = true;
                }

                if (rangosCom.CheckCollisions(rbase))
                {
                    error |= true;
                    peErrores = true;
                    cmErrores = true;
                }

                if (rangosEmision.CheckCollisions(rbase))
                {
                    error |= true;
                    cpErrores = true;
                    cmErrores = true;
                }

                if (cmErrores)
                    _errores.SetError(_nudPuertoBase, msgError);

                if (cpErrores)
                    _errores.SetError(_txPuertosAudio, msgError);

                if (peErrores)
                    _errores.SetError(_txPuertosCom, msgError);
            }


            //validar dispositivos
            if (!_chkConfigurarEsteServidor.Checked && _dispositivos.Count == 0)
            {
                error |= true;
                _errores.SetIconAlignment(_lbDispositivos, ErrorIconAlignment.MiddleRight);
                _errores.SetError(_lbDispositivos, GetString("ConfiguradorConexionesFrm.errores.nodispositivos.text"));
            }

            return !error;
        }

        /// <summary>
        /// Rejects empty text, text the parser throws on, text that parses to no ranges, and ranges
        /// whose first port is below 1025. For example, "1000-1100" fails because it starts at
        /// 1000.
        /// </summary>
        private bool CheckFormatoPuertos(string cadena)
        {
            if (cadena.Length == 0)
                return false;

            try
            {
                var v = PortRangeCollection.FromString(cadena, true);
                if (v.Count == 0)
                    return false;
                if (v.FirstPort < 1025)
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Eventos controles

        /// <summary>
        /// Calls the handler that matches the sender. A single event never matches two branches,
        /// since each check box is a distinct instance.
        /// </summary>
        private void _chkDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (_ignorarEventosCheck)
                return;

            if (sender == _chkDefaultMulicast)
            {
                OnDefaultMulticastCambio();
            }

            if (sender == _chkDefaultPuertosAudio)
            {
                OnDefaultPuertosAudioCambio();
            }

            if (sender == _chkDefaultPuertosCom)
            {
                OnDefaultPuertosComCambio();
            }

            if (sender == _chkDefaultTtl)
            {
                OnDefaultTTLCambio();
            }

            if (sender == _chkDefaultPuertoBase)
            {
                OnDefaultPuertoBaseCambio();
            }
        }

        private void OnDefaultMulticastCambio()
        {
            _ipMulticast.Enabled = !_chkDefaultMulicast.Checked;

            if (_chkDefaultMulicast.Checked)
            {
                _configTemp.MulticastGroup = _ipMulticast.Text;
                _ipMulticast.Text = DeviceConnection.DefaultMulticastGroup;
            }
            else
            {
                _ipMulticast.Text = _configTemp.MulticastGroup;
            }
        }

        /// <summary>
        /// Same stash-and-restore as the multicast handler, applied to the base port. The value
        /// goes through UInt16, which fits the control's 1025–65535 range.
        /// </summary>
        private void OnDefaultPuertoBaseCambio()
        {
            _nudPuertoBase.Enabled = !_chkDefaultPuertoBase.Checked;

            if (_chkDefaultPuertoBase.Checked)
            {
                _configTemp.BaseComunicationsPort = Convert.ToUInt16(_nudPuertoBase.Value);
                _nudPuertoBase.Value = DeviceConnection.DefaultBaseComunicationsPort;
            }
            else
            {
                _nudPuertoBase.Value = _configTemp.BaseComunicationsPort;
            }
        }

        /// <summary>
        /// Stashes or restores the TTL. The restored value must lie in 1–255, or the NumericUpDown
        /// throws.
        /// </summary>
        private void OnDefaultTTLCambio()
        {
            _nudTTL.Enabled = !_chkDefaultTtl.Checked;

            if (_chkDefaultTtl.Checked)
            {
                _configTemp.TTL = Convert.ToInt32(_nudTTL.Value);
                _nudTTL.Value = DeviceConnection.DefaultTTL;
            }
            else
            {
                _nudTTL.Value = _configTemp.TTL;
            }
        }

        /// <summary>
        /// Stashes the typed audio ranges, shows the default, or restores the stash when unticked.
        /// </summary>
        private void OnDefaultPuertosAudioCambio()
        {
            _txPuertosAudio.Enabled = !_chkDefaultPuertosAudio.Checked;

            if (_chkDefaultPuertosAudio.Checked)
            {
                _configTemp.AltStreamsPortRange = _txPuertosAudio.Text;
                _txPuertosAudio.Text = ServerConnectionConfiguration.DefaultAltStreamsPortRange;
            }
            else
            {
                _txPuertosAudio.Text = _configTemp.AltStreamsPortRange;
            }
        }

        /// <summary>
        /// Same stash-and-restore for the communication ranges.
        /// </summary>
        private void OnDefaultPuertosComCambio()
        {
            _txPuertosCom.Enabled = !_chkDefaultPuertosCom.Checked;

            if (_chkDefaultPuertosCom.Checked)
            {
                _configTemp.AltCommunicationsPortRange = _txPuertosCom.Text;
                _txPuertosCom.Text = ServerConnectionConfiguration.DefaultAltComunicationsPortsRange;
            }
            else
            {
                _txPuertosCom.Text = _configTemp.AltCommunicationsPortRange;
            }
        }

        /// <summary>
        /// The device step always runs before the server step. The non-short-circuit &amp;= runs
        /// the server step even after the device warning was cancelled, and the dialog stays open
        /// if either step returned false.
        /// </summary>
        private void _btAceptar_Click(object sender, EventArgs e)
        {
            if (Validar())
            {
                var exito = AplicarConfiguracionDispositivos();

                if (_chkConfigurarEsteServidor.Checked)
                    exito &= AplicarConfiguracionEsteServidor();

                if (exito)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        /// <summary>
        /// Places the help popup just below the text box that belongs to the clicked button.
        /// PointToScreen converts its parent-relative location into screen coordinates, and adding
        /// Height moves the point to the box's bottom edge.
        /// </summary>
        private void _btAyudaPuertos_Click(object sender, EventArgs e)
        {
            Control ctr = null;
           
            if (sender == _btAyudaPuertoAudio)
                ctr = _txPuertosAudio;

            if (sender == _btAyudaPuertosCom)
                ctr = _txPuertosCom;

            var p = ctr.Parent.PointToScreen(ctr.Location);
            p.Y += ctr.Height;
            Help.ShowPopup(ctr, GetString("OpcionesFrm._txPuertos.help"), p);
        }

        /// <summary>
        /// The device editor starts with the current selection and is limited to connected devices,
        /// with PC servers filtered out. The list is replaced only on OK, so cancelling keeps the
        /// previous selection.
        /// </summary>
        private void _btCambiarDispositivos_Click(object sender, EventArgs e)
        {
            using (var fr = ServiceLocator.Instancia().Resolve<IDialogNavigator>().EditorDispositivosDestino())
            {
                fr.MacsSeleccionadas = _dispositivos.ToArray();
                fr.SoloConectados = true;
                fr.FiltrarServidoresPC = true;
                fr.Titulo = GetString("ConfiguradorConexionesFrm.EditorDispositivosDestino.Text");

                if (fr.ShowDialog() == DialogResult.OK)
                {
                    _dispositivos.Clear();
                    _dispositivos.AddRange(fr.MacsSeleccionadas);
                    ActualizarListaDispositivos();
                }
            }
        }

        private void _btCancelar_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it. Nothing is saved.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Lets through only digits, comma, hyphen, backspace (8) and space (32). Any other key is
        /// marked handled, so it never reaches the text box. Pasted text does not raise KeyPress
        /// and is checked later by Validar.
        /// </summary>
        private void _txPuertos_KeyPress(object sender, KeyPressEventArgs e)
        {
            var pulsado = e.KeyChar.ToString();
            if (!char.IsDigit(e.KeyChar) && (!(pulsado.Equals(",")) && !(pulsado.Equals("-")) 
                                             && e.KeyChar != 8 && e.KeyChar != 32))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// On leaving a port box, its text is rewritten in the parser's normalized form.
        /// </summary>
        private void _txPuertos_LostFocus(object sender, EventArgs e)
        {
            var ctr = (TextBox) sender;
            ctr.Text = FixRangoPuertos(ctr.Text);
            
        }

        /// <summary>
        /// Accepts only digits and backspace.
        /// </summary>
        private void _txTtl_KeyPress(object sender, KeyPressEventArgs e)
        {
            var pulsado = e.KeyChar.ToString();
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The imported values are loaded into the form first, and only then does _configTemp
        /// become the imported configuration. From then on, unticking a default box restores the
        /// imported values. Any exception while reading or applying the file shows an error
        /// message.
        /// </summary>
        private void _btImportar_Click(object sender, EventArgs e)
        {
            var fr = new OpenFileDialog();

            if (fr.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    var conf = ConfiguracionServidorData.LoadFromFile(fr.FileName);
                    var cnx = BuildServerConnection(conf.GrupoMulticast,
                        conf.PuertoBase, conf.TTL, conf.PuertosAlternativosCom,
                        conf.PuertosAlternativosStreams);
                    ConfiguracionAFormulario(cnx);
                    _configTemp = cnx;
                }
                catch (Exception)
                {
                    MessageBox.Show(GetString("configuradorconexionesfrm.messagebox.errorimportar.text"),
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
            }
        }

        #endregion

        #region Eventos Click
        
        private void _btExportar_Click(object sender, EventArgs e)
        {
            GuardadoArchivoConfiguracion();
        }

        #endregion

        #region Exportar/Importar

        /// <summary>
        /// Exports the effective values, so a ticked default box writes the default rather than the
        /// hidden typed value. The file is written only when the user confirms the save dialog.
        /// </summary>
        private void GuardadoArchivoConfiguracion()
        {
            var configm = new ConfiguracionServidorData();
            configm.GrupoMulticast = GrupoMulticast;
            configm.PuertoBase = (ushort)PuertoBase;
            configm.TTL = TTL;
            configm.PuertosAlternativosCom = PuertosCom;
            configm.PuertosAlternativosStreams = PuertosAudio;

            var fr = new SaveFileDialog();

            if (fr.ShowDialog(this) == DialogResult.OK)
            {
                configm.SaveToFile(fr.FileName);
            }
        }

        #endregion

        #region Puertos
        
        /// <summary>
        /// Returns the parsed ranges in the collection's own string form. If parsing throws, the
        /// text comes back unchanged, so Validar can flag it later.
        /// </summary>
        private string FixRangoPuertos(string texto)
        {
            var t = "";
            try
            {
                var ranges = PortRangeCollection.FromString(texto, true);
                t = ranges.ToString();
            }
            catch (Exception)
            {
                t = texto;
            }
            return t;
        }

        #endregion

        #region Construir configuraciones

        /// <summary>
        /// Builds the per-device configuration. The base port is narrowed to ushort, which every
        /// value allowed by the 1025–65535 control fits.
        /// </summary>
        private AudioSourceDeviceConnection BuildEmitterConnection(
            string multicast,
            int basePort,
            int ttl, string streamPorts)
        {
            var connection = new AudioSourceDeviceConnection
            {
                MulticastGroup = multicast,
                BaseComunicationsPort = (ushort)basePort,
                TTL = ttl,
                AltStreamPortRange = streamPorts
            };
            return connection;
        }

        /// <summary>
        /// Builds the server-side configuration, which also carries the alternative communication
        /// ranges. It is used for loading, comparing, saving and importing.
        /// </summary>
        private ServerConnectionConfiguration BuildServerConnection(string multicast,
            int basePort,
            int ttl, string commPorts, string streamPorts)
        {
            var connection = new ServerConnectionConfiguration()
            {
                MulticastGroup = multicast,
                BaseComunicationsPort = (ushort)basePort,
                TTL = ttl,
                AltCommunicationsPortRange = commPorts,
                AltStreamsPortRange = streamPorts
            };

            return connection;
        }
        #endregion

        /// <summary>
        /// Pairs with EndEdit. Calls made between them set check boxes without triggering the
        /// stash-and-restore handlers.
        /// </summary>
        private void BeginEdit()
        {
            _ignorarEventosCheck = true;
        }

        private void EndEdit()
        {
            _ignorarEventosCheck = false;
        }
    }
}
