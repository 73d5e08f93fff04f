/*
 * Turns notifications from the scheduled-message, instant-message and event managers, the device,
 * audio-stream and VoIP controls, and the programming service into four events: started, finished
 * and accepted for finite occurrences, and a one-off event for single facts. The constructor
 * subscribes every source, and each handler builds the matching arguments and raises one of the
 * four events synchronously on the caller's thread. Finite occurrences are keyed by an ID, so a
 * listener can match a start with its acceptances and its end. VoIP carries no ID, so one is
 * generated per start and kept in a field for the later acceptance and stop. Volume changes pass
 * through a VolumenWatcher, which reports a burst of changes only once.
 */
using AoComponents.Logging;
using Evbeto.AIP;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents
{
    public class SucesosInfoService : ISucesosService
    {
        private IProgramadosManager _manProgramados;
        private IInstantaneosManager _manInstantaneos;
        private IEventosManager _manEventos;
        private IDeviceControl _deviceControl;
        private IAudioStreamControl _audioStreamControl;
        private IVoIPStreamControl _voipControl;

        /// <summary>
        /// Generated at each VoIP start and reused by local VoIP acceptances and by the stop, so
        /// all three share one ID; it is Guid.Empty until the first start.
        /// </summary>
        private Guid _idMensajeVozActual;
        
        /// <summary>
        /// Keeps the last known volume per device MAC and raises CambioVolumen only after changes
        /// stop, which is turned here into a DispositivoVolumenCambio one-off event.
        /// </summary>
        private VolumenWatcher _volumenWatcher;

        public SucesosInfoService(IProgramadosManager manProgramados, IInstantaneosManager manInstantaneos, IEventosManager manEventos, IDeviceControl deviceControl, IAudioStreamControl audioStreamControl, IVoIPStreamControl voipControl)
        {
            // The watcher captures SynchronizationContext.Current when it is built, so the thread
            // that constructs this service decides where volume events are posted.
            _volumenWatcher = new VolumenWatcher();
            _volumenWatcher.CambioVolumen += (s, e) => OnCambioVolumen(e);

            this._manProgramados = manProgramados;
            this._manProgramados.MensajeIniciado += (s, e) => OnMensajeIniciado(e);
            this._manProgramados.MensajeTerminado += (s, e) => OnMensajeTerminado(e);
            this._manProgramados.MensajeAceptado += (s, e) => OnMensajeAceptado(e);

            this._manInstantaneos = manInstantaneos;
            this._manInstantaneos.InstantaneoIniciado += (s, e) => OnInstantaneoIniciado(e);
            this._manInstantaneos.InstantaneoTerminado += (s, e) => OnInstantaneoTerminado(e);
            this._manInstantaneos.InstantaneoAceptado += (s, e) => OnInstantaneoAceptado(e);

            this._manEventos = manEventos;
            this._manEventos.EventoIniciado += (s, e) => OnEventoIniciado(e);
            this._manEventos.EventoTerminado += (s, e) => OnEventoTerminado(e);
            this._manEventos.EventoAceptado += (s, e) => OnEventoAceptado(e);

            _deviceControl = deviceControl;
            _deviceControl.DeviceConnected += (s, e) => OnDispositivoConectado(e);
            _deviceControl.DeviceDisconnected += (s, e) => OnDispositivoDesconectado(e);
            _deviceControl.DeviceStateChanged += (s, e) => OnDispositivoEstado(e);
            _deviceControl.DeviceNetworkChanged += (s, e) => OnDispositivoRedCambio(e);

            _audioStreamControl = audioStreamControl;
            _audioStreamControl.StreamCreated += (s, e) => OnCanalCreado(e);
            _audioStreamControl.ExternalStreamDetected += (s, e) => OnCanalExternoCreado(e);
            _audioStreamControl.DeviceAcceptedStream += (s, e) => OnStreamAceptado(e);
            _audioStreamControl.DeviceMusicStreamChanging += (s, e) => OnAsignandoMusicaDeFondo(e);

            _voipControl = voipControl;
            _voipControl.VoIPStreamStarted += (s, e) => OnMensajeVozIniciado(e);
            _voipControl.VoIPStreamStopped += (s, e) => OnMensajeVozTerminado(e);

            // The programming service is resolved once, here; each batch it reports becomes one
            // ProgramacionIniciada per programming.
            ServiceLocator.Instancia().Resolve<Services.IProgramacionesService>().ProgramacionesIniciadas += (s, e) => OnProgramacionesIniciadaes(e.Programaciones);
        }

        /// <summary>
        /// One one-off event per programming, in enumeration order, carrying its description; an
        /// empty batch raises nothing.
        /// </summary>
        private void OnProgramacionesIniciadaes(IEnumerable<Model.ProgramacionAcciones> programaciones)
        {
            foreach (var programacion in programaciones)
            {
                var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.ProgramacionIniciada, null, null, programacion.Descripcion);
                OnSucesoPuntual(eventoArgs);
            }
        }

        /// <summary>
        /// The volume is sent as text with a percent sign, e.g. a volume of 45 gives "45%".
        /// </summary>
        private void OnCambioVolumen(VolumenWatcher.CambioVolumenEventArgs e)
        {
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.DispositivoVolumenCambio, null, e.Dispositivo, $"{e.Volumen}%");
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnMensajeIniciado(AoMensajeProgramadoEventArgs e)
        {
            var dataSet = ZenteTo.ZenteToProvider.GetInstance().DataSet;

            var eventoArgs = new SucesoIniciadoEventArgs(e.Mensaje.ID, TipoSucesoFinito.MensajeProgramado, e.Mensaje.Nombre);
            // Each known target device lands in exactly one of two lists: connected devices count as
            // accepted, the rest as disconnected.
            foreach (var accion in e.Mensaje.Acciones)
            {
                var dispositivo = _deviceControl.DeviceByMac(accion.MAC);
                if (dispositivo == null)
                {
                    // A MAC with no live device is looked up in the stored table; a missing
                    // row leaves the target out of both lists.
                    var row = dataSet.Dispositivos.FindByMAC(accion.MAC);
                    if (row == null)
                        continue;
                    // The stored type is cast through int, so the stored numeric code must match a
                    // DeviceType value for the substitute's type to be meaningful.
                    var sustituto = new IDispositivoImpl(accion.MAC, row.Nombre, (DeviceType)(int)row.Tipo, null);
                    eventoArgs.DispositivoDesconectados.Add(sustituto);
                }
                else
                {
                    eventoArgs.DispositivosAceptados.Add(dispositivo);
                }
            }
            // Raised even when both lists end up empty, for example when every target MAC is
            // unknown to the stored table.
            OnSucesoIniciado(eventoArgs);
        }

        /// <summary>
        /// Acceptance passes on the device and whether it plays now, keyed by the message ID so
        /// listeners can tie it to the earlier start.
        /// </summary>
        protected void OnMensajeAceptado(AoMensajeProgramadoAceptadoEventArgs e)
        {
            var eventoArgs = new SucesoAceptadoEventArgs(e.Mensaje.ID, TipoSucesoFinito.MensajeProgramado, e.Dispositivo, e.ReproduciendoAhora);
            OnSucesoAceptado(eventoArgs);
        }

        protected void OnInstantaneoAceptado(AoInstantaneoAceptadoEventArgs e)
        {
            var eventoArgs = new SucesoAceptadoEventArgs(e.Mensaje.ID, TipoSucesoFinito.MensajeInstantaneo, e.Dispositivo, e.ReproduciendoAhora);
            OnSucesoAceptado(eventoArgs);
        }

        protected void OnEventoAceptado(EventAcceptedEventArgs e)
        {
            var eventoArgs = new SucesoAceptadoEventArgs(e.Evento.ID, TipoSucesoFinito.Evento, e.Device, e.IsPlayingNow);
            OnSucesoAceptado(eventoArgs);
        }

        protected void OnMensajeTerminado(AoMensajeProgramadoTerminadoEventArgs e)
        {
            var eventoArgs = new SucesoTerminadoEventArgs(e.Mensaje.ID, TipoSucesoFinito.MensajeProgramado, e.Cancelado);
            OnSucesoTerminado(eventoArgs);
        }

        /// <summary>
        /// Same device split as OnMensajeIniciado: live devices count as accepted, stored-only ones
        /// as disconnected, unknown MACs are left out.
        /// </summary>
        protected void OnInstantaneoIniciado(AoInstantaneoEventArgs e)
        {
            var dataSet = ZenteTo.ZenteToProvider.GetInstance().DataSet;

            var eventoArgs = new SucesoIniciadoEventArgs(e.Mensaje.ID, TipoSucesoFinito.MensajeInstantaneo, e.Mensaje.Nombre);
            foreach(var accion in e.Mensaje.Acciones)
            {
                var dispositivo = _deviceControl.DeviceByMac(accion.MAC);
                if (dispositivo == null)
                {
                    var row = dataSet.Dispositivos.FindByMAC(accion.MAC);
                    if (row == null)
                        continue;
                    var sustituto = new IDispositivoImpl(accion.MAC, row.Nombre, (DeviceType)(int)row.Tipo, null);
                    eventoArgs.DispositivoDesconectados.Add(sustituto);
                }
                else
                {
                    eventoArgs.DispositivosAceptados.Add(dispositivo);
                }
            }
            OnSucesoIniciado(eventoArgs);
        }

        protected void OnInstantaneoTerminado(AoInstantaneoTerminadoEventArgs e)
        {
            var eventoArgs = new SucesoTerminadoEventArgs(e.Mensaje.ID, TipoSucesoFinito.MensajeInstantaneo, e.Cancelado);
            OnSucesoTerminado(eventoArgs);
        }

        /// <summary>
        /// Same device split as for messages, applied to the event's actions.
        /// </summary>
        protected void OnEventoIniciado(AoEventoEventArgs e)
        {
            var dataSet = ZenteTo.ZenteToProvider.GetInstance().DataSet;

            var eventoArgs = new SucesoIniciadoEventArgs(e.Evento.ID, TipoSucesoFinito.Evento, e.Evento.Nombre);
            foreach (var accion in e.Evento.Acciones)
            {
                var dispositivo = _deviceControl.DeviceByMac(accion.MAC);
                if (dispositivo == null)
                {
                    var row = dataSet.Dispositivos.FindByMAC(accion.MAC);
                    if (row == null)
                        continue;
                    var sustituto = new IDispositivoImpl(accion.MAC, row.Nombre, (DeviceType)(int)row.Tipo, null);
                    eventoArgs.DispositivoDesconectados.Add(sustituto);
                }
                else
                {
                    eventoArgs.DispositivosAceptados.Add(dispositivo);
                }
            }
            OnSucesoIniciado(eventoArgs);
        }

        protected void OnEventoTerminado(AoEventoTerminadoEventArgs e)
        {
            var eventoArgs = new SucesoTerminadoEventArgs(e.Evento.ID, TipoSucesoFinito.Evento, e.Cancelado);
            OnSucesoTerminado(eventoArgs);
        }

        /// <summary>
        /// A new Guid is made at every start; if two starts arrive before a stop, the stop and
        /// later acceptances carry the second ID.
        /// </summary>
        protected void OnMensajeVozIniciado(VoipStartedEventArgs e)
        {
            _idMensajeVozActual = Guid.NewGuid();

            var eventoArgs = new SucesoIniciadoEventArgs(_idMensajeVozActual, TipoSucesoFinito.Voz, "VoIP");
            // The devices come straight from the VoIP notification, so a voice start never fills
            // the disconnected list.
            eventoArgs.DispositivosAceptados.AddRange(e.Devices);
            OnSucesoIniciado(eventoArgs);
        }

        protected void OnMensajeVozTerminado(EventArgs e)
        {
            // A voice stop is always reported as not cancelled.
            var eventoArgs = new SucesoTerminadoEventArgs(_idMensajeVozActual, TipoSucesoFinito.Voz, false);
            OnSucesoTerminado(eventoArgs);
        }

        protected void OnDispositivoConectado(DeviceEventArgs e)
        {
            // The current volume becomes the baseline; a first registration raises no volume
            // event, so a connection alone never reports a volume change.
            _volumenWatcher.Registrar(e.Device, e.Device.Volume);
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.DispositivoConectado, null, e.Device);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnDispositivoDesconectado(DeviceEventArgs e)
        {
            // Drops the baseline and any pending volume report for this MAC, so a change still
            // being waited on is never reported after the disconnection.
            _volumenWatcher.Borrar(e.Device);
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.DispositivoDesconectado, null, e.Device);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnCanalCreado(AudioStreamEventArgs e)
        {
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.CanalCreado, e.Stream, null);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnCanalExternoCreado(ExternalAudioStreamEventArgs e)
        {
            // Only AipStream sources are reported; any other stream type is ignored.
            var canal = e.Stream as AipStream;
            if (canal == null)
                return;

            // The source device is null when no connected device has the stream's source MAC; the
            // event is raised anyway.
            var disp = _deviceControl.DeviceByMac(canal.SourceMAC);
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.CanalExternoDetectado, canal, disp);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnCanalMusicaAsignado(DeviceStreamEventArgs e)
        {
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.CanalMusicaAsignado, e.Device.CurrentStream, e.Device);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnDispositivoRedCambio(DeviceEventArgs e)
        {
            var datos = new List<string>();
            datos.Add(string.Format("\"ip\": \"{0}\"", e.Device.Network.IP));
            datos.Add(string.Format("\"getaway\": \"{0}\"", e.Device.Network.Gateway));
            datos.Add(string.Format("\"mask\": \"{0}\"", e.Device.Network.SubnetMask));
            datos.Add(string.Format("\"dhcp-enable\": \"{0}\"", e.Device.Network.DHCP));
            // The doubled braces in the format string are literal braces around the joined pairs.
            var json = string.Format("{{ {0} }}", string.Join(", ", datos));

            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.DispositivoRedCambio, null, e.Device, json);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnStreamAceptado(StreamAcceptedEventArgs e)
        {
            // A null stream means the device was released; only a release of background music is
            // reported, and any other type produces nothing.
            if (e.Stream == null)
            {   // Liberado
                if (e.Type == StreamType.BackgroundMusic)
                {
                    var eventoArgsPuntual = new SucesoPuntualEventArgs(TipoSucesoPuntual.DispositivoLiberado, null, e.Device);
                    OnSucesoPuntual(eventoArgsPuntual);
                }
            }
            else
            {
                // A local VoIP stream also counts as acceptance of the current voice occurrence,
                // using the shared ID; the one-off assignment event below is still raised after
                // it.
                if (e.Stream.Type == StreamType.Voip && e.IsLocalStream)
                {
                    var eventoArgs = new SucesoAceptadoEventArgs(_idMensajeVozActual, TipoSucesoFinito.Voz, e.Device, e.IsPlayingNow);
                    OnSucesoAceptado(eventoArgs);
                }

                // Any stream type missing from the switch keeps this default and is reported as a
                // music assignment.
                var tipo = TipoSucesoPuntual.CanalMusicaAsignado;
                switch (e.Stream.Type)
                {
                    case StreamType.Event: tipo = TipoSucesoPuntual.EventoAsignado; break;
                    case StreamType.Voip: tipo = TipoSucesoPuntual.VozAsignado; break;
                    case StreamType.BackgroundMusic: tipo = TipoSucesoPuntual.CanalMusicaAsignado; break;
                    case StreamType.ScheduledMessage: tipo = TipoSucesoPuntual.MensajeAsignado; break;
                    case StreamType.InstantMessage: tipo = TipoSucesoPuntual.InstantaneoAsignado; break;
                }

                var eventoArgsPuntual = new SucesoPuntualEventArgs(tipo, e.Stream, e.Device);
                OnSucesoPuntual(eventoArgsPuntual);
            }
        }

        private void OnAsignandoMusicaDeFondo(ChangingAudioStreamEventArgs e)
        {
            // The current stream may be null, and then the event text is null; the next stream
            // goes in the stream slot.
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.CambioStreamSolicitado, e.NextStream, e.Device, e.CurrentStream?.Name);
            OnSucesoPuntual(eventoArgs);
        }

        protected void OnDispositivoLiberado(DeviceStreamEventArgs e)
        {
            var eventoArgs = new SucesoPuntualEventArgs(TipoSucesoPuntual.DispositivoLiberado, null, e.Device);
            OnSucesoPuntual(eventoArgs);
        }

        /// <summary>
        /// A state change re-registers the volume only for devices that can have the link and have
        /// no generic player configurator; a differing volume for a known MAC starts the watcher's
        /// countdown.
        /// </summary>
        protected void OnDispositivoEstado(DeviceEventArgs e)
        {
            if (Evbeto.AIP.Skills.CanHaveSplLink(e.Device))
            {
                var generic = _deviceControl.GetGenericPlayerConfigurator(e.Device.MAC);
                if (generic == null)
                {
                    _volumenWatcher.Registrar(e.Device, e.Device.Volume);
                }
            }
        }

        public event SucesoIniciadoEventHandler SucesoIniciado;
        public event SucesoTerminadoEventHandler SucesoTerminado;
        public event SucesoAceptadoEventHandler SucesoAceptado;
        public event SucesoPuntualEventHandler SucesoPuntual;

        /// <summary>
        /// Handlers run synchronously on the thread that raised the source notification, with no
        /// null-check race protection beyond the single test.
        /// </summary>
        protected void OnSucesoIniciado(SucesoIniciadoEventArgs e)
        {
            if (SucesoIniciado != null)
                SucesoIniciado(this, e);
        }

        protected void OnSucesoTerminado(SucesoTerminadoEventArgs e)
        {
            if (SucesoTerminado != null)
                SucesoTerminado(this, e);
        }

        protected void OnSucesoAceptado(SucesoAceptadoEventArgs e)
        {
            if (SucesoAceptado != null)
                SucesoAceptado(this, e);
        }

        protected void OnSucesoPuntual(SucesoPuntualEventArgs e)
        {
            if (SucesoPuntual != null)
                SucesoPuntual(this, e);
        }
    }
}
