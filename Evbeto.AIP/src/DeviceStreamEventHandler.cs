/*
 * Delegate signature for handlers of events carrying DeviceStreamEventArgs, plus sender.
 */
namespace Evbeto.AIP
{
	public delegate void DeviceStreamEventHandler(object sender, DeviceStreamEventArgs e);
}
