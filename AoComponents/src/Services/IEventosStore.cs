/*
 * Deletes by id, lists and saves Evento items asynchronously, with an enabled flag and whether it
 * can be disabled.
 */
using System.Threading.Tasks;
using AoComponents.Model.Events;

namespace AoComponents.Services
{
    public interface IEventosStore
    {
        bool ServicioHabilitado { get; set; }
        bool SoportaDeshabilitarServicio { get; }
        Task BorrarAsync(string id);
        Task<Evento[]> GetEventosAsync();
        Task GuardarAsync(Evento evento);
    }
}
