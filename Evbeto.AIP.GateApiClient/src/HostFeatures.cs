/*
 * Feature name lists for each resource area, which HostFeaturesConverter fills from server JSON.
 * Every array starts empty, so an instance built without the converter has no null lists.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class HostFeatures
    {
        public const string DefaultKeyFeature = "default";
        public string[] ChannelPlayers { get; set; } = new string[0];
        public string[] Channels { get; set; } = new string[0];
        public string[] Devices { get; set; } = new string[0];
        public string[] Events { get; set; } = new string[0];
        public string[] Files { get; set; } = new string[0];
        public string[] Folders { get; set; } = new string[0];
        public string[] InstantMessages { get; set; } = new string[0];
        public string[] Scenes { get; set; } = new string[0];
        public string[] ScheduledMessages { get; set; } = new string[0];
    }
}
