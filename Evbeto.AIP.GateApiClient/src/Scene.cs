/*
 * Scene data: NewScene's fields plus an Id. Unless set, DaysOfWeek lists all seven DayOfWeek
 * values and Actions is an empty SceneActions, so neither one starts null.
 */
using System;
using System.Linq;

namespace Evbeto.AIP.GateApiClient
{
    public class Scene
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public TimeSpan StartAt { get; set; }
        public DateRange DateRange { get; set; }

        public DayOfWeek[] DaysOfWeek { get; set; } = Enum.GetValues(typeof(DayOfWeek))
                                                               .Cast<DayOfWeek>()
                                                               .ToArray();

        public SceneActions Actions { get; set; } = new SceneActions();
    }
}
