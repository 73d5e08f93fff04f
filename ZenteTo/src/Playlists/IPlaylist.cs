namespace ZenteTo.Playlists
{
    public interface IPlaylist : IMedia
    {
        /// <summary>
        /// The playlist's own tracks, without those of nested playlists.
        /// </summary>
        PlaylistTrack[] GetTracks();

        /// <summary>
        /// Every track, those of nested playlists included, in list order.
        /// </summary>
        PlaylistTrack[] GetAllTracks();
    }
}
