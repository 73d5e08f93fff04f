/*
 * Routes one kind of device event from an IDeviceObserver to registered callbacks, either for
 * every device or for a given MAC. A factory method picks the event (connection, disconnection or
 * state change), subscribes the watcher's handler and stores the matching unsubscribe step.
 * Dispose runs that step and drops all callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Helpers
{
    public class DeviceEventWatcher: IDisposable
    {
        private readonly Dictionary<String, DeviceActionList> _actionsByMac = new Dictionary<String, DeviceActionList>();
        private readonly DeviceActionList _actionsForAnyDevice = new DeviceActionList();

        /// <summary>
        /// Set by each factory; the private constructor ensures no instance exists without it.
        /// </summary>
        private Action _disposeAction;

        public static DeviceEventWatcher CreateForConnection(IDeviceObserver deviceObserver) {
            var watcher = new DeviceEventWatcher();
            deviceObserver.DeviceConnected += watcher._deviceObserver_Handler;
            watcher._disposeAction = () => { deviceObserver.DeviceConnected -= watcher._deviceObserver_Handler; };
            return watcher;
        }

        public static DeviceEventWatcher CreateForDisconnection(IDeviceObserver deviceObserver) {
            var watcher = new DeviceEventWatcher();
            deviceObserver.DeviceDisconnected += watcher._deviceObserver_Handler;
            watcher._disposeAction = () => { deviceObserver.DeviceDisconnected -= watcher._deviceObserver_Handler; };
            return watcher;
        }

        public static DeviceEventWatcher CreateForStateChanged(IDeviceObserver deviceObserver) {
            var watcher = new DeviceEventWatcher();
            deviceObserver.DeviceStateChanged += watcher._deviceObserver_Handler;
            watcher._disposeAction = () => { deviceObserver.DeviceStateChanged -= watcher._deviceObserver_Handler; };
            return watcher;
        }

        private DeviceEventWatcher() {

        }

        public void Dispose() {
            this._disposeAction();
            this.Clear();
        }

        /// <summary>
        /// Callbacks for any device run before those registered for the event's MAC. The MAC lookup
        /// uses the dictionary's default, case-sensitive string comparison.
        /// </summary>
        private void _deviceObserver_Handler(object sender, DeviceEventArgs e) {
            DispatchDevice(this._actionsForAnyDevice, e.Device);
            if (this._actionsByMac.ContainsKey(e.Device.MAC)) {
                DispatchDevice(this._actionsByMac[e.Device.MAC], e.Device);
            }
        }

        private static void DispatchDevice(IEnumerable<Action<IDeviceStatus>> actionsToInvoke, IDeviceStatus deviceStatus) {
            // ToArray snapshots the list, so a callback that registers another one on the same
            // list does not break the loop. Null entries are skipped.
            foreach (var action in actionsToInvoke.ToArray()) {
                action?.Invoke(deviceStatus);
            }
        }

        /// <summary>
        /// Several callbacks may be registered for one MAC; they are appended and run in
        /// registration order.
        /// </summary>
        public void WhenDevice(String mac, Action<IDeviceStatus> action) {
            if (!this._actionsByMac.ContainsKey(mac)) {
                this._actionsByMac.Add(mac, new DeviceActionList());
            }
            this._actionsByMac[mac].Add(action);
        }

        public void Clear() {
            this._actionsByMac.Clear();
            this._actionsForAnyDevice.Clear();
        }

        /// <summary>
        /// Drops only the callbacks registered for this MAC; callbacks added through WhenAny stay.
        /// </summary>
        public void ClearDevice(string deviceMac) {
            this._actionsByMac.Remove(deviceMac);
        }

        public void WhenAny(Action<IDeviceStatus> action) {
            this._actionsForAnyDevice.Add(action);
        }

        private class DeviceActionList: List<Action<IDeviceStatus>> { }
    }

}
