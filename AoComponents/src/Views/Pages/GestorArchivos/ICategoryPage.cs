using System.Drawing;
using TelveRel;

namespace AoComponents.Views.Pages.GestorArchivos
{
    /// <summary>
    /// A page of the remote file manager; its size hint sizes the dialog.
    /// </summary>
    public interface ICategoryPage : IView
    {
        Size SizeHint { get; }
    }
}
