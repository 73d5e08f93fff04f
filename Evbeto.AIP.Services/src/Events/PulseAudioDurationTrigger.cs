/*
 * Starts pulse events flagged EsDuracionPista when their sensor shows a rising flank. Each reading
 * must pass Activation, is recorded in a per-instance SensorStateRegistry, and is compared with
 * the previous reading. On a rise, active pulse events named for that sensor and not already in
 * ActiveEvents go through SendEvent. No stop is scheduled here, so an event keeps its record until
 * the stream control reports it stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services.Events
{
    public class PulseAudioDurationTrigger : SensorEventTriggerBase
    {
        private readonly SensorStateRegistry _sensorStateRegistry = new SensorStateRegistry();

        public PulseAudioDurationTrigger(IEventStreamControl eventStreamControl, IStreamJoiningObserver streamJoiningObserver)
            : base(eventStreamControl, streamJoiningObserver)
        {
        }

        public override void RegisterSensorChange(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            if (!Activation.CanEvaluate(sensor))
                return;

            var lastState = _sensorStateRegistry.ReplaceOrCreate(sensor);
            // The first reading of a sensor only seeds the registry and returns null, so it can
            // never count as a flank.
            if (!lastState.HasValue)
                return;

            if (IsFlankUp(sensor, lastState.Value))
            {
                var eventsToTrigger = GetCandidateEventsToTrigger(currentEvents, sensor);
                foreach (var e in eventsToTrigger)
                    SendEvent(e);
            }
        }

        private IEnumerable<AoEvento> GetCandidateEventsToTrigger(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            return from ev in currentEvents
                   where ev.Activo
                   where ev.EsPulso && ev.EsDuracionPista
                   where ev.NombreSensor == sensor.Name
                   where !ActiveEvents.Contains(ev.ID)
                   select ev;
        }

        private bool IsFlankUp(ISensor currentSensor, float previousSensorValue)
        {
            return new SensorChangeDetector(currentSensor, Activation).HasFlankUp(previousSensorValue);
        }
    }
}
