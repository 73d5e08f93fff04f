/*
 * Creation data for a scene with a start time and a DateRange. Unless set, DaysOfWeek holds all
 * seven DayOfWeek values and Actions holds an empty SceneActions.
 */
using System;
using System.Linq;

namespace Evbeto.AIP.GateApiClient
{
    public class NewScene
    {
        public string Name { get; set; }
        public TimeSpan StartAt { get; set; }
        public DateRange DateRange { get; set; }

        public DayOfWeek[] DaysOfWeek { get; set; } = Enum.GetValues(typeof(DayOfWeek))
                                                               .Cast<DayOfWeek>()
                                                               .ToArray();

        public SceneActions Actions { get; set; } = new SceneActions();
    }
}
