/*
 * Converts DayOfWeek to and from a two-letter lowercase JSON string. It uses one lookup table per
 * converter instance and, on each call, turns that table into a dictionary for the needed
 * direction.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace Evbeto.AIP.GateApiClient.Internal
{
    public class DayOfWeekConverter : JsonConverter<DayOfWeek>
    {
        /// <summary>
        /// Built from the enum names, so Monday gives "mo" and Thursday gives "th". The seven
        /// prefixes all differ, so ToDictionary meets no duplicate key.
        /// </summary>
        private readonly DayOfWeekShortName[] PairDayShortName = ((DayOfWeek[]) Enum.GetValues(typeof(DayOfWeek)))
                .Select(day => new DayOfWeekShortName
                {
                    Day = day,
                    ShortName = Enum.GetName(typeof(DayOfWeek), day).ToLowerInvariant().Substring(0, 2),
                })
                .ToArray();

        public override DayOfWeek ReadJson(JsonReader reader, Type objectType, DayOfWeek existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var name = reader.Value as string;
            // A string that is not in the table throws KeyNotFoundException.
            return PairDayShortName.ToDictionary(pair => pair.ShortName, pair => pair.Day)[name];
        }

        public override void WriteJson(JsonWriter writer, DayOfWeek value, JsonSerializer serializer)
        {
            var name = PairDayShortName.ToDictionary(pair => pair.Day, pair => pair.ShortName)[value];
            writer.WriteValue(name);
        }

        private class DayOfWeekShortName
        {
            public DayOfWeek Day;
            public string ShortName;
        }
    }
}
