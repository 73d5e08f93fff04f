using TelveRel;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// The controller of the SIP client page.
    /// </summary>
    public interface ISipController : IConfiguracionPage, IErrorsAware
    {
    }
}
