/*
 * Holds a device's addressing: a DHCP flag, plus IP, subnet mask and gateway as strings.
 */
namespace Evbeto.AIP
{
    public interface INetworkConfiguration
    {
        bool DHCP { get; }
        string IP { get; }
        string SubnetMask { get; }
        string Gateway { get; }
    }
}
