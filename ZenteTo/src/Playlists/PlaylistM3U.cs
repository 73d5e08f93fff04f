using System;

namespace ZenteTo.Playlists
{
    /// <summary>
    /// M3U playlist built by M3UBuilder. The public members forward to PlaylistBase so they can
    /// implement IPlaylist.
    /// </summary>
    public class PlaylistM3U : PlaylistBase, IPlaylist
    { 
        /// <summary>
        /// Constructor interno con el nombre de archivo original y el título que contiene
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="title"></param>
        internal PlaylistM3U(string filename, string title)
        {
            _title = title;
            _source = filename;
        }

        internal PlaylistM3U(string title)
            : this("", title) 
        {
        }

        /// <summary>
        /// Without arguments the source is empty and the title is "Unknown".
        /// </summary>
        internal PlaylistM3U()
            : this("", "Unknown")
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
        /// Always true, so a parent playlist's GetAllTracks recurses into this one.
        /// </summary>
        public bool IsContainer { get { return true; } }

        /// <summary>
        /// Virtual here, unlike the other formats, so a subclass can report a different format.
        /// </summary>
        public virtual PlaylistFormat Format
        {
            get { return PlaylistFormat.M3U; }
        }

        /// <summary>
        /// Wraps the values in a new PlaylistTrack. Length is in seconds and negative when unknown.
        /// </summary>
        public void Add(string basename, string title, int length)
        {
            AddMedia(new PlaylistTrack(basename, title, length));
        }

        public void Add(PlaylistTrack track)
        {
            AddMedia(track);
        }

        public void Add(IPlaylist plist)
        {
            AddMedia(plist);
        }

        /// <summary>
        /// Título de la playlist internal (si procede)
        /// </summary>
        public string Title
        {
            get { return _title; }
        }
    }
}
