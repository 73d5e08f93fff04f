/*
 * Delegate signature for handlers of events carrying DeviceEventArgs, plus sender.
 */
namespace Evbeto.AIP
{
	public delegate void DeviceEventHandler(object sender, DeviceEventArgs e);
}
