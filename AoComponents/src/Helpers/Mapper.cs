/*
 * Deep copies an object through a Json.NET round trip, so only serialized members survive. Replace
 * builds new collections instead of adding to ones a constructor created.
 */
using Newtonsoft.Json;

namespace AoComponents.Helpers
{
    public static class Mapper
    {
        public static T Clone<T>(T source)
        {
            if (source == null)
                return default(T);

            var deserializeSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), deserializeSettings);
        }
    }
}
