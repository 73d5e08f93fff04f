using AoComponents.Views;

namespace AoComponents.Services
{
    /// <summary>
    /// The pickers of devices and channels of one server: the program itself, or a gate.
    /// </summary>
    public interface IAipServerDialogProvider
    {
        IEditorDispositivosDestinoView EditorDispositivosDestino();

        ISelectorCanalesView SelectorCanales();

        ISelectorDispositivosView SelectorDispositivos();
    }
}
