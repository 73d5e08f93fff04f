using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ZenteTo.Playlists
{
    public abstract class PlaylistFactory
    {
        /// <summary>
        /// Holds the paths being loaded on this thread. ThreadStatic gives each thread its own set,
        /// and because a field initializer would run only once, the set is created lazily in
        /// FromPath.
        /// </summary>
        [ThreadStatic]
        private static HashSet<string> _loadingPaths;

        public static IPlaylist FromPath(string path)
        {
            IPlaylist plist = null;
            // A missing file gives null rather than an exception.
            if (!File.Exists(path)) return null;
            string fullPath = Path.GetFullPath(path);
            if (_loadingPaths == null) _loadingPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // A path already in the set means the playlist includes itself, directly or through
            // others. Returning null stops endless recursion. Paths are compared ignoring case.
            if (!_loadingPaths.Add(fullPath)) return null;
            string ext = Path.GetExtension(path);
            try
            {
                // The switch is case-sensitive: ".M3U" matches no case and the result stays null.
                switch (ext)
                {
                    case PLSBuilder.FileExtension: plist = PLSBuilder.FromPath(path); break;
                    case ASXBuilder.FileExtension: plist = ASXBuilder.FromPath(path); break;
                    case M3UBuilder.FileExtension: plist = M3UBuilder.FromPath(path); break;
                }
            }
            catch (System.IO.FileNotFoundException)
            {
                plist = null;
                throw;
            }
            catch (System.IO.FileFormatException e)
            {
                // Only FileFormatException is wrapped here. The FormatException raised by the M3U
                // and PLS readers propagates unchanged.
                plist = null;
                throw new System.IO.FileFormatException("Target file is not well formatted", e);
            }
            finally
            {
                // Removing the path afterwards lets the same file be loaded again, for example
                // twice as siblings in one parent.
                _loadingPaths.Remove(fullPath);
            }
            return plist;
        }

        public static IPlaylist FromStreamByContentType(string contentType, Stream stream)
        {
            // Matching here is exact, without the trimming and lower-casing of IsPlaylistMimeType.
            // So "Audio/X-MpegURL" or any "text/" type ends in ArgumentException.
            switch (PlaylistTypeByContentType(contentType))
            {
                case PlaylistFormat.M3U: return M3UBuilder.FromStream(stream);
                case PlaylistFormat.ASX: return ASXBuilder.FromStream(stream);
                case PlaylistFormat.PLS: return PLSBuilder.FromStream(stream);
                default: throw new ArgumentException("El tipo MIME '" + contentType + "' no es valido");
            }
        }

        public static bool IsPlaylistMimeType(string contentType)
        {
            contentType = contentType.Trim().ToLower();
            // Any text type is accepted as a possible playlist even though it maps to no format.
            if (contentType.StartsWith("text/"))
            {
                return true;
            }
            else
            {
                return PlaylistMimeTypes.Contains(contentType);
            }
        }

        private static readonly string[] M3uMimes = new string[] { "audio/x-mpegurl", "audio/mpegurl" };
        private static readonly string[] PlsMimes = new string[] { "audio/x-scpls", "audio/scpls" };
        private static readonly string[] AsxMimes = new string[] { "video/x-ms-asf" };


        public static IEnumerable<string> PlaylistMimeTypes
        {
            get
            {
                return M3uMimes.Concat(PlsMimes).Concat(AsxMimes);
            }
        }

        public static PlaylistFormat PlaylistTypeByContentType(string contentType)
        {
            if (M3uMimes.Contains(contentType)) return PlaylistFormat.M3U;
            if (PlsMimes.Contains(contentType)) return PlaylistFormat.PLS;
            if (AsxMimes.Contains(contentType)) return PlaylistFormat.ASX;
            return PlaylistFormat.Unknown;
        }

        /// <summary>
        /// Comprueba si el archivo de playlist es un formato que pueda ser decodificado por MyPlaylist
        /// </summary>
        /// <param name="path">Ruta de acceso al archivo de la lista</param>
        /// <returns>True si el archivo es un fichero M3U, ASX o PLS. False si no lo es</returns>
        public static bool IsPlaylistSupported(string path)
        {
            string ext = System.IO.Path.GetExtension(path);
            return (ext == PLSBuilder.FileExtension || ext == ASXBuilder.FileExtension || ext == M3UBuilder.FileExtension);
        }

        /// <summary>
        /// Obtiene el formato de la playlist en función de la extensión del término. ATENCION: Existen formatos compatibles cuya extensión incluye una barra (RAM* por ejemplo)
        /// </summary>
        /// <param name="pathOrUrl">Término del que se obtendrá la extensión (Se comprobará que esta no incluye una barra de separación de ruta)</param>
        /// <returns>Formato de la Playlist que ha sido detectado (o Unknown si no se reconoce la extensión)</returns>
        public static PlaylistFormat GetFormat(string pathOrUrl)
        {
            string path = pathOrUrl.Trim();
            if (path.EndsWith(M3UBuilder.FileExtension))
            {
                return PlaylistFormat.M3U;
            }
            else if (path.EndsWith(PLSBuilder.FileExtension))
            {
                return PlaylistFormat.PLS;
            }
            else if (path.EndsWith(ASXBuilder.FileExtension))
            {
                return PlaylistFormat.ASX;
            }
            else
            {
                return PlaylistFormat.Unknown;
            }
        }
    }
}
