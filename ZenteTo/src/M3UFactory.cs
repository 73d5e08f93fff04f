using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenteTo.Playlists;

namespace ZenteTo
{
    /// <summary>
    /// Writes a list of tracks as an extended M3U file, and reads the track paths of one.
    /// </summary>
    public class M3UFactory
    {
        private readonly List<PlaylistTrack> _pistas = new List<PlaylistTrack>();

        public void Add(string path, string title, TimeSpan duracion)
        {
            _pistas.Add(new PlaylistTrack(path, title, (int)duracion.TotalSeconds));
        }

        /// <summary>
        /// One "#EXTINF:seconds,title" line and one path line per track, after the "#EXTM3U" header.
        /// </summary>
        public void ToFile(string path)
        {
            var lineas = new List<string> { "#EXTM3U" };
            foreach (var pista in _pistas)
            {
                lineas.Add("#EXTINF:" + pista.Length + "," + pista.Title);
                lineas.Add(pista.Source);
            }
            File.WriteAllLines(path, lineas);
        }

        /// <summary>
        /// Reads the file's tracks, nested playlists' included; relative paths are taken from the file's folder.
        /// </summary>
        public static M3UFactory FromFile(string path)
        {
            var factory = new M3UFactory();
            factory._pistas.AddRange(M3UBuilder.FromPath(path).GetAllTracks().Where(pista => pista != null));
            return factory;
        }

        public IEnumerable<string> GetRutas() => _pistas.Select(pista => pista.Source);
    }
}
