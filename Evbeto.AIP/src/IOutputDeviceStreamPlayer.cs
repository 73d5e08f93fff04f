/*
 * Exposes the sound output device that a stream player is bound to.
 */
namespace Evbeto.AIP
{
    public interface IOutputDeviceStreamPlayer : IStreamPlayer
    {
        SoundOutputDevice SoundOutputDevice { get; }
    }
}
