using AoComponents.Views;
using TelveRel;

namespace AoComponents.Controllers
{
    /// <summary>
    /// The controller of the SIP assignments list.
    /// </summary>
    public interface IListaAsignacionesSipController : IController<IListaAsignacionesSipView>
    {
    }
}
