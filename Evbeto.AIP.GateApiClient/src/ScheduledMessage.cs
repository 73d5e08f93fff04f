/*
 * Scheduled message data: an Id plus the fields of NewScheduledMessage. Unless set, DaysOfWeek
 * holds all seven DayOfWeek values, unlike the empty default in NewScheduledMessage, and Actions
 * starts as an empty array.
 */
using System;
using System.Linq;

namespace Evbeto.AIP.GateApiClient
{
    public class ScheduledMessage
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string FileId { get; set; }
        public TimeSpan StartAt { get; set; }
        public TimeSpan? RepeatEach { get; set; }
        public TimeSpan? RepeatUntil { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public int? SpecialVolume { get; set; }
        public TimeSpan? DurationLimit { get; set; }

        /// <summary>
        /// Enum.GetValues returns them in numeric order, Sunday through Saturday.
        /// </summary>
        public DayOfWeek[] DaysOfWeek { get; set; } = Enum.GetValues(typeof(DayOfWeek))
                                                               .Cast<DayOfWeek>()
                                                               .ToArray();

        public DeviceActions[] Actions { get; set; } = new DeviceActions[0];
    }
}
