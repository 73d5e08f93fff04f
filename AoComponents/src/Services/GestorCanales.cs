/*
 * Stores audio streams as saved channels in a shared ZenteToSet data set, writes that data set to
 * the database, and rebuilds live streams from the saved records. The AddCanalPermanente overloads
 * take a snapshot of a running player as a CanalPermanente. AddCanalPermanenteCore turns that
 * snapshot into rows in Canales, PistasCanales and DispositivosCanales, saves them through
 * UpdateCanales, and raises PermanenteGuardado. LanzarCanalPorUID works the other way: it creates
 * a stream through MusicStreamCreator according to the saved source type, marks the stream UID as
 * suspended while it is being set up, and then rejoins the saved devices. Two subscriptions keep
 * the records in step with the live streams: deleting a live stream removes its saved record, and
 * when the hub finalizes, the live state of each local stream is written back. Saves are
 * serialized by _syncUpdateCanales, and the suspended-UID list is guarded by a monitor on itself.
 */
using AoComponents.Model;
using ZenteTo;
using ZenteTo.Playlists;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;

namespace AoComponents.Services
{

    /// <summary>
    /// Both interfaces work over one in-memory data set taken once in the constructor. Each change
    /// that finds its row is saved through UpdateCanales before the method returns.
    /// </summary>
    public class GestorCanales : IGestorCanalesPermanentes, ICanalesPermanentesInfoProvider
    {
        /// <summary>
        /// Source of stream creation, joined-device queries and player lookups, and raiser of the
        /// DeletingStream event handled here.
        /// </summary>
        private IAudioStreamControl _audioStreamControl;
        /// <summary>
        /// Shared data set from the provider singleton; UpdateCanales writes the whole set, not
        /// only the rows one call touched.
        /// </summary>
        private ZenteToSet _datos;
        /// <summary>
        /// Lock object that keeps two database saves from running at the same time.
        /// </summary>
        private object _syncUpdateCanales;
        /// <summary>
        /// UIDs whose changes are not to be recorded while their stream is being created or
        /// rejoined to devices; the list is also the monitor object for MarcarCambioPistas.
        /// </summary>
        private List<Guid> _ignoradosParaEventos;
        /// <summary>
        /// UIDs of saved channels whose track list changed; when the service stops, only these get
        /// their full track list rewritten.
        /// </summary>
        private List<Guid> _actualizablesPistas;

        public GestorCanales(AipServiceHub aiphub)
        {
            _audioStreamControl = aiphub.AudioStreamControl;
            _datos = ZenteToProvider.GetInstance().DataSet;
            _ignoradosParaEventos = new List<Guid>();
            _actualizablesPistas = new List<Guid>();
            _syncUpdateCanales = new object();
                        
            // Deleting a live stream also deletes its saved record through RemoveCanalPermanente;
            // for a stream that was never saved this does nothing.
            _audioStreamControl.DeletingStream += _audioStreamControl_BorrandoStream;
            // When the hub finalizes, the current track, repeat and random flags and the joined
            // devices of each local stream are written back.
            aiphub.Finalizing += _audioStreamControl_ParandoServicio;
        }

        /// <summary>
        /// Chooses the creator by TipoFuente: LocalFiles and Online have their own paths, and any
        /// other value, SoundOutputDevice included, goes to capture. Creation is asynchronous, so
        /// this method returns before the stream exists.
        /// </summary>
        public void LanzarCanalPorUID(CanalPermanente permanente)
        {
            if (permanente.TipoFuente == StreamContentType.LocalFiles)
            {
                CrearCanalLocal(permanente);
                return;
            }

            if (permanente.TipoFuente == StreamContentType.Online)
            {
                CrearCanalOnline(permanente);
                return;
            }

            CrearCanalCaptura(permanente);
        }

        /// <summary>
        /// Joins each saved MAC to the new stream while cp.UID is suspended, then resumes it. When
        /// RestaurarDispositivos is false nothing is joined, but the suspend and resume still run.
        /// </summary>
        private void AsignarDispositivos(CanalPermanente cp, Guid uidCanal)
        {
            SuspendUID(cp.UID);
            if (cp.RestaurarDispositivos)
            {
                foreach (String mac in cp.Dispositivos)
                    _audioStreamControl.JoinToAudioStream(mac, uidCanal);
            }

            ResumeUID(cp.UID);
        }

        /// <summary>
        /// Finds the output device for cp in the current SoundOutputDevices list through
        /// ParametrosCreacionCanal. Unlike the other two creators, the creation itself is not
        /// wrapped in a suspend, only the device joining.
        /// </summary>
        private void CrearCanalCaptura(CanalPermanente cp)
        {
            IOutputDeviceStreamCreationParameters creationParams = ParametrosCreacionCanal.ParaDispositivoSalidaAudio(cp, _audioStreamControl.SoundOutputDevices);
            var streamCreator = new MusicStreamCreator(_audioStreamControl);
            streamCreator.CreateFromSoundDeviceAsync(creationParams).DoAction((stream) =>
            {
                AsignarDispositivos(cp, stream.ID);
            });
           
        }

        /// <summary>
        /// Only the first entry of Pistas is used, as the URL. A URL that PlaylistFactory does not
        /// treat as a playlist becomes one resource at position 0; a playlist URL is expanded into
        /// one resource per entry.
        /// </summary>
        private void CrearCanalOnline(CanalPermanente cp)
        {
            // A channel with no entries at all cannot be created and is reported as NoHayFuentes.
            if (cp.Pistas.Length == 0)
                throw new FuentesNoValidasPermanenteException(cp, ErrorFuentePermanente.NoHayFuentes);

            String url = cp.Pistas.First();


            List<OnlineResource> resources = new List<OnlineResource>();

            if (!PlaylistFactory.IsPlaylistSupported(url))
                resources.Add(new OnlineResource { Location = url, Position = 0, Name = "" });
            else
                resources.AddRange(GetPistasFromUrl(url));

            // An empty result here means the playlist expansion gave nothing; GetPistasFromUrl
            // returns an empty sequence on any download or parse error, so those failures end up
            // as this exception too.
            if (resources.Count == 0)
                throw new PermanenteNoCreadoException(cp);

            IOnlineStreamCreationParameters creationParams = ParametrosCreacionCanal.ParaOnline(cp, resources.ToArray());
            var streamCreator = new MusicStreamCreator(_audioStreamControl);
            // The chained actions run in order: suspend the new stream, optionally start the saved
            // resource, resume, then join devices. Starting the saved resource therefore happens
            // while the UID is suspended.
            var createAsync = streamCreator.CreateForOnlineEndpointAsync(creationParams).DoAction((stream) =>
            {
                SuspendUID(stream.ID);
            });

            // PistaActual is -1 when no current item was saved, and then restoring is skipped; for
            // example, PistaActual 2 starts the third resource of the list built above.
            if (cp.RestaurarReproduccion && cp.PistaActual >= 0)
                createAsync = createAsync.StartResource(cp.PistaActual);

            createAsync.
                DoAction((stream) =>
            {
                ResumeUID(stream.ID);
            }).DoAction((stream) =>
            {
                AsignarDispositivos(cp, stream.ID);
            });
        }

        /// <summary>
        /// Same suspend, optional start, resume and device-join chain as the online path, but the
        /// saved index is passed to StartTrack over the local file list.
        /// </summary>
        private void CrearCanalLocal(CanalPermanente cp)
        {
            ILocalFilesStreamCreationParameters creationParams = ParametrosCreacionCanal.ParaArchivos(cp);
            var streamCreator = new MusicStreamCreator(_audioStreamControl);
            var createAsync = streamCreator.CreateForLocalFilesAsync(creationParams).DoAction((stream) =>
            {
                SuspendUID(stream.ID);
            });

            if (cp.RestaurarReproduccion && cp.PistaActual >= 0)
                createAsync = createAsync.StartTrack(cp.PistaActual);

            createAsync.
                DoAction((stream) =>
                {
                    ResumeUID(stream.ID);
                }).DoAction((stream) =>
                {
                    AsignarDispositivos(cp, stream.ID);
                });
        }

        /// <summary>
        /// An existing UID throws ArgumentException before any row is added. Autoinicio is always
        /// stored as true, whatever the snapshot holds.
        /// </summary>
        private void AddCanalPermanenteCore(CanalPermanente canal)
        {
            ZenteToSet.CanalesRow newRow;
            int posicion;
            if (_datos.Canales.FindCanalByUID(canal.UID) != null)
                throw new ArgumentException();

            newRow = _datos.Canales.NewCanalesRow();
            newRow.UID = canal.UID.ToString();
            newRow.Aleatorio = canal.Aleatorio;
            newRow.Loop = canal.Repeticion;
            newRow.Autoinicio = true;
            newRow.EsEstereo = canal.EsEstereo;
            newRow.PistaActual = canal.PistaActual;
            newRow.Nombre = canal.Nombre;
            newRow.RestaurarDispositivos = canal.RestaurarDispositivos;
            newRow.RestaurarReproduccion = canal.RestaurarReproduccion;
            newRow.Calidad = (int)canal.Calidad;
            newRow.PosX = canal.PosicionFormulario.X;
            newRow.PosY = canal.PosicionFormulario.Y;
            newRow.TipoFuente = (int)canal.TipoFuente;
            _datos.Canales.AddCanalesRow(newRow);

            posicion = 0;
            // Track rows get Posicion 0, 1, 2 in array order; for example ["a.mp3","b.mp3"] is
            // stored as (a.mp3, 0) and (b.mp3, 1). ActualizarPistasCanalPermanente later compares
            // tracks by these positions.
            foreach (String pista in canal.Pistas)
                _datos.PistasCanales.AddPistasCanalesRow(newRow, pista, posicion++);

            // MACs without a row in the Dispositivos table are skipped, so only devices already
            // known to the data set are linked.
            foreach (String mac in canal.Dispositivos)
            {
                ZenteToSet.DispositivosRow dispositivoSearched = _datos.Dispositivos.FindByMAC(mac);
                if (dispositivoSearched != null)
                    _datos.DispositivosCanales.AddDispositivosCanalesRow(newRow, dispositivoSearched);
            }

            // The save happens before the event, so handlers of PermanenteGuardado see the record
            // already in the database (unless the save failed and was rolled back).
            UpdateCanales(_datos);
            OnPermanenteGuardado(new CanalPermanenteEventArgs(canal));
        }

        
        /// <summary>
        /// Dispatches on the runtime interface of the player. A player that implements none of the
        /// three is ignored without saving anything.
        /// </summary>
        public void AddCanalPermanente(IStreamPlayer streamPlayer, Point initLocation, bool restaurarReproduccion,
                                            bool restaurarDispositivos)
        {
            if (streamPlayer is ILocalFilesStreamPlayer)
                AddCanalPermanente(streamPlayer as ILocalFilesStreamPlayer, initLocation, restaurarReproduccion, restaurarDispositivos);

            if (streamPlayer is IOnlineStreamPlayer)
                AddCanalPermanente(streamPlayer as IOnlineStreamPlayer, initLocation, restaurarReproduccion, restaurarDispositivos);

            if (streamPlayer is IOutputDeviceStreamPlayer)
                AddCanalPermanente(streamPlayer as IOutputDeviceStreamPlayer, initLocation, restaurarReproduccion, restaurarDispositivos);
        }


        /// <summary>
        /// For a device capture channel, Pistas holds one entry, the output device name, which
        /// CrearCanalCaptura later uses to find the device. PistaActual is fixed at 0, and random
        /// and repeat are fixed at false.
        /// </summary>
        private void AddCanalPermanente(IOutputDeviceStreamPlayer streamPlayer, Point initLocation,
           bool restaurarReproduccion, bool restaurarDispositivos)
        {

            IAudioStream stream = streamPlayer.Stream;

            CanalPermanente permanente = new CanalPermanente();

            permanente.UID = stream.ID;
            permanente.Aleatorio = false;
            permanente.Autoinicio = true;
            permanente.EsEstereo = streamPlayer.IsStereo;
            permanente.Nombre = stream.Name;
            permanente.PistaActual = 0;
            permanente.Repeticion = false;
            permanente.RestaurarDispositivos = restaurarDispositivos;
            permanente.RestaurarReproduccion = restaurarReproduccion;
            permanente.Calidad = streamPlayer.Quality;
            permanente.PosicionFormulario = initLocation;
            permanente.TipoFuente = StreamContentType.SoundOutputDevice;

            List<string> lista = new List<string>();
            foreach (IDevice device in _audioStreamControl.GetDevicesJoinedToStream(stream.ID))
                lista.Add(device.MAC);
            permanente.Dispositivos = lista.ToArray();

            // The list is reused; ToArray above has already copied the MACs, so clearing it does
            // not empty Dispositivos.
            lista.Clear();
            lista.Add(streamPlayer.SoundOutputDevice.Name);
            permanente.Pistas = lista.ToArray();

            AddCanalPermanenteCore(permanente);

        }

        /// <summary>
        /// For an online channel, Pistas holds only the absolute URI of the player's location. If
        /// that URI is a playlist, CrearCanalOnline expands it again on restore, and PistaActual
        /// (the current resource position, or -1) indexes into that expansion.
        /// </summary>
        private void AddCanalPermanente(IOnlineStreamPlayer streamPlayer, Point initLocation,
                                               bool restaurarReproduccion, bool restaurarDispositivos)
        {
           

            OnlineResource resourceToPlay = streamPlayer.Current;
            IAudioStream stream = streamPlayer.Stream;

            CanalPermanente permanente = new CanalPermanente();

            permanente.UID = stream.ID;
            permanente.Aleatorio = false;
            permanente.Autoinicio = true;
            permanente.EsEstereo = streamPlayer.IsStereo;
            permanente.Nombre = stream.Name;
            permanente.PistaActual = (resourceToPlay == null) ? -1 : resourceToPlay.Position;
            permanente.Repeticion = false;
            permanente.RestaurarDispositivos = restaurarDispositivos;
            permanente.RestaurarReproduccion = restaurarReproduccion;
            permanente.Calidad = streamPlayer.Quality;
            permanente.PosicionFormulario = initLocation;
            permanente.TipoFuente = StreamContentType.Online;

            List<String> lista = new List<string>();
            foreach (IDevice device in _audioStreamControl.GetDevicesJoinedToStream(stream.ID))
                lista.Add(device.MAC);
            permanente.Dispositivos = lista.ToArray();

            lista.Clear();
            lista.Add(streamPlayer.Location.AbsoluteUri);
            permanente.Pistas = lista.ToArray();

            AddCanalPermanenteCore(permanente);
        }

        /// <summary>
        /// For a local files channel, random, repeat and every track path are taken in the player's
        /// order, so each track's saved Posicion matches its index in streamPlayer.Tracks.
        /// </summary>
        private void AddCanalPermanente(ILocalFilesStreamPlayer streamPlayer, Point initLocation,
                                            bool restaurarReproduccion, bool restaurarDispositivos)
        {
            

            AudioTrack trackToPlay = streamPlayer.Current;
            IAudioStream stream = streamPlayer.Stream;

            CanalPermanente permanente = new CanalPermanente();

            permanente.UID = stream.ID;
            permanente.Aleatorio = streamPlayer.Random;
            permanente.Autoinicio = true;
            permanente.EsEstereo = streamPlayer.IsStereo;
            permanente.Nombre = stream.Name;
            permanente.PistaActual = trackToPlay == null ? -1 : (int)trackToPlay.Position;
            permanente.Repeticion = streamPlayer.Repeat;
            permanente.RestaurarDispositivos = restaurarDispositivos;
            permanente.RestaurarReproduccion = restaurarReproduccion;
            permanente.Calidad = streamPlayer.Quality;
            permanente.PosicionFormulario = initLocation;
            permanente.TipoFuente = StreamContentType.LocalFiles;

            List<String> lista = new List<string>();
            foreach (IDevice device in _audioStreamControl.GetDevicesJoinedToStream(stream.ID))
                lista.Add(device.MAC);
            permanente.Dispositivos = lista.ToArray();

            lista.Clear();
            foreach (AudioTrack track in streamPlayer.Tracks)
                lista.Add(track.Filepath);
            permanente.Pistas = lista.ToArray();

            AddCanalPermanenteCore(permanente);           
        }


        /// <summary>
        /// Returns false, with no save and no event, when the UID is unknown. The record is first
        /// converted into a CanalPermanente so the PermanenteBorrado event still carries its data
        /// after the rows are gone.
        /// </summary>
        public bool RemoveCanalPermanente(Guid id)
        {
            ZenteToSet.CanalesRow foundRow = _datos.Canales.FindCanalByUID(id);

            if (foundRow == null)
                return false;

            CanalPermanente permanente = ToPermanente(foundRow);
            
            // Device and track child rows are deleted before the channel row itself.
            foreach (var fila in foundRow.GetDispositivosCanalesRows())
                fila.Delete();

            foreach (var fila in foundRow.GetPistasCanalesRows())
                fila.Delete();

            foundRow.Delete();

            UpdateCanales(_datos);
            OnPermanenteBorrado(new CanalPermanenteEventArgs(permanente));
            return true;
        }


        /// <summary>
        /// An unknown id is ignored without error. UID and Autoinicio are never changed here. The
        /// two helper calls each save on their own before the final save, and no event is raised.
        /// </summary>
        public void ModificarCanalPermanente(Guid id, CanalPermanente canalModificado)
        {
           

            ZenteToSet.CanalesRow foundRow = _datos.Canales.FindCanalByUID(id);


            if (foundRow == null)
            {
                return;
            }

            foundRow.Aleatorio = canalModificado.Aleatorio;            
            foundRow.EsEstereo = canalModificado.EsEstereo;
            foundRow.Loop = canalModificado.Repeticion;
            foundRow.Aleatorio = canalModificado.Aleatorio;
            foundRow.Nombre = canalModificado.Nombre;
            foundRow.PistaActual = canalModificado.PistaActual;
            foundRow.Calidad = (int)canalModificado.Calidad;
            foundRow.RestaurarDispositivos = canalModificado.RestaurarDispositivos;
            foundRow.RestaurarReproduccion = canalModificado.RestaurarReproduccion;
            foundRow.PosX = canalModificado.PosicionFormulario.X;
            foundRow.PosY = canalModificado.PosicionFormulario.Y;
            foundRow.TipoFuente = (int)canalModificado.TipoFuente;
            ActualizarDispositivosCanalPermanente(id, canalModificado.Dispositivos);
            ActualizarPistasCanalPermanente(id, canalModificado.Pistas);

            UpdateCanales(_datos);

        }        

        /// <summary>
        /// Compares the stored device links with the new MAC list. For example, links {A,B} and
        /// input [B,C]: A is deleted, B is kept and taken off the pending list, and C is added only
        /// if the Dispositivos table knows it. An unknown id does nothing.
        /// </summary>
        public void ActualizarDispositivosCanalPermanente(Guid id, string[] dispositivosMac)
        {
            ZenteToSet.CanalesRow foundRow = _datos.Canales.FindCanalByUID(id);


            if (foundRow == null)
                return;

            List<String> pendientesAAñadir = new List<string>();
            pendientesAAñadir.AddRange(dispositivosMac);

            foreach (ZenteToSet.DispositivosCanalesRow filaDispoximidad in foundRow.GetDispositivosCanalesRows())
            {
                int idx;
                bool existingItem = false;

                // After a break, idx still points at the matched entry, and RemoveAt uses it so
                // that one input entry can match only one link.
                for (idx = 0; idx < pendientesAAñadir.Count; idx++)
                {
                    if (filaDispoximidad.DispositivosRow.MAC == pendientesAAñadir[idx])
                    {
                        existingItem = true;
                        break;
                    }
                }

                if (!existingItem) // no le encontró coincidencia
                    filaDispoximidad.Delete();
                else    // le encontró coincidencia.. no lo añade
                    pendientesAAñadir.RemoveAt(idx);

            }

            // los dispositivos que quedaron en la lista no tuvieron coincidencia en la lista original, añadimos los que falten.
            foreach (String mac in pendientesAAñadir)
            {
                ZenteToSet.DispositivosRow deviceSearched = _datos.Dispositivos.FindByMAC(mac);
                if (deviceSearched != null)
                    _datos.DispositivosCanales.AddDispositivosCanalesRow(foundRow, deviceSearched);
            }

            UpdateCanales(_datos);
        }

        /// <summary>
        /// Compares stored tracks with the new list by position. For example, stored [a,b,c] and
        /// new [a,x]: position 0 is kept, position 1 is deleted and added again as x, and position
        /// 2 is deleted because the new list has no index 2.
        /// </summary>
        public void ActualizarPistasCanalPermanente(Guid id, string[] pistasPaths)
        {
            ZenteToSet.CanalesRow foundRow = _datos.Canales.FindCanalByUID(id);
            if (foundRow == null)
                return;

            Dictionary<Int32, String> pathMap = new Dictionary<int, string>();

            for (int i = 0; i < pistasPaths.Length; i++)
            {
                pathMap.Add(i, pistasPaths[i]);
            }

            foreach (ZenteToSet.PistasCanalesRow filaPista in foundRow.GetPistasCanalesRows())
            {
                int posicion = filaPista.Posicion;
                if (pathMap.ContainsKey(posicion))
                {
                    // String.CompareTo compares using the current culture, not ordinally.
                    if (pathMap[posicion].CompareTo(filaPista.Path) != 0)
                    {
                        filaPista.Delete();
                    }
                    else
                    {
                        pathMap.Remove(posicion);
                    }
                }
                else
                {
                    filaPista.Delete();
                }
            }

            foreach (KeyValuePair<Int32, String> nuevaPista in pathMap)
            {
                _datos.PistasCanales.AddPistasCanalesRow(foundRow, nuevaPista.Value, nuevaPista.Key);
            }

            UpdateCanales(_datos);
        }


        /// <summary>
        /// The paths come from streamPlayer.Tracks at the moment of the call, not from the pistas
        /// array.
        /// </summary>
        public void ActualizarPistasCanalPermanente(ILocalFilesStreamPlayer streamPlayer, AudioTrack[] pistas)
        {
            String[] paths = streamPlayer.Tracks.Select((t) => t.Filepath).ToArray();
            ActualizarPistasCanalPermanente(streamPlayer.Stream.ID, paths);
        }

        /// <summary>
        /// Evaluated lazily: each enumeration reads the Canales table again and builds new objects,
        /// so changing a returned object changes nothing in the data set.
        /// </summary>
        public IEnumerable<CanalPermanente> Permanentes
        {
            get
            {
                foreach (ZenteToSet.CanalesRow row in _datos.Canales.Cast<ZenteToSet.CanalesRow>())
                {
                   yield return ToPermanente(row);
                }
            }
        }

        public event CanalPermanenteEventHandler PermanenteGuardado;
        public event CanalPermanenteEventHandler PermanenteBorrado;

        /// <summary>
        /// The Uri is built outside the try, so a malformed URL throws to the caller. Everything
        /// inside the try (download, parse, unknown format) ends in an empty array instead.
        /// </summary>
        public IEnumerable<OnlineResource> GetPistasFromUrl(string url)
        {
            Uri uri = new Uri(url);            

            try
            {
                IPlaylist playlist = null;

                // A file: URI is read from its local path; any other scheme is downloaded, and the
                // format is taken from the URL to pick the parser.
                if (uri.Scheme == Uri.UriSchemeFile)
                {
                    playlist = PlaylistFactory.FromPath(uri.LocalPath);
                }
                else
                {
                    var webRequest = HttpWebRequest.Create(url).GetResponse();
                    var streamFromWeb = webRequest.GetResponseStream();                    
                    PlaylistFormat format = PlaylistFactory.GetFormat(url);
                    
                    switch (format)
                    {
                        case PlaylistFormat.M3U:
                            playlist = M3UBuilder.FromStream(streamFromWeb);
                            break;
                        case PlaylistFormat.ASX:
                            playlist = ASXBuilder.FromStream(streamFromWeb);
                            break;
                        case PlaylistFormat.PLS:
                            playlist = PLSBuilder.FromStream(streamFromWeb);
                            break;
                    }
                }                

                // If no case matched, playlist is still null, and this line throws inside the try,
                // which gives the empty result. Each resource gets its index in the playlist as
                // Position.
                return playlist.GetTracks().Select((PlaylistTrack track, int idx) => 
                    new OnlineResource() { Position = idx, Name = track.Title, Location = track.Source});                
            }
            catch (Exception)
            {
                return new OnlineResource[] { };                
            }
        }

        /// <summary>
        /// Flags a channel for a track-list rewrite at shutdown. A flag is added only if the UID is
        /// not suspended, not already flagged, and present in the data set, so track changes made
        /// while a stream is being restored are not recorded.
        /// </summary>
        public void MarcarCambioPistas(Guid uid)
        {
            Monitor.Enter(_ignoradosParaEventos);
            if (!_ignoradosParaEventos.Contains(uid) && !_actualizablesPistas.Contains(uid) && this[uid] != null)
                _actualizablesPistas.Add(uid);

            Monitor.Exit(_ignoradosParaEventos);
        }

        /// <summary>
        /// Returns null for a UID that is not saved; otherwise returns a new snapshot built from
        /// the row on each call.
        /// </summary>
        public CanalPermanente this[Guid id]
        {
            get
            {
                CanalPermanente canal = null;

                ZenteToSet.CanalesRow canalToUpdate = _datos.Canales.FindCanalByUID(id);

                if (canalToUpdate != null)
                    canal = ToPermanente(canalToUpdate);

                return canal;
            }

        }

        /// <summary>
        /// Converts a channel row back into a CanalPermanente. Track rows with a null Path and
        /// device links without a device row are skipped. Tracks are taken in the order
        /// GetPistasCanalesRows returns them; Posicion is not read.
        /// </summary>
        private CanalPermanente ToPermanente(ZenteToSet.CanalesRow fila)
        {
            CanalPermanente permanente = new CanalPermanente();

            permanente.UID = Guid.Parse(fila.UID);
            permanente.Aleatorio = fila.Aleatorio;
            permanente.Autoinicio = fila.Autoinicio;
            permanente.EsEstereo = fila.EsEstereo;
            permanente.Nombre = fila.Nombre;
            permanente.PistaActual = fila.PistaActual;
            permanente.Repeticion = fila.Loop;
            permanente.Aleatorio = fila.Aleatorio;
            permanente.RestaurarDispositivos = fila.RestaurarDispositivos;
            permanente.RestaurarReproduccion = fila.RestaurarReproduccion;
            permanente.Calidad = (AudioQuality)fila.Calidad;
            permanente.PosicionFormulario = new Point(fila.PosX, fila.PosY);
            permanente.TipoFuente = (StreamContentType)fila.TipoFuente;

            List<String> dispositivos = new List<string>();
            foreach (ZenteToSet.PistasCanalesRow filaPista in fila.GetPistasCanalesRows())
            {
                if (!filaPista.IsPathNull())
                    dispositivos.Add(filaPista.Path);
            }
            permanente.Pistas = dispositivos.ToArray();

            dispositivos.Clear();
            foreach (ZenteToSet.DispositivosCanalesRow filaDispoximidad in fila.GetDispositivosCanalesRows())
            {
                if (filaDispoximidad.DispositivosRow != null)
                    dispositivos.Add(filaDispoximidad.DispositivosRow.MAC);
            }
            permanente.Dispositivos = dispositivos.ToArray();

            return permanente;
        }

        /// <summary>
        /// Adding is idempotent and nothing is counted: two suspends followed by one ResumeUID
        /// leave the UID not suspended.
        /// </summary>
        private void SuspendUID(Guid uid)
        {
            Monitor.Enter(_ignoradosParaEventos);
            if (!_ignoradosParaEventos.Contains(uid))
                _ignoradosParaEventos.Add(uid);
            Monitor.Exit(_ignoradosParaEventos);
        }

        private void ResumeUID(Guid uid)
        {
            Monitor.Enter(_ignoradosParaEventos);
            if (_ignoradosParaEventos.Contains(uid))
                _ignoradosParaEventos.Remove(uid);
            Monitor.Exit(_ignoradosParaEventos);
        }

        /// <summary>
        /// Reads membership under the same monitor that SuspendUID and ResumeUID take.
        /// </summary>
        private Boolean EstaSuspendidoUID(Guid uid)
        {
            Boolean result;
            Monitor.Enter(_ignoradosParaEventos);
            result = _ignoradosParaEventos.Contains(uid);
            Monitor.Exit(_ignoradosParaEventos);

            return result;
        }

        /// <summary>
        /// Copies the live state of one stream back into its saved row, and does nothing if the
        /// stream has no row. For output-device streams only TipoFuente and the device links
        /// change.
        /// </summary>
        private void ActualizarEstadoCanal(AipStream canal, Boolean actualizarPistas)
        {

            ZenteToSet.CanalesRow foundRow = _datos.Canales.FindCanalByUID(canal.ID);
            if (foundRow == null)
                return;


            if (canal.ContentType == StreamContentType.LocalFiles)
            {
                // Single throws unless exactly one local-files player has this stream ID.
                var searched = _audioStreamControl.PlayerRepository.LocalFilesStreamPlayers.Single((p) => { return canal.ID == p.Stream.ID; });

                AudioTrack current = searched.Current;

                // -1 is the same "no current track" value that the restore path checks with
                // PistaActual >= 0.
                foundRow.PistaActual = current == null ? -1 : Convert.ToInt32(current.Position);
                foundRow.Loop = searched.Repeat;
                foundRow.Aleatorio = searched.Random;

                if (actualizarPistas)
                {
                    // The full track list is rewritten only when the stream was flagged by
                    // MarcarCambioPistas.
                    String[] pistas = searched.Tracks.Select((t) => { return t.Filepath; }).ToArray();
                    ActualizarPistasCanalPermanente(canal.ID, pistas);
                }
            }

            if (canal.ContentType == StreamContentType.Online)
            {
                IOnlineStreamPlayer onlinePlayer = _audioStreamControl.PlayerRepository.OnlineStreamPlayers.Single((p) => { return p.Stream.ID == canal.ID; });
                foundRow.PistaActual = (onlinePlayer.Current == null) ? -1 : Convert.ToInt32(onlinePlayer.Current.Position);
            }
                        
            foundRow.TipoFuente = (int)canal.ContentType;

            // The device links are replaced as a whole: all are deleted, then the devices now
            // joined are added back if the Dispositivos table knows their MAC.
            foreach (var filaDispos in foundRow.GetDispositivosCanalesRows())
                filaDispos.Delete();

            foreach (IDevice disp in _audioStreamControl.GetDevicesJoinedToStream(canal.ID))
            {
                var deviceSearched = _datos.Dispositivos.FindByMAC(disp.MAC);
                if (deviceSearched != null)
                    _datos.DispositivosCanales.AddDispositivosCanalesRow(foundRow, deviceSearched);
            }

            // Saved on the calling thread, so this method returns after the database write
            // finishes; UpdateCanales serializes it against other saves through its lock.
            UpdateCanales(_datos);
        }

        /// <summary>
        /// Writes the whole data set in one transaction under _syncUpdateCanales. Any exception is
        /// rolled back and turned into a false result, which the callers in this class do not
        /// check. A null data set returns false without opening a connection.
        /// </summary>
        private bool UpdateCanales(ZenteToSet dataSet)
        {
            ZenteToSet dataset = dataSet;
            Boolean success = false;
            lock(_syncUpdateCanales) {
            if (dataSet != null)
            {
                var adaptadores = ZenteToProvider.GetInstance().Adaptadores;
                var manager = adaptadores.Manager;
                manager.Connection.Open();

                var transaction = manager.Connection.BeginTransaction();
                try
                {
                    manager.UpdateAll(dataset);
                    transaction.Commit();
                    success = true;
                }
                catch (Exception)
                {
                    transaction.Rollback();
                    success = false;
                }
                finally
                {
                    manager.Connection.Close();
                }
            }
            }
            return success;
        }

        /// <summary>
        /// Entry point for the thread pool; it saves the same ZenteToSet instance it is given, with
        /// no copy.
        /// </summary>
        private void AsyncUpdateCanales(object state)
        {
            ZenteToSet dataSet = (ZenteToSet)state;
            UpdateCanales(dataSet);
        }

        /// <summary>
        /// Queues a save on the thread pool and returns before the save has run.
        /// </summary>
        private void BeginUpdateCanales(ZenteToSet dataset)
        {
            ThreadPool.QueueUserWorkItem(AsyncUpdateCanales, dataset);
        }

        private void _audioStreamControl_BorrandoStream(object sender, AudioStreamEventArgs e)
        {
            RemoveCanalPermanente(e.Stream.ID);     
        }

        /// <summary>
        /// Runs over the local streams that are live when the service finalizes; only UIDs in
        /// _actualizablesPistas get their track list rewritten.
        /// </summary>
        private void _audioStreamControl_ParandoServicio(object sender, EventArgs e)
        {
            foreach (AipStream canal in _audioStreamControl.LocalStreams)
            {
                ActualizarEstadoCanal(canal, _actualizablesPistas.Contains(canal.ID));
            }            
        }

        /// <summary>
        /// Runs on the context's thread through Send; the null check skips the call when nobody is
        /// subscribed.
        /// </summary>
        private void SyncPermanenteBorrado(object state)
        {
            if (PermanenteBorrado != null) 
                PermanenteBorrado(this, (CanalPermanenteEventArgs)state);
        }

        private void SyncPermanenteGuardado(object state)
        {
            if (PermanenteGuardado != null) 
                PermanenteGuardado(this, (CanalPermanenteEventArgs)state);
        }

        /// <summary>
        /// Uses the synchronization context of the calling thread. Send blocks until the handlers
        /// finish, so RemoveCanalPermanente returns after they have run.
        /// </summary>
        private void OnPermanenteBorrado(CanalPermanenteEventArgs e)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SendOrPostCallback callback = new SendOrPostCallback(SyncPermanenteBorrado);
            context.Send(callback, e);
        }

        /// <summary>
        /// Same synchronous dispatch as OnPermanenteBorrado, so AddCanalPermanenteCore returns only
        /// after the PermanenteGuardado handlers finish.
        /// </summary>
        private void OnPermanenteGuardado(CanalPermanenteEventArgs e)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SendOrPostCallback callback = new SendOrPostCallback(SyncPermanenteGuardado);
            context.Send(callback, e);
        }

        /// <summary>
        /// Goes through the indexer, so a full snapshot is built just to test whether the row
        /// exists.
        /// </summary>
        public bool EsPermanente(Guid id)
        {
            return this[id] != null;
        }
    }
}
