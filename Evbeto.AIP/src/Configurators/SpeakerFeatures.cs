/*
 * Lists optional speaker hardware features that ISpeakerConfigurator can report through
 * HasSupport.
 */
namespace Evbeto.AIP.Configurators
{
    public enum SpeakerFeatures
    {
        CanUsePoe,
        CanUsePassiveSpeaker,
        HasAuxInput
    }
}
