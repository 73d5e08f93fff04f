/*
 * Dialog listing devices on the left and, for the selected device, its sensors on the right with
 * name, value, units and description. Selecting a device row pushes that device's Sensors into the
 * sensor grid through an observable built on the device grid's SelectedItemChanged event; the
 * Devices property reads and writes the device grid's data source directly.
 */
using AoComponents.Reactive;
using System;
using System.Linq;
using System.Windows.Forms;
using AoComponents.UI;
using System.Collections.Generic;
using static System.ComponentModel.ListSortDirection;
using ZenteTo;
using static System.FormattableString;
using TelveRel;

namespace AoComponents.Views.Sensors
{
    public partial class DevicesWithSensorsListView : DialogBase, IDevicesWithSensorsListView
    {
        public DevicesWithSensorsListView()
        {
            InitializeComponent();
            InitializeObservables();
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            Text = GetString("devicewithsensorlist.text");
            _lbDispositivos.Text = GetString("common.dispositivos");
            _colNombre.HeaderText = GetString("common.nombre");
            _colNombreSensor.HeaderText = GetString("common.sensores");
            _colValorSensor.HeaderText = GetString("common.valor");
            _colUnidades.HeaderText = GetString("devicewithsensorslist.unidades.headertext");
            _btCerrar.Text = GetString("common.cerrar");
        }

        /// <summary>
        /// Builds a new event subscription on every access; no selection, or one that is not an
        /// IDeviceWithSensors, maps to null.
        /// </summary>
        IObservable<IDeviceWithSensors> DevicesListSelectedObserver =>
            Observable.FromEvent<EventHandler, EventArgs>(h => _devicesGridView.SelectedItemChanged += h,
                                                          h => _devicesGridView.SelectedItemChanged -= h)
                      .Select((_) => _devicesGridView.SelectedItem as IDeviceWithSensors);

        private void InitializeObservables()
        {
            // A null device sets the sensor grid's data source to null, emptying it.
            DevicesListSelectedObserver.Subscribe(device => _sensorsGridView.DataSource = device?.Sensors);

            DevicesListSelectedObserver.Subscribe(_ => { });
        }

        public IReadOnlyCollection<IDeviceWithSensors> Devices
        {
            get => (IReadOnlyCollection<IDeviceWithSensors>)_devicesGridView.DataSource;
            set => _devicesGridView.DataSource = value;
        }

        private void _btCerrar_Click(object sender, EventArgs e)
        {
            Close(true);
        }
    }
}
