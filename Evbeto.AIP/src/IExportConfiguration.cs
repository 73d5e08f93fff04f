/*
 * Holds the settable name, network, connection and alternative stream ports used when exporting a
 * device configuration.
 */
namespace Evbeto.AIP
{
    public interface IExportConfiguration
    {
        string Name { get; set; }
        INetworkConfiguration Network { get; set; }
        IDeviceConnection Connection { get; set; }
        string AltStreamPorts { get; set; }
    }
}
