/*
 * Event data for an AoInstantaneo with a Cancelado flag; the message itself comes from the base
 * class.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoInstantaneoTerminadoEventArgs : AoInstantaneoEventArgs
    {
        public readonly bool Cancelado;

        public AoInstantaneoTerminadoEventArgs(AoInstantaneo instantaneo, bool cancelado):
            base(instantaneo)
        {
            Cancelado = cancelado;
        }
    }
}
