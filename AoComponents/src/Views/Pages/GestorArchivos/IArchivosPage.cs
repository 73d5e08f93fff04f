using System.Collections.Generic;
using TelveRel;

namespace AoComponents.Views.Pages.GestorArchivos
{
    /// <summary>
    /// The files of one category.
    /// </summary>
    public interface IArchivosPage : IView
    {
        void CargarListaArchivos(IEnumerable<string> nombresArchivos);
    }
}
