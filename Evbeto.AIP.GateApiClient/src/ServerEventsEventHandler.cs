/*
 * Event handler signature taking a sender and ServerEventsEventArgs.
 */
namespace Evbeto.AIP.GateApiClient
{
  public delegate void ServerEventsEventHandler(object sender, ServerEventsEventArgs e);
}
