using AoComponents.Model.IO;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The relays and sensors of the I/O page.
    /// </summary>
    public interface IEntradasSalidasView : IView
    {
        Relay[] Reles { get; set; }
        DigitalSensor[] Sensores { get; set; }
        bool SoportaRelesMensajeDesdeMicrofono { set; }
        bool SoportaRelesVoIP { set; }
    }
}
