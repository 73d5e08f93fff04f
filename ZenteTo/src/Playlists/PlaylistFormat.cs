/*
 * Enumerates playlist formats; Unknown comes first, so it is the default value.
 */
namespace ZenteTo.Playlists
{
    public enum PlaylistFormat
    {
        Unknown,
        M3U,
        PLS,
        ASX
    }
}
