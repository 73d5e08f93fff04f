/*
 * Holds the multicast group, base port and TTL used for device communication, with a factory for
 * the built-in defaults and a comparison. Default builds a fresh instance on each read, so callers
 * may change it without side effects; IsDefault compares this instance against such a fresh copy.
 */
using System;
namespace Evbeto.AIP.Implementations
{
    public class DeviceConnection : IDeviceConnection
    {
        #region IDeviceConnection Members

        public String MulticastGroup { get; set; }

        public ushort BaseComunicationsPort { get; set; }

        public int TTL { get; set; }

        public static readonly int DefaultTTL = 64;

        public static readonly String DefaultMulticastGroup = "233.252.0.128";

        public static readonly ushort DefaultBaseComunicationsPort = 30612;

        public static DeviceConnection Default
        {
            get => new DeviceConnection
            {
                TTL = DefaultTTL,
                MulticastGroup = DefaultMulticastGroup,
                BaseComunicationsPort = DefaultBaseComunicationsPort,
            };
        }
        public bool IsDefault
        {
            get => CompareTo(Default) == 0;
        }

        #endregion
        #region IComparable Members

        /// <summary>
        /// Only the group name is ordered, ordinally. A port or TTL mismatch returns 1 whichever
        /// side is larger, so 0 means all three values match. Any argument that is not an
        /// IDeviceConnection, including null, returns -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is IDeviceConnection)) return -1;
            var other = (IDeviceConnection)obj;
            if (MulticastGroup != other.MulticastGroup)
                return String.Compare(MulticastGroup, other.MulticastGroup, StringComparison.Ordinal);
            if (BaseComunicationsPort != other.BaseComunicationsPort) return 1;

            if (TTL != other.TTL) return 1;
            return 0;
        }
        #endregion
    }
}
