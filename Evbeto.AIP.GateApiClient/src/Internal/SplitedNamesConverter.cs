/*
 * Reads a delimited JSON string into an enum member of T: it capitalizes each segment, optionally
 * reverses their order and joins them. Writing is not supported.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace Evbeto.AIP.GateApiClient.Internal
{
    public class SplitedNamesConverter<T>: JsonConverter<T>
    {
        public readonly bool ReverseParts;
        public readonly char Separator;

        public SplitedNamesConverter(char separator, bool reverseParts)
        {
            Separator = separator;
            ReverseParts = reverseParts;
        }

        public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Only the first letter of each segment is uppercased. With '/' and reversal,
            // "channels/players" gives "Channels" and "Players", which are reversed and joined as
            // "PlayersChannels".
            var parts = (reader.Value as string).Split(Separator).Select(Capitalize);
            if (ReverseParts)
            {
                parts = parts.Reverse();
            }
            var fullName = string.Concat(parts);
            // The name match is case-sensitive, and a joined name that matches no member yields
            // default(T) instead of throwing.
            var isValidName = Enum.GetNames(typeof(T)).Contains(fullName);
            if (!isValidName) return default(T);
            return (T)Enum.Parse(typeof(T), fullName);
        }

        public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private static string Capitalize(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}
