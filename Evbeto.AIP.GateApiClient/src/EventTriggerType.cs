/*
 * Three event trigger kinds, Level, PulseAudio and PulseTime, valued 0 to 2.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum EventTriggerType
  {
    Level,
    PulseAudio,
    PulseTime
  }
}
