/*
 * Reads a daily log file written by XmlAppender back into event objects. SucesosPuntuales and
 * SucesosFinitos both go through SucesosFromXml, passing the element name to match and a parser
 * for it. SucesosFromXml opens the file with retries and wraps the root-less content in a
 * synthetic root so it parses as one document. It then hands each matching element to the parser.
 * The whole list is built before returning, so the file is already closed when the caller gets the
 * results.
 */
using AoComponents.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace AoComponents
{
    /// <summary>
    /// Holds only static members, so it keeps no state between calls.
    /// </summary>
    public class XmlLogReader
    {
        /// <summary>
        /// Only elements named suceso are returned; suceso-inicio-fin elements in the same file are
        /// stepped over because their name does not match the key.
        /// </summary>
        public static IEnumerable<SucesoPuntual> SucesosPuntuales(string archivo)
        {
            return SucesosFromXml<SucesoPuntual>(archivo, "suceso", (xe) =>
            {
                return ParseSucesoPuntual(xe);
            });
        }

        /// <summary>
        /// Reads the timed events from the same daily file, skipping every instant-event element.
        /// </summary>
        public static IEnumerable<SucesoFinito> SucesosFinitos(string archivo)
        {
            return SucesosFromXml<SucesoFinito>(archivo, "suceso-inicio-fin", (xe) =>
            {
                return ParseSucesoFinito(xe);
            });
        }

        /// <summary>
        /// Returns null, not an empty list, when the file could not be opened after five attempts
        /// about 100 ms apart.
        /// </summary>
        protected static IEnumerable<T> SucesosFromXml<T>(string archivo, string key, Func<System.Xml.Linq.XElement, T> funcConversion) where T : SucesoAbstract
        {
            var suceso_list = new List<T>() { };
            // The loop allows five attempts: maxTries counts 4, 3, 2, 1, 0 and drops to -1 after
            // the fifth failure. A sleep also follows the last failure, so the worst case waits
            // about 500 ms before returning null.
            int maxTries = 4;
            FileStream stream = null;
            while (maxTries >= 0 && stream == null)
            {
                try
                {
                    // ReadWrite access with no share flag fails while the appender holds the file
                    // open, which is what the retry loop waits out.
                    stream = File.Open(archivo, FileMode.Open, FileAccess.ReadWrite);
                }
                catch (IOException)
                {
                    maxTries--;
                    System.Threading.Thread.Sleep(100);
                }
            }

            if (stream != null)
            {
                using (stream)
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        // Wrapping the content in a root element turns the file's sequence of
                        // top-level elements into one well-formed document.
                        using (AppenderTextReader appenderText = new AppenderTextReader(streamReader, "<root>", "</root>"))
                        {
                            using (var reader = XmlReader.Create(appenderText))
                            {
                                // MoveToContent stops on the synthetic root, and the Read that
                                // follows steps inside it, so the root itself is never tested
                                // against key.
                                reader.MoveToContent();
                                try
                                {
                                    reader.Read();
                                    while (!reader.EOF)
                                    {
                                        // ReadFrom moves the reader past the element, so Read is
                                        // only called when no element was consumed.
                                        if (reader.NodeType == XmlNodeType.Element && reader.Name.CompareTo(key) == 0)
                                        {
                                            // ReadFrom loads the element with all its children,
                                            // which the parsers need for dispositivo, canal and
                                            // data.
                                            var element = System.Xml.Linq.XNode.ReadFrom(reader) as System.Xml.Linq.XElement;

                                            suceso_list.Add(funcConversion(element));
                                        }
                                        else
                                        {
                                            reader.Read();
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }
                return suceso_list;
            }
            return null;
        }

        #region Deserializacion
        private static SucesoFinito ParseSucesoFinito(System.Xml.Linq.XElement xe)
        {
            DateTime dtInicio;
            DateTime dtFin;
            TipoSucesoFinito tipo;
            Guid uid = Guid.Empty;
            string nombre = "";
            bool cancelado = false;
            List<DispositivoSuceso> dispositivos = new List<DispositivoSuceso>() { };


            #region Tranformar a tipos    
            try
            {
                // Missing attributes surface as NullReferenceException and are turned into
                // InvalidDataException; bad values still throw their own parse exceptions.
                tipo = (TipoSucesoFinito)Enum.Parse(typeof(TipoSucesoFinito), xe.Attribute("tipo").Value, false);
                // The appender writes dates with DateTime.ToString in the current culture. Parsing
                // here also uses the current culture, so the writer and reader must share a
                // culture for the values to round-trip.
                dtInicio = DateTime.Parse(xe.Attribute("inicio").Value);
                dtFin = DateTime.Parse(xe.Attribute("fin").Value);
                uid = Guid.Parse(xe.Attribute("uid").Value);
            }
            catch (NullReferenceException)
            {
                throw new InvalidDataException("Falta algun atributo para suceso finito");
            }

            // An absent nombre leaves the empty-string default.
            if (xe.Attribute("nombre")!=null)
            {
                nombre = xe.Attribute("nombre").Value;
            }
            
            if (xe.Attribute("cancelado") != null)
            {
                // An unparseable value leaves cancelado false.
                Boolean.TryParse(xe.Attribute("cancelado").Value, out cancelado);
            }

            #endregion

            // Only direct children are read here, unlike ParseSucesoPuntual, which searches all
            // descendants.
            foreach (var el in xe.Elements("dispositivo"))
            {
                // This call is outside the try above, so a device missing an attribute surfaces as
                // NullReferenceException, not InvalidDataException.
                dispositivos.Add(ParseDispositivoSuceso(el));
            }

            var suceso = new SucesoFinito(uid, nombre, tipo, dtInicio, dtFin, cancelado)
            {
                Dispositivos = dispositivos
            };

            return suceso;
        }

        /// <summary>
        /// All three attributes are required; a missing one throws NullReferenceException, and an
        /// unknown estado name makes Enum.Parse throw.
        /// </summary>
        private static DispositivoSuceso ParseDispositivoSuceso(System.Xml.Linq.XElement xe)
        {
            string nombre = "";
            EstadoDispositivo estado = EstadoDispositivo.NoReproducido;
            nombre = xe.Attribute("nombre").Value;
            string mac = xe.Attribute("mac").Value;
            estado = (EstadoDispositivo)Enum.Parse(typeof(EstadoDispositivo), xe.Attribute("estado").Value, false);

            return new DispositivoSuceso(mac, nombre, estado);
        }

        private static SucesoPuntual ParseSucesoPuntual(System.Xml.Linq.XElement xe)
        {
            Evbeto.AIP.IDevice dispositivo = null;
            Evbeto.AIP.IAudioStream canal = null;

            TipoSucesoPuntual tipo;
            Guid uid = Guid.Empty;
            string data = "";
            DateTime dtInicio = DateTime.MinValue;

            try
            {
                tipo = (TipoSucesoPuntual)Enum.Parse(typeof(TipoSucesoPuntual), xe.Attribute("tipo").Value, false);
                dtInicio = DateTime.Parse(xe.Attribute("inicio").Value);
                uid = Guid.Parse(xe.Attribute("uid").Value);
            }
            catch (NullReferenceException)
            {
                throw new InvalidDataException("Falta algun atributo del suceso puntual");
            }

            // Descendants finds device, channel and data elements at any depth; if one appears
            // twice, the last one wins.
            foreach (var el in xe.Descendants())
            {
                // A dispositivo or canal element missing an attribute throws
                // NullReferenceException, because this loop is outside the try that converts to
                // InvalidDataException.
                if (el.Name == "dispositivo")
                {
                    // Device type is not stored in the file, so every read device is reported as
                    // WebServer (AIP-GATE).
                    dispositivo = new IDispositivoImpl(
                      @el.Attribute("mac").Value,
                      @el.Attribute("nombre").Value,
                      Evbeto.AIP.DeviceType.WebServer, null
                      );
                }
                else if (el.Name == "canal")
                {
                    canal = new IAudioStreamImpl(
                      @el.Attribute("nombre").Value,
                      @el.Attribute("macgen").Value,
                      0);
                }
                else if (el.Name == "data")
                {
                    // The appender omits the data element when the text is empty, so an absent
                    // element and an empty one both give "".
                    data = el.Value;
                }
            }

            // dispositivo and canal stay null when their elements are absent, matching the
            // appender, which writes them only when they are not null.
            var suceso = new SucesoPuntual(uid, dtInicio, tipo, dispositivo, canal, data);

            return suceso;
        }
        #endregion
    }
}
