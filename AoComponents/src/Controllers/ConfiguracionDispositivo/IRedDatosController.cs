using TelveRel;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// The controller of the network page.
    /// </summary>
    public interface IRedDatosController : IConfiguracionPage, IErrorsAware
    {
    }
}
