/*
 * Maintains the list of per-device sensor controllers shown in the view, one for each connected
 * device whose sensor service reports at least one sensor. When the view loads, subscriptions are
 * made to connect and disconnect events, both handled on the UI thread. The connect stream first
 * replays the devices already known, so existing devices are included. On disconnect, the matching
 * controller is removed from the list and disposed. OnFinalizing ends the subscriptions, then
 * disposes and clears all remaining controllers.
 */
using AoComponents.Helpers;
using AoComponents.Views;
using TelveRel;
using TelveRel.Bindings;
using TelveRel.Disposables;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;
using System;
using System.Linq;

using static AoComponents.Reactive.ObserverExtensions;
using static AoComponents.Reactive.Observable;

namespace AoComponents.Controllers.Sensors
{
    public class DevicesWithSensorsListController : BaseViewController<IDevicesWithSensorsListView>, IListaSensoresController
    {
        public DevicesWithSensorsListController(IDeviceControl deviceControl)
        {
            DeviceControl = deviceControl;
        }

        public IDeviceControl DeviceControl { get; }

        private readonly ObservableBindingList<DeviceWithSensorsController> _deviceWithSensorsControllers
            = new ObservableBindingList<DeviceWithSensorsController>();

        private readonly DisposableCollection _disposables = new DisposableCollection();

        protected override void OnFinalizing()
        {
            base.OnFinalizing();

            // Subscriptions are disposed before the controllers, so later connect or disconnect
            // events cannot change the list while it is being cleared.
            _disposables.Dispose();

            _deviceWithSensorsControllers.ForEach(d => d.Dispose());
            _deviceWithSensorsControllers.Clear();
        }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();

            InitializeView();
        }

        /// <summary>
        /// Each access builds a new observable. StartWith emits the current Devices before any
        /// later connection events.
        /// </summary>
        private IObservable<IDevice> DeviceConnectedObservable =>
                FromEvent<DeviceEventHandler, DeviceEventArgs>(
                        h => DeviceControl.DeviceConnected += h,
                        h => DeviceControl.DeviceConnected -= h)
                   .Select(e => e.Device)
                   .StartWith(DeviceControl.Devices);

        private IObservable<IDevice> DeviceDisconnectedObservable =>
                FromEvent<DeviceEventHandler, DeviceEventArgs>(
                            h => DeviceControl.DeviceDisconnected += h,
                            h => DeviceControl.DeviceDisconnected -= h)
                        .Select(e => e.Device);

        private void InitializeObservables()
        {
            DeviceConnectedObservable
                .Select(device => DeviceControl.GetSensorServiceForDevice(device.MAC))
                .Where(sensorService => sensorService.Sensors.Any())
                .SubscribeOnUI(sensorService =>
                {
                    _deviceWithSensorsControllers.Add(new DeviceWithSensorsController(sensorService));
                })
                .DisposeWith(_disposables);

            DeviceDisconnectedObservable
                .Select(device => _deviceWithSensorsControllers.SingleOrDefault(d => d.Mac == device.MAC))
                .Where(deviceWithSensors => deviceWithSensors != null)
                .SubscribeOnUI(deviceWithSensors =>
                {
                    _deviceWithSensorsControllers.Remove(deviceWithSensors);
                    deviceWithSensors.Dispose();
                })
                .DisposeWith(_disposables);
        }

        private void InitializeView()
        {
            InitializeObservables();

            // The view receives the same list instance, so later additions and removals appear in
            // it directly.
            View.Devices = _deviceWithSensorsControllers;
        }
    }
}
