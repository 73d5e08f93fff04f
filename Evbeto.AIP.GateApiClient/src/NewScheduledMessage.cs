/*
 * Creation data for a scheduled message: file id, start time, optional RepeatEach and RepeatUntil,
 * optional date bounds, volume and duration limit. Unlike ScheduledMessage, DaysOfWeek here
 * defaults to an empty array, not to all seven days.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class NewScheduledMessage
    {
        public string Name { get; set; }
        public string FileId { get; set; }
        public TimeSpan StartAt { get; set; }
        public TimeSpan? RepeatEach { get; set; }
        public TimeSpan? RepeatUntil { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int? SpecialVolume { get; set; }
        public TimeSpan? DurationLimit { get; set; }
        public DayOfWeek[] DaysOfWeek { get; set; } = new DayOfWeek[0];
        public DeviceActions[] Actions { get; set; } = new DeviceActions[0];
    }
}
