/*
 * Shows three grids (relay rest state, relays used for VoIP, and digital sensor activation) that
 * are filled by assigning Reles and Sensores. Their setters pass OnRelesChanged or
 * OnSensoresChanged to SetProperty, and those callbacks rebind the grids and size them to their
 * row count. Cell formatting fills blank aliases with localized names and fills the first column
 * with a 1-based board/position index read from each item's Name. Cell edits are committed as soon
 * as they become dirty, and value changes call RefrescarCambios on the controller when it also
 * implements IConfiguracionPage.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Model.IO;
using AoComponents.UI;
using Evbeto.AIP.IO.Sensors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public partial class EntradasSalidasPage : UserControlBase, IEntradasSalidasView
    {
        /// <summary>
        /// Starts as an empty array rather than null, so the Reles getter returns a usable array
        /// before any assignment.
        /// </summary>
        Relay[] _reles = new Relay[0];

        DigitalSensor[] _sensores = new DigitalSensor[0];

        /// <summary>
        /// Set by SetController and cleared by DisposeController; the handlers reach it through
        /// `?.`, so a null controller is tolerated.
        /// </summary>
        IEntradasSalidasController _controler;

        public EntradasSalidasPage()
        {
            // Must run first, because ConfigureGridViewColumns uses the columns and grids created
            // here.
            InitializeComponent();
            ConfigureGridViewColumns();

            // Group sizing runs on Load and uses the flow panel's client width at that moment.
            Load += (_, __) => FitGroupBoxesIntoScrollbarPanel();

            // Controles dependientes de SoportaRelesVoIP
            _gboxRelesVoip.DataBindings.Add("Visible", this, "SoportaRelesVoIP");
        }

        /// <summary>
        /// Column 1 is bound to Alias; when a relay's alias is blank, the relay's Name is shown
        /// localized through LocalizeRelayName instead.
        /// </summary>
        private void _activacionrelesGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 /* Columna _colNombreReleEstadoReposo */ &&
                string.IsNullOrWhiteSpace((string)e.Value))
            {
                // DataBoundItem is an element of the array set as DataSource, here Reles.
                var relay = _activacionRelesGridView.Rows[e.RowIndex].DataBoundItem as Relay;
                e.Value = LocalizeRelayName(relay.Name);
                e.FormattingApplied = true;
            }
        }

        private void _activacionRelesGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Same rule as the relay grids, for sensors: a blank Alias in column 1 is replaced by
        /// LocalizeSensorName of the sensor's Name.
        /// </summary>
        private void _sensoresGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var sensor = _sensoresGridView.Rows[e.RowIndex].DataBoundItem as DigitalSensor;
            if (e.ColumnIndex == 1 /* Columna _colNombreSensorActivacion */ &&
                string.IsNullOrWhiteSpace((string)e.Value))
            {
                e.Value = LocalizeSensorName(sensor.Name);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Despite its name, this handler is attached to all three grids in
        /// ConfigureGridViewColumns.
        /// </summary>
        private void _sensoresGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            (_controler as IConfiguracionPage)?.RefrescarCambios();
        }

        private void _voiprelesGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 /* Columna _colNombreReleVoip */  &&
                string.IsNullOrWhiteSpace((string)e.Value))
            {
                var relay = _voipRelesGridView.Rows[e.RowIndex].DataBoundItem as Relay;
                e.Value = LocalizeRelayName(relay.Name);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Muestra en la columna de posición el índice (módulo/posición) obtenido del nombre del elemento
        /// en lugar del valor interno
        /// </summary>
        private void GridView_CellFormatting_PositionColumn(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Column 0 has no DataPropertyName, so every row's shown value comes from this
            // handler.
            if (e.ColumnIndex == 0 /* Columna posición */)
            {
                var gridView = (DataGridView)sender;
                var dataItem = gridView.Rows[e.RowIndex].DataBoundItem;
                // The Name property is read through reflection, so one handler serves Relay and
                // DigitalSensor rows alike; each bound item must expose a public string Name.
                var name = (string)dataItem.GetType().GetProperty("Name").GetValue(dataItem);
                e.Value = GetSensorIndex(name);
                e.FormattingApplied = true;
            }
        }


        /// <summary>
        /// The extractor returns 0-based indexes, and 1 is added to each. For example, board 1 and
        /// position 3 give "2/4". A board index of -1 gives boardIndex 0, so only the position "4"
        /// is returned.
        /// </summary>
        private static string GetSensorIndex(string sensorName)
        {
            var boardIndex = SensorNameFieldsExtractor.GetBoardIndex(sensorName) + 1; // index = indexBase0 + 1
            var sensorIndex = SensorNameFieldsExtractor.GetSensorIndex(sensorName) + 1; // index = indexBase0 + 1
            if (boardIndex <= 0)
                return sensorIndex.ToString();
            else
                return $"{boardIndex}/{sensorIndex}";
        }

        private void ConfigureGridViewColumns()
        {
            // ValueMember "Value" has to match the type of the bound RestState/Activation values,
            // or the combo cells cannot show them.
            _colActivacionSensor.DataSource = ResourceManager.GetBindableFromEnum<Evbeto.AIP.IO.SensorActivation>().Get();
            _colActivacionSensor.DisplayMember = "Text";
            _colActivacionSensor.ValueMember = "Value";

            _colActivacionRele.DataSource = ResourceManager.GetBindableFromEnum<Evbeto.AIP.IO.RelayRestState>().Get();
            _colActivacionRele.DisplayMember = "Text";
            _colActivacionRele.ValueMember = "Value";

            // Each grid gets two CellFormatting handlers. One handles column 1 and the other
            // column 0, so they never format the same cell.
            _sensoresGridView.CellFormatting += _sensoresGridView_CellFormatting;
            _activacionRelesGridView.CellFormatting += _activacionrelesGridView_CellFormatting;
            _voipRelesGridView.CellFormatting += _voiprelesGridView_CellFormatting;

            _sensoresGridView.CellValueChanged += _sensoresGridView_CellValueChanged;
            _activacionRelesGridView.CellValueChanged += _sensoresGridView_CellValueChanged;
            _voipRelesGridView.CellValueChanged += _sensoresGridView_CellValueChanged;

            // Only the rest-state grid is limited to entering edit mode with F2; the other grids
            // keep the default edit mode.
            _activacionRelesGridView.EditMode = DataGridViewEditMode.EditOnF2;

            _activacionRelesGridView.CellValidated += _activacionRelesGridView_CellValidated;

            _sensoresGridView.CellFormatting += GridView_CellFormatting_PositionColumn;
            _activacionRelesGridView.CellFormatting += GridView_CellFormatting_PositionColumn;
            _voipRelesGridView.CellFormatting += GridView_CellFormatting_PositionColumn;

            // Committing on dirty state pushes a checkbox or combo change into the bound item at
            // once. That raises CellValueChanged, and so RefrescarCambios, without waiting for the
            // cell to lose focus.
            _sensoresGridView.CurrentCellDirtyStateChanged += GridView_CurrentCellDirtyStateChanged;
            _activacionRelesGridView.CurrentCellDirtyStateChanged += GridView_CurrentCellDirtyStateChanged;
            _voipRelesGridView.CurrentCellDirtyStateChanged += GridView_CurrentCellDirtyStateChanged;

            // The VoIP grid is not subscribed, because its last column is a checkbox rather than a
            // combo.
            _sensoresGridView.EditingControlShowing += GridView_EditingControlShowing;
            _activacionRelesGridView.EditingControlShowing += GridView_EditingControlShowing;
        }

        /// <summary>
        /// Mono's combo cells neither report the chosen item as a change nor parse their shown
        /// text back into the value, so the chosen value is written into the cell.
        /// </summary>
        private void GridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewComboBoxEditingControl combo)
            {
                // The grid can reuse its editing control, so the handler is removed before it is
                // added, which keeps it attached at most once.
                combo.SelectionChangeCommitted -= Combo_SelectionChangeCommitted;
                combo.SelectionChangeCommitted += Combo_SelectionChangeCommitted;
            }
        }

        private void Combo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var combo = (DataGridViewComboBoxEditingControl)sender;
            // The value written is SelectedValue, the enum Value, not the displayed Text.
            combo.EditingControlDataGridView.CurrentCell.Value = combo.SelectedValue;
        }

        private void GridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var gridView = sender as DataGridView;
            // CommitEdit clears the dirty flag, so the second dirty-state event this causes does
            // nothing.
            if (gridView.IsCurrentCellDirty)
            {
                gridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The designer makes the grids and their columns read-only; this lifts that before data is
        /// bound.
        /// </summary>
        private void ConfigureGridViewForEditLastColumn(DataGridView gridView)
        {
            gridView.ReadOnly = false;
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                column.ReadOnly = false;
            }
            gridView.Columns[gridView.Columns.Count-1].ReadOnly = false;
        }

        private void Control_AlgoCambio(object sender, EventArgs e)
        {
            (_controler as IConfiguracionPage)?.RefrescarCambios();
        }

        /// <summary>
        /// The minimum width is the panel's client width minus the vertical scrollbar width, so the
        /// groups fill the row whether or not the scrollbar shows. For example, a 301-pixel client
        /// width and a 17-pixel scrollbar give 284. The height is left at 0, so it is not
        /// constrained.
        /// </summary>
        private void FitGroupBoxesIntoScrollbarPanel()
        {
            var desiredSize = new Size
            {
                Width = _flowPanel.ClientRectangle.Width - SystemInformation.VerticalScrollBarWidth
            };
            _gboxReles.MinimumSize = desiredSize;
            _gboxRelesVoip.MinimumSize = desiredSize;
            _gboxSensores.MinimumSize = desiredSize;
        }

        /// <summary>
        /// Both relay grids bind to the same Reles array. Only the rest-state group is hidden when
        /// there are no rows, because the VoIP group's visibility is bound to SoportaRelesVoIP.
        /// </summary>
        private void OnRelesChanged()
        {
            ConfigureGridViewForEditLastColumn(_activacionRelesGridView);
            _activacionRelesGridView.DataSource = Reles;
            SetHeightToFitItems(_activacionRelesGridView, forceParentVisibility: true);

            ConfigureGridViewForEditLastColumn(_voipRelesGridView);
            _voipRelesGridView.DataSource = Reles;
            SetHeightToFitItems(_voipRelesGridView, forceParentVisibility: false);
        }

        /// <summary>
        /// The sensor group is hidden when Sensores is empty.
        /// </summary>
        private void OnSensoresChanged()
        {
            ConfigureGridViewForEditLastColumn(_sensoresGridView);
            _sensoresGridView.DataSource = Sensores;
            SetHeightToFitItems(_sensoresGridView, forceParentVisibility: true);
        }

        private bool _soportaRelesVoipMensajesDesdeMicrofono;
        bool _soportaRelesVoip;

        /// <summary>
        /// Derives the same indexes as GetSensorIndex, but formats them through localized
        /// templates: one with the position only, or one with module and position when a board
        /// index is present.
        /// </summary>
        public string LocalizeSensorName(string sensorName)
        {
            var boardIndex = SensorNameFieldsExtractor.GetBoardIndex(sensorName) + 1; // index = indexBase0 + 1
            var sensorIndex = SensorNameFieldsExtractor.GetSensorIndex(sensorName) + 1; // index = indexBase0 + 1
            if (boardIndex <= 0)
                return GetString("common.sensornumero", sensorIndex);
            else
                return GetString("common.modulo_sensor_xy", boardIndex, sensorIndex);
        }

        /// <summary>
        /// Same derivation as LocalizeSensorName, using the relay templates.
        /// </summary>
        public string LocalizeRelayName(string relayName)
        {
            var boardIndex = SensorNameFieldsExtractor.GetBoardIndex(relayName) + 1; // index = indexBase0 + 1
            var sensorIndex = SensorNameFieldsExtractor.GetSensorIndex(relayName) + 1; // index = indexBase0 + 1
            if (boardIndex <= 0)
                return GetString("common.relenumero", sensorIndex);
            else
                return GetString("common.modulo_rele_xy", boardIndex, sensorIndex);
        }

        /// <summary>
        /// The VoIP group's title is not set here; the SoportaRelesMensajeDesdeMicrofono setter
        /// sets it.
        /// </summary>
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            _gboxSensores.Text = GetString("ConfiguracionDispositivoFrm._gboxSensores.text");
            _gboxReles.Text = GetString("ConfiguracionDispositivoFrm._gboxReles.text");

            _colNombreReleEstadoReposo.HeaderText = GetString("common.nombre");
            _colNombreReleVoip.HeaderText = GetString("common.nombre");
            _colNombreSensorActivacion.HeaderText = GetString("common.nombre");
            _colActivacionRele.HeaderText = GetString("configuraciondispositivofrm.colreposorele.text");
            _colActivacionVoip.HeaderText = GetString("configuraciondispositivofrm.colreleusavoip.text");
            _colActivacionSensor.HeaderText = GetString("configuraciondispositivofrm.colactivacionsensores.text");
        }
          
        public Relay[] Reles
        {
            get { return _reles; }
            // Gives SetProperty OnRelesChanged as its callback, which rebinds and resizes both
            // relay grids.
            set { SetProperty(ref _reles, value, "Reles", () => OnRelesChanged()); }
        }

        public DigitalSensor[] Sensores
        {
            get { return _sensores; }
            // Gives SetProperty OnSensoresChanged as its callback, which rebinds and resizes the
            // sensor grid.
            set { SetProperty(ref _sensores, value, "Sensores", () => OnSensoresChanged()); }
        }

        /// <summary>
        /// The constructor binds the VoIP group's Visible to this property, so its value drives
        /// whether that group is shown.
        /// </summary>
        public bool SoportaRelesVoIP
        {
            get { return _soportaRelesVoip; }
            set { SetProperty(ref _soportaRelesVoip, value, "SoportaRelesVoIP", null); }
        }

        /// <summary>
        /// This setter bypasses SetProperty; it stores the flag and picks one of two localized
        /// titles for the VoIP group.
        /// </summary>
        public bool SoportaRelesMensajeDesdeMicrofono
        {
            get { return _soportaRelesVoipMensajesDesdeMicrofono; }
            set
            {
                _soportaRelesVoipMensajesDesdeMicrofono = value;

                if (_soportaRelesVoipMensajesDesdeMicrofono)
                {
                    _gboxRelesVoip.Text = GetString("ConfiguracionDispositivoFrm._gboxRelesVoip.voip_mensajes.text");
                }
                else
                {
                    _gboxRelesVoip.Text = GetString("ConfiguracionDispositivoFrm._gboxRelesVoip.solo_voip.text");
                }
            }
        }

        public void DisposeController()
        {
            _controler = null;
        }

        public void SetController(object controller)
        {
            // The cast throws if the object does not implement IEntradasSalidasController.
            _controler = (IEntradasSalidasController)controller;            
        }

        /// <summary>
        /// The height becomes (rows + 2) times the first row's height; for example, 5 rows of 22
        /// pixels give 154. With zero rows the height is left unchanged, and with
        /// forceParentVisibility the parent group box is hidden.
        /// </summary>
        private static void SetHeightToFitItems(ReadonlyGridView activacionRelesGridView, bool forceParentVisibility)
        {
            var rows = activacionRelesGridView.RowCount;
            if (forceParentVisibility)
                activacionRelesGridView.Parent.Visible = rows > 0;

            if (rows > 0)
            {
                var rowHeight = activacionRelesGridView.Rows[0].Height;
                activacionRelesGridView.Height = (rows + 2) * rowHeight; // +2 celdas (espacio para header y para scrollbar)
            }
        }
    }
}
