using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services.Events;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    /// <summary>
    /// Keeps the programmed events and fires or cancels them through the triggers when sensors
    /// change, a device connects or disconnects, or the enabled state changes.
    /// </summary>
    public class AoEventosManager: IEventosManager
    {
        /// <summary>
        /// Ordering and duplicate detection depend on how AoEvento compares, not on ID; lookups by
        /// ID scan the whole set.
        /// </summary>
        private readonly SortedSet<AoEvento> _eventos = new SortedSet<AoEvento>();

        private readonly ISensorEventTrigger[] _triggers;

        private readonly ISensorServicesObserver _deviceSensorObserver;

        private readonly ILogger _logger = LoggerFactory.Instance.GetLogger(typeof (AoEventosManager));

        private bool _habilitado;

        /// <summary>
        /// Para poder responder a eventos en el hilo principal (para poder actualizar la interfaz de usuario),
        /// guardaremos aquí la callerContext
        /// </summary>
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;

        /// <summary>
        /// Inicializa un nuevo AoEventosManager
        /// </summary>
        /// <param name="deviceSensorObserver"></param>
        /// <param name="triggers"></param>
        public AoEventosManager(ISensorServicesObserver deviceSensorObserver, params ISensorEventTrigger[] triggers)
        {
            _habilitado = true;

            _triggers = triggers;

            // Trigger handlers are attached before sensor services are read, so events fired
            // during the initial attachment are not lost.
            AttachSensorEventTriggersEventHandlers();
            _deviceSensorObserver = deviceSensorObserver;
            // Subscribing before enumerating existing services lets later devices also be picked
            // up.
            _deviceSensorObserver.SensorServiceAdded += _deviceSensorObserver_SensorServiceAdded;
            foreach (var sensorService in _deviceSensorObserver.SensorServices)
            {
                AttachSensorServiceEventHandlers(sensorService);
            }
        }

        public event EventAcceptedEventHandler EventoAceptado;

        public event AoEventoErrorEventHandler EventoError;

        public event AoEventoEventHandler EventoIniciado;

        public event EventTimeProgressEventHandler EventoSegundos;

        public event AoEventoTerminadoEventHandler EventoTerminado;

        public event EventHandler HabilitadoChanged;

        #region Propiedades

        /// <summary>
        /// Obtiene o establece la habilitación de los eventos para ser reproducidos. 
        /// Los eventos programados se evaluarán y dispararan cuando esten habilitados.
        /// </summary>
        public bool Habilitado
        {
            get { return _habilitado; }

            set
            {
                // Repeating the same value raises no notification and triggers no re-evaluation.
                if (_habilitado == value) return;
                _habilitado = value;
                OnHabilitadoChanged();
            }
        }

        /// <summary>
        /// Obtiene los eventos que están en este instante activos
        /// </summary>
        private IEnumerable<AoEvento> EventosReproduciendoAhora
        {
            get
            {
                // An active ID with no matching programmed event is skipped; SingleOrDefault
                // throws if two events share an ID.
                return 
                    from t in _triggers 
                    from eventoId in t.ActiveEvents 
                    let ev = _eventos.SingleOrDefault(e => e.ID == eventoId) 
                    where ev != null 
                    select ev;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Borra un evento, deteniéndolo si está activo
        /// </summary>
        /// <param name="idEvento"></param>
        /// <returns></returns>
        public bool BorrarEvento(Guid idEvento)
        {
            var a = EventoPorGUID(idEvento);
            if (a == null)
            {
                return false;
            }

            // The event is cancelled before removal so no trigger keeps playing an event the
            // manager no longer holds.
            StopEventIfActive(idEvento);
            _eventos.Remove(a);

            return true;
        }

        public bool EstaSonandoEvento(Guid idEvento)
        {
            return _triggers.SelectMany(t => t.ActiveEvents).Contains(idEvento);
        }

        public AoEvento EventoPorGUID(Guid id)
        {
            return _eventos.SingleOrDefault(ev => ev.ID == id);
        }

        public AoEvento[] EventosSonando()
        {
            return EventosReproduciendoAhora.ToArray();
        }

        public DeviceActions GetAccionDispositivoEvento(Guid idEvento, string mac)
        {
            var ev = EventoPorGUID(idEvento);
            // A device with no action listed gets a default disabled action; Single throws if the
            // MAC appears twice. Returns null for an unknown event.
            return ev != null ? ev.Acciones.Where(aae => aae.MAC == mac).DefaultIfEmpty(new DeviceActions(mac, false)).Single() : null;
        }

        /// <summary>
        /// Modifica de un evento
        /// </summary>
        /// <param name="idEvento">El guid del evento a modificar</param>
        /// <param name="eventoModificado"></param>
        /// <returns></returns>
        public bool ModificarEvento(Guid idEvento, AoEvento eventoModificado)
        {
            var ev = EventoPorGUID(idEvento);
            if (ev == null) return false;

            // The replacement keeps the old ID so callers holding it still find the event.
            eventoModificado.ID = idEvento;
            _eventos.Remove(ev);
            if (!_eventos.Add(eventoModificado))
            {
                _eventos.Add(ev);
                return false;
            }

            // The new version is evaluated against current sensor values right away and may start
            // playing.
            OnInsertandoEvento(eventoModificado);

            return true;
        }

        /// <summary>
        /// Cancela la reproducción de un evento en cuestión.
        /// </summary>
        /// <param name="idEvento"></param>
        public bool PararEvento(Guid idEvento)
        {
            // enviamos a cancelar el evento
            foreach (var item in _triggers)
            {
                // Stops at the first trigger that accepts the cancel; returns false if none had it
                // active.
                if (item.TryCancel(idEvento))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Programa un evento
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public Guid ProgramarEvento(AoEvento ev)
        {
            // Comprobamos,si el mensaje es nulo, retornamos una excepcion
            if (ev == null) throw new NullReferenceException("El evento esta vacio");
            // Duplicate checking uses the set's comparison, so an event comparing equal to an
            // existing one is rejected even if its ID differs.
            if (_eventos.Contains(ev)) throw new ArgumentException("El evento ya existe.");

            // Se añade a la cola
            _eventos.Add(ev);

            // A newly programmed event may fire immediately if current sensor values already meet
            // its condition.
            OnInsertandoEvento(ev);
            _logger.InfoFormat("Se ha programado un evento para el sensor {0}",ev.ToString());
            return ev.ID;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A new SensorService has been added, look in his sensors to trigger events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _deviceSensorObserver_SensorServiceAdded(object sender, SensorServiceAddedEventArgs e)
        {
            AttachSensorServiceEventHandlers(e.SensorService);

            // The snapshot array protects evaluation from changes to the set made by handlers
            // during the loop.
            EvaluateSensorsToFireEvents(e.SensorService, _eventos.ToArray());
        }

        /// <summary>
        /// Attachs the event handlers of <see cref="ISensorEventTrigger"/> to propagate them
        /// </summary>
        private void AttachSensorEventTriggersEventHandlers()
        {
            foreach (var trigger in _triggers)
            {
                // pasamos los eventos a través de nosotros
                trigger.EventStarted += (_, e) => RunInContext(() => EventoIniciado?.Invoke(this, e));

                trigger.EventAccepted += (_, e) => RunInContext(() => EventoAceptado?.Invoke(this, e));

                trigger.EventCompleted += (_, e) => RunInContext(() => EventoTerminado?.Invoke(this, e));

                trigger.EventError += (_, e) => RunInContext(() => EventoError?.Invoke(this, e));
            }
        }

        /// <summary>
        /// Attachs the event handlers of a <see cref="ISensorService"/> to perform actions on sensors
        /// </summary>
        private void AttachSensorServiceEventHandlers(ISensorService sensorService)
        {
            // The cast assumes every sensor service also implements IDeviceAware; otherwise it
            // throws.
            sensorService.SensorChanged += SensorService_SensorChanged;
            ((IDeviceAware)sensorService).DeviceDisconnected += SensorService_DeviceDisconnected;
        }

        /// <summary>
        /// Evaluates the changes of all SensorService
        /// </summary>
        private void EvaluateAllSensorServicesToFireAllEvents()
        {
            foreach (var sensorService in _deviceSensorObserver.SensorServices)
            {
                EvaluateSensorsToFireEvents(sensorService, _eventos.ToArray());
            }
        }

        /// <summary>
        /// Evaluates the changes of all connected sensors to a single event programming
        /// </summary>
        /// <param name="evento"></param>
        private void EvaluateAllSensorServicesToFireSingleEvent(AoEvento evento)
        {
            _logger.Debug(string.Format("Evaluating all sensors to trigger the event {0}", evento));
            foreach (var sensorService in _deviceSensorObserver.SensorServices)
            {
                EvaluateSensorsToFireEvents(sensorService, new[] {evento});
            }
        }

        /// <summary>
        /// Evaluate a single sensors to fire a event, if matchs some event condition
        /// </summary>
        /// <param name="sensor"></param>
        /// <param name="currentEvents"></param>
        private void EvaluateOneSensorToFireEvents(ISensor sensor, AoEvento[] currentEvents)
        {
            // While disabled, sensor changes are ignored entirely; enabling later re-evaluates all
            // events.
            if (!Habilitado) return;

            foreach (var trigger in _triggers)
            {
                trigger.RegisterSensorChange(currentEvents, sensor);
            }
        }

        /// <summary>
        /// Evaluates the sensors of a device, to see if one or more event are triggered
        /// </summary>
        /// <param name="sensorService"></param>
        /// <param name="currentEvents"></param>
        private void EvaluateSensorsToFireEvents(ISensorService sensorService, AoEvento[] currentEvents)
        {
            // Copies the sensor list so it can change during evaluation without breaking the loop.
            var relevantSensors = sensorService.Sensors.ToArray();

            _logger.Debug(string.Format("Evaluating sensor of device {0}", ((IDeviceAware)sensorService).Device));
            foreach (var sensor in relevantSensors)
            {
                EvaluateOneSensorToFireEvents(sensor, currentEvents);
            }
        }
        /// <summary>
        /// Notifies that <see cref="Habilitado"/> has changed
        /// </summary>
        private void OnHabilitadoChanged()
        {
            if (Habilitado)
            {
                // Re-enabling evaluates every event against current sensors, since changes made
                // while disabled were dropped.
                EvaluateAllSensorServicesToFireAllEvents();
            }
            if (HabilitadoChanged != null)
            {
                HabilitadoChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Triggers the evaluation of a single event with actual sensors data
        /// </summary>
        /// <param name="ev"></param>
        private void OnInsertandoEvento(AoEvento ev)
        {
            EvaluateAllSensorServicesToFireSingleEvent(ev);
        }

        /// <summary>
        /// Run the given action in the correct context.
        /// </summary>
        /// <param name="action">The action to run in context</param>
        private void RunInContext(Action action)
        {
            // Without a captured context (no UI thread) handlers run synchronously on the
            // trigger's thread.
            if (_uiContext != null)
            {
                // ejecutamos un delegado en el contexto original, para evitar problemas con la interfaz de usuario
                _uiContext.Post((_) => action(), null);
            }
            else
            {
                // no tenemos hilo principal; lo levanta directamente.
                action();
            }
        }

        /// <summary>
        /// Handles when a device of SensorService is disconnected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SensorService_DeviceDisconnected(object sender, EventArgs e)
        {
            var sensorService = (ISensorService)sender;

            // Unsubscribing first keeps a disconnected service from firing more evaluations or
            // leaking this manager.
            sensorService.SensorChanged -= SensorService_SensorChanged;
            ((IDeviceAware)sensorService).DeviceDisconnected -= SensorService_DeviceDisconnected;

            _logger.Info(string.Format("Device {0} disconnected. Cancelling events triggered by its sensors", ((IDeviceAware)sensorService).Device));
            StopAllEventsOfDevice(((IDeviceAware) sensorService).Device);
        }

        /// <summary>
        /// A sensor of SensorService has changed, evaluates the events programmed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SensorService_SensorChanged(object sender, SensorChangedEventArgs e)
        {
            var sensorService = (ISensorService)sender;
            // The sensor is looked up again by name to get its current value.
            var sensor = sensorService.SensorByName(e.SensorName);
            _logger.Info(string.Format("Evaluating sensor {0} change with {1} value to fire events", sensor.Name, sensor.Value));
            EvaluateOneSensorToFireEvents(sensor, _eventos.ToArray());
        }

        /// <summary>
        /// Cancels all events triggered by a device
        /// </summary>
        /// <param name="device"></param>
        private void StopAllEventsOfDevice(IDevice device)
        {
            _logger.Debug(string.Format("Cancelling all events triggered by device {0}", device));
            // Only events currently playing whose trigger device MAC matches are cancelled; the
            // IDs are copied before cancelling changes the active lists.
            var eventsIdsTriggeredByDevice = EventosReproduciendoAhora.Where(ev => ev.DispositivoDisparador == device.MAC).Select(ev => ev.ID).ToArray();
            foreach (var evItem in eventsIdsTriggeredByDevice)
            {
                StopEventIfActive(evItem);
            }
        }

        /// <summary>
        /// Cancels an event in the first trigger that has it active
        /// </summary>
        /// <param name="idEvento"></param>
        private void StopEventIfActive(Guid idEvento)
        {
            _logger.Debug(string.Format("Trying to stop event {0}", idEvento));
            foreach (var trigger in _triggers)
            {
                if (trigger.TryCancel(idEvento))
                {
                    break;
                }
            }
        }

        #endregion
    }
}
