/*
 * Builds configuration objects from a device's reported status. The volume configuration gets the
 * four volume levels, each wrapped with AudioVolume.FromFixed, plus the action-volumes flag. The
 * network configuration gets the DHCP flag, IP, gateway and subnet mask.
 */
using Evbeto.AIP.Implementations;

namespace Evbeto.AIP.Helpers
{
    public static class DeviceHelper
    {
        public static VolumeConfiguration CreateVolumesFrom(IDeviceStatus device) {
            return new VolumeConfiguration {
                ActionVolumesEnabled = device.ActionVolumesEnabled,
                Main = AudioVolume.FromFixed(device.Volume),
                Messages = AudioVolume.FromFixed(device.MessagesVolume),
                Events = AudioVolume.FromFixed(device.EventsVolume),
                Voip = AudioVolume.FromFixed(device.VoipVolume),
            };
        }

        public static NetworkConfiguration CreateNetworkFrom(IDeviceStatus device) {
            return new NetworkConfiguration {
                DHCP = device.Network.DHCP,
                IP = device.Network.IP,
                Gateway = device.Network.Gateway,
                SubnetMask = device.Network.SubnetMask
            };
        }
    }
}
