using TelveRel;
using Evbeto.AIP.Configurators;
using System.Collections.Generic;
using System.Threading.Tasks;

using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controller for the event editor.
    /// </summary>
    public interface IEditorEventosController : IHaveDisplayName
    {
        /// <summary>
        /// Returns the chosen audio, starting from the current one.
        /// </summary>
        Task<string> SeleccionarAudio(string audioActual);
        /// <summary>
        /// Resolves an audio identifier to a displayable description.
        /// </summary>
        Task<string> DescribirAudio(string audioId);
        void Aceptar();
        void Cancelar();
        void SeleccionarDispositivoSensor();
        void SeleccionarAcciones();
        void RefrescarCambios();
        void SeleccionarEmisor();

        /// <summary>
        /// Devuelve la lista de eventos con el mac del destino, para comprobar coherencia en la edición entre eventos
        /// </summary>
        /// <returns>La lista de nombre de eventos</returns>
        IEnumerable<string> GetOtrosEventosConDispositivoDestino(string item);
    }
}
