/*
 * SIP account, relay and audio-port settings for a device, with a copy factory and an
 * equality-style comparison.
 */
using Evbeto.AIP.Helpers;
using System;

namespace Evbeto.AIP.Implementations
{
    public class SipParameters : ISipParameters, IComparable
    {
        public SipState State { get; set; }
        public bool Enabled { get; set; }
        public string IP { get; set; } = "";
        /// <summary>
        /// 5060 is the standard SIP port.
        /// </summary>
        public int ServerPort { get; set; } = 5060;
        public string User { get; set; } = "";
        public string Password { get; set; } = "";
        public bool Relay1 { get; set; }
        public bool Relay2 { get; set; }
        public bool Relay3 { get; set; }
        public bool Relay4 { get; set; }
        public int LastAudioPortInRange { get; set; } = 10000;
        public int FirstAudioPortInRange { get; set; } = 20000;
        public int Volume { get; set; } = 70;

        /// <summary>
        /// Copies every setting except State, which keeps its default value in the copy.
        /// </summary>
        public static SipParameters From(ISipParameters other) {
            return new SipParameters {
                Enabled = other.Enabled,
                IP = other.IP,
                ServerPort = other.ServerPort,
                User = other.User,
                Password = other.Password,
                Relay1 = other.Relay1,
                Relay2 = other.Relay2,
                Relay3 = other.Relay3,
                Relay4 = other.Relay4,
                LastAudioPortInRange = other.LastAudioPortInRange,
                FirstAudioPortInRange = other.FirstAudioPortInRange,
                Volume = other.Volume,
            };
        }

        /// <summary>
        /// Returns -1 for anything that is not ISipParameters, and otherwise 0 or 1. A differing
        /// Enabled flag gives 1, and so do two disabled sets. Only two enabled sets are compared
        /// field by field: they give 0 when IP, port, credentials, all four relays, both port
        /// bounds and Volume all match. State is never compared.
        /// </summary>
        public int CompareTo(object obj) {
            if (!(obj is ISipParameters)) return -1;
            var other = (ISipParameters)obj;
            var m = true;
            if (Enabled != other.Enabled) return 1;
            if (!Enabled && !other.Enabled) return 1;
            m &= IP == other.IP;
            m &= ServerPort == other.ServerPort;
            m &= User == other.User;
            m &= Password == other.Password;
            m &= Relay1 == other.Relay1;
            m &= Relay2 == other.Relay2;
            m &= Relay3 == other.Relay3;
            m &= Relay4 == other.Relay4;
            m &= LastAudioPortInRange == other.LastAudioPortInRange;
            m &= FirstAudioPortInRange == other.FirstAudioPortInRange;
            m &= Volume == other.Volume;
            return (m) ? 0 : 1;
        }

    }
}
