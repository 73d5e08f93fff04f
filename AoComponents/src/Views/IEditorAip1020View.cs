using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The AIP-1020 button editor.
    /// </summary>
    public interface IEditorAip1020View : IDialogView
    {

    }
}
