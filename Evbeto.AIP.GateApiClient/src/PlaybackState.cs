/*
 * Three playback states, Playing, Paused and Stopped, valued 0 to 2.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum PlaybackState
  {
    Playing,
    Paused,
    Stopped
  }
}
