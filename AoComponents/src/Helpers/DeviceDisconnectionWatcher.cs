/*
 * Keeps disposables keyed by device MAC and disposes all of a device's entries when the observer
 * reports that device disconnected, then forgets that MAC. The subscription starts in the
 * constructor. Dispose() only unsubscribes and drops the entries; Dispose(true) disposes every
 * pending entry first.
 */
using TelveRel.Disposables;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Helpers
{
    public class DeviceDisconnectionWatcher : IDisposable
    {
        private readonly IDeviceObserver _deviceObserver;
        private readonly Dictionary<string, List<IDisposable>> _disposablesByMac = new Dictionary<string, List<IDisposable>>();

        public DeviceDisconnectionWatcher(IDeviceObserver deviceObserver)
        {
            _deviceObserver = deviceObserver;
            _deviceObserver.DeviceDisconnected += DeviceObserver_DeviceDisconnected; 
        }
        
        public void Dispose()
        {
            _deviceObserver.DeviceDisconnected -= DeviceObserver_DeviceDisconnected;
            _disposablesByMac.Clear();
        }

        public void Dispose(bool disposeAll)
        {
            if(disposeAll)
            {
                // Entries of all MACs are flattened into one array before disposal, then the map
                // is cleared and Dispose() unsubscribes.
                InvokeDisposition(_disposablesByMac.SelectMany(pair => pair.Value).ToArray());
                _disposablesByMac.Clear();
            }
            Dispose();
        }

        public void ForDevice(string mac, IDisposable disposable)
        {            
            AddNewDisposable(mac, disposable);
        }

        public void ForDevice(string mac, Action<string> action)
        {            
            // The callback is wrapped in a Disposable built from a lambda that passes mac, and it
            // is stored with the other entries for that MAC.
            var actionDisposable = new Disposable(() => action(mac));
            ForDevice(mac, actionDisposable);
        }

        private void AddNewDisposable(string mac, IDisposable disposable)
        {
            List<IDisposable> disposables;
            // The list for a MAC is created on its first registration; later registrations append,
            // and the same disposable may appear twice.
            if (!_disposablesByMac.TryGetValue(mac, out disposables))
            {
                disposables = new List<IDisposable>();
                _disposablesByMac.Add(mac, disposables);
            }
            disposables.Add(disposable);
        }

        private void DeviceObserver_DeviceDisconnected(object sender, DeviceEventArgs e)
        {
            string disconnectedMac = e.Device.MAC;
            // Disconnections of devices with no registrations are ignored.
            if (!_disposablesByMac.ContainsKey(disconnectedMac))
                return;

            List<IDisposable> disconnectedDisposables = _disposablesByMac[disconnectedMac];
            // Disposes from a copy, then removes the whole MAC entry, so a later registration for
            // that MAC starts a new list.
            InvokeDisposition(disconnectedDisposables.ToArray());
            _disposablesByMac.Remove(disconnectedMac);            
        }

        private void InvokeDisposition(IDisposable[] disposables)
        {
            foreach (var disposable in disposables)
                disposable?.Dispose();
        }
    }
}
