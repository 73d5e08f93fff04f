/*
 * Keeps the hub's device table in step with the device link and hands out per-device components.
 * Link events enter through Message. Each device event reads the link's snapshot by index, creates
 * or reuses the DeviceStatus for that MAC, refreshes it and resolves its music stream through
 * FindStream. It then raises the internal events at once on the link's thread and posts the public
 * events through Raise. Configurators, sensor services and file systems are created on first
 * request for an online device and cached per MAC; a DeviceLost event takes them out and
 * disconnects them. The table is guarded by locking the dictionary, and each cache by locking the
 * cache itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The hub's device list: online devices with their status, kept from the link's reports, and
    /// the per-device components (configurators, sensor services, file systems), dropped when their
    /// device goes offline.
    /// </summary>
    internal class DeviceRegistry : HubControl, IDeviceControl
    {
        /// <summary>
        /// Keyed by the MAC string from the snapshots. Entries are added and never removed, so a
        /// device that goes offline stays here with IsConnected false, and the same object is
        /// updated when it reappears.
        /// </summary>
        private readonly Dictionary<string, DeviceStatus> _devices = new Dictionary<string, DeviceStatus>();
        /// <summary>
        /// At most one component per MAC in each cache, made by GetOrAdd on first request and
        /// removed by Take when the device is lost.
        /// </summary>
        private readonly ComponentDeviceCache<ConfiguratorBase> _configurators = new ComponentDeviceCache<ConfiguratorBase>();
        private readonly ComponentDeviceCache<SensorService> _sensorServices = new ComponentDeviceCache<SensorService>();
        private readonly ComponentDeviceCache<DeviceFileSystem> _fileSystems = new ComponentDeviceCache<DeviceFileSystem>();

        public DeviceRegistry(IAipDeviceLink link, TransferRepository transfers) : base(link)
        {
            Transfers = transfers;
        }

        internal TransferRepository Transfers { get; }

        /// <summary>
        /// Lifts the protected Link to internal so the components this registry creates can reach
        /// the link.
        /// </summary>
        internal new IAipDeviceLink Link => base.Link;

        /// <summary>
        /// Finds the music stream a device reports (source MAC, number); set by the stream control.
        /// </summary>
        internal Func<string, uint, AipStream> FindStream { get; set; } = (source, number) => null;

        /// <summary>
        /// A device's music stream changed (device, previous stream); raised on the link's thread.
        /// </summary>
        internal event Action<DeviceStatus, IAudioStream> StreamChanged;

        /// <summary>
        /// Raised on the link's thread, before the public events.
        /// </summary>
        internal event Action<DeviceStatus> Seen;
        /// <summary>
        /// Raised before the lost device's components are disconnected.
        /// </summary>
        internal event Action<DeviceStatus> Lost;

        public event DeviceEventHandler DeviceConnected;
        public event DeviceEventHandler DeviceDisconnected;
        public event DeviceEventHandler DeviceStateChanged;
        public event DeviceEventHandler DeviceNetworkChanged;
        public event SensorEventHandler SensorChanged;

        public IEnumerable<IDeviceStatus> Devices
        {
            // Offline entries are filtered out and the result is copied into an array under the
            // lock, so callers can enumerate it while the link thread keeps adding entries.
            get { lock (_devices) return _devices.Values.Where(d => d.IsConnected).ToArray(); }
        }

        public string OfflineConfigurationFilename => "aipconfig.txt";

        /// <summary>
        /// Null for a device that is unknown or offline.
        /// </summary>
        public IDeviceStatus DeviceByMac(string mac)
        {
            // A null MAC is answered with null before TryGetValue, which would throw
            // ArgumentNullException on a null key.
            lock (_devices)
                return mac != null && _devices.TryGetValue(mac, out var device) && device.IsConnected ? device : null;
        }

        /// <summary>
        /// The online device, or DeviceNotFoundException.
        /// </summary>
        internal DeviceStatus Online(string mac)
        {
            // The cast holds because DeviceByMac only returns values of _devices.
            var device = (DeviceStatus)DeviceByMac(mac);
            EnsureDevice.IsNotNull(device, $"Device {mac} is not online");
            return device;
        }

        internal DeviceSnapshot Snapshot(string mac)
        {
            // Reads the link's live list rather than the stored status, so sensors and relays come
            // out as the link has them now; null when the link lists no such MAC.
            return Link.Devices.FirstOrDefault(s => s.Mac == mac);
        }

        public override void Message(uint idEvent, uint param1, uint param2, uint idStream)
        {
            var kind = (LinkEvent)idEvent;
            // Kinds ordered up to NetworkChanged in the enum pass, as do SensorChanged and
            // FilesChanged; every other kind is left to the other controls.
            if (kind > LinkEvent.NetworkChanged && kind != LinkEvent.SensorChanged && kind != LinkEvent.FilesChanged) return;
            // param1 is the device's index in the link's device list.
            var snapshot = Link.Devices[param1];
            if (kind == LinkEvent.FilesChanged)
            {
                // Only a file system already handed out hears of the change, and no DeviceStatus
                // is created for this event.
                _fileSystems.ComponentByMac(snapshot.Mac)?.OnFilesChanged();
                return;
            }
            DeviceStatus device;
            lock (_devices)
            {
                // The first report for a MAC creates its entry, even when that report is
                // DeviceLost, in which case the entry starts disconnected.
                if (!_devices.TryGetValue(snapshot.Mac, out device))
                    _devices[snapshot.Mac] = device = new DeviceStatus(snapshot.Mac);
            }
            // The stream and a copy of the relay states are taken before Update, which rewrites
            // RelaysState in place; without the Clone the comparison below would always see equal
            // values.
            var previous = device.CurrentStream;
            var relays = (bool[])device.RelaysState.Clone();
            // Every kind except DeviceLost marks the device connected.
            var networkChanged = device.Update(snapshot, kind != LinkEvent.DeviceLost);
            // Resolved after Update, so an offline device, whose StreamSource Update sets to null,
            // ends with no stream.
            device.SetStream(device.StreamSource == null ? null : FindStream(device.StreamSource, device.StreamNumber));
            var args = new DeviceEventArgs(device);
            switch (kind)
            {
                case LinkEvent.DeviceSeen:
                    Seen?.Invoke(device);
                    // Seen runs synchronously before DeviceConnected is posted.
                    Raise(() => DeviceConnected?.Invoke(this, args));
                    break;
                case LinkEvent.DeviceLost:
                    Lost?.Invoke(device);
                    // Each cached component is removed and disconnected. A later request after the
                    // device reconnects creates a new one.
                    Take(_configurators, device.MAC)?.Disconnect();
                    Take(_sensorServices, device.MAC)?.Disconnect();
                    Take(_fileSystems, device.MAC)?.Disconnect();
                    Raise(() => DeviceDisconnected?.Invoke(this, args));
                    // Returns before the stream comparison at the end, so a lost device raises no
                    // StreamChanged.
                    return;
                case LinkEvent.SensorChanged:
                    // param2 is the sensor's index in the snapshot's sensor list.
                    var sensor = snapshot.Sensors[param2];
                    _sensorServices.ComponentByMac(device.MAC)?.OnSensorChanged(sensor);
                    Raise(() => SensorChanged?.Invoke(this, new SensorEventArgs()));
                    break;
                // For example, relays [false, true] before and [true, true] after report only unit
                // 0 to the sensor service. The Unit check skips relays the snapshot lists beyond
                // the status's own array.
                default:
                    // A relay that opened or closed reports as its digital output.
                    foreach (var relay in SensorService.Relays(snapshot).Where(r => r.Unit < relays.Length && relays[r.Unit] != device.RelaysState[r.Unit]))
                        _sensorServices.ComponentByMac(device.MAC)?.OnSensorChanged(relay);
                    // Update reports changed network settings; a NetworkChanged event raises
                    // DeviceNetworkChanged even when Update found none.
                    if (networkChanged || kind == LinkEvent.NetworkChanged)
                        Raise(() => DeviceNetworkChanged?.Invoke(this, args));
                    Raise(() => DeviceStateChanged?.Invoke(this, args));
                    break;
            }
            // Compared by reference: FindStream returning the same AipStream object counts as no
            // change.
            if (!ReferenceEquals(previous, device.CurrentStream))
                StreamChanged?.Invoke(device, previous);
        }

        public void JoinToAudioStream(string mac, Guid uidStream)
        {
        }

        public void ReleaseFromAudioStream(string mac)
        {
        }

        public void SetVolume(string mac, int level)
        {
            // Called only for its DeviceNotFoundException when the device is offline; the returned
            // status is not needed.
            Online(mac);
            Link.WriteSetting(mac, nameof(DeviceSnapshot.Volume), level);
        }

        public void RebootDevice(string mac)
        {
            Online(mac);
            Link.Reboot(mac);
        }

        /// <summary>
        /// Writes the settings an audio source takes when it starts offline, one key=value a line.
        /// </summary>
        public void ExportAudioSourceDeviceConfiguration(string targetFolder, IExportConfiguration exportConfiguration)
        {
            // Booleans are written as digits, so DHCP on gives "dhcp=1"; File.WriteAllLines
            // replaces any existing file of that name.
            var network = exportConfiguration.Network;
            var connection = exportConfiguration.Connection;
            File.WriteAllLines(Path.Combine(targetFolder, OfflineConfigurationFilename), new[]
            {
                "name=" + exportConfiguration.Name,
                "dhcp=" + (network.DHCP ? 1 : 0),
                "ip=" + network.IP,
                "mask=" + network.SubnetMask,
                "gateway=" + network.Gateway,
                "group=" + connection.MulticastGroup,
                "port=" + connection.BaseComunicationsPort,
                "ttl=" + connection.TTL,
                "streamports=" + exportConfiguration.AltStreamPorts
            });
        }

        public IDeviceFileSystem DeviceFileSystem(string mac)
        {
            var device = Online(mac);
            // Checked before the cache is touched, so no file system is ever cached for a device
            // without one.
            if (!device.HasFilesystem()) throw new DeviceNotValidException(device, $"Device {mac} has no file system");
            return GetOrAdd(_fileSystems, mac, () => new DeviceFileSystem(this, device));
        }

        public ISensorService GetSensorServiceForDevice(string mac)
        {
            var device = Online(mac);
            return GetOrAdd(_sensorServices, mac, () => new SensorService(this, device));
        }

        /// <summary>
        /// The configurator of the device's family; DeviceNotValidException for one that has none.
        /// </summary>
        public IConfigurator GetConfiguratorForDevice(string mac)
        {
            var device = Online(mac);
            // The factory returns null for a family with no configurator. GetOrAdd caches nothing
            // then, so every later call tries again and throws again.
            var configurator = GetOrAdd(_configurators, mac, () => ConfiguratorBase.Create(this, device));
            if (configurator == null) throw new DeviceNotValidException(device, $"Device {mac} can't be configured");
            return configurator;
        }

        private T Get<T>(string mac) where T : class
        {
            // The configurator is created and cached first. Asking a device whose configurator
            // lacks the interface, say GetSpeakerConfigurator on one that doesn't implement
            // ISpeakerConfigurator, then throws DeviceNotValidException.
            return GetConfiguratorForDevice(mac) as T ?? throw new DeviceNotValidException(DeviceByMac(mac), $"Device {mac} has no {typeof(T).Name}");
        }

        public IPlayerConfigurator GetPlayerConfigurator(string mac) => Get<IPlayerConfigurator>(mac);
        public IEmitterConfigurator GetEmitterConfigurator(string mac) => Get<IEmitterConfigurator>(mac);
        public ISplConfigurator GetSplConfigurator(string mac) => Get<ISplConfigurator>(mac);
        public IMicrophoneConfigurator GetMicrophoneConfigurator(string mac) => Get<IMicrophoneConfigurator>(mac);
        public IWebserverConfigurator GetWebserverConfigurator(string mac) => Get<IWebserverConfigurator>(mac);
        public IInputOutputConfigurator GetInputOutputConfigurator(string mac) => Get<IInputOutputConfigurator>(mac);
        public ISpeakerConfigurator GetSpeakerConfigurator(string mac) => Get<ISpeakerConfigurator>(mac);
        public IGenericPlayerConfigurator GetGenericPlayerConfigurator(string mac) => Get<IGenericPlayerConfigurator>(mac);

        /// <summary>
        /// Reading and removing under one lock keeps a concurrent GetOrAdd from returning the
        /// component being removed after the removal; null when none was cached.
        /// </summary>
        private static T Take<T>(ComponentDeviceCache<T> cache, string mac) where T : class, IDeviceAware
        {
            lock (cache)
            {
                var component = cache.ComponentByMac(mac);
                cache.RemoveComponentByMac(mac);
                return component;
            }
        }

        /// <summary>
        /// create runs inside the lock, so concurrent callers for one MAC get the same instance,
        /// and a null from create leaves the cache unchanged.
        /// </summary>
        private static T GetOrAdd<T>(ComponentDeviceCache<T> cache, string mac, Func<T> create) where T : class, IDeviceAware
        {
            lock (cache)
            {
                var component = cache.ComponentByMac(mac);
                if (component == null && (component = create()) != null)
                    cache.AddComponent(component);
                return component;
            }
        }
    }
}
