using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The list of scheduled actions.
    /// </summary>
    public interface IListaProgramacionesView : IDialogView
    {
        bool MostrarHabilitar { set; }
    }
}
