/*
 * Raises events as devices accept, join or leave streams, and as a device's music stream is
 * changing.
 */
namespace Evbeto.AIP
{
    public interface IStreamJoiningObserver
    {
        event StreamAcceptedEventHandler DeviceAcceptedStream;
        event DeviceStreamEventHandler DeviceJoinedStream;
        event DeviceStreamEventHandler DeviceLeftStream;
        event ChangingAudioStreamEventHandler DeviceMusicStreamChanging;
    }
}
