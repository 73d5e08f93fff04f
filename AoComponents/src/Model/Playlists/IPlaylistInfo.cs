using System;
using ZenteTo.Playlists;

namespace AoComponents.Model.Playlists
{
    /// <summary>
    /// What a URL was found to hold once checked.
    /// </summary>
    public interface IPlaylistInfo
    {
        UrlContentType ContentType { get; }
        bool EsValido { get; }
        PlaylistTrack[] Pistas { get; }
        Uri Url { get; }
    }
}
