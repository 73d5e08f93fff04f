using System.Windows.Forms;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Handles user responses to notifications.
    /// </summary>
    public interface INotificacionesController
    {
        /// <summary>
        /// Descarta una notificación de progreso de actualización
        /// </summary>
        /// <param name="id"></param>
        void DescartarProgresoActualizacion(int id);
        /// <summary>
        /// Descarta una notificación
        /// </summary>
        /// <param name="id"></param>
        void DescartarNotificacion(int id);
        /// <summary>
        /// Acepta una notificación
        /// </summary>
        /// <param name="id"></param>
        void AceptarNotificacion(int id);
    }
}
