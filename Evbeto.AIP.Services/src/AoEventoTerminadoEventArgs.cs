/*
 * Event data for an AoEvento that adds a Cancelado flag, set once at construction.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoEventoTerminadoEventArgs : AoEventoEventArgs
    {
        public readonly bool Cancelado;

        public AoEventoTerminadoEventArgs(AoEvento evento, bool cancelado) : 
            base(evento)
        {
            Cancelado = cancelado;
        }
    }
}
