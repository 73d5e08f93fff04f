/*
 * Holds a device's SIP client settings and current State: server address and port, credentials, an
 * audio port range, volume and four relay flags. IComparable lets instances be compared.
 */
using System;

namespace Evbeto.AIP
{
    public interface ISipParameters : IComparable
    {
        SipState State { get; }

        bool Enabled { get; }
        string IP { get; }
        string Password { get; }
        int FirstAudioPortInRange { get; }
        int LastAudioPortInRange { get; }
        int ServerPort { get; }
        string User { get; }
        int Volume { get; }
        bool Relay1 { get; }
        bool Relay2 { get; }
        bool Relay3 { get; }
        bool Relay4 { get; }
    }
}
