/*
 * Time-progress data (current seconds, total seconds and message ID, all through the base class),
 * extended with the event it refers to.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class EventTimeProgressEventArgs: TimeProgressEventArgs
    {
        public readonly AoEvento Evento;

        public EventTimeProgressEventArgs(int currentSeconds, int secondsDuration, uint idMensaje, AoEvento evento)
            :base(currentSeconds, secondsDuration, idMensaje)
        {
            this.Evento = evento;
        }
    }
}
