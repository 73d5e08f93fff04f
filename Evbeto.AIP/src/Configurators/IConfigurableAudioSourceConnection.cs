/*
 * Lets a configurator be given the audio-source device connection it works through.
 */
namespace Evbeto.AIP.Configurators
{
    public interface IConfigurableAudioSourceConnection
    {
        void SetConnection(IAudioSourceDeviceConnection connection);
    }
}
