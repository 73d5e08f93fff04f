/*
 * Acts as the entry point for device management: it lists known devices, looks them up and acts on
 * them by MAC string, and hands out file-system, configurator and sensor-service objects per
 * device. It also inherits the device lifecycle and sensor-change events.
 */
using System.Collections.Generic;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.IO.Sensors;

namespace Evbeto.AIP
{
    public interface IDeviceControl : IDeviceObserver, ISensorObserver
    {
        IEnumerable<IDeviceStatus> Devices { get; }
        string OfflineConfigurationFilename { get; }

        IDeviceStatus DeviceByMac(string mac);
        /// <summary>
        /// Joining takes the stream's Guid, the same type as IAudioStream.UID, rather than its int
        /// Id.
        /// </summary>
        void JoinToAudioStream(string mac, System.Guid uidStream);
        void ReleaseFromAudioStream(string mac);

        void SetVolume(string mac, int level);
        void RebootDevice(string mac);

        void ExportAudioSourceDeviceConfiguration(string targetFolder, IExportConfiguration exportConfiguration);
        
        IDeviceFileSystem DeviceFileSystem(string mac);

        /// <summary>
        /// Returns the general IConfigurator; the typed getters below return role-specific
        /// configurators for the same MAC.
        /// </summary>
        IConfigurator GetConfiguratorForDevice(string mac);
        IPlayerConfigurator GetPlayerConfigurator(string mac);
        IEmitterConfigurator GetEmitterConfigurator(string mac);
        ISplConfigurator GetSplConfigurator(string mac);
        IMicrophoneConfigurator GetMicrophoneConfigurator(string mac);
        IWebserverConfigurator GetWebserverConfigurator(string mac);
        IInputOutputConfigurator GetInputOutputConfigurator(string mac);
        ISpeakerConfigurator GetSpeakerConfigurator(string mac);
        IGenericPlayerConfigurator GetGenericPlayerConfigurator(string mac);

        ISensorService GetSensorServiceForDevice(string mac);
    }
}
