/*
 * Passes the update list, the UpdateStarted event and the update calls straight through to the
 * update control. It also works out which files in the "firm" folder suit a device. Some models
 * have a break version: a device below it is only offered, or allowed, files up to that version.
 * That rule shapes both the offered list and the check on a chosen file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evbeto.AIP;
using Evbeto.AIP.Helpers;

namespace AoComponents.Services
{
    public class DeviceUpdateService : IDeviceUpdateService
    {
        private readonly IUpdateControl _updateControl;

        /// <summary>
        /// Models with no entry get break version 0.0, which no device version is below, so they
        /// are never restricted.
        /// </summary>
        private readonly Dictionary<string, Version> BreakVersionByModel = new Dictionary<string, Version>
        {
            ["AIP-3010"] = new Version(3, 0),
            ["AIP-GATE"] = new Version(2, 0),
        };

        public DeviceUpdateService(IUpdateControl updateControl, IFileSystem fileSystem)
        {
            _updateControl = updateControl;
            FileSystem = fileSystem;
        }

        public IEnumerable<IUpdate> Updates => _updateControl.Updates;

        public event DeviceEventHandler UpdateStarted
        {
            add { _updateControl.UpdateStarted += value; }
            remove { _updateControl.UpdateStarted -= value; }
        }

        public IFileSystem FileSystem { get; }

        public IUpdate GetDeviceUpdate(string mac) => _updateControl.GetDeviceUpdate(mac);

        public IUpdate UpdateDevice(string mac, string path) => _updateControl.UpdateDevice(mac, path);

        public IEnumerable<UpdateFileInfo> GetAvailableUpdates(IDevice device)
        {
            // The query is deferred, so the folder is read and the files are parsed again each
            // time the result is enumerated. It keeps files for the device's model that are newer
            // than the device, newest first.
            var availableUpdates = FileSystem.GetFilesInFolder("firm")
                                             .Select(file => UpdateFileHelper.GetUpdateInfoFromFile(file))
                                             .Where(info => info.SupportedModels.Contains(device.ModelName))
                                             .Where(info => info.Version > device.Version)
                                             .OrderByDescending(info => info.Version);

            var modelBreakVersion = GetBreakVersionOrEmpty(device);
            // Example: a device at 2.5 with break 3.0 and files 2.6, 2.8, 3.0 and 3.1 loses 3.1,
            // giving 3.0, 2.8, 2.6. Without a 3.0 file the result is 2.8, 2.6.
            if (modelBreakVersion <= device.Version) return availableUpdates;

            if (!availableUpdates.Any(info => info.Version == modelBreakVersion))
                return availableUpdates.Where(info => info.Version < modelBreakVersion);

            // The break version is listed first so it is the first choice, with the updates below
            // the break after it.
            return availableUpdates.Where(info => info.Version == modelBreakVersion)
                       .Concat(availableUpdates.Where(info => info.Version < modelBreakVersion));
        }

        private Version GetBreakVersionOrEmpty(IDevice device)
        {
            return BreakVersionByModel.ContainsKey(device.ModelName)
                ? BreakVersionByModel[device.ModelName]
                : new Version(0, 0);
        }

        public bool CanBeUpdated(IDevice dispositivo)
        {
            return GetAvailableUpdates(dispositivo).Any();
        }

        public void UpdateDevice(string mac, UpdateFileInfo updateInfo)
        {
            _updateControl.UpdateDevice(mac, updateInfo.Path);
        }

        public bool CanApplyUpdate(IDevice device, string updateFilePath)
        {
            var modelBreakVersion = GetBreakVersionOrEmpty(device);
            var updateInfo = UpdateFileHelper.GetUpdateInfoFromFile(updateFilePath);

            // Files of unknown type, or that do not list the device's model, are refused. Unlike
            // GetAvailableUpdates, this check does not compare the file's version with the
            // device's.
            if (updateInfo.Type == DeviceType.Unknown ||
                !updateInfo.SupportedModels.Contains(device.ModelName))
                return false;

            // At or past the break, only files at or above it pass; below it, only files at or
            // below it pass. With break 3.0 and a device at 2.5, 3.0 is allowed, 3.1 is not, and
            // 2.0 is allowed.
            if (device.Version >= modelBreakVersion)
            {
                return updateInfo.Version >= modelBreakVersion;
            }
            else
            {
                return updateInfo.Version <= modelBreakVersion;
            }
        }
    }
}
