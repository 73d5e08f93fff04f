/*
 * Generic conversion between objects of type T and JSON strings.
 */
namespace Evbeto.AIP.GateApiClient
{
  public interface IJsonSerializer
  {
    T Deserialize<T>(string data);
    string Serialize<T>(T data);
  }
}
