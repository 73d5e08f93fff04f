/*
 * Server event names, with Unknown first at value 0 and End last.
 */
namespace Evbeto.AIP.GateApiClient
{
  public enum ServerEventName
  {
    Unknown,
    Alive,
    Ready,
    Changed,
    Started,
    Completed,
    Added,
    Created,
    Removed,
    Canceled,
    PlaylistChanged,
    End
  }
}
