/*
 * Newtonsoft.Json converter for nullable TimeSpan: it reads either a "hh:mm:ss" string or a whole
 * number of seconds, and writes whole seconds or null.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Evbeto.AIP.GateApiClient.Internal
{
  public class TimeOfDayConverter : JsonConverter<TimeSpan?>
  {
    public override TimeSpan? ReadJson(JsonReader reader, Type objectType, TimeSpan? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
      if (reader.Value is string)
      {
        // Hours must be 00–23, so "01:30:00" parses but "24:00:00" throws FormatException.
        return TimeSpan.ParseExact((string)reader.Value, "hh':'mm':'ss", CultureInfo.InvariantCulture);
      }
      // Integer tokens arrive as long: 5400 gives 01:30:00 and negatives clamp to zero, while null
      // or fractional tokens fall through to null.
      if (reader.Value is long)
      {
        var value = Convert.ToInt64(reader.Value);
        if (value < 0)
        {
          return TimeSpan.Zero;
        }
        return TimeSpan.FromSeconds(value);
      }

      return null;
    }

    public override void WriteJson(JsonWriter writer, TimeSpan? value, JsonSerializer serializer)
    {
      if (value.HasValue)
      {
        // TotalSeconds is rounded to the nearest integer, so 1.6 seconds writes 2.
        writer.WriteValue(Convert.ToInt32(value.Value.TotalSeconds));
      } else {
        writer.WriteNull();
      }
    }
  }
}
