/*
 * Shows a device's SIP settings and relay activations as typed properties that a controller reads
 * and writes through ISipView. Edits in any input control or grid cell call the controller's
 * RefrescarCambios, and so do property setters, because writing a control's Text or Value raises
 * the same change events. The enable checkbox drives the Enabled state of the server, relay and
 * options groups through data bindings. The Reles array drives the grid's rows and the relay
 * group's visibility. SetController has to run before any control changes, since Control_Changed
 * calls the controller without a null check.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Model;
using TelveRel;
using TelveRel.Bindings;
using System;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public partial class SipPage : UserControlBase, ISipView, IHasErrorFields
    {
        #region Atributos

        /// <summary>
        /// Set by SetController and cleared by DisposeController; only the grid handler tolerates
        /// it being null.
        /// </summary>
        private ISipController _controller;
        private RelayActivation[] _reles;
        /// <summary>
        /// Backing value for EstadoConexion; the status label text is derived from it on every set.
        /// </summary>
        private SipState _estadoConexion;

        private Dictionary<string, string[]> _errores = new Dictionary<string, string[]>();

        #endregion

        #region Constructor

        public SipPage()
        {
            // Must run first: the bindings and handlers below reference controls that are created
            // here.
            this.InitializeComponent();

            // Unchecking the enable checkbox disables the server, relay and options groups
            // together, because their Enabled values follow Checked.
            _gboxServidor.DataBindings.Add(nameof(_gboxServidor.Enabled), _chkSipActivado, nameof(_chkSipActivado.Checked));
            _gboxRelesSip.DataBindings.Add(nameof(_gboxRelesSip.Enabled), _chkSipActivado, nameof(_chkSipActivado.Checked));
            _gboxSipOpciones.DataBindings.Add(nameof(_gboxSipOpciones.Enabled), _chkSipActivado, nameof(_chkSipActivado.Checked));
            
            // Clears the ReadOnly flags the designer put on the grid and its columns, so the
            // activation checkboxes can be toggled.
            ConfigureGridViewForEditLastColumn(_relesGridView);
            // Both formatting handlers run for every cell; each acts only on its own column index
            // (0 and 1).
            _relesGridView.CellFormatting += _relesGridView_CellFormatting_PositionColumn;
            _relesGridView.CellFormatting += _relesGridView_CellFormatting_NameColumn;
            _relesGridView.CellValueChanged += _relesGridView_CellValueChanged;

            // The grid's DataSource follows Reles, and the relay group is shown only while Reles
            // is not empty. A null or empty array hides the group.
            // With formatting on, a null Reles reaches the grid as null (Mono passes DBNull
            // otherwise, which a grid refuses).
            _relesGridView.DataBindings.Add("DataSource", this, nameof(Reles), true);
            _gboxRelesSip.AddBinding("Visible", this, nameof(Reles)).FormatAsNotEmpty();
        }

        #endregion

        #region Comportamiento

        private void _ipaddrIP_LostFocus(object sender, EventArgs e)
        {
            _ipaddrIP.Text = _ipaddrIP.Text;
        }

        #endregion Componente

        #region Localizacion


        protected override void LoadCultureResources()
        {
            // Calls the base first, then replaces the designer placeholder texts such as
            // "_SERVER_" with localized strings.
            base.LoadCultureResources();
            _chkSipActivado.Text = base.GetString("common.activado");
            _lbEstadoSipCaption.Text = base.GetString(("configuraciondispositivofrm.estadoactualsip.text"));
            _gboxRelesSip.Text = base.GetString(("configuraciondispositivofrm.relessip.text"));
            _gboxSipOpciones.Text = base.GetString(("common.opciones"));
            _lbVolumenSip.Text = base.GetString(("configuraciondispositivofrm.volumensip.text"));
            _gboxServidor.Text = base.GetString(("common.servidor"));
            _lbSipPassword.Text = base.GetString(("common.password"));
            _lbSipUsuario.Text = base.GetString(("common.usuario"));
            _lbPuertoSip.Text = base.GetString(("common.puerto"));
            _lbRangoPuertosAudioSip.Text = base.GetString(("configuraciondispositivofrm.puertosaudiosip.text"));
        }
        #endregion

        #region ISipView

        #region Públicas
        public bool EstaActivado
        {
            get { return _chkSipActivado.Checked; }
            set { _chkSipActivado.Checked = value; }
        }

        public SipState EstadoConexion
        {
            get { return _estadoConexion; }
            // Stores the state and immediately refreshes the label; for example, Registered shows
            // the "registrado" text.
            set
            {
                _estadoConexion = value;
                _lbEstadoSipActual.Text = GetTextoEstadoSip(value);
            }
        }

        public string IP
        {
            get { return (_ipaddrIP.Text); }
            set { (_ipaddrIP.Text) = value; }
        }

        public string Password
        {
            get { return _txSipPassword.Text; }
            set { _txSipPassword.Text = value; }
        }

        public UInt16 Puerto
        {
            // An empty box reads as 0. The setter writes the decimal digits, which raises
            // TextChanged and so notifies the controller.
            get { return ParsePortOrDefault(_txSipServerPort.Text); }
            set { _txSipServerPort.Text = Convert.ToString(value); }
        }

        public UInt16 PuertoAudioInicio
        {
            get {  return ParsePortOrDefault(_txPuertoAudioInicio.Text); }
            set { _txPuertoAudioInicio.Text = Convert.ToString(value); }
        }

        public UInt16 PuertoAudioFin
        {
            get { return ParsePortOrDefault(_txPuertoAudioFin.Text); }
            set { _txPuertoAudioFin.Text = Convert.ToString(value); }
        }

        public RelayActivation[] Reles
        {
            get { return _reles; }
            // Goes through SetProperty so the constructor's bindings, the grid DataSource and the
            // group visibility, follow the new array.
            set { SetProperty(ref _reles, value); }
        }

        public string Usuario
        {
            get { return _txSipUsuario.Text; }
            set { _txSipUsuario.Text = value; }
        }

        public int Volumen
        {
            // The designer leaves the NumericUpDown at its default 0 to 100 range, so the setter
            // throws ArgumentOutOfRangeException outside it.
            get { return Convert.ToInt32(_nudVolumenSip.Value); }
            set { _nudVolumenSip.Value = Convert.ToDecimal(value); }
        }
        #endregion

        #region De TelveRel.IView

        public void DisposeController()
        {
            // After this call the grid's handler skips notification through its null-conditional
            // call.
            _controller = null;
        }

        public void SetController(object controller)
        {
            _controller = (ISipController)controller;
        }

        #endregion

        #endregion

        #region Comportamiento

        private string GetTextoEstadoSip(SipState estado)
        {
            // Maps the four known states to their texts; any other value, including undefined enum
            // values, shows the error text.
            switch (estado)
            {
                case SipState.Disconnected:
                    return base.GetString("configuraciondispositivofrm.estadosip.desconectado.text");
                case SipState.CallInProgress:
                    return base.GetString("configuraciondispositivofrm.estadosip.llamando.text");
                case SipState.Registered:
                    return base.GetString("configuraciondispositivofrm.estadosip.registrado.text");
                case SipState.Registering:
                    return base.GetString("configuraciondispositivofrm.estadosip.procesoregistro.text");
                default:
                    return base.GetString("configuraciondispositivofrm.estadosip.error.text");
            }
        }

        /// <summary>
        /// Shared by every input control wired in the designer, so any edit asks the controller to
        /// refresh.
        /// </summary>
        private void Control_Changed(object sender, EventArgs e)
        {
            _controller.RefrescarCambios();
        }

        #endregion

        /// <summary>
        /// Errors reported for these property names are shown on the field labels. Both audio ports
        /// share the range label. IDictionary.Add throws if the base has already mapped one of
        /// these names.
        /// </summary>
        protected override void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
            base.OnErrorMapping(fieldControlMap);

            fieldControlMap.Add(nameof(IP), _lbServerIP);
            fieldControlMap.Add(nameof(Usuario), _lbSipUsuario);
            fieldControlMap.Add(nameof(Password), _lbSipPassword);
            fieldControlMap.Add(nameof(Puerto), _lbPuertoSip);
            fieldControlMap.Add(nameof(PuertoAudioInicio), _lbRangoPuertosAudioSip);
            fieldControlMap.Add(nameof(PuertoAudioFin), _lbRangoPuertosAudioSip);
        }

        #region Métodos

        private void _relesGridView_CellFormatting_PositionColumn(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // Reads Name by reflection, so any bound item type with a string Name property
                // works here.
                object item = _relesGridView.Rows[e.RowIndex].DataBoundItem;
                string name = (string)item.GetType().GetProperty(nameof(Model.RelayActivation.Name)).GetValue(item);
                // Replaces the bound value with the humanized position, for example "2/3".
                e.Value = GetSensorIndex(name);
                e.FormattingApplied = true;
            }
        }

        private void _relesGridView_CellFormatting_NameColumn(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Falls back to a localized sensor name only when the Alias value is blank.
            if (e.ColumnIndex == 1 && string.IsNullOrWhiteSpace((string)e.Value))
            {
                object item = _relesGridView.Rows[e.RowIndex].DataBoundItem;
                string name = (string)item.GetType().GetProperty(nameof(Model.RelayActivation.Name)).GetValue(item);
                e.Value = LocalizeSensorName(name);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Both extracted indexes are made one-based. A raw board index of -1 or lower gives
        /// boardIndex &lt;= 0, so only the sensor number is shown: raw sensor 4 gives "5". Raw
        /// board 1 with sensor 2 gives "2/3".
        /// </summary>
        private static string GetSensorIndex(string sensorName)
        {
            // NOTA: i+1 --> humanizar el índice
            int boardIndex = SensorNameFieldsExtractor.GetBoardIndex(sensorName) + 1;
            int sensorIndex = SensorNameFieldsExtractor.GetSensorIndex(sensorName) + 1;
            if (boardIndex <= 0)
                return sensorIndex.ToString();
            else
                return $"{boardIndex}/{sensorIndex}";
        }

        /// <summary>
        /// Uses the same one-based mapping as GetSensorIndex, but formats it through localized
        /// strings, with one template for the board-less case and one for board plus sensor.
        /// </summary>
        public string LocalizeSensorName(string sensorName)
        {
            // NOTA: i+1 --> humanizar el índice
            int boardIndex = SensorNameFieldsExtractor.GetBoardIndex(sensorName) + 1;
            int sensorIndex = SensorNameFieldsExtractor.GetSensorIndex(sensorName) + 1;
            if (boardIndex <= 0)
                return GetString("common.sensornumero", sensorIndex);
            else
                return GetString("common.modulo_sensor_xy", boardIndex, sensorIndex);
        }

        private void _relesGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Fires when an activation checkbox is committed.
            _controller?.RefrescarCambios();
        }

        private static void ConfigureGridViewForEditLastColumn(DataGridView gridView)
        {
            gridView.ReadOnly = false;
            foreach(DataGridViewColumn column in gridView.Columns)
                column.ReadOnly = false;
            gridView.Columns[gridView.Columns.Count - 1].ReadOnly = false;
        }

        private static UInt16 ParsePortOrDefault(string value, UInt16 _default = 0)
        {
            // Blank or whitespace text yields the default. Otherwise the value is parsed as
            // unsigned, and values above 65535 are clamped: "99999" becomes 65535.
            if (string.IsNullOrWhiteSpace(value))
                return _default;
            // Throws FormatException on non-digit text; the "99999" mask limits these boxes to
            // digits.
            UInt32 port = Convert.ToUInt32(value);
            if (port > UInt16.MaxValue)
                return UInt16.MaxValue;
            return (UInt16)port;
        }

        #endregion Métodos

        private void MaskedTextBox_Port_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var maskedTextBox = (MaskedTextBox)sender;
            // Normalizes the box when focus leaves: "70000" becomes "65535" and blank becomes "0".
            // The rewrite raises TextChanged, so the controller is notified again.
            maskedTextBox.Text = Convert.ToString(ParsePortOrDefault(maskedTextBox.Text));
        }
    }
}
