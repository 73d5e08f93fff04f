/*
 * Collects optional changes to a device's name, network addressing, multicast connection and audio
 * port ranges, and writes them as an offline configuration into a folder the user picks. The
 * constructor loads the saved connection settings through the settings manager into the temporary
 * ServerConnectionConfiguration, and Init wires the handlers and pushes those values into the
 * inputs. That temporary object then holds each user value while its "default" box is ticked, so
 * unticking can bring the value back. Input changes wired in the designer run Validar, which
 * publishes Errors for the field map registered in OnErrorMapping and enables the export button,
 * and then RefrescarWarningsIp, which updates the subnet and multicast warnings. On export, only
 * the sections whose "change" box is ticked are copied into an ExportConfiguration and handed to
 * the device control.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using AoComponents.Helpers;
using AoComponents.UI;
using TelveRel.Bindings;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;

namespace AoComponents.Views
{
    public class ConfiguradorOfflineDialog : DialogBase
    {
        #region Properties

        /// <summary>
        /// Error key for the network group as a whole. Validar adds it and OnErrorMapping maps it
        /// to _gboxNetworkParams, so both places have to keep using this constant.
        /// </summary>
        private const string ConfiguracionRedFieldName = "ConfiguracionRed";

        /// <summary>
        /// Used only by _btExportar_Click, which asks it to write the export and reads back the
        /// file name for the confirmation message.
        /// </summary>
        private readonly IDeviceControl _dorteVik;
        /// <summary>
        /// CargarDatos is called twice while the dialog is built: once in the constructor to seed
        /// _configTemp, and again in Init to repair it.
        /// </summary>
        private readonly AoComponents.Services.IConexionSettingsManager _conexionSettingsManager;
        /// <summary>
        /// Working copy of the connection values. It is never exported itself; the export reads the
        /// properties instead. The default handlers stash the hidden user value here and read it
        /// back when a default box is unticked.
        /// </summary>
        private ServerConnectionConfiguration _configTemp;
        private string _nombre;

        /// <summary>
        /// The designer creates this container, and _simpleWarningProvider is added to it. Dispose
        /// releases both.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Each "change" checkbox below enables one section of the form, and each "default"
        /// checkbox swaps that section's input for a library default.
        /// </summary>
        private System.Windows.Forms.CheckBox _chkCambiarConfiguracionRed;
        private DorteVik.IPAddressControl _ipaddrIP;
        private DorteVik.IPAddressControl _ipaddrPuertaEnlace;
        private System.Windows.Forms.Label _lbMascaraRed;
        private System.Windows.Forms.Label _lbPuertaEnlace;
        private System.Windows.Forms.Label _lbIP;
        private DorteVik.IPAddressControl _ipaddrMascaraRed;
        private System.Windows.Forms.CheckBox _chkCambiarNombre;
        private System.Windows.Forms.TextBox _txNombre;
        private System.Windows.Forms.GroupBox _gboxNetworkParams;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox _chkCambiarConexion;
        private System.Windows.Forms.GroupBox _gboxMulticast;
        private System.Windows.Forms.CheckBox _chkDefaultMulicast;
        private DorteVik.IPAddressControl _ipMulticast;
        private System.Windows.Forms.Label _lbInfoMulticast;
        private System.Windows.Forms.GroupBox _gboxTtl;
        private System.Windows.Forms.NumericUpDown _nudTTL;
        private System.Windows.Forms.CheckBox _chkDefaultTtl;
        private System.Windows.Forms.Label _lbInfoTtl;
        private System.Windows.Forms.GroupBox _gboxPuertosCom;
        private System.Windows.Forms.NumericUpDown _nudPuertoBase;
        private System.Windows.Forms.CheckBox _chkDefaultPuertoBase;
        private System.Windows.Forms.Label _lbInfoPuertosCom;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _lbExplicacion1;
        private System.Windows.Forms.Label _lbExplicacion2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox _gboxPuertosAudio;
        private System.Windows.Forms.CheckBox _chkCambiarPuertosAudio;
        private System.Windows.Forms.Button _btAyudaPuertoAudio;
        private System.Windows.Forms.CheckBox _chkDefaultPuertosAudio;
        private System.Windows.Forms.TextBox _txPuertosAudio;
        private System.Windows.Forms.Label _lbInfoPuertosAudio;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button _btExportar;
        private System.Windows.Forms.Button _btSalir;
        private System.Windows.Forms.RadioButton _opUseStaticNetwork;
        private System.Windows.Forms.RadioButton _opUseDhcp;
        /// <summary>
        /// RefrescarWarningsIp gives it a Network built from the typed IP and mask, or null when a
        /// fixed address does not apply. The designer turns on its private-range and subnet checks.
        /// </summary>
        private AoComponents.UI.IPAddressWarningProvider _ipWarningProvider;
        private System.Windows.Forms.CheckBox _chkDefaultNombre;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Used only for the multicast warning. It is kept apart from the validation errors, which
        /// are published through Errors and the field map.
        /// </summary>
        private System.Windows.Forms.ErrorProvider _simpleWarningProvider;

        /// <summary>
        /// While the default box is ticked, this returns the library range whatever the text box
        /// holds. Otherwise it returns the raw text, which validation checks separately.
        /// </summary>
        public string PuertosAudio
        {
            get { return _chkDefaultPuertosAudio.Checked ? ServerConnectionConfiguration.DefaultAltStreamsPortRange : _txPuertosAudio.Text; }
            set
            {
                // The default box is ticked before the text is written. Ticking it fires
                // OnDefaultPuertosAudioCambio, which may overwrite the text, and the next line
                // then restores the exact value given.
                _chkDefaultPuertosAudio.Checked = (value == ServerConnectionConfiguration.DefaultAltStreamsPortRange);
                _txPuertosAudio.Text = value;
            }
        }

        /// <summary>
        /// Reads DeviceConnection.DefaultMulticastGroup while the default box is ticked, and the
        /// address control's text otherwise. The text is not checked here; Validar and
        /// RefrescarWarningsIp parse it.
        /// </summary>
        public string GrupoMulticast
        {
            get { return _chkDefaultMulicast.Checked ? DeviceConnection.DefaultMulticastGroup : _ipMulticast.Text; }
            set
            {
                // Same order as in PuertosAudio: first the default flag, then the text, so the
                // text always ends up equal to value.
                _chkDefaultMulicast.Checked = (value == DeviceConnection.DefaultMulticastGroup);
                _ipMulticast.Text = value;
            }
        }

        public int TTL
        {
            // The up-down value is a decimal with no fraction allowed by the control, so
            // Convert.ToInt32 returns the shown number unchanged.
            get { return _chkDefaultTtl.Checked ? DeviceConnection.DefaultTTL : Convert.ToInt32(_nudTTL.Value); }
            set
            {
                // NumericUpDown rejects values outside 1..255 set in the designer with
                // ArgumentOutOfRangeException, so a stored TTL outside that range makes this
                // setter throw.
                _chkDefaultTtl.Checked = (value == DeviceConnection.DefaultTTL);
                _nudTTL.Value = value;
            }
        }

        public UInt16 PuertoBase
        {
            // The control's upper limit of 65535 keeps Convert.ToUInt16 within range for any value
            // it can hold.
            get { return _chkDefaultPuertoBase.Checked ? DeviceConnection.DefaultBaseComunicationsPort : Convert.ToUInt16(_nudPuertoBase.Value); }
            set
            {
                // The up-down control only accepts 1025..65535. A stored base port below 1025
                // makes this setter throw.
                _chkDefaultPuertoBase.Checked = (value == DeviceConnection.DefaultBaseComunicationsPort);
                _nudPuertoBase.Value = value;
            }
        }

        /// <summary>
        /// The three address properties return text only. Parsing happens in Validar, in
        /// RefrescarWarningsIp and in the network warning provider.
        /// </summary>
        public string IP
        {
            get { return _ipaddrIP.Text; }
        }

        public string PuertaEnlace
        {
            get { return _ipaddrPuertaEnlace.Text; }
        }

        public string MascaraRed
        {
            get { return _ipaddrMascaraRed.Text; }
        }

        public string Nombre
        {
            // With the default box ticked, the typed text is ignored and no custom name is
            // reported.
            get { return _chkDefaultNombre.Checked ? "" : _txNombre.Text; }
            set { SetProperty(ref _nombre, value); }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because both the settings handling and Init use the
        /// controls it creates.
        /// </summary>
        public ConfiguradorOfflineDialog(IDeviceControl control, AoComponents.Services.IConexionSettingsManager conexionSettingsManager)
        {
            InitializeComponent();

            _dorteVik = control;
            _conexionSettingsManager = conexionSettingsManager;

            var settings = _conexionSettingsManager.CargarDatos();
            // The alternative communications range is kept only in _configTemp. No input on this
            // form shows it or changes it.
            _configTemp = BuildServerConnection(settings.GrupoMulticast, settings.PuertoComunicaciones, settings.TTL, settings.PuertosAlternativosComunicaciones, settings.PuertosAlternativosCanales);
            Init();
        }

        /// <summary>
        /// The name limit of 32 characters is enforced here rather than in the designer, so it
        /// applies before any binding pushes text into Nombre.
        /// </summary>
        private void Init()
        {
            _txNombre.MaxLength = 32;

            // The default handlers must be attached before ConfiguracionAFormulario runs. Its
            // property setters tick or untick these boxes, and the handlers then put the default
            // value or the stored value into each input.
            _chkDefaultMulicast.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultPuertosAudio.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultTtl.CheckedChanged += _chkDefault_CheckedChanged;
            _chkDefaultPuertoBase.CheckedChanged += _chkDefault_CheckedChanged;

            _txPuertosAudio.KeyPress += _txPuertos_KeyPress;
            _txPuertosAudio.LostFocus += _txPuertos_LostFocus;
            _btAyudaPuertoAudio.Click += _btAyudaPuertos_Click;

            _btExportar.Click += _btExportar_Click;
            _btSalir.Click += _btSalir_Click;

            _opUseDhcp.CheckedChanged += _chkDhcp_CheckedChanged;
            _opUseStaticNetwork.CheckedChanged += _chkDhcp_CheckedChanged;
            _chkCambiarNombre.CheckedChanged += _chkCambiarNombre_CheckedChanged;
            _chkCambiarConfiguracionRed.CheckedChanged += _chkCambiarConfiguracionRed_CheckedChanged;
            _chkCambiarConexion.CheckedChanged += _chkCambiarConexion_CheckedChanged;
            _chkCambiarPuertosAudio.CheckedChanged += _chkCambiarPuertosAudio_CheckedChanged;
            _ipaddrIP.TextChanged += IpAddressControl_TextChanged;
            _ipaddrMascaraRed.TextChanged += IpAddressControl_TextChanged;

            // While the form is being filled, the default handlers copy whatever the inputs held
            // into _configTemp. The settings are reloaded straight after so that the values kept
            // aside are the saved ones, not the designer's placeholders.
            ConfiguracionAFormulario(_configTemp);
            var settings = _conexionSettingsManager.CargarDatos();

            // Only the four fields that a default handler can overwrite are restored. For example,
            // if the saved TTL equals DeviceConnection.DefaultTTL, ticking the default box stashed
            // the designer's 64 into _configTemp.TTL; the saved value is put back here, so a later
            // untick shows it.
            _configTemp.MulticastGroup = settings.GrupoMulticast;
            _configTemp.BaseComunicationsPort = settings.PuertoComunicaciones;
            _configTemp.TTL = (int)settings.TTL;
            _configTemp.AltStreamsPortRange = settings.PuertosAlternativosCanales;

            // These calls set the enabled state of every group from the current checkboxes. The
            // designer leaves everything enabled, so skipping them would leave inputs editable
            // while their "change" box is unticked.
            OnCambiarConfiguracionRedCambio();
            OnCambiarNombreCambio();
            OnCambiarPuertosAudioCambio();
            OnCambiarConexionCambio();
            
            //Datos
            _txNombre.DataBindings.Add("Text", this, "Nombre", true, DataSourceUpdateMode.OnPropertyChanged);
            // The name box is enabled only while the default-name box is unticked. This binding is
            // added after OnCambiarNombreCambio, so it has the last word on Enabled.
            _txNombre.AddBinding("Enabled", _chkDefaultNombre, "Checked").FormatAsIsFalse();
            // This forms a chain: the "change name" box enables the default-name box, and the
            // default-name box in turn decides whether the text box is usable.
            _chkDefaultNombre.AddBinding("Enabled", _chkCambiarNombre, "Checked");

            // The multicast notice uses the warning image from the resources instead of the
            // ErrorProvider's own icon.
            _simpleWarningProvider.Icon = Resources.warning.ToIcon();
        }

        private AudioSourceDeviceConnection BuildEmitterConnection(string multicast, UInt16 basePort, int ttl, string streamPorts)
        {
            return new AudioSourceDeviceConnection { MulticastGroup = multicast, BaseComunicationsPort = basePort, TTL = ttl, AltStreamPortRange = streamPorts };
        }

        /// <summary>
        /// Used only by the constructor to seed _configTemp. Both range strings are stored as
        /// given, without parsing.
        /// </summary>
        private ServerConnectionConfiguration BuildServerConnection(string multicast, UInt16 basePort, int ttl, string commPorts, string streamPorts)
        {
            return new ServerConnectionConfiguration { MulticastGroup = multicast, BaseComunicationsPort = basePort, TTL = ttl, AltCommunicationsPortRange = commPorts, AltStreamsPortRange = streamPorts };
        }

        /// <summary>
        /// This is the form that export uses. It carries only the multicast group, base port and
        /// TTL; the audio ranges are exported separately as AltStreamPorts.
        /// </summary>
        private DeviceConnection BuildSimpleConnection(string multicast, UInt16 basePort, int ttl)
        {
            return new DeviceConnection { MulticastGroup = multicast, BaseComunicationsPort = basePort, TTL = ttl };
        }

        #region Validaciones

        /// <summary>
        /// A port list is valid only if it is non-empty, parses, holds at least one range and
        /// starts at port 1025 or above. Any parse exception counts as invalid rather than being
        /// passed on.
        /// </summary>
        private bool CheckFormatoPuertos(string cadena)
        {
            AoComponents.Data.Settings.PortRangeCollection rango;

            if (cadena.Length == 0)
            {
                return false;
            }

            try
            {
                // FixRangoPuertos makes the same call with the same flag, so a text accepted here
                // is one that leaving focus can normalise.
                rango = AoComponents.Data.Settings.PortRangeCollection.FromString(cadena, true);
            }
            catch (Exception)
            {
                return false;
            }

            if (rango.Count == 0)
            {
                return false;
            }
            // Los puertos no pueden ser inferiores a 1025, es decir protegidos, ya que en Windows falla y en Android se desconocen los privilegios.
            if (rango.FirstPort < 1025)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shared handler for the four default boxes. It picks the branch by the sender's identity,
        /// so a box wired here without a matching branch does nothing. Control_AlgoCambio was
        /// attached to the same boxes in InitializeComponent, so it runs first. The value change
        /// made by the branch fires it again, provided the value actually changes.
        /// </summary>
        private void _chkDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (sender.Equals(_chkDefaultMulicast))
            {
                OnDefaultMulticastCambio();
            }
            if (sender.Equals(_chkDefaultPuertosAudio))
            {
                OnDefaultPuertosAudioCambio();
            }
            if (sender.Equals(_chkDefaultTtl))
            {
                OnDefaultTTLCambio();
            }
            if (sender.Equals(_chkDefaultPuertoBase))
            {
                OnDefaultPuertoBaseCambio();
            }
        }

        /// <summary>
        /// Ticking "default" keeps the user's address in _configTemp before showing the default,
        /// and unticking brings that kept address back. The input is editable only when connection
        /// changes are enabled and the default is not in use.
        /// </summary>
        private void OnDefaultMulticastCambio()
        {
            _ipMulticast.Enabled = !_chkDefaultMulicast.Checked && _chkCambiarConexion.Checked;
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
        /// Same stash-and-restore pattern as the multicast group, for the audio port ranges.
        /// </summary>
        private void OnDefaultPuertosAudioCambio()
        {
            _txPuertosAudio.Enabled = !_chkDefaultPuertosAudio.Checked && _chkCambiarPuertosAudio.Checked;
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
        /// Same stash-and-restore pattern for TTL. The kept value is always inside 1..255, because
        /// it comes from the control.
        /// </summary>
        private void OnDefaultTTLCambio()
        {
            _nudTTL.Enabled = !_chkDefaultTtl.Checked && _chkCambiarConexion.Checked;
            if (_chkDefaultTtl.Checked)
            {
                _configTemp.TTL = Convert.ToInt32(_nudTTL.Value);
                _nudTTL.Value = DeviceConnection.DefaultTTL;
            }
            else
            {
                // _configTemp.TTL must be within 1..255 here. Otherwise, setting Value throws
                // ArgumentOutOfRangeException.
                _nudTTL.Value = _configTemp.TTL;
            }
        }

        /// <summary>
        /// Same stash-and-restore pattern for the base port.
        /// </summary>
        private void OnDefaultPuertoBaseCambio()
        {
            _nudPuertoBase.Enabled = !_chkDefaultPuertoBase.Checked && _chkCambiarConexion.Checked;
            if (_chkDefaultPuertoBase.Checked)
            {
                _configTemp.BaseComunicationsPort = Convert.ToUInt16(_nudPuertoBase.Value);
                _nudPuertoBase.Value = DeviceConnection.DefaultBaseComunicationsPort;
            }
            else
            {
                // The same rule applies as for TTL: the kept base port must be at least 1025, or
                // setting Value throws.
                _nudPuertoBase.Value = _configTemp.BaseComunicationsPort;
            }
        }
        #endregion
        #region Sobreescritura de metodos de ConfiguradorEmisorDialog
        /// <summary>
        /// Builds every error, publishes them through Errors for the field map in OnErrorMapping,
        /// and returns true only when none were found. The keys used here must match those
        /// registered in OnErrorMapping.
        /// </summary>
        private bool Validar()
        {
            // AddErrorIf records an error under a field key only when its condition is true, and
            // it returns the builder, so checks can be chained.
            var errorsBuilder = new Data.ErrorsBuilder();
            // A name is required only when a change is requested and the default is not in use. A
            // ticked default name is never checked.
            if (_chkCambiarNombre.Checked && !_chkDefaultNombre.Checked)
                errorsBuilder.AddErrorIf(string.IsNullOrEmpty(Nombre), "Nombre", GetString("edicionprogramacion.error.nombrevacio"));

            // Audio ports are checked only when a custom list is in use. The default list is not
            // validated here.
            if (!_chkDefaultPuertosAudio.Checked)
            {
                AoComponents.Data.Settings.PortRangeCollection rango = AoComponents.Data.Settings.PortRangeCollection.FromString(_txPuertosAudio.Text);

                // Control de que los puertos de audio no empiezan ahi
                AoComponents.Data.Settings.PortRange rd = new AoComponents.Data.Settings.PortRange((UInt16)_nudPuertoBase.Value);
                string msg = ResourceManager.GetString("ConfiguradorConexionesFrm.errores.ChoquePuertos.Text");
                bool chocanPuertos = rango.CheckCollisions(rd);

                // A collision is reported on both fields, so each control shows the message.
                errorsBuilder.AddErrorIf(!CheckFormatoPuertos(_txPuertosAudio.Text), "PuertosAudio", ResourceManager.GetString("ConfiguradorConexionesFrm.Errores.malFormatoPuertos.text"))
                    .AddErrorIf(chocanPuertos, "PuertoBase", msg)
                    .AddErrorIf(chocanPuertos, "PuertosAudio", msg);
            }

            if (this._chkCambiarConfiguracionRed.Checked && _opUseStaticNetwork.Checked)
            {
                // IP and gateway go through IsValidIPAddress, and the mask goes through
                // IsValidSubnetMask. All three reuse the same invalid-address message.
                errorsBuilder
                    .AddErrorIf(!IsValidIPAddress(IP), "IP", ResourceManager.GetString("common.invalid_ip"))
                    .AddErrorIf(!IsValidSubnetMask(MascaraRed), "MascaraRed", ResourceManager.GetString("common.invalid_ip"))
                    .AddErrorIf(!IsValidIPAddress(PuertaEnlace), "PuertaEnlace", ResourceManager.GetString("common.invalid_ip"));

                // If any address field failed, the whole network group is also flagged under
                // ConfiguracionRedFieldName.
                var errorKeys = new[] { "IP", "MascaraRed", "PuertaEnlace" };
                errorsBuilder.AddErrorIf(errorsBuilder.AnyError(errorKeys), ConfiguracionRedFieldName, GetString("configuradoremisorfrm.parametrosrednovalidos.error"));

            }

            // El resto de comprobaciones ya están hechas por los controles IPAddressControl o UpDown
            if (this._chkCambiarConexion.Checked && !this._chkDefaultMulicast.Checked)
            {
                // Only a parse and usability check is made here. Whether the address is really
                // multicast is only shown as a warning in RefrescarWarningsIp and does not block
                // export.
                errorsBuilder
                    .AddErrorIf(!IsValidIPAddress(_ipMulticast.Text), "GrupoMulticast", ResourceManager.GetString("common.invalid_ip"));
            }

            // Errors is replaced on every call, with an empty set when everything passes.
            Errors = errorsBuilder.Errors;

            return errorsBuilder.Errors.Count == 0;
        }

        /// <summary>
        /// Text that does not parse as an address is invalid, and a parsed address must also pass
        /// IsUsable.
        /// </summary>
        static bool IsValidIPAddress(string ipString)
        {
            IPAddress address;
            if (IPAddress.TryParse(ipString, out address))
            {
                return address.IsUsable();
            }

            return false;
        }

        /// <summary>
        /// The mask must be IPv4 and nonzero, and its one bits must run from the top bit downward
        /// with no gaps.
        /// </summary>
        static bool IsValidSubnetMask(string maskString)
        {
            IPAddress mask;
            // An IPv6 text can parse but is rejected here, so the lines below always read exactly
            // four bytes.
            if (!IPAddress.TryParse(maskString, out mask) || mask.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return false;
            }

            byte[] b = mask.GetAddressBytes();
            uint value = ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
            uint host = ~value;
            return value != 0 && ((host + 1) & host) == 0;
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Damos por supuesto que cambia algo y que con aplicar ya basta
        /// </summary>
        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            // The export button is enabled only while the form validates. Every designer-wired
            // input change comes through here.
            _btExportar.Enabled = Validar();
            // Warnings are refreshed after validation. They only set the warning providers and
            // have no effect on whether export is enabled.
            RefrescarWarningsIp();
        }

        /// <summary>
        /// Only digits, ',', '-', space and backspace (char 8) are allowed; any other key is
        /// swallowed. Pasted text is not filtered by this handler.
        /// </summary>
        private void _txPuertos_KeyPress(object sender, KeyPressEventArgs e)
        {
            string cadena = e.KeyChar.ToString();
            // For example, 'a' or '.' is swallowed, while '7', ',', '-' and space go through.
            if (!Char.IsDigit(e.KeyChar) && !cadena.Equals(",") && !cadena.Equals("-") && e.KeyChar != 8 && e.KeyChar != ' ')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only the audio-ports button is handled. The popup is placed just below the text box, in
        /// screen coordinates.
        /// </summary>
        private void _btAyudaPuertos_Click(object sender, EventArgs e)
        {
            Control ctrl = null;
            if (sender.Equals(_btAyudaPuertoAudio))
            {
                ctrl = _txPuertosAudio;
            }
            // Location is relative to the parent, so the parent converts it to screen coordinates.
            // Adding Height moves the point down to the box's bottom edge.
            var screenPoint = ctrl.Parent.PointToScreen(ctrl.Location);
            screenPoint.Y += ctrl.Height;
            Help.ShowPopup(ctrl, ResourceManager.GetString("OpcionesFrm._txPuertos.help"), screenPoint);
        }

        /// <summary>
        /// Rewrites the list in the collection's own format. If parsing fails, the text is left as
        /// typed so Validar can report it.
        /// </summary>
        private string FixRangoPuertos(string texto)
        {
            string resultado = "";
            AoComponents.Data.Settings.PortRangeCollection coleccion;
            try
            {
                coleccion = AoComponents.Data.Settings.PortRangeCollection.FromString(texto, true);
                resultado = coleccion.ToString();
            }
            catch (Exception)
            {
                resultado = texto;
            }

            return resultado;
        }

        private void _txPuertos_LostFocus(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Writing the text back fires TextChanged whenever the normalised form differs, so
            // Control_AlgoCambio validates the rewritten list.
            txt.Text = FixRangoPuertos(txt.Text);
        }

        #endregion
        #region Override de los eventos DialogBase

        protected override void LoadCultureResources()
        {
            // The base texts are loaded first, and this method then overrides the title and every
            // caption it sets. The keys come from several prefixes, so these captions depend on
            // entries outside this class's own section.
            base.LoadCultureResources();

            // Titulo
            Text = ResourceManager.GetString("ConfiguradorEmisorFrm.text");

            // Campos con Resources
            _chkCambiarConfiguracionRed.Text = ResourceManager.GetString("ConfiguradorEmisorFrm._chkCambiarConfiguracionRed.text");
            _chkCambiarNombre.Text = ResourceManager.GetString("ConfiguradorEmisorFrm._ChkCambiarNombre.text");
            _chkCambiarConexion.Text = ResourceManager.GetString("ConfiguradorEmisorFrm._chkCambiarConexion.text");
            _chkCambiarPuertosAudio.Text = ResourceManager.GetString("ConfiguradorEmisorFrm._chkCambiarPuertosAudio.text");
            _lbInfoPuertosCom.Text = ResourceManager.GetString("ConfiguradorEmisorFrm._lbInfoPuertosCom.text");
            _lbInfoPuertosAudio.Text = ResourceManager.GetString("ConfiguradorEmisorFrm._lbInfoPuertosAudio.text");
            _btExportar.Text = ResourceManager.GetString("ConfiguradorEmisorFrm.generar");
            _lbExplicacion1.Text = ResourceManager.GetString("ConfiguradorEmisorFrm.explicacion1");
            _lbExplicacion2.Text = ResourceManager.GetString("ConfiguradorEmisorFrm.explicacion2");

            _btAyudaPuertoAudio.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._btayudapuertos.text");

            // Cambio de idioma de los GroupBox
            _gboxPuertosCom.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._gboxPuertosCom.text");
            _gboxPuertosAudio.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._gboxPuertosAudio.text");
            _gboxMulticast.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._gboxMulticast.text");
            _lbInfoMulticast.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._lbInfoMulticast.text");
            _gboxTtl.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._gboxTtl.text");
            _lbInfoTtl.Text = ResourceManager.GetString("ConfiguradorConexionesFrm._lbInfoTtl.Text");

            _opUseDhcp.Text = ResourceManager.GetString("configuraciondispositivofrm._opusardhcp.text");
            _opUseStaticNetwork.Text = ResourceManager.GetString("configuraciondispositivofrm._opusaripestatica.text");
            _lbPuertaEnlace.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbPuertaEnlace.text");
            _lbMascaraRed.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbMascaraRed.text");

            // All five default boxes share the same caption.
            _chkDefaultMulicast.Text = ResourceManager.GetString("common.pordefecto");
            _chkDefaultPuertosAudio.Text = ResourceManager.GetString("common.pordefecto");
            _chkDefaultTtl.Text = ResourceManager.GetString("common.pordefecto");
            _chkDefaultPuertoBase.Text = ResourceManager.GetString("common.pordefecto");
            _chkDefaultNombre.Text = ResourceManager.GetString("common.pordefecto");

            _btSalir.Text = ResourceManager.GetString("common.salir");
        }

        #endregion

        private void ConfiguracionAFormulario(ServerConnectionConfiguration cnx)
        {
            // The only caller passes _configTemp, so a default handler fired by one of these
            // setters writes into the very object being read. Each value is read before its own
            // setter runs, so the form still receives the saved value, and Init then repairs the
            // fields that were overwritten.
            GrupoMulticast = cnx.MulticastGroup;
            PuertoBase = cnx.BaseComunicationsPort;
            PuertosAudio = cnx.AltStreamsPortRange;
            TTL = cnx.TTL;
        }

        #region Eventos

        private void _btSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Validation is repeated because the button may be clicked before a change event has
        /// refreshed its state.
        /// </summary>
        private void _btExportar_Click(object sender, EventArgs e)
        {
            if (!Validar())
            {
                return;
            }

            // Only the sections whose "change" box is ticked are written, and the rest are left
            // out of the export.
            ExportConfiguration eo = new ExportConfiguration();
            if (_chkCambiarConexion.Checked)
            {
                // The properties resolve the default boxes, so a ticked default is exported as the
                // library value, not as text read from the control.
                eo.Connection = BuildSimpleConnection(GrupoMulticast, PuertoBase, TTL);
            }
            if (_chkCambiarPuertosAudio.Checked)
            {
                eo.AltStreamPorts = PuertosAudio;
            }
            if (_chkCambiarConfiguracionRed.Checked)
            {
                // With DHCP, no address, mask or gateway is set on the network configuration.
                var networkConfig = new NetworkConfiguration { DHCP = _opUseDhcp.Checked };

                if (!networkConfig.DHCP)
                {
                    networkConfig.IP = _ipaddrIP.Text;
                    networkConfig.SubnetMask = _ipaddrMascaraRed.Text;
                    networkConfig.Gateway = _ipaddrPuertaEnlace.Text;
                }

                eo.Network = networkConfig;
            }

            // A name made only of whitespace is not exported, even though the "change name" box is
            // ticked.
            if (_chkCambiarNombre.Checked && !string.IsNullOrWhiteSpace(Nombre))
            {
                eo.Name = Nombre;
            }

            // The configuration is built before the folder is chosen. Cancelling the picker
            // discards it, and nothing is written.
            FolderBrowserDialog sf = new FolderBrowserDialog();
            DialogResult resultado = sf.ShowDialog(this);
            if (resultado == DialogResult.OK)
            {
                // Only a missing directory is turned into a message. Any other exception from the
                // export leaves this handler.
                try
                {
                    _dorteVik.ExportAudioSourceDeviceConfiguration(sf.SelectedPath, eo);
                    // The shown path joins the chosen folder and the file name reported by the
                    // device control.
                    MessageBox.Show(string.Format(ResourceManager.GetString("ConfiguradorEmisorFrm.messagebox.guardadocorrecto.text"), Path.Combine(sf.SelectedPath, _dorteVik.OfflineConfigurationFilename)));
                }
                catch (DirectoryNotFoundException)
                {
                    MessageBox.Show(ResourceManager.GetString("ConfiguradorEmisorFrm.error.GuardadoArchivo.text"));
                }
            }
        }

        private void _chkCambiarNombre_CheckedChanged(object sender, EventArgs e)
        {
            OnCambiarNombreCambio();
        }

        private void _chkCambiarConfiguracionRed_CheckedChanged(object sender, EventArgs e)
        {
            OnCambiarConfiguracionRedCambio();
        }

        private void IpAddressControl_TextChanged(object sender, EventArgs e)
        {
            RefrescarWarningsIp();
        }

        /// <summary>
        /// Fixed-address fields are editable only when network changes are enabled and DHCP is not
        /// selected.
        /// </summary>
        private void OnDhcpCambio()
        {
            bool estado = !_opUseDhcp.Checked && _chkCambiarConfiguracionRed.Checked;
            _gboxNetworkParams.Enabled = estado;
            // Switching between DHCP and a fixed address changes whether subnet warnings apply, so
            // they are refreshed here as well as when an address is edited.
            RefrescarWarningsIp();
        }

        /// <summary>
        /// The subnet warnings apply only to a fixed address. Any mask or IP that does not parse
        /// clears the network, so no stale warning stays on screen.
        /// </summary>
        private void RefrescarWarningsIp()
        {
            if (_chkCambiarConfiguracionRed.Checked && !_opUseDhcp.Checked)
            {
                try
                {
                    // Only FormatException is handled. Any other exception from Parse leaves this
                    // method.
                    _ipWarningProvider.Network = IPv4Network.Parse(IP, MascaraRed);
                }
                catch (FormatException)
                {
                    _ipWarningProvider.Network = null;
                }
            }
            else
            {
                _ipWarningProvider.Network = null;
            }

            if (_chkCambiarConexion.Checked && !_chkDefaultMulicast.Checked)
            {
                try
                {
                    // An address that does not parse clears the warning here and is left for
                    // Validar to report as an error.
                    var multicastIp = IPAddress.Parse(GrupoMulticast);
                    if (!multicastIp.IsIPv4Multicast())
                    {
                        _simpleWarningProvider.SetError(_ipMulticast, GetString("configuradoremisorfrm.fuerarangomulticast.error"));
                    }
                    else
                    {
                        _simpleWarningProvider.SetError(_ipMulticast, null);
                    }                       
                }
                catch (FormatException)
                {
                    _simpleWarningProvider.SetError(_ipMulticast, null);
                }
            }
        }

        private void _chkDhcp_CheckedChanged(object sender, EventArgs e)
        {
            OnDhcpCambio();
        }

        #endregion

        /// <summary>
        /// The radio buttons follow the change box, and OnDhcpCambio then sets the address group,
        /// so one call keeps both levels in step.
        /// </summary>
        private void OnCambiarConfiguracionRedCambio()
        {
            bool estado = _chkCambiarConfiguracionRed.Checked;
            _opUseDhcp.Enabled = estado;
            _opUseStaticNetwork.Enabled = estado;
            OnDhcpCambio();
        }

        private void OnCambiarNombreCambio()
        {
            bool estado = _chkCambiarNombre.Checked;
            // Only the text box is set here. The Enabled binding added later in Init then decides
            // it from the default-name box.
            _txNombre.Enabled = estado;
        }

        private void _chkCambiarConexion_CheckedChanged(object sender, EventArgs e)
        {
            OnCambiarConexionCambio();
        }

        private void _chkCambiarPuertosAudio_CheckedChanged(object sender, EventArgs e)
        {
            OnCambiarPuertosAudioCambio();
        }

        /// <summary>
        /// The default checkboxes follow the "change connection" box. The three handlers are run
        /// again because each input's Enabled state depends on both boxes.
        /// </summary>
        private void OnCambiarConexionCambio()
        {
            var estado = _chkCambiarConexion.Checked;
            // The audio default box is not part of this chain; OnCambiarPuertosAudioCambio handles
            // it.
            _chkDefaultMulicast.Enabled = _chkDefaultTtl.Enabled = _chkDefaultPuertoBase.Enabled = estado;
            OnDefaultPuertoBaseCambio();
            OnDefaultMulticastCambio();
            OnDefaultTTLCambio();
        }

        /// <summary>
        /// The audio-port input depends on both the "change" box and the default box, so its state
        /// is recomputed here.
        /// </summary>
        private void OnCambiarPuertosAudioCambio()
        {
            var estado = _chkCambiarPuertosAudio.Checked;
            _chkDefaultPuertosAudio.Enabled = estado;
            OnDefaultPuertosAudioCambio();
        }

        /// <summary>
        /// Address errors are shown on the labels rather than on the address controls.
        /// ConfiguracionRedFieldName points at the whole network group.
        /// </summary>
        protected override void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
            base.OnErrorMapping(fieldControlMap);
            // IDictionary.Add throws on a duplicate key, so each field key can be registered only
            // once, after whatever the base class adds.
            fieldControlMap.Add("Nombre", _txNombre);
            fieldControlMap.Add("IP", this._lbIP);
            fieldControlMap.Add("PuertaEnlace", this._lbPuertaEnlace);
            fieldControlMap.Add("MascaraRed", this._lbMascaraRed);
            fieldControlMap.Add(ConfiguracionRedFieldName, this._gboxNetworkParams);
            fieldControlMap.Add("GrupoMulticast", this._ipMulticast);
            fieldControlMap.Add("PuertoBase", _nudPuertoBase);
            fieldControlMap.Add("PuertosAudio", _txPuertosAudio);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container also disposes _simpleWarningProvider, which was created
                // inside it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfiguradorOfflineDialog));
            this._chkCambiarConfiguracionRed = new System.Windows.Forms.CheckBox();
            this._ipaddrIP = new DorteVik.IPAddressControl();
            this._ipaddrPuertaEnlace = new DorteVik.IPAddressControl();
            this._lbMascaraRed = new System.Windows.Forms.Label();
            this._lbPuertaEnlace = new System.Windows.Forms.Label();
            this._lbIP = new System.Windows.Forms.Label();
            this._ipaddrMascaraRed = new DorteVik.IPAddressControl();
            this._chkCambiarNombre = new System.Windows.Forms.CheckBox();
            this._txNombre = new System.Windows.Forms.TextBox();
            this._gboxNetworkParams = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._chkCambiarConexion = new System.Windows.Forms.CheckBox();
            this._gboxMulticast = new System.Windows.Forms.GroupBox();
            this._chkDefaultMulicast = new System.Windows.Forms.CheckBox();
            this._ipMulticast = new DorteVik.IPAddressControl();
            this._lbInfoMulticast = new System.Windows.Forms.Label();
            this._gboxTtl = new System.Windows.Forms.GroupBox();
            this._nudTTL = new System.Windows.Forms.NumericUpDown();
            this._chkDefaultTtl = new System.Windows.Forms.CheckBox();
            this._lbInfoTtl = new System.Windows.Forms.Label();
            this._gboxPuertosCom = new System.Windows.Forms.GroupBox();
            this._nudPuertoBase = new System.Windows.Forms.NumericUpDown();
            this._chkDefaultPuertoBase = new System.Windows.Forms.CheckBox();
            this._lbInfoPuertosCom = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._lbExplicacion1 = new System.Windows.Forms.Label();
            this._lbExplicacion2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._chkDefaultNombre = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._ipWarningProvider = new AoComponents.UI.IPAddressWarningProvider();
            this._opUseStaticNetwork = new System.Windows.Forms.RadioButton();
            this._opUseDhcp = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this._gboxPuertosAudio = new System.Windows.Forms.GroupBox();
            this._chkCambiarPuertosAudio = new System.Windows.Forms.CheckBox();
            this._btAyudaPuertoAudio = new System.Windows.Forms.Button();
            this._chkDefaultPuertosAudio = new System.Windows.Forms.CheckBox();
            this._txPuertosAudio = new System.Windows.Forms.TextBox();
            this._lbInfoPuertosAudio = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this._btExportar = new System.Windows.Forms.Button();
            this._btSalir = new System.Windows.Forms.Button();
            this._simpleWarningProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._gboxNetworkParams.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this._gboxMulticast.SuspendLayout();
            this._gboxTtl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTTL)).BeginInit();
            this._gboxPuertosCom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPuertoBase)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this._gboxPuertosAudio.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._simpleWarningProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _chkCambiarConfiguracionRed
            // 
            this._chkCambiarConfiguracionRed.AutoSize = true;
            this._chkCambiarConfiguracionRed.Location = new System.Drawing.Point(16, 12);
            this._chkCambiarConfiguracionRed.Name = "_chkCambiarConfiguracionRed";
            this._chkCambiarConfiguracionRed.Size = new System.Drawing.Size(196, 17);
            this._chkCambiarConfiguracionRed.TabIndex = 18;
            this._chkCambiarConfiguracionRed.Text = "_CAMBIAR_PARAMETROS_RED_";
            this._chkCambiarConfiguracionRed.UseVisualStyleBackColor = true;
            this._chkCambiarConfiguracionRed.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _ipaddrIP
            // 
            this._ipaddrIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ipaddrIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrIP.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrIP.IPAddress")));
            this._ipaddrIP.Location = new System.Drawing.Point(182, 17);
            this._ipaddrIP.Name = "_ipaddrIP";
            this._ipaddrIP.Size = new System.Drawing.Size(107, 20);
            this._ipaddrIP.TabIndex = 0;
            this._ipaddrIP.Text = "0.0.0.0";
            this._ipaddrIP.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _ipaddrPuertaEnlace
            // 
            this._ipaddrPuertaEnlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ipaddrPuertaEnlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrPuertaEnlace.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrPuertaEnlace.IPAddress")));
            this._ipaddrPuertaEnlace.Location = new System.Drawing.Point(182, 82);
            this._ipaddrPuertaEnlace.Name = "_ipaddrPuertaEnlace";
            this._ipaddrPuertaEnlace.Size = new System.Drawing.Size(107, 20);
            this._ipaddrPuertaEnlace.TabIndex = 2;
            this._ipaddrPuertaEnlace.Text = "0.0.0.0";
            this._ipaddrPuertaEnlace.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbMascaraRed
            // 
            this._lbMascaraRed.AutoSize = true;
            this._lbMascaraRed.Location = new System.Drawing.Point(7, 52);
            this._lbMascaraRed.Name = "_lbMascaraRed";
            this._lbMascaraRed.Size = new System.Drawing.Size(100, 13);
            this._lbMascaraRed.TabIndex = 1;
            this._lbMascaraRed.Text = "_MASCARA_RED_";
            // 
            // _lbPuertaEnlace
            // 
            this._lbPuertaEnlace.AutoSize = true;
            this._lbPuertaEnlace.Location = new System.Drawing.Point(7, 85);
            this._lbPuertaEnlace.Name = "_lbPuertaEnlace";
            this._lbPuertaEnlace.Size = new System.Drawing.Size(111, 13);
            this._lbPuertaEnlace.TabIndex = 5;
            this._lbPuertaEnlace.Text = "_PUERTA_ENLACE_";
            // 
            // _lbIP
            // 
            this._lbIP.AutoSize = true;
            this._lbIP.Location = new System.Drawing.Point(7, 20);
            this._lbIP.Name = "_lbIP";
            this._lbIP.Size = new System.Drawing.Size(17, 13);
            this._lbIP.TabIndex = 0;
            this._lbIP.Text = "IP";
            // 
            // _ipaddrMascaraRed
            // 
            this._ipaddrMascaraRed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ipaddrMascaraRed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrMascaraRed.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrMascaraRed.IPAddress")));
            this._ipaddrMascaraRed.Location = new System.Drawing.Point(182, 49);
            this._ipaddrMascaraRed.Name = "_ipaddrMascaraRed";
            this._ipaddrMascaraRed.Size = new System.Drawing.Size(107, 20);
            this._ipaddrMascaraRed.TabIndex = 1;
            this._ipaddrMascaraRed.Text = "0.0.0.0";
            this._ipaddrMascaraRed.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _chkCambiarNombre
            // 
            this._chkCambiarNombre.AutoSize = true;
            this._chkCambiarNombre.Location = new System.Drawing.Point(13, 0);
            this._chkCambiarNombre.Name = "_chkCambiarNombre";
            this._chkCambiarNombre.Size = new System.Drawing.Size(139, 17);
            this._chkCambiarNombre.TabIndex = 0;
            this._chkCambiarNombre.Text = "_CAMBIAR_NOMBRE_";
            this._chkCambiarNombre.UseVisualStyleBackColor = true;
            this._chkCambiarNombre.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _txNombre
            // 
            this._txNombre.Location = new System.Drawing.Point(141, 24);
            this._txNombre.Name = "_txNombre";
            this._txNombre.Size = new System.Drawing.Size(232, 20);
            this._txNombre.TabIndex = 1;
            this._txNombre.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _gboxNetworkParams
            // 
            this._gboxNetworkParams.Controls.Add(this._ipaddrIP);
            this._gboxNetworkParams.Controls.Add(this._ipaddrPuertaEnlace);
            this._gboxNetworkParams.Controls.Add(this._lbMascaraRed);
            this._gboxNetworkParams.Controls.Add(this._lbPuertaEnlace);
            this._gboxNetworkParams.Controls.Add(this._lbIP);
            this._gboxNetworkParams.Controls.Add(this._ipaddrMascaraRed);
            this._gboxNetworkParams.Location = new System.Drawing.Point(32, 84);
            this._gboxNetworkParams.Name = "_gboxNetworkParams";
            this._gboxNetworkParams.Size = new System.Drawing.Size(299, 112);
            this._gboxNetworkParams.TabIndex = 14;
            this._gboxNetworkParams.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._chkCambiarConexion);
            this.groupBox2.Controls.Add(this._gboxMulticast);
            this.groupBox2.Controls.Add(this._gboxTtl);
            this.groupBox2.Controls.Add(this._gboxPuertosCom);
            this.groupBox2.Location = new System.Drawing.Point(10, 17);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(453, 375);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            // 
            // _chkCambiarConexion
            // 
            this._chkCambiarConexion.AutoSize = true;
            this._chkCambiarConexion.Location = new System.Drawing.Point(6, 0);
            this._chkCambiarConexion.Name = "_chkCambiarConexion";
            this._chkCambiarConexion.Size = new System.Drawing.Size(243, 17);
            this._chkCambiarConexion.TabIndex = 0;
            this._chkCambiarConexion.Text = "_CAMBIAR_CONFIGURACION_CONEXION_";
            this._chkCambiarConexion.UseVisualStyleBackColor = true;
            this._chkCambiarConexion.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _gboxMulticast
            // 
            this._gboxMulticast.Controls.Add(this._chkDefaultMulicast);
            this._gboxMulticast.Controls.Add(this._ipMulticast);
            this._gboxMulticast.Controls.Add(this._lbInfoMulticast);
            this._gboxMulticast.Location = new System.Drawing.Point(16, 19);
            this._gboxMulticast.Name = "_gboxMulticast";
            this._gboxMulticast.Size = new System.Drawing.Size(422, 114);
            this._gboxMulticast.TabIndex = 7;
            this._gboxMulticast.TabStop = false;
            this._gboxMulticast.Text = "_DIR_MULTICAST_";
            // 
            // _chkDefaultMulicast
            // 
            this._chkDefaultMulicast.AutoSize = true;
            this._chkDefaultMulicast.Location = new System.Drawing.Point(20, 79);
            this._chkDefaultMulicast.Name = "_chkDefaultMulicast";
            this._chkDefaultMulicast.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultMulicast.TabIndex = 0;
            this._chkDefaultMulicast.Text = "checkBox3";
            this._chkDefaultMulicast.UseVisualStyleBackColor = true;
            this._chkDefaultMulicast.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _ipMulticast
            // 
            this._ipMulticast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipMulticast.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipMulticast.IPAddress")));
            this._ipMulticast.Location = new System.Drawing.Point(138, 76);
            this._ipMulticast.Name = "_ipMulticast";
            this._ipMulticast.Size = new System.Drawing.Size(160, 20);
            this._ipMulticast.TabIndex = 1;
            this._ipMulticast.Text = "0.0.0.0";
            this._ipMulticast.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbInfoMulticast
            // 
            this._lbInfoMulticast.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbInfoMulticast.Location = new System.Drawing.Point(16, 25);
            this._lbInfoMulticast.Name = "_lbInfoMulticast";
            this._lbInfoMulticast.Size = new System.Drawing.Size(390, 44);
            this._lbInfoMulticast.TabIndex = 2;
            this._lbInfoMulticast.Text = "label3";
            // 
            // _gboxTtl
            // 
            this._gboxTtl.Controls.Add(this._nudTTL);
            this._gboxTtl.Controls.Add(this._chkDefaultTtl);
            this._gboxTtl.Controls.Add(this._lbInfoTtl);
            this._gboxTtl.Location = new System.Drawing.Point(16, 255);
            this._gboxTtl.Name = "_gboxTtl";
            this._gboxTtl.Size = new System.Drawing.Size(422, 105);
            this._gboxTtl.TabIndex = 8;
            this._gboxTtl.TabStop = false;
            this._gboxTtl.Text = "_TTL_";
            // 
            // _nudTTL
            // 
            this._nudTTL.Location = new System.Drawing.Point(180, 73);
            this._nudTTL.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this._nudTTL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._nudTTL.Name = "_nudTTL";
            this._nudTTL.Size = new System.Drawing.Size(77, 20);
            this._nudTTL.TabIndex = 1;
            this._nudTTL.Value = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this._nudTTL.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _chkDefaultTtl
            // 
            this._chkDefaultTtl.AutoSize = true;
            this._chkDefaultTtl.Location = new System.Drawing.Point(19, 76);
            this._chkDefaultTtl.Name = "_chkDefaultTtl";
            this._chkDefaultTtl.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultTtl.TabIndex = 0;
            this._chkDefaultTtl.Text = "checkBox4";
            this._chkDefaultTtl.UseVisualStyleBackColor = true;
            this._chkDefaultTtl.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbInfoTtl
            // 
            this._lbInfoTtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbInfoTtl.Location = new System.Drawing.Point(16, 26);
            this._lbInfoTtl.Name = "_lbInfoTtl";
            this._lbInfoTtl.Size = new System.Drawing.Size(390, 40);
            this._lbInfoTtl.TabIndex = 3;
            this._lbInfoTtl.Text = "label4";
            // 
            // _gboxPuertosCom
            // 
            this._gboxPuertosCom.Controls.Add(this._nudPuertoBase);
            this._gboxPuertosCom.Controls.Add(this._chkDefaultPuertoBase);
            this._gboxPuertosCom.Controls.Add(this._lbInfoPuertosCom);
            this._gboxPuertosCom.Location = new System.Drawing.Point(17, 139);
            this._gboxPuertosCom.Name = "_gboxPuertosCom";
            this._gboxPuertosCom.Size = new System.Drawing.Size(421, 110);
            this._gboxPuertosCom.TabIndex = 5;
            this._gboxPuertosCom.TabStop = false;
            this._gboxPuertosCom.Text = "_PUERTOS_COMM_";
            // 
            // _nudPuertoBase
            // 
            this._nudPuertoBase.Location = new System.Drawing.Point(137, 80);
            this._nudPuertoBase.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._nudPuertoBase.Minimum = new decimal(new int[] {
            1025,
            0,
            0,
            0});
            this._nudPuertoBase.Name = "_nudPuertoBase";
            this._nudPuertoBase.Size = new System.Drawing.Size(77, 20);
            this._nudPuertoBase.TabIndex = 1;
            this._nudPuertoBase.Value = new decimal(new int[] {
            1025,
            0,
            0,
            0});
            this._nudPuertoBase.ValueChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _chkDefaultPuertoBase
            // 
            this._chkDefaultPuertoBase.AutoSize = true;
            this._chkDefaultPuertoBase.Location = new System.Drawing.Point(19, 83);
            this._chkDefaultPuertoBase.Name = "_chkDefaultPuertoBase";
            this._chkDefaultPuertoBase.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultPuertoBase.TabIndex = 0;
            this._chkDefaultPuertoBase.Text = "checkBox1";
            this._chkDefaultPuertoBase.UseVisualStyleBackColor = true;
            this._chkDefaultPuertoBase.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbInfoPuertosCom
            // 
            this._lbInfoPuertosCom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbInfoPuertosCom.Location = new System.Drawing.Point(16, 25);
            this._lbInfoPuertosCom.Name = "_lbInfoPuertosCom";
            this._lbInfoPuertosCom.Size = new System.Drawing.Size(390, 41);
            this._lbInfoPuertosCom.TabIndex = 1;
            this._lbInfoPuertosCom.Text = "label1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(508, 519);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._lbExplicacion1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._lbExplicacion2, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(237, 83);
            this.tableLayoutPanel1.TabIndex = 24;
            // 
            // _lbExplicacion1
            // 
            this._lbExplicacion1.AutoSize = true;
            this._lbExplicacion1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbExplicacion1.Location = new System.Drawing.Point(6, 3);
            this._lbExplicacion1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._lbExplicacion1.Name = "_lbExplicacion1";
            this._lbExplicacion1.Size = new System.Drawing.Size(225, 13);
            this._lbExplicacion1.TabIndex = 18;
            this._lbExplicacion1.Text = "_explicacion_principal_de_la_movida_";
            // 
            // _lbExplicacion2
            // 
            this._lbExplicacion2.AutoSize = true;
            this._lbExplicacion2.Location = new System.Drawing.Point(6, 19);
            this._lbExplicacion2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
            this._lbExplicacion2.Name = "_lbExplicacion2";
            this._lbExplicacion2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this._lbExplicacion2.Size = new System.Drawing.Size(113, 55);
            this._lbExplicacion2.TabIndex = 23;
            this._lbExplicacion2.Text = "_explicacion_proceso:\r\n- paso 1\r\n- paso 2\r\n- paso 3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Location = new System.Drawing.Point(3, 92);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(475, 62);
            this.panel2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this._chkDefaultNombre);
            this.groupBox1.Controls.Add(this._chkCambiarNombre);
            this.groupBox1.Controls.Add(this._txNombre);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(469, 56);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // _chkDefaultNombre
            // 
            this._chkDefaultNombre.AutoSize = true;
            this._chkDefaultNombre.Location = new System.Drawing.Point(23, 26);
            this._chkDefaultNombre.Name = "_chkDefaultNombre";
            this._chkDefaultNombre.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultNombre.TabIndex = 2;
            this._chkDefaultNombre.Text = "checkBox2";
            this._chkDefaultNombre.UseVisualStyleBackColor = true;
            this._chkDefaultNombre.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this._ipWarningProvider);
            this.panel1.Controls.Add(this._opUseStaticNetwork);
            this.panel1.Controls.Add(this._opUseDhcp);
            this.panel1.Controls.Add(this._chkCambiarConfiguracionRed);
            this.panel1.Controls.Add(this._gboxNetworkParams);
            this.panel1.Location = new System.Drawing.Point(3, 160);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(418, 205);
            this.panel1.TabIndex = 1;
            // 
            // _ipWarningProvider
            // 
            this._ipWarningProvider.AddressName = "IP";
            this._ipWarningProvider.AutoSize = true;
            this._ipWarningProvider.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ipWarningProvider.CheckPrivateRange = true;
            this._ipWarningProvider.CheckSubnet = true;
            this._ipWarningProvider.Location = new System.Drawing.Point(27, 202);
            this._ipWarningProvider.Name = "_ipWarningProvider";
            this._ipWarningProvider.Network = null;
            this._ipWarningProvider.Size = new System.Drawing.Size(388, 0);
            this._ipWarningProvider.TabIndex = 19;
            // 
            // _opUseStaticNetwork
            // 
            this._opUseStaticNetwork.AutoSize = true;
            this._opUseStaticNetwork.Location = new System.Drawing.Point(32, 61);
            this._opUseStaticNetwork.Name = "_opUseStaticNetwork";
            this._opUseStaticNetwork.Size = new System.Drawing.Size(69, 17);
            this._opUseStaticNetwork.TabIndex = 1;
            this._opUseStaticNetwork.Text = "_STATIC";
            this._opUseStaticNetwork.UseVisualStyleBackColor = true;
            this._opUseStaticNetwork.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _opUseDhcp
            // 
            this._opUseDhcp.AutoSize = true;
            this._opUseDhcp.Checked = true;
            this._opUseDhcp.Location = new System.Drawing.Point(32, 35);
            this._opUseDhcp.Name = "_opUseDhcp";
            this._opUseDhcp.Size = new System.Drawing.Size(55, 17);
            this._opUseDhcp.TabIndex = 0;
            this._opUseDhcp.TabStop = true;
            this._opUseDhcp.Text = "DHCP";
            this._opUseDhcp.UseVisualStyleBackColor = true;
            this._opUseDhcp.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._gboxPuertosAudio);
            this.panel3.Location = new System.Drawing.Point(3, 371);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(475, 130);
            this.panel3.TabIndex = 2;
            // 
            // _gboxPuertosAudio
            // 
            this._gboxPuertosAudio.Controls.Add(this._chkCambiarPuertosAudio);
            this._gboxPuertosAudio.Controls.Add(this._btAyudaPuertoAudio);
            this._gboxPuertosAudio.Controls.Add(this._chkDefaultPuertosAudio);
            this._gboxPuertosAudio.Controls.Add(this._txPuertosAudio);
            this._gboxPuertosAudio.Controls.Add(this._lbInfoPuertosAudio);
            this._gboxPuertosAudio.Location = new System.Drawing.Point(7, 13);
            this._gboxPuertosAudio.Name = "_gboxPuertosAudio";
            this._gboxPuertosAudio.Size = new System.Drawing.Size(456, 105);
            this._gboxPuertosAudio.TabIndex = 6;
            this._gboxPuertosAudio.TabStop = false;
            // 
            // _chkCambiarPuertosAudio
            // 
            this._chkCambiarPuertosAudio.AutoSize = true;
            this._chkCambiarPuertosAudio.Location = new System.Drawing.Point(9, 1);
            this._chkCambiarPuertosAudio.Name = "_chkCambiarPuertosAudio";
            this._chkCambiarPuertosAudio.Size = new System.Drawing.Size(184, 17);
            this._chkCambiarPuertosAudio.TabIndex = 0;
            this._chkCambiarPuertosAudio.Text = "_CAMBIAR_PUERTOS_AUDIO_";
            this._chkCambiarPuertosAudio.UseVisualStyleBackColor = true;
            this._chkCambiarPuertosAudio.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _btAyudaPuertoAudio
            // 
            this._btAyudaPuertoAudio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btAyudaPuertoAudio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btAyudaPuertoAudio.Location = new System.Drawing.Point(375, 77);
            this._btAyudaPuertoAudio.Name = "_btAyudaPuertoAudio";
            this._btAyudaPuertoAudio.Size = new System.Drawing.Size(75, 23);
            this._btAyudaPuertoAudio.TabIndex = 3;
            this._btAyudaPuertoAudio.Text = "button2";
            this._btAyudaPuertoAudio.UseVisualStyleBackColor = true;
            // 
            // _chkDefaultPuertosAudio
            // 
            this._chkDefaultPuertosAudio.AutoSize = true;
            this._chkDefaultPuertosAudio.Location = new System.Drawing.Point(19, 79);
            this._chkDefaultPuertosAudio.Name = "_chkDefaultPuertosAudio";
            this._chkDefaultPuertosAudio.Size = new System.Drawing.Size(80, 17);
            this._chkDefaultPuertosAudio.TabIndex = 1;
            this._chkDefaultPuertosAudio.Text = "checkBox2";
            this._chkDefaultPuertosAudio.UseVisualStyleBackColor = true;
            this._chkDefaultPuertosAudio.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _txPuertosAudio
            // 
            this._txPuertosAudio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txPuertosAudio.Location = new System.Drawing.Point(137, 79);
            this._txPuertosAudio.MaxLength = 128;
            this._txPuertosAudio.Name = "_txPuertosAudio";
            this._txPuertosAudio.Size = new System.Drawing.Size(232, 20);
            this._txPuertosAudio.TabIndex = 2;
            this._txPuertosAudio.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _lbInfoPuertosAudio
            // 
            this._lbInfoPuertosAudio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lbInfoPuertosAudio.Location = new System.Drawing.Point(16, 27);
            this._lbInfoPuertosAudio.Name = "_lbInfoPuertosAudio";
            this._lbInfoPuertosAudio.Size = new System.Drawing.Size(425, 35);
            this._lbInfoPuertosAudio.TabIndex = 1;
            this._lbInfoPuertosAudio.Text = "label2";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBox2);
            this.panel4.Location = new System.Drawing.Point(3, 507);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(475, 405);
            this.panel4.TabIndex = 3;
            // 
            // _btExportar
            // 
            this._btExportar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btExportar.Location = new System.Drawing.Point(365, 537);
            this._btExportar.Name = "_btExportar";
            this._btExportar.Size = new System.Drawing.Size(75, 23);
            this._btExportar.TabIndex = 1;
            this._btExportar.Text = "_EXPORTAR_";
            this._btExportar.UseVisualStyleBackColor = true;
            // 
            // _btSalir
            // 
            this._btSalir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btSalir.Location = new System.Drawing.Point(446, 537);
            this._btSalir.Name = "_btSalir";
            this._btSalir.Size = new System.Drawing.Size(75, 23);
            this._btSalir.TabIndex = 2;
            this._btSalir.Text = "_SALIR_";
            this._btSalir.UseVisualStyleBackColor = true;
            // 
            // _simpleWarningProvider
            // 
            this._simpleWarningProvider.ContainerControl = this;
            // 
            // ConfiguradorOfflineDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 572);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._btExportar);
            this.Controls.Add(this._btSalir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfiguradorOfflineDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConfiguradorOffline";
            this._gboxNetworkParams.ResumeLayout(false);
            this._gboxNetworkParams.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this._gboxMulticast.ResumeLayout(false);
            this._gboxMulticast.PerformLayout();
            this._gboxTtl.ResumeLayout(false);
            this._gboxTtl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTTL)).EndInit();
            this._gboxPuertosCom.ResumeLayout(false);
            this._gboxPuertosCom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudPuertoBase)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this._gboxPuertosAudio.ResumeLayout(false);
            this._gboxPuertosAudio.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._simpleWarningProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
