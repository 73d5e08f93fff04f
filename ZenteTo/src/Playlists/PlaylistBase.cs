using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenteTo.Playlists
{
    /// <summary>
    /// Holds the media list shared by the three playlist formats. The format classes expose these
    /// protected queries through IPlaylist. Entries may be tracks or nested playlists, told apart
    /// by IsContainer.
    /// </summary>
    public class PlaylistBase
    {
        protected List<IMedia> _medias; // Colección de medios
        protected string _source;       // Ruta de acceso al archivo de la lista
        protected string _title;        // Título de la Playlist (si procede)

        internal PlaylistBase()
        {
            this._medias = new List<IMedia>();
            this._source = "";
            this._title = "";
        }

        protected void AddMedia(IMedia track)
        {
            _medias.Add(track);
        }

        /// <summary>
        /// Obtiene una colección de las pistas de audio contenidas en la Playlist (No incluye listas anidadas)
        /// </summary>
        /// <returns>Colección de pistas de audio</returns>
        protected PlaylistTrack[] GetTracks()
        {
            // Returns only direct children: nested playlists are skipped and null entries dropped.
            // A non-container entry that is not a PlaylistTrack comes out as null.
            var tracks = from m in _medias.Cast<IMedia>() 
                         where m != null && m.IsContainer == false
                         select m as PlaylistTrack;
            return tracks.ToArray();
        }

        /// <summary>
        /// Flattens depth-first in list order, recursing into every container entry. Holding A,
        /// then a nested list with B and C, yields A, B, C.
        /// </summary>
        protected PlaylistTrack[] GetAllTracks()
        {
            var pTracks = new List<PlaylistTrack>();
            foreach (var m in _medias.Where(x => x != null)) {
                if (m.IsContainer) {
                    IPlaylist plist = m as IPlaylist;
                    pTracks.AddRange(plist.GetAllTracks());
                } else {
                    pTracks.Add(m as PlaylistTrack);
                }
            }
            return pTracks.ToArray();
        }

        /// <summary>
        /// Obtiene una matriz con las pistas contenidas en la playlist cuyo origen es un archivo local
        /// </summary>
        /// <returns>Array con las pistas de origen local</returns>
        protected PlaylistTrack[] GetLocalTracks()
        {
            // Local means an absolute file URI or any relative path; see CheckIfLocalFile.
            var tracks = from m in _medias.Cast<IMedia>()
                         where m != null && m.IsContainer == false && PlaylistTrack.CheckIfLocalFile(m.Source)
                         select m as PlaylistTrack;

            return tracks.ToArray();
        }

        /// <summary>
        /// Obtiene una matriz con las pistas contenidas en la playlist que tienen un origen remoto (Streaming alojado en internet)
        /// </summary>
        /// <returns>Array con las pistas de origen remoto</returns>
        protected PlaylistTrack[] GetOnlineTracks()
        {
            var tracks = from m in _medias.Cast<IMedia>()
                         where m != null && m.IsContainer == false && PlaylistTrack.CheckIfLocalFile(m.Source) == false
                         select m as PlaylistTrack;

            return tracks.ToArray();
        }
    }
}
