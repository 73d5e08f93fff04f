using System.Collections.Generic;
using AoComponents.Model;
using TelveRel;

namespace AoComponents.Views.Pages.GestorArchivos
{
    /// <summary>
    /// The folders of a category and their files.
    /// </summary>
    public interface ICarpetasArchivosPage : IView
    {
        void CargarCarpetas(IEnumerable<RemoteFolder> folders);
    }
}
