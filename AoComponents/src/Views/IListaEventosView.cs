/*
 * Receives the events, the names of events whose file has an error, and the busy and service
 * states, all through set-only members.
 */
using AoComponents.Model.Events;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The list of sensor-triggered events.
    /// </summary>
    public interface IListaEventosView : IDialogView
    {
        Evento[] Eventos { set; }
        string[] EventosConErrorArchivo { set; }
        bool Ocupado { set; }
        bool ServicioEventosHabilitado { set; }
        bool SoportaDeshabilitarServicio { set; }
    }
}
