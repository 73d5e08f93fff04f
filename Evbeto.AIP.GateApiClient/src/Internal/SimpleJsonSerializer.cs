/*
 * Converts objects to and from JSON with Newtonsoft.Json, and both methods share one settings
 * object built in the constructor: snake_case names, the API converters, snake_case enum strings,
 * and null values omitted.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Evbeto.AIP.GateApiClient.Internal
{
  public class SimpleJsonSerializer : IJsonSerializer
  {
    public JsonSerializerSettings Options { get; private set; }
    private readonly JsonSerializer Serializer;

    public SimpleJsonSerializer()
    {
      var contractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() };
      Options = new JsonSerializerSettings {
        ContractResolver = contractResolver,
      };
      // Newtonsoft uses the first converter whose CanConvert matches, so these entries take
      // precedence over the enum converter added after them.
      foreach (var converter in ApiConverters.Converters) {
        Options.Converters.Add(converter);
      }
      // Enum values become snake_case strings, so PulseAudio writes as "pulse_audio", just as a
      // property ContentType writes as "content_type".
      Options.Converters.Add(new StringEnumConverter(typeof(SnakeCaseNamingStrategy)));
      Options.NullValueHandling = NullValueHandling.Ignore;
      Serializer = JsonSerializer.CreateDefault(Options);
    }

    public T Deserialize<T>(string json)
    {
      var result = JsonConvert.DeserializeObject<T>(json, Options);
      return result;
    }

    public string Serialize<T>(T value)
    {
      var result = JsonConvert.SerializeObject(value, Options);
      return result;
    }
  }
}
