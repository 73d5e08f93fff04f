/*
 * Starts and stops a VoIP stream, reporting success as bool and raising microphone-ready, started
 * and stopped events. Its parameters name the target devices, volume and latency.
 */
namespace Evbeto.AIP
{
    public interface IVoIPStreamControl
    {
        bool StartVoIP(IVoIPStreamParameters startParameters);
        bool StopVoIP();

        event System.EventHandler MicrophoneReady;
        event VoipStartedEventHandler VoIPStreamStarted;
        event System.EventHandler VoIPStreamStopped;
    }

    public interface IVoIPStreamParameters
    {
        string[] Devices { get; }
        int SpecialVolume { get; }
        LatencyLevel Latency { get; }
    }
}
