/*
 * Starts or stops the non-pulse events tied to a sensor by name when that sensor's state changes.
 * If the base class's Activation allows evaluation, a detector decides whether the sensor is
 * active. When it is, matching enabled events not yet in ActiveEvents are sent. Otherwise,
 * matching events already in ActiveEvents are stopped gracefully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services.Events
{
    public class LevelEventTrigger: SensorEventTriggerBase
    {
        public LevelEventTrigger(IEventStreamControl eventStreamControl, IStreamJoiningObserver streamJoiningObserver) : 
            base(eventStreamControl, streamJoiningObserver)
        {
        }

        public override void RegisterSensorChange(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            if (!Activation.CanEvaluate(sensor))
            {
                // Sensor state change not to be evaluated
                return;
            }
            if (IsActive(sensor))
            {
                // Triggering sensor event
                foreach (var ev in FilterEventsToBeTriggered(currentEvents, sensor))
                {
                    SendEvent(ev);
                }
            }
            else
            {
                // Cancellation of sensor events
                foreach (var ev in FilterEventsToBeCancelled(currentEvents, sensor))
                {
                    StopEventGracefully(ev.ID);
                }
            }
        }

        private IEnumerable<AoEvento> FilterEventsToBeCancelled(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            // Cancellation skips the Activo and EsPulso checks, so any tracked event for this
            // sensor is stopped, even a disabled one.
            return currentEvents
                    .Where(ev => ev.NombreSensor == sensor.Name)
                    .Where(ev => ActiveEvents.Contains(ev.ID));
        }

        private IEnumerable<AoEvento> FilterEventsToBeTriggered(IEnumerable<AoEvento> currentEvents, ISensor sensor)
        {
            // Skipping IDs already in ActiveEvents means an event the base class tracks as running
            // is not sent again.
            return currentEvents
                    .Where(ev => ev.Activo)
                    .Where(ev => !ev.EsPulso)
                    .Where(ev => ev.NombreSensor == sensor.Name)
                    .Where(ev => !ActiveEvents.Contains(ev.ID));
        }

        private bool IsActive(ISensor sensor)
        {
            // Whether the sensor is active depends on both its state and this trigger's Activation
            // settings.
            return new SensorChangeDetector(sensor, this.Activation).IsActive;
        }
    }
}
