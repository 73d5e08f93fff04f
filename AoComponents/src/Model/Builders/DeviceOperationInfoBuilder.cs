/*
 * Builds a DeviceOperationInfo for a device MAC by asking the device control for that device's
 * configurator and copying its type and name. The button on/off color is taken only when the
 * configurator reports ButtonRGB support, otherwise ButtonColor.Empty. Callers get null instead of
 * an exception for an empty MAC, the server's own MAC, or a DeviceNotFoundException.
 */
using System;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.IO.Sensors;

namespace AoComponents.Model.Builders {

    public class DeviceOperationInfoBuilder {
        public DeviceOperationInfoBuilder(IServer server, IDeviceControl deviceControl) {
            Server = server;
            DeviceControl = deviceControl;
        }

        public IDeviceControl DeviceControl {
            get;
        }

        public IServer Server {
            get;
        }

        public DeviceOperationInfo TryCreate(string mac) {

            // The local server's MAC is rejected before any lookup, so it never reaches the
            // configurator.
            if (string.IsNullOrEmpty(mac) || Server.LocalMAC == mac) {
                return null;
            }

            try {
                var configurator = DeviceControl.GetConfiguratorForDevice(mac);
                return new DeviceOperationInfo() {
                    Type = configurator.Device.Type,
                    Name = configurator.Device.Name,
                    ColorDescriptor = configurator.HasSupport(DeviceFeatures.ButtonRGB) ?
                        configurator.ButtonOnOffColor : ButtonColor.Empty
                };
            } catch (DeviceNotFoundException) {
                return null;
            }
        }
    }
}
