using System.Collections.Generic;
using AoComponents.Controllers.GestorArchivos;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The remote file manager of a device: one page per file category.
    /// </summary>
    public interface IGestorArchivosRemotosView : IDialogView
    {
        IEnumerable<ICategoryPageController> ControladoresPaginas { set; }
        void NotificarErrorMemoriaInterna();
    }
}
