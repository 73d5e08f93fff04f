namespace ZenteTo.Playlists
{
    /// <summary>
    /// An entry of a playlist: a track, or a nested playlist (IsContainer).
    /// </summary>
    public interface IMedia
    {
        string Source { get; }

        bool IsContainer { get; }
    }
}
