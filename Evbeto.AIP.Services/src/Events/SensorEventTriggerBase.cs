/*
 * Shared machinery for sensor triggers: subclasses decide when to fire and call SendEvent, which
 * starts a stream through EventStreamControl and records the event with its stream ID in
 * _activeEvents. Stream notifications are matched back by that ID. DeviceAcceptedStream raises
 * EventAccepted, and EventStopped raises EventCompleted and then drops the record. TryCancel and
 * StopEventGracefully both ask EventStreamControl to cancel the stream, and the record stays until
 * EventStopped arrives. The _activeEvents list is read and changed only under its own lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services.Events
{
    public abstract class SensorEventTriggerBase : ISensorEventTrigger
    {
        private readonly ILogger _logger;

        protected SensorEventTriggerBase(IEventStreamControl eventStreamControl,
                                                IStreamJoiningObserver streamJoiningObserver)
        {
            _logger = LoggerFactory.Instance.GetLogger(GetType());

            EventStreamControl = eventStreamControl;
            EventStreamControl.EventStopped += EventStreamControl_EventStopped;
            StreamJoiningObserver = streamJoiningObserver;
            StreamJoiningObserver.DeviceAcceptedStream += StreamJoiningObserver_DeviceAcceptedStream;
        }

        public event EventAcceptedEventHandler EventAccepted;
        public event AoEventoTerminadoEventHandler EventCompleted;
        public event AoEventoErrorEventHandler EventError;
        public event AoEventoEventHandler EventStarted;

        public abstract void RegisterSensorChange(IEnumerable<AoEvento> currentEvents, ISensor sensor);

        public IEnumerable<Guid> ActiveEvents
        {
            get
            {
                // Returns a copy taken under the lock, so callers can enumerate it while records
                // are added or removed elsewhere.
                lock (_activeEvents)
                    return _activeEvents.Select(a => a.Evento.ID).ToList();
            }
        }

        public IEventStreamControl EventStreamControl { get; }

        public IStreamJoiningObserver StreamJoiningObserver { get; }

        public bool TryCancel(Guid eventId)
        {
            EventActivationData eventActivationData;
            lock (_activeEvents)
                eventActivationData = _activeEvents.SingleOrDefault(a => a.Evento.ID == eventId);
            if (eventActivationData == null)
                return false;

            // The flag is set before CancelEvent so that the EventCompleted raised for this stream
            // reports a requested cancellation. If the cancel call fails, the flag is reset,
            // leaving the record as if nothing had been asked.
            eventActivationData.CancelacionPedida = true;
            if (!EventStreamControl.CancelEvent((int) eventActivationData.StreamId))
            {
                _logger.Warn(
                    $"No se pudo cancelar el evento {eventActivationData.Evento} activo de evento existente");
                eventActivationData.CancelacionPedida = false;
                return false;
            }

            return true;
        }

        protected readonly SensorActivation Activation = SensorActivation.InputSensor;
        private readonly List<EventActivationData> _activeEvents = new List<EventActivationData>();

        protected static int ExtractIndexSensor(string name)
        {
            // For "a/b/3" the last non-empty segment "3" gives 3, and a trailing slash is skipped
            // by RemoveEmptyEntries. A non-numeric last segment makes Convert.ToInt32 throw
            // FormatException, and a name with no segments makes Last throw.
            return Convert.ToInt32(name.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries).Last());
        }

        protected bool SendEvent(AoEvento ev)
        {
            try
            {
                // The record is added only after EventStreamControl.SendEvent returns, because its
                // StreamId comes from the delivery result. If building the parameters or sending
                // throws, nothing is recorded and EventStarted is not raised.
                var parameters = EventStreamParametersFactory.FromAoEvento(ev);
                var deliveryResult = EventStreamControl.SendEvent(parameters);
                var activationEvent = new EventActivationData
                                        {Mac = ev.DispositivoDisparador, SensorName = ev.NombreSensor, Evento = ev,
                                         StreamId = deliveryResult.ID};
                lock (_activeEvents)
                    _activeEvents.Add(activationEvent);

                RaiseEventStarted(ev);
                return true;
            }
            catch (Exception ex)
            {
                // Returns false only for the exception types HandleErrorOnSendEvent maps.
                HandleErrorOnSendEvent(ev, ex);
                return false;
            }
        }

        /// <summary>
        /// Unlike TryCancel, this leaves CancelacionPedida untouched, so a stop made here is
        /// reported by EventCompleted with the flag false unless a cancel was already requested.
        /// </summary>
        protected bool StopEventGracefully(Guid eventoId)
        {
            EventActivationData eventActivationData;
            lock (_activeEvents)
                eventActivationData = _activeEvents.SingleOrDefault(a => a.Evento.ID == eventoId);
            if (eventActivationData == null)
            {
                _logger.Warn($"Cannot find event with ID {eventoId} to call cancelation");
                return false;
            }

            if (EventStreamControl.CancelEvent((int) eventActivationData.StreamId))
            {
                _logger.Debug(
                    $"Event {eventActivationData.Evento} cancelled with StreanID {eventActivationData.StreamId}");
                return true;
            }
            _logger.Warn(
                $"Event {eventActivationData.Evento} could not be cancelled with StreanID {eventActivationData.StreamId}");
            return false;
        }

        private static bool IsLocalEventStream(StreamAcceptedEventArgs eventArgs)
        {
            return eventArgs.IsLocalStream && eventArgs.Stream != null && eventArgs.Stream.Type == StreamType.Event;
        }

        private EventActivationData ActivationByStreamId(uint streamId)
        {
            lock (_activeEvents)
                return (from a in _activeEvents where a.StreamId == streamId select a).FirstOrDefault();
        }

        private void EventStreamControl_EventStopped(object sender, EventStreamEventArgs e)
        {
            var activationData = ActivationByStreamId(e.ID);
            if (activationData != null)
            {
                // EventCompleted is raised before the record is removed, so handlers still see the
                // event in ActiveEvents. The flag separates a TryCancel stop from any other end.
                EventCompleted?.Invoke(this,
                    new AoEventoTerminadoEventArgs(activationData.Evento, activationData.CancelacionPedida));
                lock (_activeEvents)
                    _activeEvents.Remove(activationData);
            }
        }

        private void HandleErrorOnSendEvent(AoEvento evento, Exception ex)
        {
            // PortException gives NoPortsAvailable, MaxMessagesException gives MaxStreams, and
            // both FormatFileException and FileNotFoundException give FilepathNotFound. Each is
            // logged at Info before EventError is raised, and Unknown is always overwritten on the
            // paths that reach EventError.
            var errorReason = StreamError.Unknown;
            if (ex is PortException)
            {
                _logger.Info("No quedan puertos para enviar el evento.");
                errorReason = StreamError.NoPortsAvailable;
            }
            else if (ex is MaxMessagesException)
            {
                _logger.Info("Se ha alcanzado el número máximo de eventos en la red.");
                errorReason = StreamError.MaxStreams;
            }
            else if (ex is FormatFileException)
            {
                _logger.Info("Formato de archivo no válido");
                errorReason = StreamError.FilepathNotFound;
            }
            else if (ex is System.IO.FileNotFoundException)
            {
                _logger.Info("El archivo no existe");
                errorReason = StreamError.FilepathNotFound;
            }
            else
            {
                // Unmapped exceptions skip EventError and propagate out of SendEvent to its
                // caller.
                throw ex;
            }

            EventError?.Invoke(this, new AoEventoErrorEventArgs(evento, errorReason));
        }

        private void RaiseEventStarted(AoEvento ev)
        {
            EventStarted?.Invoke(this, new AoEventoEventArgs(ev));
        }

        private void StreamJoiningObserver_DeviceAcceptedStream(object sender, StreamAcceptedEventArgs e)
        {
            if (!IsLocalEventStream(e))
                return;

            var activationData = ActivationByStreamId(e.Stream.StreamNumber);
            if (activationData != null)
            {
                // Only local Event streams with a record here reach this point, and EventAccepted
                // passes on the device and IsPlayingNow from the notification.
                EventAccepted?.Invoke(this, new EventAcceptedEventArgs(activationData.Evento, e.Device, e.IsPlayingNow));
            }
        }
    }
}
