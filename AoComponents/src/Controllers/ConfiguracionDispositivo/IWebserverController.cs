/*
 * Configuration page that adds editing of webserver users and a restart of the service.
 */
using TelveRel;
using Evbeto.AIP.Configurators;
using System.Windows.Forms;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public interface IWebserverController : IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        void EditarUsuarios();
        void ReiniciarServicio();
    }
}
