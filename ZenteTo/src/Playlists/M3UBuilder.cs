/*
 * Parses M3U playlist text into a PlaylistM3U. FromPath opens the file read-only and passes it
 * with its path to FromStream, which reads line by line. Each extended-info line is paired with
 * the line after it as the source, and any other non-blank line is a bare source. Relative local
 * sources are resolved against the playlist's directory. Sources with a supported playlist
 * extension are loaded through PlaylistFactory as nested playlists, and all others become tracks.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;

namespace ZenteTo.Playlists
{
    public abstract class M3UBuilder
    {
        private const string M3uHeaderTag = "#EXTM3U";
        /// <summary>
        /// The pattern is not anchored and allows a negative duration: "#EXTINF:215,Song" gives
        /// duracion 215 and titulo "Song".
        /// </summary>
        private const string M3uFieldPattern = "#EXTINF:(?<duracion>[-]?\\d+),(?<titulo>.+)";
        public const string FileExtension = ".m3u";
        public const PlaylistFormat Format = PlaylistFormat.M3U;

        public static PlaylistM3U FromStream(Stream inStream)
        {
            // With an empty path, pDir stays empty, so Path.Combine leaves relative sources
            // unchanged.
            return FromStream(inStream, String.Empty);
        }

        public static PlaylistM3U FromStream(Stream inStream, string filePath)
        {
            var plist = new PlaylistM3U(filePath);
            string pDir = "";
            if (!String.IsNullOrEmpty(filePath)) {
                pDir = System.IO.Path.GetDirectoryName(filePath);
            }
            var regex = new Regex(M3uFieldPattern);
            using (StreamReader reader = new StreamReader(inStream))
            {
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // Blank lines and the exact header line are skipped.
                    if (!String.IsNullOrEmpty(line) && line.CompareTo(M3uHeaderTag) != 0)
                    {
                        string mediaSource = "";
                        string mediaTitle = "";
                        // Stays -1 when no info line comes before the source.
                        int mediaLength = -1;
                        Match m = regex.Match(line);
                        if (m.Success)
                        {
                            mediaTitle = m.Groups["titulo"].Value.Trim();
                            // Convert.ToInt32 throws OverflowException if the duration does not
                            // fit in an int.
                            mediaLength = Convert.ToInt32(m.Groups["duracion"].Value);
                            // An info line at the end of the stream has no source line after it,
                            // so the file is rejected.
                            if (reader.EndOfStream) throw new FormatException("Track is not well formatted");
                            // The next line is taken as the source even when it is blank, and a
                            // blank source is then dropped.
                            mediaSource = reader.ReadLine();
                        }
                        else if (!String.IsNullOrEmpty(line))
                        {
                            mediaSource = line;
                        }
                        if (!String.IsNullOrEmpty(mediaSource))
                        {
                            if (PlaylistTrack.CheckIfLocalFile(mediaSource))
                            {
                                if (!System.IO.Path.IsPathRooted(mediaSource)) {
                                    // For example, "a.mp3" in "C:\music\list.m3u" becomes
                                    // "C:\music\a.mp3".
                                    mediaSource = System.IO.Path.Combine(pDir, mediaSource);
                                }
                            }
                            if (PlaylistFactory.IsPlaylistSupported(mediaSource))
                            {
                                // PlaylistFactory.FromPath may return null, and that null is still
                                // added. The base getters skip null entries.
                                plist.Add(PlaylistFactory.FromPath(mediaSource));
                            }
                            else
                            {
                                plist.Add(mediaSource, mediaTitle, mediaLength);
                            }
                        }
                    }
                }
            }
            return plist;
        }

        public static PlaylistM3U FromPath(string filePath)
        {
            PlaylistM3U result;
            // The StreamReader in FromStream also disposes this stream.
            using (Stream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
                result = FromStream(fileStream, filePath);
            }
            return result;
        }

        /// <summary>
        /// Constructor protegido para evitar instancias de esta clase
        /// </summary>
        protected M3UBuilder() { }
    }
}
