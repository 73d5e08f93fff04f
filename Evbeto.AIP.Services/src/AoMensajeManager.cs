using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Evbeto.AIP.Services.Models;
using Evbeto.AIP.Implementations;

namespace Evbeto.AIP.Services
{
    /// <summary>
    /// Implements both the scheduled and the instant message interfaces over one stream control. A
    /// one-second timer tick first stops messages whose time limit has passed, then starts messages
    /// that are due. Playing messages sit in an array indexed by the core ID the control returns.
    /// </summary>
    public class AoMensajeManager : IProgramadosManager, IInstantaneosManager
    {
        /// <summary>
        /// Máximo de mensajes que el sistema puede asumir simultáneamente
        /// </summary>
        const int MAX_MENSAJES_SIMULTANEOS = 100;

        private readonly IMessageStreamControl _msjControl;
        private readonly IMensajeTimer _timer;

        // Contexto para facilitar el cambio de threads
        private System.Threading.SynchronizationContext _uiContext;

        // Cola de mensajes en un día
        // Se reinicia en cada cambio de dia con los mensajes activos en el día
        private SortedSet<ColaMensajesItem> _colaMensajeHoy = new ColaMensajes();
        /// <summary>
        /// Day of year the queue was last built for. ProcesarInicioMensajes compares it with the
        /// current day to rebuild the queue once, on the first tick of a new day.
        /// </summary>
        private int _diaActual;

        // Lista con mensajes instanciados
        private List<AoMensajeProgramado> _mensajesProgramados = new List<AoMensajeProgramado>();
        // Lista con mensajes reproduciendose actualmente
        private AoMensaje[] _mensajesReproduciendose = new AoMensaje[MAX_MENSAJES_SIMULTANEOS];
        // Lista de mensajes a borrar que estaban sonando
        private ISet<Guid> _uidBorradoSincronizado = new SortedSet<Guid>();
        // Lista de mensajes a los que se le ha dado orden de cancelar. Se quitaran cuando se procese el evento
        // de terminación.
        private ISet<Guid> _uidCancelados = new SortedSet<Guid>();
        // Hash de mensajes cuyo evento de inicio se ha emitido. Esto es para evitar notificaciones dobles, el evento
        // de terminación solo se emite para mensajes con evento de inicio emitido y el de inicio solo por mensajes que no
        // lo hayan emitido todavía.
        private HashSet<uint> _eventosMensajeEmitidos = new HashSet<uint>();

        private Lazy<ILogger> _logger => new Lazy<ILogger>(() => LoggerFactory.Instance.GetLogger(typeof(AoMensajeManager)));
        private ILogger Logger => _logger.Value;

        #region declaracion de eventos
        public event EventHandler HabilitadoChanged;

        public event AoInstantaneoAceptadoEventHandler InstantaneoAceptado;

        public event AoInstantaneoEventHandler InstantaneoIniciado;

        public event AoInstantaneoTerminadoEventHandler InstantaneoTerminado;

        public event AoMensajeProgramadoAceptadoEventHandler MensajeAceptado;

        public event AoMensajeProgramadoErrorEventHandler MensajeFallado;

        public event AoMensajeProgramadoEventHandler MensajeIniciado;

        public event MessageProgressEventHandler MensajeSegundos;

        public event AoMensajeProgramadoTerminadoEventHandler MensajeTerminado;
        #endregion

        #region declaracion de propiedades
        private bool _habilitado;
        public bool Habilitado
        {
            get { return _habilitado; }
            set
            {
                if (_habilitado == value) return;

                _habilitado = value;
                OnHabilitadoChanged();
            }
        }

        /// <summary>
        /// Esto es para información de pares mensaje->hora de espera.
        /// Se agregará a estos una vez se inicien los mensajes incluyendo la DuracionLimite 
        /// del mensaje.
        /// Cuando ahora sea mayor al tiempo de la hora parada se le dará de baja actualizándose
        /// cuál será el siguije elemento de parada que será el primero en la lista que estará
        /// ordenada.
        /// </summary>
        List<ParadaMensajeInfo> _paradasDeMensajes = new List<ParadaMensajeInfo>();
        /// <summary>
        /// One pending stop for a started message that has a time limit. MensajeId is the
        /// configured message GUID. The stop goes through PararMensajeProgramado, which only
        /// cancels if that message's slot still holds a scheduled message.
        /// </summary>
        class ParadaMensajeInfo
        {
            public Guid MensajeId;
            public DateTime HoraParada;
        }

        #endregion
        
        /// <summary>
        /// Uses the default one-second timer. The other constructor accepts an IMensajeTimer so the
        /// clock and the ticks can be supplied from outside.
        /// </summary>
        public AoMensajeManager(IMessageStreamControl control) : this(control, new AoMensajeTimer())
        {
            
        }

        /// <summary>
        /// Must run on the thread that should receive the events, because that thread's
        /// SynchronizationContext is captured here and every Sync* callback is sent through it.
        /// </summary>
        public AoMensajeManager(IMessageStreamControl control, IMensajeTimer timer)
        {
            this._msjControl = control;
            this._timer = timer;

            // Obtenemos el context del thread
            _uiContext = System.Threading.SynchronizationContext.Current;
            // Without a current context, the base SynchronizationContext runs Send callbacks
            // directly, so events are then raised on whichever thread produced them.
            if (_uiContext == null) // Si es consola y no se puede obtener:
                _uiContext = new System.Threading.SynchronizationContext();

            // Subscribes to the control and starts the timer, so ticks and control events can
            // arrive before the constructor returns.
            Init();
        }
        #region Declaración métodos Públicos
        /// <summary>
        /// Elimina el mensaje de la lista de mensajes reproducidos.
        /// Si el mensaje se estaba reproduciendo se programa el borrado para cuando termine su
        /// reproducción (sincronización) y lo para.
        /// </summary>
        /// <param name="idMensaje">ID del mensaje a borrar</param>
        /// <returns>True si se ha borrado o se ha programado su borrado. 
        /// False si no se ha encontrado el mensaje a borrar.</returns>
        public bool BorrarMensaje(Guid idMensaje)
        {
            // A playing message is not removed at once. Its GUID is queued and it is cancelled,
            // and the stop handler deletes it after raising MensajeTerminado. Subscribers
            // therefore still receive the message object at the end.
            if (EstaReproduciendoProgramado(idMensaje))
            {
                // Programa borrado de mensaje
                _uidBorradoSincronizado.Add(idMensaje);
                // The result of the cancel is not checked. The method returns true once the
                // deletion is queued.
                PararMensajeProgramado(idMensaje);
                return true;
            }
            // Borra el mensaje sin programar nada.
            else 
                return BorrarMensajeCore(idMensaje);
        }
        
        /// <summary>
        /// Borra todos los mensajes
        /// </summary>
        public void BorrarTodosMensajes()
        {
            // Locks are taken in the order _colaMensajeHoy, then _mensajesProgramados, the same
            // order as BorrarMensajeCore. Keeping one order stops the two methods from each
            // holding one lock while waiting for the other.
            lock (_colaMensajeHoy)
            {
                lock (_mensajesProgramados)
                {
                    _mensajesProgramados.Clear();
                    _colaMensajeHoy.Clear();
                }
            }
        }

        /// <summary>
        /// Replaces the stored object at the position of the last match. The new object takes over
        /// the GUID and the core ID of the old one.
        /// </summary>
        public bool EditarMensaje(Guid idMensaje, AoMensajeProgramado msj)
        {
            int ii;
            bool devolver = false;
            lock (_colaMensajeHoy)
            {
                for (ii = _mensajesProgramados.Count - 1; ii >= 0; ii--)
                {
                    if (_mensajesProgramados[ii].ID == idMensaje)
                    {
                        break;
                    }
                }

                // The loop leaves ii at -1 when no message matches, so ii >= 0 is what separates
                // found from not found.
                if (ii < _mensajesProgramados.Count && ii >= 0)
                {
                    // Copiamos el ID al mensaje.
                    msj.ID = idMensaje;
                    // Copiamos el IDCore en caso de que estuviera en reproducción
                    msj.IDCore = _mensajesProgramados[ii].IDCore;

                    // IDCore was copied so that lookups through MensajePorID(...).IDCore still
                    // reach the slot of an instance that is playing now.
                    _mensajesProgramados[ii] = msj;
                    RefrescarColaMensajes();
                    devolver = true;

                    Logger.DebugFormat("Mensaje {0} editado.", msj.Nombre);

                    OnMensajeEditado();
                }
            }
            return devolver;
        }

        /// <summary>
        /// Envía un mensaje instantáneo
        /// </summary>
        /// <param name="acciones"></param>
        /// <param name="nombre"></param>
        /// <param name="archivo"></param>
        /// <param name="calidad"></param>
        /// <param name="activarVolumenEspecial"></param>
        /// <param name="volumenEspecial"></param>
        /// <returns>El número de dispositivos a los que se ha enviado la orden correctamente.
        /// 0 Si no ha sido posible iniciar el mensaje.
        /// </returns>
        /// <exception cref="MaxMessagesException">Si el máximo de mensajes en red controlados por el core ha sido excedido</exception>
        /// <exception cref="PortException">Solo si no se pudiera entregar el mensaje por darse un puerto ocupado</exception>
        public int EnviarInstantaneo(DeviceActions[] acciones,
            string nombre,
            string archivo, AudioQuality calidad,
            bool activarVolumenEspecial, int volumenEspecial)
        {
            // An empty action list returns 0 before the file is checked, so no file exception is
            // thrown in that case.
            if (acciones.Length == 0) return 0;
            
            if (string.IsNullOrEmpty(archivo)) throw new FormatFileException();
            if (!File.Exists(archivo)) throw new FileNotFoundException();

            try
            {
            AoInstantaneo msj = new AoInstantaneo();
            MessageStreamParameters param = new MessageStreamParameters();
            {
                // Dispositivos a los que enviar el mensaje
                param.Actions = acciones;
                // Nombre del mensaje. Se enviará al dispositivo
                param.Name = nombre;
                param.Filepath = archivo;
                param.Quality = calidad;
                // Si tiene activado el modo volumen manual,
                // El usuario ha seleccionado un valor en AoMensaje.Volumen entre 0 y 100
                // Por lo tanto activamos el modo de volumen global y pasamos el valor de Volumen 
                // en el parametro SpecialVolume.                
                param.SpecialVolume = activarVolumenEspecial ? volumenEspecial : 0;
                // Enviamos una petición de mensaje para todos los dispositivos
                param.Type = MessageStreamType.Normal;
            }

            // Returns the number of devices that took the order, taken from res.Devices, or 0 when
            // the control reports the message as not delivered.
            lock (_mensajesReproduciendose)
            {
            DeliveryResult res = _msjControl.SendMessage(param);

            if (!res.Delivered)
                return 0;
            else
            {
                // El mensaje se ha entregado
                msj.IDCore = Convert.ToInt32(res.ID);
                // Guardamos las acciones del mensaje
                msj.Acciones.AddRange(acciones);
                msj.Fuente = archivo;
                msj.Estado = EstadoMensaje.Reproduciendo;

                // Guardamos el mensaje
                if (msj.IDCore >= 0 && msj.IDCore < _mensajesReproduciendose.Length)
                {
                    // The slot is written only when the core ID falls within 0..99. Otherwise the
                    // message is sent but not tracked, and its start and stop events find an empty
                    // slot.
                    lock (_mensajesReproduciendose)
                        _mensajesReproduciendose[msj.IDCore] = msj;
                }

                return res.Devices.Length;
            }
            }
            }
            catch (Exception exc)
            {
                Logger.InfoFormat("Fallo el envío de un mensaje instantaneo: {0}", exc);
                throw exc;
            }
        }

        /// <summary>
        /// Devuelve el mensaje reproduciendose o null si no se encuentra
        /// </summary>
        /// <param name="idInstantaneo"></param>
        /// <returns></returns>
        public AoInstantaneo InstantaneoReproduciendosePorID(Guid idInstantaneo)
        {
            AoInstantaneo msj = null;
            lock (_mensajesReproduciendose)
            {
                // Linear scan over all 100 slots. Instant messages have no stored configuration
                // that could give their core ID directly.
                foreach (var m in _mensajesReproduciendose)
                {
                    if (m != null && m.ID == idInstantaneo)
                    {
                        msj = (AoInstantaneo)m;
                        break;
                    }
                }
            }

            return msj;
        }

        /// <summary>
        /// Devuelve mensajes instantaneos que se están reproduciendo
        /// </summary>
        /// <returns></returns>
        public AoInstantaneo[] InstantaneosSonando()
        {
            List<AoInstantaneo> instas = new List<AoInstantaneo>();
            lock (_mensajesReproduciendose)
            {
                foreach (var msj in _mensajesReproduciendose)
                    if (msj != null && msj is AoInstantaneo)
                        instas.Add((AoInstantaneo)msj);
            }
    
            return instas.ToArray();
        }
        
        /// <summary>
        /// Devuelve todos los mensajes almacenados.
        /// </summary>
        /// <returns></returns>
        public AoMensajeProgramado[] ListarMensajes()
        {
            List<AoMensajeProgramado> mensajes = new List<AoMensajeProgramado>();

            mensajes.AddRange(_mensajesProgramados);

            return mensajes.ToArray();
        }

        public AoMensajeProgramado MensajePorID(Guid idMensaje)
        {
            AoMensajeProgramado msj = null;
            for (int ii = _mensajesProgramados.Count - 1; ii >= 0; ii--)
            {
                if (_mensajesProgramados[ii].ID == idMensaje)
                {
                    msj = _mensajesProgramados[ii];
                    break;
                }
            }

            return msj;
        }

        public AoMensajeProgramado MensajeReproduciendosePorID(Guid idMensaje)
        {
            AoMensajeProgramado mensajeConf = MensajePorID(idMensaje);

            if (mensajeConf == null)
                return null;

            AoMensajeProgramado mensajeSonando = null;
            lock (_mensajesReproduciendose)
            {
                if (mensajeConf.IDCore >= 0)
                    mensajeSonando = _mensajesReproduciendose[mensajeConf.IDCore] as AoMensajeProgramado;
            }

            return mensajeSonando;
        }

        /// <summary>
        /// Devuelve los mensajes programados que tiene el dispositivo especificado.
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public AoMensajeProgramado[] MensajesPorDispositivo(string mac)
        {
            List<AoMensajeProgramado> mensajes = new List<AoMensajeProgramado>();

            for (int ii = _mensajesProgramados.Count - 1; ii >= 0; ii--)
            {
                if (_mensajesProgramados[ii].ContieneDispositivo(mac))
                    mensajes.Add(_mensajesProgramados[ii]);
            }

            return mensajes.ToArray();
        }

        /// <summary>
        /// Devuelve los mensajes programados que se están reproduciendo
        /// </summary>
        /// <returns></returns>
        public AoMensajeProgramado[] MensajesSonando()
        {
            List<AoMensajeProgramado> mensajes = new List<AoMensajeProgramado>();

            lock (_mensajesReproduciendose)
            {
                for (int ii = 0; ii < _mensajesReproduciendose.Length; ii++)
                {
                    // An occupied slot is not enough to count as playing. The control must also
                    // report core ID ii as active, because slots are only cleared by the stop
                    // event.
                    if (_mensajesReproduciendose[ii] is AoMensajeProgramado && _msjControl.IsMessageActive(ii))
                        mensajes.Add((AoMensajeProgramado)_mensajesReproduciendose[ii]);
                }
            }

            return mensajes.ToArray();
        }

        /// <summary>
        /// Agrega un mensaje a la lista
        /// </summary>
        /// <param name="datos"></param>
        public bool NuevoMensaje(AoMensajeProgramado datos)
        {
            //Comprobar que el nombre no existe
            for (int ii = 0; ii < _mensajesProgramados.Count; ii++)
            {
                // Names must be unique. The comparison is ordinal and case-sensitive. A duplicate
                // returns false and nothing is added.
                if (datos.Nombre == _mensajesProgramados[ii].Nombre)
                    return false;
            }

            //No existe un mensaje con el mismo nombre, se puede aceptar
            _mensajesProgramados.Add(datos);
            bool devolver = true;
            RefrescarColaMensajes();

            if (devolver)
                Logger.Debug("Creado nuevo mensaje");

            return devolver;
        }


        #region Función PararMensaje

        /// <summary>
        /// Para un mensaje instantaneo que esté reproduciéndose.
        /// </summary>
        /// <param name="idInstantaneo"></param>
        /// <returns>True si el mensaje ha sido detenido. False si no era posible detenerlo o no se ha 
        /// encontrado el mensaje en la lista de mensajes reproduciendose.</returns>
        public bool PararInstantaneo(Guid idInstantaneo)
        {
            bool cancelado = false;

            // Lookup happens before the lock, so the slot is checked again below. The stop event
            // may clear it in between.
            AoInstantaneo muerto = InstantaneoReproduciendosePorID(idInstantaneo);

            if (muerto == null) return false;

            lock (_mensajesReproduciendose)
            {
                AoMensaje msj = _mensajesReproduciendose[muerto.IDCore];
                if (msj != null && msj is AoInstantaneo)
                {
                    // Only a cancel the control accepts is recorded. The stop handler then reports
                    // the message as cancelled and not as finished.
                    cancelado = _msjControl.CancelMessage(muerto.IDCore);
                    if (cancelado)
                    {
                        _uidCancelados.Add(muerto.ID);
                    }
                }
            }

            return cancelado;
        }

        /// <summary>
        /// Para un mensaje programado que esté reproduciéndose.
        /// En caso de ser asíncrono dará la orden de parar la reproducción.
        /// En caso de ser síncrono dará la orden de parar la reproducción y parar la reproducción
        /// en cada dispositivo al que se le ha mandado el mensaje.
        /// </summary>
        /// <param name="idMensaje">ID del mensaje a parar</param>
        /// <returns>True si el mensaje ha sido detenido. False en caso contrario o si no 
        /// se ha encontrado una coincidencia en los mensajes reproduciendose.</returns>
        public bool PararMensajeProgramado(Guid idMensaje)
        {
            bool cancelado = false;

            // The slot is reached through the configured message's last core ID. The type and ID
            // check below keeps another message that reuses that slot from being cancelled.
            AoMensajeProgramado msjProg = MensajePorID(idMensaje);

            if (msjProg == null || msjProg.IDCore < 0) return false;

            lock (_mensajesReproduciendose)
            {
                AoMensaje msjRepr = _mensajesReproduciendose[msjProg.IDCore];
                if (msjRepr is AoMensajeProgramado && msjRepr.ID == msjProg.ID)
                {
                    cancelado = _msjControl.CancelMessage(msjRepr.IDCore);
                    if (cancelado)
                    {
                        _uidCancelados.Add(msjRepr.ID);
                    }
                }
            }

            return cancelado;
        }
        #endregion
        #endregion

        #region Evento del control y manejador del control
        /// <summary>
        /// Raises the start event at most once per core ID. The ID stays in _eventosMensajeEmitidos
        /// until the stop handler removes it.
        /// </summary>
        private void _dorteVik_MensajeIniciado(object sender, MessageStreamEventArgs e)
        {
            try
            {
                AoMensaje msj;
                lock (_mensajesReproduciendose)
                {
                    uint eventID = e.ID;

                    // Evitamos emitir el mensaje más de una vez
                    if (_eventosMensajeEmitidos.Contains(e.ID))
                        return;

                    msj = _mensajesReproduciendose[eventID];
                    // Añadimos el evento al hash para que no pueda volver a emitirse
                    _eventosMensajeEmitidos.Add(e.ID);
                }

                // Emite un evento específico para mensaje programado o instantaneo
                if (msj is AoMensajeProgramado)
                {
                    AoMensajeProgramadoEventArgs args = new AoMensajeProgramadoEventArgs((AoMensajeProgramado)msj);

                    OnMensajeIniciado(args);
                }
                else if (msj is AoInstantaneo)
                {
                    var instantaneo = msj as AoInstantaneo;
                    AoInstantaneoEventArgs args = new AoInstantaneoEventArgs(instantaneo);

                    OnInstantaneoIniciado(args);
                }
            }
            catch (NullReferenceException) { }
        }

        // Solo se emiten una vez por segundo por mensaje.
        private void _dorteVik_MensajeSegundos(object sender, MessageProgressEventArgs e)
        {
            OnMensajeSegundos(e);
        }

        /// <summary>
        /// Clears the slot and works out the message type under the lock. The events are raised
        /// after the lock is released, so a handler running on the context thread can query the
        /// playing list without waiting on this thread.
        /// </summary>
        private void _dorteVik_MensajeTerminado(object sender, MessageStreamEventArgs e)
        {
            bool eraProgramado = false;
            bool eraInstantaneo = false;

            AoMensaje msj = null;
            bool cancelado = false;

            try
            {
                lock (_mensajesReproduciendose)
                {
                    uint idMsj = e.ID;

                    // A stop for a core ID with no start event raised is ignored. The slot and the
                    // cancel mark are left as they are.
                    if (!_eventosMensajeEmitidos.Contains(e.ID))
                        return;

                    msj = _mensajesReproduciendose[idMsj];

                    _mensajesReproduciendose[idMsj] = null;

                    if (msj is AoMensajeProgramado)
                    {
                        eraProgramado = true;
                    }
                    else if (msj is AoInstantaneo)
                    {
                        eraInstantaneo = true;
                    }

                    // Si ha sido cancelado manualmente => cancelado
                    if (_uidCancelados.Contains(msj.ID))
                    {
                        // The mark is removed here, so a later message with the same GUID is not
                        // reported as cancelled.
                        cancelado = true;
                        _uidCancelados.Remove(msj.ID);
                    }

                    _eventosMensajeEmitidos.Remove(e.ID);
                }
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Excepcion al terminar un mensaje: {0}", ex);
            }

            if (eraProgramado && msj != null)
            {
                AoMensajeProgramado msjProg = (AoMensajeProgramado)msj;

                AoMensajeProgramadoTerminadoEventArgs e2 = new AoMensajeProgramadoTerminadoEventArgs(
                    msjProg, cancelado);

                OnMensajeTerminado(e2);

                // Borra mensajes que estaban sonando al darle a borrar
                if (_uidBorradoSincronizado.Contains(msjProg.ID))
                {
                    // Sync deletion runs after MensajeTerminado has been delivered. Send returns
                    // only when the handlers have finished.
                    _uidBorradoSincronizado.Remove(msjProg.ID);
                    BorrarMensajeCore(msjProg.ID);
                }
            }

            if (eraInstantaneo && msj != null)
            {
                AoInstantaneoTerminadoEventArgs e2 = new AoInstantaneoTerminadoEventArgs(
                    (AoInstantaneo)msj, cancelado);

                OnInstantaneoTerminado(e2);
            }
        }

        private void _dorteVik_StreamAceptado(object sender, StreamAcceptedEventArgs e)
        {
            // Only local message or group streams with a stream object are mapped. StreamNumber is
            // used as the core ID to find the slot.
            if (!e.IsLocalStream) return;
            
            // Verificamos filtrado específico de getstream response, ahora que el buffer interno es más grande
            if (e.Stream == null) return;

            if (e.Stream.Type != StreamType.ScheduledMessage && e.Stream.Type != StreamType.InstantMessage) return;
            
            lock (_mensajesReproduciendose)
            {
                AoMensaje msj = _mensajesReproduciendose[e.Stream.StreamNumber];
                if (msj != null)
                {
                    if (msj is AoInstantaneo)
                    {
                        AoInstantaneoAceptadoEventArgs args = new AoInstantaneoAceptadoEventArgs(
                            (AoInstantaneo)msj, e.Device, e.IsPlayingNow);
                        if (InstantaneoAceptado != null)
                            InstantaneoAceptado(this, args);
                    }
                    else 
                    {
                        AoMensajeProgramadoAceptadoEventArgs args = new AoMensajeProgramadoAceptadoEventArgs(
                            (AoMensajeProgramado)msj, e.Device, e.IsPlayingNow);
                        if (MensajeAceptado != null)
                            MensajeAceptado(this, args);
                    }
                }
            }
        }
        #endregion

        #region métodos-funciones privados

        /// <summary>
        /// Elimina el mensaje identificado con el GUID pasado como argumento. 
        /// Es una función privada para evitar errores en caso de que se deba borrar un mensaje
        /// reproduciéndose.
        /// </summary>
        /// <param name="idMensaje">GUID del mensaje a borrar.</param>
        bool BorrarMensajeCore(Guid idMensaje)
        {            
            bool encontrado = false;

            lock (_colaMensajeHoy)
            {
                lock (_mensajesProgramados)
                {
                    for (int ii = _mensajesProgramados.Count - 1; ii >= 0; ii--)
                    {
                        if (_mensajesProgramados[ii].ID == idMensaje)
                        {
                            _mensajesProgramados.RemoveAt(ii);
                            RefrescarColaMensajes();
                            encontrado = true;
                        }
                    }
                }
            }

            return encontrado;
        }

        /// <summary>
        /// Returns true when the message is started, is already playing, or has no devices. It
        /// returns false after raising MensajeFallado.
        /// </summary>
        bool DispararMensaje(AoMensajeProgramado mensaje)
        {
            bool puertosOcupados = false;
            bool maxMensajesExcedido = false;
            bool errorEnArchivo = false;
            lock (_mensajesReproduciendose)
            {
                // A message already in a slot is not sent again. Returning true keeps its queue
                // item from being marked as an error.
                if (_mensajesReproduciendose.Contains(mensaje)) return true;

                // Si no hay acciones no hay que proceder
                if (mensaje.Acciones.Count == 0)
                {
                    // With no devices the message counts as completed and not as failed, so no
                    // failure event is raised.
                    mensaje.Estado = EstadoMensaje.Completado;
                    Logger.InfoFormat("Mensaje {0} no disparado por falta de dispositivos.", mensaje.Nombre);
                    return true;
                }

                try
                {
                    // Creamos las opciones para iniciar la reproducción del stream
                    // El fichero va como Filepath, y AudioPrevio y AudioCierre a PreAudioFilepath y PostAudioFilepath
                    //  respectivamente

                    MessageStreamParameters param = new MessageStreamParameters();
                    {
                        // Dispositivos a los que enviar el mensaje
                        param.Actions = mensaje.Acciones.ToArray();
                        // Nombre del mensaje. Se enviará al dispositivo
                        param.Name = mensaje.Nombre;
                        param.Filepath = mensaje.Fuente;
                        param.PreAudioFilepath = mensaje.AudioPrevio;
                        param.PostAudioFilepath = mensaje.AudioCierre;
                        // Calidad de reproducción
                        param.Quality = mensaje.Calidad;
                        // Si tiene activado el modo volumen manual,
                        // El usuario ha seleccionado un valor en AoMensaje.Volumen entre 0 y 100
                        // Por lo tanto activamos el modo de volumen global y pasamos el valor de Volumen 
                        // en el parametro SpecialVolume.                
                        param.SpecialVolume = mensaje.TieneVolumenGeneral ? mensaje.VolumenGeneral : 0; // 0 = sin cambios.
                        // Enviamos mensaje programado
                        param.Type = MessageStreamType.Scheduled;
                    }

                    // Mandamos la orden de emisión del mensaje
                    DeliveryResult resultadoPeticion = _msjControl.SendMessage(param);


                    // Si la petición de stream se ha enviado correctamente
                    if (resultadoPeticion.Delivered)
                    {
                        // NID
                        int idCore = Convert.ToInt32(resultadoPeticion.ID);

                        // Creamos una relación para identificar los delivery Result con cada mensaje del
                        // sistema AdminOut.
                        mensaje.IDCore = idCore;

                        // The slot is filled while the lock is still held. A start event for this
                        // core ID therefore waits for the slot instead of finding it empty.
                        _mensajesReproduciendose[idCore] = mensaje;

                        Logger.InfoFormat("Se ha iniciado el mensaje {0}", mensaje.Nombre);

                        return true;
                    }
                }
                catch (MaxMessagesException)
                {
                    maxMensajesExcedido = true;
                }
                catch (PortException)
                {
                    puertosOcupados = true;
                }
                catch (FormatFileException)
                {
                    errorEnArchivo = true;
                }
                catch (FileNotFoundException)
                {
                    errorEnArchivo = true;
                }

            }

            // Reached when the control throws one of the four exceptions above, or reports the
            // message as not delivered. In the second case all three flags are false. Other
            // exceptions are not caught and propagate to the timer callback.
            var args = new AoMensajeProgramadoErrorEventArgs(mensaje,
                puertosOcupados, maxMensajesExcedido, errorEnArchivo);
            OnMensajeFallado(args);

            return false;
        }

        /// <summary>
        /// Indica si el mensaje programado se está reproduciendo.
        /// </summary>
        /// <param name="idMensaje"></param>
        /// <returns></returns>
        bool EstaReproduciendoProgramado(Guid idMensaje)
        {
            // Playing means the message's core ID is non-negative and its slot still holds this scheduled
            // message (the slot may have been reused). A negative IDCore counts as not playing.
            bool estaReproduciendose = false;
            AoMensaje msj;

            lock (_mensajesReproduciendose)
            {
                msj = MensajePorID(idMensaje);
                if (msj == null)
                    return false;

                var mensaje = msj as AoMensajeProgramado;
                if (mensaje == null)
                    return false;

                estaReproduciendose = (mensaje.IDCore >= 0 && _mensajesReproduciendose[mensaje.IDCore] is AoMensajeProgramado
                                       && _mensajesReproduciendose[mensaje.IDCore].ID == mensaje.ID);
            }

            return estaReproduciendose;
        }

        void Init()
        {
            // Handlers are attached before the timer starts, so the first message fired by a tick
            // already has its events observed.
            _msjControl.MessageStarted += new MessageStreamEventHandler(_dorteVik_MensajeIniciado);
            _msjControl.MessageStopped += new MessageStreamEventHandler(_dorteVik_MensajeTerminado);
            _msjControl.DeviceAcceptedStream += new StreamAcceptedEventHandler(_dorteVik_StreamAceptado);

            // Seeded from the timer's clock, the same clock used by every tick, so the first tick
            // does not see a day change.
            _diaActual = _timer.Now.DayOfYear;
            _timer.Init(TimeSpan.FromSeconds(1), ProcesarTimerSegundero);
            _timer.Start();
            // _habilitado starts false, so this passes the equality check. It builds the first
            // queue through OnHabilitadoChanged.
            Habilitado = true;

            Logger.Debug("MensajeManager inicializado");
        }


        void OnFinColaMensajes()
        {
        }

        /// <summary>
        /// Enabling rebuilds the queue for the current moment. Disabling leaves the queue as it is,
        /// and only new starts are skipped.
        /// </summary>
        void OnHabilitadoChanged()
        {
            if (Habilitado)
                RefrescarColaMensajes();

            if (HabilitadoChanged != null)
                HabilitadoChanged(this, EventArgs.Empty);
        }

        void OnInstantaneoIniciado(AoInstantaneoEventArgs args)
        {
            Logger.InfoFormat("Se ha iniciado un mensaje instantaneo. ID {0}", args.Mensaje.IDCore);

            // Send blocks the calling thread until the subscribers return, so slow handlers hold
            // up the control thread or the timer thread.
            _uiContext.Send(SyncInstantaneoIniciado, args);
        }

        void OnInstantaneoTerminado(AoInstantaneoEventArgs args)
        {
 	        Logger.InfoFormat("Se ha terminado un mensaje instantaneo. ID {0}", args.Mensaje.IDCore);
 
 	        _uiContext.Send(SyncInstantaneoTerminado, args);
        }

        void OnMensajeEditado()
        {

        }

        void OnMensajeFallado(AoMensajeProgramadoErrorEventArgs e)
        {
            AoMensajeProgramado msj = e.Mensaje;

            if (e.ErrorMaxMensajes)
                Logger.WarnFormat("Error mensaje {0}. Máximo de mensajes en la red.", msj.Nombre);
            if (e.ErrorPuertos)
                Logger.WarnFormat("Error mensaje {0}. Todos los puertos usados", msj.Nombre);
            if (e.ErrorArchivo)
                Logger.WarnFormat("Error mensaje {0}. El archivo {1} no válido.", msj.Nombre, Path.GetFileName(msj.Fuente));

            _uiContext.Send(SyncMensajeFallado, e);
        }

        void OnMensajeIniciado(AoMensajeProgramadoEventArgs e)
        {
            _uiContext.Send(SyncMensajeIniciado, e);
        }

        void OnMensajeSegundos(MessageProgressEventArgs e)
        {
            _uiContext.Send(SyncMensajeSegundos, e);
        }
        
        void OnMensajeTerminado(AoMensajeProgramadoEventArgs e)
        {
            _uiContext.Send(SyncMensajeTerminado, e);
        }

        private bool PararMensaje(int idCore)
        {
            if (idCore < 0 || idCore > _mensajesReproduciendose.Length - 1)
                return false;
            return _msjControl.CancelMessage(idCore);
        }

        void ProcesarTimerSegundero(object a)
        {
            DateTime ahora = _timer.Now;

            // Stops run before starts and before the Habilitado check. Limits are therefore still
            // enforced while scheduling is disabled.
            ProcesarParadaMensajesPorLimiteDuracion(ahora);
            ProcesarInicioMensajes(ahora);
        }

        void ProcesarInicioMensajes(DateTime ahora)
        {
            // Si NO está habilitado el comportamiento programado => se sale
            // Sin embargo se debe continuar con la parada programada de mensajes [EN LA MAIN LOOP]
            if (!Habilitado) return;

            lock (_colaMensajeHoy)
            {
                // The queue is rebuilt at most once per day, because RefrescarColaMensajes sets
                // _diaActual to the current day. The lock is re-entered on the same thread, which
                // Monitor allows.
                if (_diaActual != ahora.DayOfYear)
                {
                    RefrescarColaMensajes();
                }

                // Obtenemos los mensajes de la cola
                var mensajesPendientes = _colaMensajeHoy
                    .Where(mensaje => mensaje.Estado == EstadoMensaje.NoReproducido) // Estado no reproducido
                    .Where(mensaje => mensaje.EsHoraReproduccion(ahora.TimeOfDay)) // Hora actual
                    .ToArray(); // Snapshot para poder modificar en la iteración sin romper la colección
                
                // Ejecutamos los mensajes pendientes
                foreach (var mensaje in mensajesPendientes)
                {
                    // Disparar mensajes devuelve true si se ha iniciado/lanzado el mensaje
                    // y false si hay algun problema (max mensajes exceded, max puertos exceded)
                    bool iniciado = DispararMensaje(mensaje.Mensaje);

                    // An item leaves NoReproducido either way, so it is not fired again on later
                    // ticks even while EsHoraReproduccion still matches.
                    mensaje.Estado = iniciado ? EstadoMensaje.Reproduciendo : EstadoMensaje.Error;

                    // Programar mensaje para la duración indicada si el mensaje tiene una
                    // duración límite
                    if (iniciado)
                        this.PlanificarParadaSiHayLimite(mensaje.Mensaje, ahora);
                }

            }
        }

        /// <summary>
        /// The stop time is the tick time plus the limit. For example, a start at 08:00:00 with a
        /// 00:05:00 limit gives 08:05:00, and the stop happens on the first tick at or after that
        /// time. A null or zero limit adds nothing.
        /// </summary>
        void PlanificarParadaSiHayLimite(AoMensajeProgramado mensaje, DateTime startTime)
        {
            // Salimos si el mensaje no tiene limite
            if ((mensaje.DuracionLimite ?? TimeSpan.Zero) == TimeSpan.Zero)
                return;

            lock (_paradasDeMensajes)
            {
                // Stop entries are stored in a separate list from the day queue and are only
                // removed when they fall due.
                _paradasDeMensajes.Add(new ParadaMensajeInfo()
                {
                    MensajeId = mensaje.ID,
                    HoraParada = startTime.Add(mensaje.DuracionLimite.Value)
                });
            }
        }

        /// <summary>
        /// Rebuilds the day queue from the stored messages, keeping those inside their date range
        /// and valid for today's weekday. A message can produce several items for the day.
        /// </summary>
        void RefrescarColaMensajes()
        {
            DateTime ahora = _timer.Now;
            lock (_colaMensajeHoy)
            {
                // The whole queue is replaced, so items created before the rebuild are no longer
                // consulted by ProcesarInicioMensajes.
                _colaMensajeHoy.Clear();

                // Obtenemos los mensajes que están dentro del rango de fechas, y son de
                // día de la semana válido.
                // Creamos un "item" en la cola para cada día válido
                var items = _mensajesProgramados
                    .Where(mensaje => mensaje.DentroDeFechas(ahora) && mensaje.EsDiaSemanaValido(ahora))
                    .SelectMany(mensaje => ColaMensajesItem.CrearItemsParaDia(mensaje));

                // Agregar mensajes
                foreach (var item in items) _colaMensajeHoy.Add(item);

                // Actualizar el dia actual
                _diaActual = ahora.DayOfYear;
            }
        }

        /// <summary>
        /// Every entry whose time has passed is handled on the same tick. The entry is removed
        /// whether or not the cancel succeeds, so each stop is tried once.
        /// </summary>
        void ProcesarParadaMensajesPorLimiteDuracion(DateTime ahora)
        {
            lock (_paradasDeMensajes)
            {
                // The matching entries are copied to an array so that entries can be removed from
                // the list while looping over them.
                var paradaMensajes = _paradasDeMensajes
                    .Where(p => p.HoraParada <= ahora)
                    .ToArray();

                foreach (var parada in paradaMensajes)
                {
                    this.PararMensajeProgramado(parada.MensajeId);
                    _paradasDeMensajes.Remove(parada);
                }
            }
        }
        #endregion

        #region Callbacks para las llamadas en eventos al sincronizar con el thread de UI.
        void SyncInstantaneoIniciado(object e)
        {
            if (InstantaneoIniciado != null)
                InstantaneoIniciado(this, (AoInstantaneoEventArgs)e);
        }

        void SyncInstantaneoTerminado(object e)
        {
            if (InstantaneoTerminado != null) 
                InstantaneoTerminado(this, (AoInstantaneoTerminadoEventArgs)e);
        }

        void SyncMensajeFallado(object e)
        {
            if (MensajeFallado != null)
                MensajeFallado(this, (AoMensajeProgramadoErrorEventArgs)e);
        }
        void SyncMensajeIniciado(object e)
        {
            if (MensajeIniciado != null)
                MensajeIniciado(this, (AoMensajeProgramadoEventArgs)e);
        }

        void SyncMensajeSegundos(object e)
        {
            if (MensajeSegundos != null)
                MensajeSegundos(this, (MessageProgressEventArgs)e);
        }

        void SyncMensajeTerminado(object e)
        {
            if (MensajeTerminado != null)
                MensajeTerminado(this, (AoMensajeProgramadoTerminadoEventArgs)e);
        }
        #endregion
    }
}
