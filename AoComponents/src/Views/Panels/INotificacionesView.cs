/*
 * Shows notifications and update-progress entries, each keyed by an int id that later calls use to
 * change its text, progress value and visibility, or to remove it.
 */
using TelveRel;

namespace AoComponents.Views.Panels
{
    /// <summary>
    /// The notifications panel: update offers and update progress.
    /// </summary>
    public interface INotificacionesView : IView
    {
        void ActualizarTextoProgresoActualizacion(int id, string texto);
        void ActualizarValorProgresoActualizacion(int id, bool visible, int valor);
        void BorrarNotificacion(int id);
        void BorrarProgresoActualizacion(int id);
        void InsertarNotificacion(int id, string texto);
        void InsertarProgresoActualizacion(int id, string texto);
    }
}
