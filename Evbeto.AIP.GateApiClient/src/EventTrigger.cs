/*
 * Trigger settings for an event: trigger type, Mac, an unsigned sensor number and a duration.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class EventTrigger
    {
        public EventTriggerType Type { get; set; }
        public string Mac { get; set; }
        public uint Sensor { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
