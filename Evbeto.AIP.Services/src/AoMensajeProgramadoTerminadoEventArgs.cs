/*
 * Carries a scheduled message, through the base class, together with a read-only flag recording
 * whether it was cancelled.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoMensajeProgramadoTerminadoEventArgs: AoMensajeProgramadoEventArgs
    {
        public readonly bool Cancelado;

        public AoMensajeProgramadoTerminadoEventArgs(AoMensajeProgramado mensaje, bool cancelado)
            :base(mensaje)
        {
            this.Cancelado = cancelado;
        }
    }
}
