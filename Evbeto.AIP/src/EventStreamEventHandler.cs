/*
 * Delegate signature for handlers of events carrying EventStreamEventArgs, plus sender.
 */
namespace Evbeto.AIP
{
	public delegate void EventStreamEventHandler(object sender, EventStreamEventArgs e);
}
