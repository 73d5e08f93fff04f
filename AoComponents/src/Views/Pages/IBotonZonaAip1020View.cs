using System.Collections.Generic;
using AoComponents.Model;
using TelveRel;

namespace AoComponents.Views.Pages
{
    /// <summary>
    /// A zone button of the AIP-1020: its target devices.
    /// </summary>
    public interface IBotonZonaAip1020View : IView
    {
        void ListarDispositivos(IEnumerable<Dispositivo> dispositivos);
        void TituloDeZona(string titulo);
    }
}
