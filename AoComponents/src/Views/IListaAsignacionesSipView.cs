using AoComponents.Controllers.ListaAsignacionesSip;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The SIP assignments of the players.
    /// </summary>
    public interface IListaAsignacionesSipView : IDialogView
    {
        IAsignacionSip[] Asignaciones { set; }
    }
}
