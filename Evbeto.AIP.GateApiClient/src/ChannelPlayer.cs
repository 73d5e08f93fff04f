/*
 * Data holders for a channel player's state: its source and source type, playback state, and
 * repeat and shuffle flags. A nested CurrentTrackInfo gives an integer position, a folder and a
 * file id.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class ChannelPlayer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Source { get; set; }
        public ChannelSourceType SourceType { get; set; }
        public PlaybackState PlaybackState { get; set; }
        public bool Repeat { get; set; }
        public bool Shuffle { get; set; }
        public CurrentTrackInfo CurrentTrack { get; set; }
    }

    public class CurrentTrackInfo
    {
        public int Position { get; set; }
        public string Folder { get; set; }
        public string FileId { get; set; }
    }
}
