using System;

namespace ZenteTo.Playlists
{
    /// <summary>
    /// Representación de una pista de audio obtenida a partir de un archivo de playlist
    /// </summary>
    public class PlaylistTrack : IMedia
    {
        private string _source;   // Archivo de origen para la pista
        private string _title;    // Título de la pista
        private int _length;      // Longitud en segundos de la pista

        public PlaylistTrack(string source, string title, int length)
        {
            _source = source;
            _title = title;
            _length = length;
        }

        public string Source
        {
            get { return _source; }
        }

        public string Title
        {
            get { return _title; }
        }

        public int Length
        {
            get { return _length; }
        }

        public bool IsContainer { get { return false; } }

        /// <summary>
        /// Throws UriFormatException when the source is relative.
        /// </summary>
        public Uri UriName
        {
            get
            {
                return new Uri(_source, UriKind.Absolute);
            }
        }

        public bool IsLocal
        {
            get
            {
                return CheckIfLocalFile(_source);
            }
        }

        public static bool CheckIfLocalFile(string source)
        {
            Uri o;
            if (Uri.TryCreate(source, UriKind.Absolute, out o))
            {
                return o.IsFile;
            }
            if (Uri.TryCreate(source, UriKind.Relative, out o))
            {
                return true;
            }
            return false;
        }

        public TimeSpan GetDuration()
        {
            // Negative lengths mean unknown and give zero; 3725 seconds gives 01:02:05.
            return (_length < 0) ? TimeSpan.Zero : new TimeSpan(0, 0, _length);
        }
    }
}
