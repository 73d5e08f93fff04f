/*
 * Reads a JSON object of string arrays, keyed by area paths, into HostFeatures; writing is not
 * supported. The whole object is first deserialized into a dictionary, and FeaturesReader then
 * looks up one fixed key for each property.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evbeto.AIP.GateApiClient.Internal
{
    public class HostFeaturesConverter: JsonConverter<HostFeatures>
    {
        public override HostFeatures ReadJson(JsonReader reader, Type objectType, HostFeatures existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Keys other than the nine looked up below are read but ignored.
            var keyValues = serializer.Deserialize<Dictionary<string, string[]>>(reader);
            var featuresReader = new FeaturesReader(keyValues);

            // Keys must match exactly, so "channels/players" fills only ChannelPlayers and never
            // Channels.
            return new HostFeatures
            {
                Devices = featuresReader.Get("devices"),
                ChannelPlayers = featuresReader.Get("channels/players"),
                Channels = featuresReader.Get("channels"),
                Files = featuresReader.Get("files"),
                Folders = featuresReader.Get("folders"),
                InstantMessages = featuresReader.Get("messages/instant"),
                ScheduledMessages = featuresReader.Get("messages/scheduled"),
                Events = featuresReader.Get("events"),
                Scenes = featuresReader.Get("scenes")
            };
        }

        public override void WriteJson(JsonWriter writer, HostFeatures value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private class FeaturesReader
        {
            private readonly IDictionary<string, string[]> keyValues;
            /// <summary>
            /// One empty array per reader, shared by every property whose key is absent.
            /// </summary>
            private readonly string[] EmptyFeatures = new string[0];

            public FeaturesReader(IDictionary<string, string[]> keyValues)
            {
                this.keyValues = keyValues;
            }

            public string[] Get(string key)
            {
                // A key that is present with a JSON null value returns null, not the empty array.
                if (!keyValues.ContainsKey(key)) return EmptyFeatures;
                return keyValues[key];
            }
        }
    }
}
