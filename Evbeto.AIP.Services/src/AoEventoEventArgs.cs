/*
 * Base event data that holds the AoEvento a notification refers to.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoEventoEventArgs
    {
        public readonly AoEvento Evento;

        public AoEventoEventArgs(AoEvento ev)
        {
            Evento = ev;
        }
    }
}
