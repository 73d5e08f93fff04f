/*
 * Event data for a failed AoEvento, pairing the StreamError with the event kept by
 * AoEventoEventArgs.
 */
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class AoEventoErrorEventArgs: AoEventoEventArgs
    {
        public readonly StreamError Tipo;

        public AoEventoErrorEventArgs(AoEvento evento, StreamError error):
            base(evento)
        {
            Tipo = error;   
        }
    }
}
