using System;
using Evbeto.AIP;

namespace AoComponents
{
    /// <summary>
    /// A device known only by its stored data: a log entry's, or one offline.
    /// </summary>
    public class IDispositivoImpl : IDevice
    {
        public IDispositivoImpl(string mac, string name, DeviceType type, Version version)
        {
            MAC = mac;
            Name = name;
            Type = type;
            Version = version;
        }

        public string MAC { get; }
        public string Name { get; }
        public DeviceType Type { get; }
        public string ModelName => "";
        public bool IsConnected => false;
        public Version Version { get; }
    }
}
