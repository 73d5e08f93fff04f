/*
 * Contract that SensorEventTriggerBase implements. RegisterSensorChange passes each sensor reading
 * along with the current events, four events report on an event's course, ActiveEvents lists the
 * IDs that have a record, and TryCancel cancels one of them.
 */
using System;
using System.Collections.Generic;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services.Events
{
    public interface ISensorEventTrigger
    {
        event EventAcceptedEventHandler EventAccepted;
        event AoEventoTerminadoEventHandler EventCompleted;
        event AoEventoErrorEventHandler EventError;
        event AoEventoEventHandler EventStarted;

        IEnumerable<Guid> ActiveEvents { get; }

        void RegisterSensorChange(IEnumerable<AoEvento> currentEvents, ISensor sensor);
        bool TryCancel(Guid iD);
    }
}
