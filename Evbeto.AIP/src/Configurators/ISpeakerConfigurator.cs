/*
 * Combines generic player and SPL configuration for speakers; unlike the other settings, passive
 * speaker, power indicator, power source and aux input are plain settable properties.
 */
namespace Evbeto.AIP.Configurators
{
    public interface ISpeakerConfigurator : IGenericPlayerConfigurator,
                                            ISplConfigurator,
                                            IHaveSupport<SpeakerFeatures>
    {
        bool PassiveSpeakerEnabled { get; set; }
        bool PowerIndicatorEnabled { get; set; }
        PowerSourceKind PowerSourceKind { get; set; }
        bool AuxInputEnabled { get; set; }
    }
}
