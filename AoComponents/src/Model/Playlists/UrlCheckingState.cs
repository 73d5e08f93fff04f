/*
 * Stages of checking a URL: starting, requesting, reading its playlist.
 */
namespace AoComponents.Model.Playlists
{
    public enum UrlCheckingState
    {
        Initializing,
        RequestingResource,
        ReadingPlaylist
    }
}
