using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The general page of the Sonora speakers: power source, passive speaker, LED and last channel.
    /// </summary>
    public interface ISonoraGeneralView : IView
    {
        PowerSourceKind AlimentacionSeleccionada { get; set; }
        bool AltavozPasivoActivado { get; set; }
        bool IndicadorLedActivo { get; set; }
        bool RecuperacionUltimoCanal { get; set; }
        bool TieneAlimentacionPoe { set; }
        bool TieneAltavozPasivo { set; }
    }
}
