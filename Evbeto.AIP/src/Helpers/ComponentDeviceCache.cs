/*
 * Keeps a lock-guarded list of device-aware components and drops them when their device reports a
 * disconnect. Adding a component subscribes the cache to its DeviceDisconnected event and may
 * register a removal callback. That event, or a direct call by MAC, removes every component with
 * the matching MAC, unsubscribes it, runs its callbacks and then forgets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Helpers
{
    public class ComponentDeviceCache<T> : IEnumerable<T>, IDisposable where T: class, IDeviceAware {

        private List<DisposeRunner> _disposeRunners = new List<DisposeRunner>();

        private class DisposeRunner {
            private readonly Action<T> _callback;

            public DisposeRunner(T component, Action<T> callback) {
                this.Component = component;
                this._callback = callback;
            }

            public void Run() {
                this._callback(Component);
            }

            public T Component { get; private set; }
        }

        /// <summary>
        /// Callers iterate a fresh array copy, so later adds or removes do not change what they are
        /// looping over.
        /// </summary>
        public IEnumerable<T> Components { get { return _components.ToArray(); } }
        public List<T> _components = new List<T>();

        public void AddComponent(T component, Action<T> onRemoving) {
            lock (_components) {
                // Contains stops a component from being listed or subscribed twice, but the
                // callback below is still registered on every call, so repeated adds stack
                // callbacks.
                if (!this._components.Contains(component)) {
                    component.DeviceDisconnected += Device_Disconnected;
                    this._components.Add(component);
                }
                this.AddComponentRemovingCallbackIfExists(component, onRemoving);
            }
        }

        public void AddComponent(T device) {
            AddComponent(device, null);
        }

        /// <summary>
        /// Unsubscribes from every listed component and discards callbacks without running them;
        /// the components themselves stay in the list.
        /// </summary>
        public void Dispose() {
            foreach (var d in _components) {
                d.DeviceDisconnected -= Device_Disconnected;
            }
            _disposeRunners.Clear();
        }

        public IEnumerator<T> GetEnumerator() {
            return this.Components.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.Components.GetEnumerator();
        }

        public T ComponentByMac(string mac) {
            lock (_components) {
                return _components.FirstOrDefault(d => d.Device.MAC == mac);
            }
        }

        public int RemoveComponentByMac(string mac) {
            lock (_components) {
                // All components sharing the MAC are removed. ToArray copies the matches before
                // the list changes, and the callbacks run while the lock is held.
                var toDelete = _components.Where(a => a.Device.MAC == mac).ToArray();
                foreach (var component in toDelete) {
                    component.DeviceDisconnected -= Device_Disconnected;
                    this._components.Remove(component);
                    this.OnComponentRemoved(component);
                }
                return toDelete.Length;
            }
        }

        private void AddComponentRemovingCallbackIfExists(T component, Action<T> onRemoving) {
            if (onRemoving == null) return;
            this._disposeRunners.Add(new DisposeRunner(component, onRemoving));
        }

        private void OnComponentRemoved(T component) {
            // Callbacks run in registration order and are then dropped, so each one fires once.
            var component_runners = this._disposeRunners.Where(dr => dr.Component == component).ToArray();
            foreach (var dr in component_runners) {
                dr.Run();
            }
            this._disposeRunners.RemoveAll(dr => dr.Component == component);
        }

        private void Device_Disconnected(object sender, EventArgs e) {
            // Removal goes by the sender's MAC, not by reference.
            var device = (T)sender;
            this.RemoveComponentByMac(device.Device.MAC);
        }
    }
}
