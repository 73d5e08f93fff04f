/*
 * Server event topics, with Unknown first at value 0.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum ServerEventTopic
  {
    Unknown,
    Devices,
    Channels,
    Players,
    InstantMessages,
    ScheduledMessages,
    Events,
    Files,
    Folders,
    Sse
  }
}
