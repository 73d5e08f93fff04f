/*
 * Extends device configuration with an audio-source connection, relays and digital sensors, plus
 * capture volume and latency, each read by a property and changed by its Set method.
 */
namespace Evbeto.AIP.Configurators
{
    public interface IEmitterConfigurator : IConfigurator,
                                            IConfigurableAudioSourceConnection,
                                            IHasRelays,
                                            IHasDigitalSensors
    {
        int CaptureVolume { get; }

        LatencyLevel Latency { get; }

        void SetCaptureVolume(int volume);

        void SetLatency(LatencyLevel level);
    }
}
