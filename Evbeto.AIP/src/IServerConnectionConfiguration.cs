/*
 * Adds alternative communication and stream port ranges, as strings, to a comparable device
 * connection.
 */
using System;

namespace Evbeto.AIP
{
    public interface IServerConnectionConfiguration : IDeviceConnection, IComparable
    {
        string AltCommunicationsPortRange { get; }
        string AltStreamsPortRange { get; }
    }
}
