/*
 * Three quality levels, High, Medium and Low, valued 0 to 2 by default.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum AudioQuality
  {
    High,
    Medium,
    Low
  }
}
