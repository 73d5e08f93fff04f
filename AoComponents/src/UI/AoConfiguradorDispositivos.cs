/*
 * Shows a device list beside a relay grid and an audio checkbox, all for the device selected in
 * the list. Selecting a device binds the relay grid to that device's actions, leaving out the
 * "audio/output/0" action. That action is bound to the checkbox instead, and the binding is
 * swapped each time the selection changes. Toggling a relay or the checkbox raises
 * DispositivosStateChanged. Device rows get a tooltip and an icon by raising DecorandoDispositivo
 * through QueryForDecoration on every format and paint. The checkbox's Visible follows
 * ReproducirAudioCheckBoxEnabled, which starts false, so the box stays hidden until a caller sets
 * it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AoComponents.Model.Devices;
using TelveRel.Bindings;
using TelveRel.Winforms;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.UI
{
    public partial class AoConfiguradorDispositivos : UserControlBase
    {
        /// <summary>
        /// The binding that currently ties the checkbox to the selected device's audio action, kept
        /// so it can be detached before the next device is bound.
        /// </summary>
        private System.Windows.Forms.Binding _currentUsarAudioBinding;
        private bool _reproducirAudioCheckedBoxEnabled;

        public AoConfiguradorDispositivos()
        {
            InitializeComponent();
            Dispositivos = new ObservableBindingList<DeviceWithActions>();
            _dispositivosGrid.DataSource = Dispositivos;
            _dispositivosGrid.SelectedItemChanged += _dispositivosGrid_SelectedItemChanged;
            // WinForms refreshes this binding when ReproducirAudioCheckBoxEnabledChanged fires, by
            // the PropertyNameChanged event convention, so the setter must raise that event.
            _chkReproducirAudio.DataBindings.Add("Visible", this, "ReproducirAudioCheckBoxEnabled");
            _dispositivosGrid.CellPainting += _dispositivosGrid_CellPainting;
            _dispositivosGrid.CellFormatting += _dispositivosGrid_CellFormatting;
            _dispositivosGrid.ShowCellToolTips = true;
            // Under Mono a relay's checkbox cell reports no dirty state and keeps its value until
            // the cell is left; ending the edit on the click writes it and reports the change.
            _relesGridView.CellContentClick += (s, e) => _relesGridView.EndEdit();
        }

        /// <summary>
        /// Only the first cell gets the tooltip, and header rows (index below 0) are skipped; with
        /// no handler setting a decoration, the Hint of Ninguna is null and no tooltip is shown.
        /// </summary>
        private void _dispositivosGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            var row = _dispositivosGrid.Rows[e.RowIndex];
            var device = (DeviceWithActions)row.DataBoundItem;
            row.Cells[0].ToolTipText = QueryForDecoration(device.MAC).Hint;
        }

        /// <summary>
        /// Created once in the constructor and bound to the device grid, so callers fill this list
        /// rather than replace it.
        /// </summary>
        public ObservableBindingList<DeviceWithActions> Dispositivos { get; }

        public event EventHandler DispositivosStateChanged;
        public event EventHandler ReproducirAudioCheckBoxEnabledChanged;
        public event DecorandoItemEventHandler<string> DecorandoDispositivo;

        public bool ReproducirAudioCheckBoxEnabled
        {
            get { return _reproducirAudioCheckedBoxEnabled; }
            set
            {
                // Returning on an unchanged value keeps the change event, and with it the Visible
                // binding refresh, to real changes.
                if (value == _reproducirAudioCheckedBoxEnabled)
                    return;

                _reproducirAudioCheckedBoxEnabled = value;
                ReproducirAudioCheckBoxEnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #region Localizacion
        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();

            if (DesignMode)
                return;

            // These resource texts replace the designer placeholders; in design mode the method
            // returns before this point and the placeholders stay.
            _chkReproducirAudio.Text = GetString("DorteVik.AoConfiguradorDispositivos.TextoReproducirAudio.text");
            _colNombreDispositivo.HeaderText = GetString("common.nombre");
            _colNombreRele.HeaderText = GetString("common.reles");
        }

        #endregion

        #region Gestion de dispositivos
        private void _dispositivosGrid_SelectedItemChanged(object sender, EventArgs e)
        {
            CargarDetallesRelesAudio(_dispositivosGrid.SelectedItem as DeviceWithActions);
        }
        #endregion

        #region Formateo grid de Reles
        private void _relesGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the relay name column is formatted, and only when the bound Alias is empty; the
            // fallback then shows the action's Alias, or else its localized Name.
            if (_relesGridView.Columns[e.ColumnIndex] != _colNombreRele)
                return;

            if (string.IsNullOrEmpty(e.Value as string))
            {
                var action = GetDeviceActionAt(e.RowIndex);
                if (string.IsNullOrEmpty(action.Alias))
                    e.Value = LocalizeRelayName(action.Name);
                else
                    e.Value = action.Alias;

                e.FormattingApplied = true;
            }
        }

        public string LocalizeRelayName(string sensorName)
        {
            // Both extracted indices are shifted by one; a board index of 0 and a sensor index of
            // 2 give the numbers 1 and 3, while a board index of -1 or lower leaves only the relay
            // number.
            var boardNumber = SensorNameFieldsExtractor.GetBoardIndex(sensorName) + 1;
            var relayIndex = SensorNameFieldsExtractor.GetSensorIndex(sensorName) + 1;

            if (boardNumber <= 0)
                return GetString("common.relenumero", relayIndex);

            return GetString("common.modulo_rele_xy", boardNumber, relayIndex);
        }
        #endregion

        #region Gestión de relés y audio.
        private void CargarDetallesRelesAudio(DeviceWithActions dispositivo)
        {
            // Both steps accept null, which clears the relay grid and leaves the checkbox unbound
            // and unchecked.
            UpdateUseRelaysBindingsWithDevice(dispositivo);
            UpdateUseAudioBindingsWithDevice(dispositivo);
        }

        private void UpdateUseRelaysBindingsWithDevice(DeviceWithActions dispositivo)
        {
            if (dispositivo == null)
            {
                _relesGridView.DataSource = new object[] { };
                return;
            }

            // The audio action goes to the checkbox, not the grid; ToArray binds a fixed snapshot
            // of the remaining actions.
            _relesGridView.DataSource = dispositivo.Actions.Where(a => a.Name != "audio/output/0")
                .ToArray();
        }

        private void UpdateUseAudioBindingsWithDevice(DeviceWithActions dispositivo)
        {
            if (_currentUsarAudioBinding != null)
            {
                // Under Mono a removed binding still writes the box's changes back.
                _currentUsarAudioBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                _chkReproducirAudio.DataBindings.Remove(_currentUsarAudioBinding);
                _currentUsarAudioBinding = null;
                // Clearing the box after the binding is gone keeps the old device's action
                // unchanged, but it still fires CheckedChanged and so DispositivosStateChanged.
                _chkReproducirAudio.Checked = false;
            }

            if (dispositivo == null)
                return;

            // SingleOrDefault throws if a device has more than one audio action, and gives null
            // when it has none, leaving the box unbound.
            var audioAction = dispositivo.Actions.Where(a => a.Name == "audio/output/0").SingleOrDefault();
            if (audioAction != null)
            {
                // The box takes its initial state from Selected, and OnPropertyChanged writes each
                // toggle straight back to the action.
                _currentUsarAudioBinding = _chkReproducirAudio.DataBindings.Add("Checked", audioAction, "Selected", true,
                    DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        private DeviceAction GetDeviceActionAt(int rowIndex)
        {
            return _relesGridView.Rows[rowIndex].DataBoundItem as DeviceAction;
        }
        #endregion

        #region Event Handlers
        private void _relesGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DispositivosStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void _chkReproducirAudio_CheckedChanged(object sender, EventArgs e)
        {
            DispositivosStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void _relesGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing as soon as the cell turns dirty makes a checkbox toggle reach
            // CellValueChanged at once, without leaving the cell.
            if (_relesGridView.IsCurrentCellDirty)
            {
                _relesGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void _dispositivosGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            var dispositivo = _dispositivosGrid.Rows[e.RowIndex].DataBoundItem as DeviceWithActions;

            var decoracion = QueryForDecoration(dispositivo.MAC);

            e.Handled = false;

            // With no decoration the default painting runs; otherwise the background, text and
            // icon are drawn here and Handled stops the default painting.
            if (decoracion.Tipo == TipoDecoracion.Nada)
                return;

            e.PaintBackground(e.CellBounds, e.State.HasFlag(DataGridViewElementStates.Selected));
            e.PaintContent(e.CellBounds);
            var p = e.CellBounds.Location;
            // The icon sits 2 px from the right edge and is centred vertically; for a 100x22 cell
            // and a 16x16 icon the offset is 82 and (22-16-2)/2 = 2.
            p.X += (e.CellBounds.Width - imageList1.ImageSize.Width - 2);
            p.Y += (e.CellBounds.Height - imageList1.ImageSize.Height - 2) / 2;
            e.Graphics.DrawImage(imageList1.Images["warning"], p);
            e.Handled = true;
        }

        /// <summary>
        /// Each call raises the event anew; with several handlers, the last one to set Decoracion
        /// wins.
        /// </summary>
        private DecoracionItem QueryForDecoration(string deviceMac)
        {
            var args = new DecorandoItemEventArgs<string>(deviceMac);
            DecorandoDispositivo?.Invoke(this, args);
            return args.Decoracion;
        }
        #endregion
    }

    /// <summary>
    /// Immutable through private setters, and built only by the factories or the shared Ninguna
    /// instance.
    /// </summary>
    public class DecoracionItem
    {
        public string Hint { get; private set; }
        public TipoDecoracion Tipo { get; private set; }

        private DecoracionItem() { }

        public static DecoracionItem CrearAdvertencia(string hint)
        {
            return new DecoracionItem { Tipo = TipoDecoracion.Advertencia, Hint = hint };
        }

        public static DecoracionItem CreateError(string hint)
        {
            return new DecoracionItem { Tipo = TipoDecoracion.Error, Hint = hint };
        }

        public static DecoracionItem Ninguna { get; } = new DecoracionItem { Tipo = TipoDecoracion.Nada };
    }

    public class DecorandoItemEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Starts as Ninguna, so callers get a usable decoration even when no handler answers.
        /// </summary>
        public DecoracionItem Decoracion { get; set; } = DecoracionItem.Ninguna;

        public DecorandoItemEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }
}
