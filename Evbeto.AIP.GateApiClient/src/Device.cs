/*
 * Data holder for a device: name, Mac, Ip, type, an integer current volume, and the Channel it is
 * linked to.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class Device
    {
        public string Name { get; set; }
        public string Mac { get; set; }
        public string Ip { get; set; }
        public int CurrentVolume { get; set; }
        public string Type { get; set; }
        public Channel Channel { get; set; }
    }
}
