/*
 * Buffers SucesoPuntual and SucesoFinito events in separate queues and appends them as indented
 * XML elements to a per-day file in the given directory. Each AppendLog call enqueues under that
 * queue's own lock. Once the queue holds BufferSize entries, the call hands a copy to a background
 * task and clears the queue. A SesionTerminada event skips the queue and is written at once. Every
 * writer resolves the day's file through GetPathArchivo and holds the static per-path locker while
 * appending; Flush forces background writes of both queues, while Dispose writes what remains
 * synchronously.
 */
using AoComponents.Logging;
using TelveRel;
using TelveRel.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace AoComponents
{
    public class XmlAppender : ILogAppender, IDisposable
    {
        /// <summary>
        /// The threshold applies separately to each queue: with the default 200, the 200th queued
        /// event triggers a write, and with 0 every event is written on its own.
        /// </summary>
        public uint BufferSize { get; set; }

        protected string _directorio;
        /// <summary>
        /// Holds the path returned by the previous GetPathArchivo call, so creation and permission
        /// setup run only when the day's file changes.
        /// </summary>
        protected string _ultimoArchivoUsado;
        protected Queue<SucesoPuntual> _colaPuntuales;
        protected Queue<SucesoFinito> _colaFinitos;
        /// <summary>
        /// Static, so all appenders share one locker and writes from different instances to the
        /// same file go through the same per-path lock.
        /// </summary>
        protected static MultiLocker<string> _FILELOCKER;

        public XmlAppender(string directorio)
        {
            _directorio = directorio;
            _ultimoArchivoUsado = null;
            BufferSize = 200;

            _colaFinitos = new Queue<SucesoFinito>();
            _colaPuntuales = new Queue<SucesoPuntual>();
        }

        static XmlAppender()
        {
            _FILELOCKER = new MultiLocker<string>();
        }

        /// <summary>
        /// Devuelve y crea (si es necesario) el archivo de hoy para escribir los sucesos.
        /// </summary>
        protected string GetPathArchivo()
        {
            // The name uses the UTC date without zero padding, so month 3 day 5 gives
            // "log_<year>_3_5.xml", and a new file starts after UTC midnight.
            DateTime now = DateTime.UtcNow;
            string file = string.Format("log_{0}_{1}_{2}.xml", now.Year, now.Month, now.Day);
            file = Path.Combine(this._directorio, file);
            bool fileExists = File.Exists(file);

            // This runs only on the first call or when the date has moved on: the file is created
            // if absent, its permissions are extended, and the path is cached.
            if (string.IsNullOrEmpty(this._ultimoArchivoUsado) || this._ultimoArchivoUsado != file)
            {
                if (!fileExists)
                {
                    using (var archivoCreado = File.Create(file))
                    {
                    }
                }

                // Permissions are set even when the file already existed, but only once per
                // appender for each new file name.
                GrantAccess(file);

                this._ultimoArchivoUsado = file;
            }

            return file;
        }

        private static void GrantAccess(string filepath)
        {
            try
            {
                // The world SID is translated into an account name, so the rule follows the local
                // language's name for that group. Other users get read and write, which appending
                // the log needs, but not delete or permission changes.
                var d = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                string everyone = (d.Translate(typeof(NTAccount)) as NTAccount).ToString();

                FileInfo dInfo = new FileInfo(filepath);
                if (!dInfo.Exists) dInfo.Create();
                FileSecurity dSecurity = dInfo.GetAccessControl();
                dSecurity.AddAccessRule(new FileSystemAccessRule(everyone,
                                                                FileSystemRights.Read | FileSystemRights.Write,
                                                                AccessControlType.Allow));
                // Any failure in looking up the group or changing the permissions is swallowed
                // below, so logging goes on with the file's existing permissions.
                dInfo.SetAccessControl(dSecurity);
            } catch(Exception)
            {
            } finally
            {
            }
        }

        #region Utilidades para pasar los sucesos a XML

        protected void AppendSucesoFinitoSerializado(SucesoFinito suceso, XmlTextWriter writer)
        {
            // Writes one element with the identity, name, type, start, end and cancel flag as
            // attributes, followed by one "dispositivo" child per device.
            writer.WriteStartElement("suceso-inicio-fin");

            writer.WriteAttributeString("uid", suceso.UID.ToString());
            writer.WriteAttributeString("nombre", suceso.Nombre);
            writer.WriteAttributeString("tipo", Enum.GetName(typeof(TipoSucesoFinito), (suceso.Tipo)));
            writer.WriteAttributeString("inicio", suceso.Inicio.ToString());
            writer.WriteAttributeString("fin", suceso.Fin.ToString());
            writer.WriteAttributeString("cancelado", suceso.Cancelado.ToString());

            foreach (DispositivoSuceso dispositivo in suceso.Dispositivos)
            {
                AppendDispositivoSucesoSerializado(dispositivo, writer);
            }

            writer.WriteEndElement();
        }

        protected void AppendDispositivoSucesoSerializado(DispositivoSuceso dispositivo, XmlTextWriter writer)
        {
            writer.WriteStartElement("dispositivo");

            writer.WriteAttributeString("mac", dispositivo.MAC);
            writer.WriteAttributeString("nombre", dispositivo.Nombre);
            writer.WriteAttributeString("estado", Enum.GetName(typeof(EstadoDispositivo), dispositivo.Estado));

            writer.WriteEndElement();
        }

        protected void AppendSucesoPuntualSerializado(SucesoPuntual suceso, XmlTextWriter writer)
        {
            writer.WriteStartElement("suceso");

            writer.WriteAttributeString("uid", suceso.UID.ToString());
            writer.WriteAttributeString("tipo", Enum.GetName(typeof(TipoSucesoPuntual), (suceso.Tipo)));
            writer.WriteAttributeString("inicio", suceso.Inicio.ToString());

            // The device, channel and data children are each written only when present, so a
            // minimal SucesoPuntual is an element with attributes only; the data text is escaped
            // by the writer.
            if (suceso.Dispositivo != null)
            {
                writer.WriteStartElement("dispositivo");
                writer.WriteAttributeString("mac", suceso.Dispositivo.MAC);
                writer.WriteAttributeString("nombre", suceso.Dispositivo.Name);
                writer.WriteEndElement();
            }

            if (suceso.Canal != null)
            {
                writer.WriteStartElement("canal");
                writer.WriteAttributeString("macgen", suceso.Canal.SourceMAC);
                writer.WriteAttributeString("nombre", suceso.Canal.Name);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(suceso.Data))
            {
                writer.WriteStartElement("data");
                writer.WriteString(suceso.Data);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion

        #region ILogAppender implementation

        void ILogAppender.AppendLog(SucesoFinito suceso)
        {
            // Enqueue and the size check run under the same lock, so a flush never clears an event
            // that another thread added after the copy was taken.
            lock (_colaFinitos)
            {
                _colaFinitos.Enqueue(suceso);
                FlushSucesosFinitos(false);
            }
        }

        private void EscribirLoteEnArchivoAsync(IList<SucesoFinito> args)
        {
            // The caller does not wait for this task. The array is a copy, so the queue can be
            // cleared while the write runs, and any exception stays inside the task.
            Task.Factory.StartNew(() =>
            {
                this.EscribirLoteEnArchivo(args);
                Thread.Sleep(1);
            });
        }

        private void EscribirLoteEnArchivoAsync(IList<SucesoPuntual> args)
        {
            Task.Factory.StartNew(() =>
            {
                this.EscribirLoteEnArchivo(args);
                Thread.Sleep(1);
            });
        }

        void ILogAppender.AppendLog(SucesoPuntual suceso)
        {
            // A SesionTerminada event is written synchronously, ahead of any SucesoPuntual events
            // still queued, so it can appear in the file before them.
            if (suceso.Tipo == TipoSucesoPuntual.SesionTerminada)
            {
                this.EscribirSucesoEnArchivo(suceso);
            }
            else
            {
                // The lock covers enqueue and flush together, as for timed events.
                lock (_colaPuntuales)
                {
                    this._colaPuntuales.Enqueue((SucesoPuntual)suceso);
                    this.FlushSucesosPuntuales(false);
                }
            }
        }

        protected void EscribirSucesoEnArchivo(SucesoPuntual suceso)
        {
            try
            {
                string file = GetPathArchivo();
                // The lock taken for this path is held while the file is opened for append,
                // written and closed; FileShare.Read lets readers open the file meanwhile.
                using (_FILELOCKER.GetLock(file))
                {
                    using (FileStream stream = File.Open(file, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(stream))
                        {
                            using (XmlTextWriter xmlWriter = new XmlTextWriter(streamWriter))
                            {
                                xmlWriter.Indentation = 4;
                                xmlWriter.Formatting = Formatting.Indented;

                                this.AppendSucesoPuntualSerializado((SucesoPuntual)suceso, xmlWriter);
                                // Each write appends its elements plus a newline, so the file
                                // grows as a series of top-level elements with no enclosing root.
                                streamWriter.WriteLine();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //no puedo registrar el fallo de escritura
            }
        }

        protected void EscribirLoteEnArchivo(IList<SucesoPuntual> sucesos)
        {
            try
            {
                // Unlike the single-event writers, these failures are not swallowed: they reach
                // the caller, which is either the background task or Dispose.
                string file = GetPathArchivo();
                using (var l = _FILELOCKER.GetLock(file))
                {
                    using (var stream = File.Open(file, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        using (var streamWriter = new StreamWriter(stream))
                        {
                            using (var xmlWriter = new XmlTextWriter(streamWriter))
                            {
                                xmlWriter.Indentation = 4;
                                xmlWriter.Formatting = Formatting.Indented;

                                foreach (SucesoPuntual suceso in sucesos)
                                {
                                    AppendSucesoPuntualSerializado((SucesoPuntual)suceso, xmlWriter);
                                }

                                streamWriter.WriteLine();
                            }
                        }
                    }
                }
            }
            catch (FileLoadException)
            {
                throw;
            }
        }

        protected void EscribirLoteEnArchivo(IList<SucesoFinito> sucesos)
        {
            try
            {
                // This uses the same batching as the SucesoPuntual writer: one opened file and one
                // XML writer for the whole batch, so the batch stays contiguous in the file.
                string file = GetPathArchivo();
                using (var l = _FILELOCKER.GetLock(file))
                {
                    using (FileStream stream = File.Open(file, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(stream))
                        {
                            using (XmlTextWriter xmlWriter = new XmlTextWriter(streamWriter))
                            {
                                xmlWriter.Indentation = 4;
                                xmlWriter.Formatting = Formatting.Indented;

                                foreach (SucesoFinito suceso in sucesos)
                                {
                                    AppendSucesoFinitoSerializado((SucesoFinito)suceso, xmlWriter);
                                }

                                streamWriter.WriteLine();
                            }
                        }
                    }
                }
            }
            catch (FileLoadException)
            {
                throw;
            }
        }

        protected void EscribirSucesoEnArchivo(SucesoFinito suceso)
        {
            try
            {
                string file = GetPathArchivo();
                using (var l = _FILELOCKER.GetLock(file))
                {
                    using (FileStream stream = File.Open(file, FileMode.Append, FileAccess.Write, FileShare.Read))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(stream))
                        {
                            using (XmlTextWriter xmlWriter = new XmlTextWriter(streamWriter))
                            {
                                xmlWriter.Indentation = 4;
                                xmlWriter.Formatting = Formatting.Indented;

                                this.AppendSucesoFinitoSerializado((SucesoFinito)suceso, xmlWriter);
                                streamWriter.WriteLine();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //no puedo registrar el fallo de escritura
            }
        }

        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
            // Leftover events are written synchronously, SucesoFinito first and then
            // SucesoPuntual, so they reach the file before Dispose returns; writes already started
            // in the background are not awaited.
            lock (_colaFinitos)
            {
                if (_colaFinitos.Count > 0)
                {
                    SucesoFinito[] args = _colaFinitos.ToArray();
                    EscribirLoteEnArchivo(args);
                    _colaFinitos.Clear();
                }
            }

            lock (_colaPuntuales)
            {
                if (_colaPuntuales.Count > 0)
                {
                    SucesoPuntual[] args = _colaPuntuales.ToArray();
                    EscribirLoteEnArchivo(args);
                    _colaPuntuales.Clear();
                }
            }

        }
        #endregion

        #region SucesosPuntualesFlush()
        private void FlushSucesosPuntuales(bool forzar)
        {
            // Callers already hold this queue's lock. An empty queue returns at once even when
            // forced, so Flush never starts an empty write.
            if (this._colaPuntuales.Count == 0)
            {
                return;
            }

            if (forzar || this._colaPuntuales.Count >= BufferSize)
            {
                // ToArray copies before Clear, so the background write keeps its own batch in
                // queue order.
                SucesoPuntual[] args = _colaPuntuales.ToArray();
                EscribirLoteEnArchivoAsync(args);
                this._colaPuntuales.Clear();
            }
        }
        #endregion

        #region SucesosFinitosFlush()
        private void FlushSucesosFinitos(bool forzar)
        {
            if (this._colaFinitos.Count == 0)
            {
                return;
            }

            // The same rule applies to the SucesoFinito queue: when forced or at BufferSize
            // entries, it copies, starts the background write and clears.
            if (forzar || this._colaFinitos.Count >= BufferSize)
            {
                var colaAux = _colaFinitos.ToArray();
                EscribirLoteEnArchivoAsync(colaAux);
                this._colaFinitos.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Each queue is locked only while its copy is taken; the writes run later on background
        /// tasks, so Flush returns before the data is on disk.
        /// </summary>
        public void Flush()
        {
            lock (_colaFinitos)
            {
                FlushSucesosFinitos(true);
            }
            lock (_colaPuntuales)
            {
                FlushSucesosPuntuales(true);
            }
        }
    }
}
