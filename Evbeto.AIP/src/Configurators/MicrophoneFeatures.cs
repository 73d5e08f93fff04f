/*
 * Lists optional microphone features, queried through IHaveSupport.
 */
namespace Evbeto.AIP.Configurators
{
    public enum MicrophoneFeatures
    {
        Chimes
    }
}
