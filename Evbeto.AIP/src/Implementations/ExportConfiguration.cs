/*
 * Settable export settings: a name, an AltStreamPorts string, a device connection and a network
 * configuration.
 */
using System;
namespace Evbeto.AIP.Implementations
{
    public class ExportConfiguration : IExportConfiguration
    {
        public String AltStreamPorts { get; set; }

        public IDeviceConnection Connection { get; set; }

        public String Name { get; set; }

        public INetworkConfiguration Network { get; set; }
    }
}
