/*
 * Handles device updates by MAC. It checks whether a device or an update file qualifies, lists the
 * available updates, starts one from a path or an UpdateFileInfo, and exposes UpdateStarted.
 */
using System.Collections.Generic;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;

namespace AoComponents.Services
{
    public interface IDeviceUpdateService
    {
        IUpdate GetDeviceUpdate(string mac);
        IUpdate UpdateDevice(string mac, string path);
        void UpdateDevice(string mac, UpdateFileInfo updateInfo);
        IEnumerable<UpdateFileInfo> GetAvailableUpdates(IDevice device);
        bool CanBeUpdated(IDevice dispositivo);
        bool CanApplyUpdate(IDevice device, string updateFilePath);

        event DeviceEventHandler UpdateStarted;
    }
}
