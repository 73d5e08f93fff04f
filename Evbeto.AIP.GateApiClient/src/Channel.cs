/*
 * Data holder for a channel with string id, name, type and source.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class Channel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Source { get; set; }
    }
}
