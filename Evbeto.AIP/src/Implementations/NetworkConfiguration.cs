/*
 * Plain holder for a device's IP settings: DHCP flag, address, subnet mask and gateway.
 */
using Evbeto.AIP.Helpers;

namespace Evbeto.AIP.Implementations
{
    public class NetworkConfiguration : INetworkConfiguration
    {
        public bool DHCP { get; set; }

        public string IP { get; set; }

        public string SubnetMask { get; set; }

        public string Gateway { get; set; }
    }
}
