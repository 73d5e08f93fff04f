/*
 * Adds the sound output device to the common stream creation parameters.
 */
namespace Evbeto.AIP
{
    public interface IOutputDeviceStreamCreationParameters : IStreamCreationParameters
    {
        SoundOutputDevice Device { get; }
    }
}
