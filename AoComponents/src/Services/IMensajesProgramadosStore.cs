/*
 * Deletes by uid, saves and lists MensajeProgramado items asynchronously, with an enabled switch,
 * whether it can be disabled, and the store's info.
 */
using System.Threading.Tasks;
using AoComponents.Model.Messages;

namespace AoComponents.Services
{
    public interface IMensajesProgramadosStore
    {
        bool SoportaDeshabilitarServicio { get; }
        bool ServicioHabilitado { get; set; }
        IMensajesProgramadosInfo Informacion { get; }
        Task BorrarAsync(string uid);
        Task GuardarAsync(MensajeProgramado mensaje);
        Task<MensajeProgramado[]> GetMensajesAsync();
    }
}
