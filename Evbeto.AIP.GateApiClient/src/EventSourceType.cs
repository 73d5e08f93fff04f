/*
 * Four event source kinds, with None last at value 3.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum EventSourceType
  {
    Stream,
    File,
    Emitter,
    None
  }
}
