/*
 * Configuration page that adds EditarRelacionSonometro to the shared IConfiguracionPage members.
 */
using TelveRel;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public interface IAudioController : IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        void EditarRelacionSonometro();
    }
}
