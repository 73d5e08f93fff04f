using System;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// Something the hub hands out for one device (configurator, sensor service, file system...):
    /// it reads and writes the device's settings through the link and tells when its device goes
    /// offline, after which it is dropped.
    /// </summary>
    internal abstract class DeviceComponent : IDeviceAware
    {
        protected DeviceComponent(DeviceRegistry registry, DeviceStatus device)
        {
            Registry = registry;
            Status = device;
        }

        protected DeviceRegistry Registry { get; }
        protected DeviceStatus Status { get; }
        protected IAipDeviceLink Link => Registry.Link;
        protected string Mac => Status.MAC;

        public IDevice Device => Status;

        public event EventHandler DeviceDisconnected;

        internal virtual void Disconnect()
        {
            Registry.Raise(() => DeviceDisconnected?.Invoke(this, EventArgs.Empty));
        }

        protected T Get<T>(string key, T fallback)
        {
            return Link.ReadSetting(Mac, key) is T value ? value : fallback;
        }

        protected void Set(string key, object value)
        {
            Link.WriteSetting(Mac, key, value);
        }

        /// <summary>
        /// Writes the value and raises changed on the registry's context when it differs.
        /// </summary>
        protected void Set(string key, object value, Func<EventHandler> changed)
        {
            var old = Link.ReadSetting(Mac, key);
            Set(key, value);
            if (!Equals(old, value))
                Registry.Raise(() => changed()?.Invoke(this, EventArgs.Empty));
        }
    }
}
