using AoComponents.Views;
using TelveRel;

namespace AoComponents.Controllers
{
    /// <summary>
    /// The controller of the remote file manager.
    /// </summary>
    public interface IGestorArchivosRemotosController : IController<IGestorArchivosRemotosView>
    {
    }
}
