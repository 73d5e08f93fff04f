using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface IUpdateControl
    {
        // List all devices updates
        IEnumerable<IUpdate> Updates { get; }

        // Retrieve an existing update
        IUpdate GetDeviceUpdate(string mac);

        // Update a device
        IUpdate UpdateDevice(string mac, string path);

        /// <summary>
        /// Raised with the device when an update begins.
        /// </summary>
        event DeviceEventHandler UpdateStarted;
    }
}
