/*
 * Raises device events for connection, disconnection, state and network changes, all through
 * DeviceEventHandler.
 */
namespace Evbeto.AIP
{
    public interface IDeviceObserver
    {
        event DeviceEventHandler DeviceConnected;
        event DeviceEventHandler DeviceDisconnected;
        event DeviceEventHandler DeviceStateChanged;
        event DeviceEventHandler DeviceNetworkChanged;
    }
}
