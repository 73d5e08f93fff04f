/*
 * Exposes a device's button modules and signals its disconnection.
 */
using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface IDeviceWithButtons : IDevice
    {
        IEnumerable<IButtonsModule> Modules { get; }

        event System.EventHandler Disconnected;
    }
}
