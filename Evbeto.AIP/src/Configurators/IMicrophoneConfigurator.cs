/*
 * Configures a microphone: besides general settings and an audio-source connection, it reads and
 * sets latency, capture volume and chime audio, with feature checks over MicrophoneFeatures.
 */
namespace Evbeto.AIP.Configurators
{
    public interface IMicrophoneConfigurator : IConfigurator,
                                               IConfigurableAudioSourceConnection,
                                               IHaveSupport<MicrophoneFeatures>
    {
        LatencyLevel Latency { get; }
        int CaptureVolume { get; }
        IMicrophoneChimes Chimes { get; }

        void SetLatency(LatencyLevel level);
        void SetCaptureVolume(int volume);
        void SetChimes(IMicrophoneChimes chimes);
    }
}
