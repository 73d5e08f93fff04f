using TelveRel;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// The controller of the general options page.
    /// </summary>
    public interface IGeneralController : IConfiguracionPage, IErrorsAware
    {
    }
}
