/*
 * Tracks which devices are connected by MAC and raises SensorServiceAdded when a device not
 * already tracked connects. Connection and disconnection watchers update a shared set. The
 * constructor first registers the connection handler, then seeds the set with the devices already
 * present, without raising events for them. SensorServices maps the tracked MACs to services on
 * demand, and Dispose empties the set and disposes both watchers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Services.Events
{
    public class SensorServicesObserver : ISensorServicesObserver, IDisposable
    {
        private readonly DeviceEventWatcher _connectionWatcher;
        private readonly IDeviceControl _deviceControl;
        private readonly DeviceEventWatcher _disconnectionWatcher;
        /// <summary>
        /// Holds the MACs currently treated as connected. As a set it ignores repeats, which is
        /// what keeps the added event from firing twice for one device.
        /// </summary>
        private readonly SortedSet<string> _connectedDevices = new SortedSet<string>();

        public SensorServicesObserver(IDeviceControl deviceControl)
        {
            _deviceControl = deviceControl;
            _disconnectionWatcher = DeviceEventWatcher.CreateForDisconnection(deviceControl);
            _connectionWatcher = DeviceEventWatcher.CreateForConnection(deviceControl);

            _connectionWatcher.WhenAny(device =>
                                       {
                                           // Add returns false for a MAC already present, so the
                                           // event fires only on the first connection since that
                                           // MAC was last removed.
                                           if (_connectedDevices.Add(device.MAC))
                                           {
                                               var sensorService = deviceControl.GetSensorServiceForDevice(device.MAC);
                                               RaiseSensorServiceAdded(sensorService);
                                           }

                                           // This is called on every connection notice, repeats
                                           // included, so the MAC is dropped when that device
                                           // disconnects.
                                           _disconnectionWatcher.WhenDevice(device.MAC,
                                                                            _ => _connectedDevices.Remove(device.MAC));
                                       });

            // Devices already present are recorded without raising SensorServiceAdded; callers
            // reach them through SensorServices.
            foreach (var device in _deviceControl.Devices)
            {
                var mac = device.MAC;
                _connectedDevices.Add(mac);
                _disconnectionWatcher.WhenDevice(mac, _ => _connectedDevices.Remove(mac));
            }
        }

        public IEnumerable<ISensorService> SensorServices
        {
            get
            {
                // The query is deferred: each enumeration looks up services from the MACs held at
                // that moment, not at the time the property is read.
                return _connectedDevices.Select(mac => _deviceControl.GetSensorServiceForDevice(mac));
            }
        }

        public event SensorServiceAddedEventHandler SensorServiceAdded;

        private void RaiseSensorServiceAdded(ISensorService sensorService)
        {
            var eventArgs = new SensorServiceAddedEventArgs(sensorService);
            // When nobody is subscribed, nothing is raised.
            SensorServiceAdded?.Invoke(this, eventArgs);
        }

        public void Dispose()
        {
            _connectedDevices.Clear();
            _connectionWatcher.Dispose();
            _disconnectionWatcher.Dispose();
        }
    }
}
