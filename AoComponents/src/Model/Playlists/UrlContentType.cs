/*
 * What a checked URL holds: a playlist, local or remote, or a stream.
 */
namespace AoComponents.Model.Playlists
{
    public enum UrlContentType
    {
        Unknown,
        LocalFilePlaylist,
        RemotePlaylist,
        RemoteStream
    }
}
