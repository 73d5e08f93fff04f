/*
 * Passes a connection to the configurator of the device with the given MAC, and throws
 * DeviceNotFoundException when no such device exists.
 */
using Evbeto.AIP.Configurators;

namespace Evbeto.AIP.Helpers
{
    public class DeviceConnectionHelper
    {
        private readonly IDeviceControl _deviceControl;

        public DeviceConnectionHelper(IDeviceControl deviceControl) {
            this._deviceControl = deviceControl;
        }

        public void SetConnection(string mac, IAudioSourceDeviceConnection connection) {
            if (_deviceControl.DeviceByMac(mac) == null) throw new DeviceNotFoundException($"Device {mac} does not exist.");
            // The connection reaches whichever of the two configurator interfaces is implemented,
            // both if both are, and nowhere if neither is.
            var configurator = _deviceControl.GetConfiguratorForDevice(mac);
            (configurator as IConfigurableConnection)?.SetConnection(connection);
            (configurator as IConfigurableAudioSourceConnection)?.SetConnection(connection);
        }
    }
}
