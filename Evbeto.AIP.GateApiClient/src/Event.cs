/*
 * Event data read back with its Id, and otherwise the same fields as NewEvent. Actions defaults to
 * an empty array, and Quality and SpecialVolume are nullable so they can be left unset.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class Event
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public EventSourceType SourceType { get; set; }
        public string Uri { get; set; }
        public string EmitterMac { get; set; }
        public string FileId { get; set; }
        public EventTrigger Trigger { get; set; }
        public AudioQuality? Quality { get; set; }
        public int? SpecialVolume { get; set; }
        public DeviceActions[] Actions { get; set; } = new DeviceActions[0];
    }
}
