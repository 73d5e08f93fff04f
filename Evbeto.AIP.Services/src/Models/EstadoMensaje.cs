/*
 * Four message states, numbered 0 to 3 in declared order.
 */
namespace Evbeto.AIP.Services.Models
{
    public enum EstadoMensaje
    {
        NoReproducido,
        Reproduciendo,
        Completado,
        Error
    }
}
