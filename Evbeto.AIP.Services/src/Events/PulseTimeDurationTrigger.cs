/*
 * Starts timed pulse events (EsPulso without EsDuracionPista) on a sensor's rising flank and stops
 * each one after its Duracion. Readings go through the same Activation check, registry and flank
 * test as the audio variant. Each event that SendEvent accepts gets a stop time in
 * _stoptimesByEvent. The timer, set up in the constructor with a one-second tick, calls
 * HandleTimerTick to stop due events. EventCompleted removes the entries of events that end first,
 * and the sensor path, tick and completion all share the dictionary under its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services.Events
{
    public class PulseTimeDurationTrigger : SensorEventTriggerBase
    {
        private readonly SensorStateRegistry _sensorStateRegistry = new SensorStateRegistry();
        private readonly Dictionary<Guid, DateTime> _stoptimesByEvent = new Dictionary<Guid, DateTime>();

        public PulseTimeDurationTrigger(IEventStreamControl eventStreamControl, IStreamJoiningObserver streamJoiningObserver,
                                        IMensajeTimer timer)
            : base(eventStreamControl, streamJoiningObserver)
        {
            MessageTimer = timer;
            EventCompleted += PulseTimeDurationTrigger_EventCompleted;

            // The tick is given before Start, so a scheduled stop is acted on at the first tick
            // whose Now is at or past its stop time.
            MessageTimer.Init(TimeSpan.FromSeconds(1), HandleTimerTick);
            MessageTimer.Start();
        }

        public IMensajeTimer MessageTimer { get; }

        public IEnumerable<Guid> ScheduledStops
        {
            get { return _stoptimesByEvent.Keys; }
        }

        public override void RegisterSensorChange(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            if (!Activation.CanEvaluate(sensor))
                return;

            float? lastState = _sensorStateRegistry.ReplaceOrCreate(sensor);
            if (!lastState.HasValue)
                return;

            if (IsFlankUp(sensor, lastState.Value))
            {
                IEnumerable<AoEvento> eventsToTrigger = GetCandidateEventsToTrigger(currentEvents, sensor);
                foreach (var e in eventsToTrigger)
                {
                    if (SendEvent(e))
                    {
                        lock (_stoptimesByEvent)
                        {
                            // Stop times use the timer's own clock so that ticks compare like with
                            // like: with Now = T and a Duracion of 30 s the entry is T + 30 s.
                            // Only events that SendEvent accepted are scheduled.
                            DateTime stoptime = MessageTimer.Now.Add(e.Duracion);
                            // Add throws on a duplicate ID. An entry only exists while its event
                            // is in ActiveEvents, which the candidate filter excludes, so the same
                            // ID is not scheduled twice while it runs.
                            _stoptimesByEvent.Add(e.ID, stoptime);
                        }
                    }
                }
            }
        }

        private IEnumerable<AoEvento> GetCandidateEventsToTrigger(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            // The query is lazy, so ActiveEvents is read again for each element during the
            // caller's foreach. Once SendEvent records an event, a later duplicate of it in
            // currentEvents is filtered out.
            return from ev in currentEvents
                   where ev.Activo
                   where ev.EsPulso && !ev.EsDuracionPista
                   where ev.NombreSensor == sensor.Name
                   where !ActiveEvents.Contains(ev.ID)
                   select ev;
        }

        private void HandleTimerTick(object a)
        {
            lock (_stoptimesByEvent)
            {
                var now = MessageTimer.Now;
                // Due IDs are copied with ToArray first, so removing them inside the loop doesn't
                // disturb enumeration. Each entry is removed whether or not StopEventGracefully
                // succeeds, so a failed stop is not retried on later ticks.
                foreach (Guid id in (from pair in _stoptimesByEvent where now >= pair.Value select pair.Key).ToArray())
                {
                    StopEventGracefully(id);
                    _stoptimesByEvent.Remove(id);
                }
            }
        }

        private bool IsFlankUp(ISensor currentSensor, float previousSensorValue)
        {
            return new SensorChangeDetector(currentSensor, Activation).HasFlankUp(previousSensorValue);
        }

        private void PulseTimeDurationTrigger_EventCompleted(object sender, AoEventoTerminadoEventArgs e)
        {
            lock (_stoptimesByEvent)
            {
                // Removing an ID that isn't scheduled just returns false, so events already
                // stopped by the timer pass through harmlessly.
                _stoptimesByEvent.Remove(e.Evento.ID);
            }
        }
    }
}
