/*
 * Tracks the online sound level meters, meaning SPL devices and devices that Skills.IsSplLink
 * accepts, together with their latest readings. The device registry's Seen event announces meters,
 * and its Lost event drops their cached wrappers. Each MAC gets one SplDevice, created on the
 * first request or the first measurement and kept in _meters until the device is lost. SplMeasure
 * messages from the link update that wrapper's Measure and raise MeasureChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The sound level meters online (SPL devices and the players with a meter inside) with the
    /// level each last measured.
    /// </summary>
    internal class SplDeviceRepository : HubControl, ISPLDeviceRepository
    {
        private readonly DeviceRegistry _devices;
        /// <summary>
        /// There is one wrapper per MAC, so handlers attached to a meter keep receiving its later
        /// measures. Access is guarded by locking this dictionary.
        /// </summary>
        private readonly Dictionary<string, SplDevice> _meters = new Dictionary<string, SplDevice>();

        public SplDeviceRepository(IAipDeviceLink link, DeviceRegistry devices) : base(link)
        {
            _devices = devices;
            devices.Seen += device =>
            {
                if (IsMeter(device)) Raise(() => SPLDeviceConnected?.Invoke(this, new DeviceEventArgs(device)));
            };
            devices.Lost += device =>
            {
                SplDevice meter;
                lock (_meters)
                {
                    // A meter that was never requested or measured has no wrapper and raises
                    // nothing when lost. Because the wrapper is removed, a device that comes back
                    // gets a fresh SplDevice without the old one's handlers.
                    if (!_meters.TryGetValue(device.MAC, out meter)) return;
                    _meters.Remove(device.MAC);
                }
                // Disconnected is raised outside the lock, through the hub's Raise.
                Raise(() => meter.OnDisconnected());
            };
        }

        public event DeviceEventHandler SPLDeviceConnected;

        private static bool IsMeter(IDevice device) => device.Type == DeviceType.SPL || Skills.IsSplLink(device);

        public IEnumerable<ISPLDevice> Devices
        {
            get { return _devices.Devices.Where(IsMeter).Select(d => Meter((DeviceStatus)d)).ToArray(); }
        }

        public ISPLDevice DeviceByMac(string mac)
        {
            // An unknown MAC gives null, and so does a device that is not a meter.
            var device = (DeviceStatus)_devices.DeviceByMac(mac);
            return device != null && IsMeter(device) ? Meter(device) : null;
        }

        private SplDevice Meter(DeviceStatus device)
        {
            lock (_meters)
            {
                if (!_meters.TryGetValue(device.MAC, out var meter))
                    _meters[device.MAC] = meter = new SplDevice(this, device);
                return meter;
            }
        }

        public override void Message(uint idEvent, uint param1, uint param2, uint idStream)
        {
            if ((LinkEvent)idEvent != LinkEvent.SplMeasure) return;
            // param1 indexes the link's device list to find the MAC, and param2 carries the level
            // in tenths. For example, 853 becomes 85.3, stamped with the local time it arrived.
            var device = (DeviceStatus)_devices.DeviceByMac(Link.Devices[param1].Mac);
            if (device != null && IsMeter(device))
                Meter(device).OnMeasure(new SoundValue(param2 / 10.0, DateTime.Now));
        }

        private class SplDevice : ISPLDevice
        {
            private readonly SplDeviceRepository _repository;
            private readonly DeviceStatus _device;

            public SplDevice(SplDeviceRepository repository, DeviceStatus device)
            {
                _repository = repository;
                _device = device;
            }

            public string MAC => _device.MAC;
            public string Name => _device.Name;
            public DeviceType Type => _device.Type;
            public string ModelName => _device.ModelName;
            public bool IsConnected => _device.IsConnected;
            public Version Version => _device.Version;

            public SoundValue Measure { get; private set; }

            /// <summary>
            /// The gain the device's configurator sets too.
            /// </summary>
            public short Gain => _repository.Link.ReadSetting(MAC, nameof(Gain)) is int gain ? (short)gain : (short)0;

            public event EventHandler MeasureChanged;
            public event EventHandler Disconnected;

            public void SetGain(short gain)
            {
                // The gain is written as an int under the same setting name that Gain reads back.
                _repository.Link.WriteSetting(MAC, nameof(Gain), (int)gain);
            }

            internal void OnMeasure(SoundValue value)
            {
                // The value is stored before MeasureChanged is raised, so a handler reading
                // Measure sees the new value.
                Measure = value;
                _repository.Raise(() => MeasureChanged?.Invoke(this, EventArgs.Empty));
            }

            internal void OnDisconnected()
            {
                // This is invoked directly because the Lost handler already calls it inside the
                // hub's Raise.
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
