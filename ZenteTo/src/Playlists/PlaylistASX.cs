using System;
using ZenteTo.Models;

namespace ZenteTo.Playlists
{
    /// <summary>
    /// ASX playlist. Like the other formats, it forwards the PlaylistBase queries to implement
    /// IPlaylist.
    /// </summary>
    public class PlaylistASX : PlaylistBase, IPlaylist
    {
        /// <summary>
        /// Constructor interno con el nombre del archivo de la lista y el título que contiene
        /// </summary>
        /// <param name="source">Ruta de acceso al archivo que contiene la lista</param>
        /// <param name="title">Título de la playlist</param>
        internal PlaylistASX(string source, string title)
        {
            _title = title;
            _source = source;
        }

        internal PlaylistASX(string title)
            : this("", title)
        {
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
        /// True so that an enclosing playlist's GetAllTracks descends into this one.
        /// </summary>
        public bool IsContainer { get { return true; } }

        public PlaylistFormat Format
        {
            get { return PlaylistFormat.ASX; }
        }

        /// <summary>
        /// Length is in seconds. A negative value means unknown, and GetDuration turns it into
        /// zero.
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
        /// A nested playlist is stored as one entry, not copied track by track.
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
