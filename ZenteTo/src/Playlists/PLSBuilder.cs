using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace ZenteTo.Playlists
{
    public class PLSBuilder
    {
        public const string FileExtension = ".pls";
        public const PlaylistFormat Format = PlaylistFormat.PLS;

        private const string FILE_HEADER = "[playlist]";
        /// <summary>
        /// Only the key word ignores case, so "file1=" matches. The number ties the File, Title and
        /// Length lines of one entry together.
        /// </summary>
        private const string TRACK_FILE_LINE = @"^(?i)File(?-i)(?<track>\d+)=(?<archivo>.+)$";
        private const string TRACK_TITLE_LINE = @"^(?i)Title(?-i)(?<track>\d+)=(?<titulo>.+)$";
        private const string TRACK_LENGTH_LINE = @"^(?i)Length(?-i)(?<track>\d+)=(?<duracion>[-]?\d+)$";
        private const string FILE_VERSION = "version=2";
        private const string FILE_COUNT_ENTRIES = @"^(?i)NumberOfEntries(?-i)=(?<entradas>\d+)$";

        /// <summary>
        /// Genera una Playlist PLS a partir de un stream de texto en codificación ASCII
        /// </summary>
        /// <param name="inStream">Flujo de datos de texto en codificación ASCII que se usará para cargar la playlist</param>
        /// <param name="fileSource">Ruta de acceso al archivo de origen de la playlist</param>
        /// <returns>Objeto Playlist generado a partir del proceso de decodificación del stream de texto</returns>
        /// <remarks>El parámetro inStream se cierra automáticamente al finalizar el método</remarks>
        private static PlaylistPLS FromStream(Stream inStream, string fileSource)
        {
            List<string> lineasTexto = new List<string>();

            // Obtenemos una lista con las líneas de texto del archivo
            using (StreamReader lector = new StreamReader(inStream))
            {
                while (!lector.EndOfStream)
                {
                    lineasTexto.Add(lector.ReadLine());
                }
            }
                // The whole text is read before parsing because each File line looks ahead at the
                // next two lines.
                return ParseText(lineasTexto, fileSource);
        }


        private static PlaylistPLS ParseText(IList<string> lineasTexto, string fileSource)
        {
            var plist = new PlaylistPLS(fileSource);
            string pDir = "";
            if(!String.IsNullOrEmpty(fileSource)) {
                pDir = System.IO.Path.GetDirectoryName(fileSource);
            }
            
            var arPistas = new Regex(TRACK_FILE_LINE);
            var tituloPista = new Regex(TRACK_TITLE_LINE);
            var duracionPista = new Regex(TRACK_LENGTH_LINE);
            var numeroPistasPLS = new Regex(FILE_COUNT_ENTRIES);
            int numeroPistas = 0;
            int numeroEntradas = -1;
            // Recorremos todas las líneas leídas del archivo
            for (int i = 0; i < lineasTexto.Count; i++)
            {
                string linea = lineasTexto[i];
                Match m = numeroPistasPLS.Match(linea);

                // Línea NumberOfEntries: se guarda el número de entradas del PLS
                if (m.Success)
                {
                    // A later NumberOfEntries line overrides an earlier one.
                    numeroEntradas = Convert.ToInt32(m.Groups["entradas"].Value);
                    continue;
                }
                m = arPistas.Match(linea);
                if (m.Success)
                {
                    string tituloPista2 = "";
                    int duracionPista2 = -1;
                    string archivo = Convert.ToString(m.Groups["archivo"].Value);
                    // Entry number of the File line. Title and Length lines only count when they
                    // carry the same number.
                    int dispositivo = Convert.ToInt32(m.Groups["track"].Value);
                    string linea2 = "";
                    string linea3 = "";
                    if (i + 1 < lineasTexto.Count)
                    {
                        linea2 = lineasTexto[i + 1];
                    }
                    // TitleN must sit directly after FileN, and LengthN two lines after it. In any
                    // other position they are not attached to the entry.
                    if ((i + 2) < lineasTexto.Count)
                    {
                        linea3 = lineasTexto[i + 2];
                    }
                    Match m2 = tituloPista.Match(linea2);
                    if (m2.Success && dispositivo == Convert.ToInt32(m2.Groups["track"].Value))
                    {
                        tituloPista2 = Convert.ToString(m2.Groups["titulo"].Value);
                        // Skips the consumed Title line. With both Title and Length matched, the
                        // loop resumes three lines after FileN.
                        i++;
                    }
                    Match m3 = duracionPista.Match(linea3);
                    if (m3.Success && dispositivo == Convert.ToInt32(m3.Groups["track"].Value))
                    {
                        duracionPista2 = Convert.ToInt32(m3.Groups["duracion"].Value);
                        i++;
                    }

                    if (PlaylistTrack.CheckIfLocalFile(archivo))
                    {
                        // Relative local paths are resolved against the playlist's folder. With no
                        // source path, pDir is empty and the path is kept as written.
                        if (!System.IO.Path.IsPathRooted(archivo)) {
                            archivo = System.IO.Path.Combine(pDir, archivo);
                        }
                    }
                    if (PlaylistFactory.IsPlaylistSupported(archivo)) {
                        // Nested playlists are loaded through the factory, which returns null for
                        // a list that includes itself.
                        plist.Add(PlaylistFactory.FromPath(archivo));
                    } else {
                        plist.Add(archivo, tituloPista2, duracionPista2);
                    }
                    // Counts every File entry, nested playlists included, for the NumberOfEntries
                    // check.
                    numeroPistas++;
                }
            }

            // Comprobamos los datos leídos
            if (numeroEntradas < 0) {
                throw new FormatException("NumberOfEntries tag was not found");
            }
            // NumberOfEntries is required and must equal the File line count, so NumberOfEntries=3
            // with two File lines is rejected.
            if (numeroPistas != numeroEntradas) {
                throw new FormatException("Mismatch track count");
            }

            return plist;
        }

        /// <summary>
        /// Construye una Playlist a partir de un Stream de texto en codificación ASCII
        /// </summary>
        /// <param name="inStream">Stream de texto plano del cual se cargará la Playlist</param>
        /// <returns>Objeto Playlist correspondiente al contenido en el Stream</returns>
        public static PlaylistPLS FromStream(Stream inStream) {
            return FromStream(inStream, "");
        }

        /// <summary>
        /// Construye una Playlist en función del archivo de lista en formato PLS que se le indica
        /// </summary>
        /// <param name="filePath">Ruta de acceso al archivo PLS (en codificación ASCII)</param>
        public static PlaylistPLS FromPath(string filePath)
        {
            PlaylistPLS playlist = null;
            // A missing file raises FileNotFoundException, which PlaylistFactory.FromPath rethrows
            // unchanged.
            if (File.Exists(filePath))
            {
                using (Stream fileStream = new FileStream(@filePath, FileMode.Open, FileAccess.Read))
                {
                    playlist = FromStream(fileStream, filePath);
                }
                return playlist;
            }
            else
            {
                throw new FileNotFoundException("PLS file not found.");
            }
        }
    }
}
