/*
 * Supplies the Newtonsoft.Json converters for API payloads. Each read of Converters builds a new
 * array of new converter instances.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evbeto.AIP.GateApiClient.Internal
{
    public static class ApiConverters
    {
        public static IEnumerable<JsonConverter> Converters
        {
            get
            {
                // Server event names are split on '-' and kept in order, while topics are split on
                // '/' and their parts reversed before being matched to enum members.
                return new JsonConverter[]
                {
                    new TimeOfDayConverter(),
                    new DayOfWeekConverter(),
                    new SplitedNamesConverter<ServerEventName>('-', false),
                    new SplitedNamesConverter<ServerEventTopic>('/', true),
                    new HostFeaturesConverter(),
                };
            }
        }
    }
}
