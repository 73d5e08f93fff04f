/*
 * Data holder with a source and a name, for channel player activation.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class ChannelPlayerActivation
    {
        public string Source { get; set; }
        public string Name { get; set; }
    }
}
