using System;
using ZenteTo.Models;

namespace ZenteTo.Playlists
{
    /// <summary>
    /// PLS playlist filled by PLSBuilder. The public members forward to PlaylistBase to implement
    /// IPlaylist.
    /// </summary>
    public class PlaylistPLS : PlaylistBase, IPlaylist
    {
        internal PlaylistPLS(string title) : this("", title) { }
        /// <summary>
        /// With no arguments the source is empty and the title is "Unknown".
        /// </summary>
        internal PlaylistPLS() : this ("", "Unknown") {}
        internal PlaylistPLS(string source, string title)
        {
            _title = title;
            _source = source;
        }

        /// <summary>
        /// Obtiene una colección de las pistas de audio contenidas en la Playlist (No incluye listas anidadas)
        /// </summary>
        /// <returns>Colección de pistas de audio</returns>
        public PlaylistTrack[] GetTracks()
        {
            return base.GetTracks();
        }

        /// <summary>
        /// Includes the tracks of nested playlists at any depth.
        /// </summary>
        public PlaylistTrack[] GetAllTracks()
        {
            return base.GetAllTracks();
        }

        /// <summary>
        /// Obtiene una matriz con las pistas contenidas en la playlist cuyo origen es un archivo local
        /// </summary>
        /// <returns>Array con las pistas de origen local</returns>
        public PlaylistTrack[] GetLocalTracks()
        {
            return base.GetLocalTracks();
        }

        /// <summary>
        /// Obtiene una matriz con las pistas contenidas en la playlist que tienen un origen remoto (Streaming alojado en internet)
        /// </summary>
        /// <returns>Array con las pistas de origen remoto</returns>
        public PlaylistTrack[] GetOnlineTracks()
        {
            return base.GetOnlineTracks();
        }

        public string Source
        {
            get { return _source; }
        }

        /// <summary>
        /// True so that containing playlists recurse into this one when flattening.
        /// </summary>
        public bool IsContainer { get { return true; } }

        public PlaylistFormat Format
        {
            get { return PlaylistFormat.PLS; }
        }

        /// <summary>
        /// Creates the track. Length is in seconds, and it is negative when no matching LengthN
        /// line was read.
        /// </summary>
        public void Add(string basename, string title, int length)
        {
            Add(new PlaylistTrack(basename, title, length));
        }

        public void Add(PlaylistTrack track)
        {
            AddMedia(track);
        }

        /// <summary>
        /// A nested list is kept as one entry; its tracks are reached through GetAllTracks.
        /// </summary>
        public void Add(IPlaylist plist)
        {
            AddMedia(plist);
        }

        /// <summary>
        /// Título de la playlist internal
        /// </summary>
        public string Title
        {
            get { return _title; }
        }
    }
}
