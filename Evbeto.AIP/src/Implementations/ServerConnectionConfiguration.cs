/*
 * Extends the device connection with two port range strings and its own Default, IsDefault and
 * CompareTo, which hide the base members of the same name. A call made through a
 * DeviceConnection-typed reference therefore runs the base versions, which ignore both ranges.
 */
using System;
namespace Evbeto.AIP.Implementations
{
    public class ServerConnectionConfiguration : DeviceConnection,
                                                 IServerConnectionConfiguration
    {
        #region IServerConnectionConfiguration Members

        public String AltCommunicationsPortRange { get; set; }

        public String AltStreamsPortRange { get; set; }

        public static readonly string DefaultAltComunicationsPortsRange = "30613-30712";

        public static readonly string DefaultAltStreamsPortRange = "31000-65535";

        public static ServerConnectionConfiguration Default
        {
            get => new ServerConnectionConfiguration
            {
                TTL = DefaultTTL,
                MulticastGroup = DefaultMulticastGroup,
                BaseComunicationsPort = DefaultBaseComunicationsPort,
                AltCommunicationsPortRange = DefaultAltComunicationsPortsRange,
                AltStreamsPortRange = DefaultAltStreamsPortRange,
            };
        }

        public bool IsDefault
        {
            get => CompareTo(Default) == 0;
        }
        #endregion
        #region IComparable Members


        /// <summary>
        /// Returns 0 only when the base fields and both ranges match ordinally. Any difference
        /// gives 1, and any object that is not a ServerConnectionConfiguration, including null,
        /// gives -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is ServerConnectionConfiguration)) return -1;
            var other = (ServerConnectionConfiguration)obj;
            if (base.CompareTo(other) != 0) return 1;
            if (AltStreamsPortRange != other.AltStreamsPortRange) return 1;
            if (AltCommunicationsPortRange != other.AltCommunicationsPortRange) return 1;
            return 0;
        }
        #endregion
    }
}
