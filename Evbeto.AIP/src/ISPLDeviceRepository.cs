/*
 * Lists SPL devices, finds one by MAC and signals new connections.
 */
using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface ISPLDeviceRepository
    {
        IEnumerable<ISPLDevice> Devices { get; }
        ISPLDevice DeviceByMac(string mac);

        event DeviceEventHandler SPLDeviceConnected;
    }
}
