
namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// The controller of the I/O page.
    /// </summary>
    public interface IEntradasSalidasController : IConfiguracionPage
    {
    }
}
