using System.Collections.Generic;
using TelveRel;

namespace AoComponents.Views.Pages
{
    /// <summary>
    /// An action button of the AIP-1020: file and special volume.
    /// </summary>
    public interface IBotonAccionDortalix1020View : IView
    {
        void ConfigurarVolumenEspecial(uint volumen);
        void ListarArchivosDisponibles(IEnumerable<string> archivos);
        void MostrarArchivoSeleccionado(string archivo);
        void TituloDeAccion(string titulo);
    }
}
