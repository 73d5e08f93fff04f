/*
 * Copies an AoEvento's actions, name, source type, source and quality into a new stream-parameter
 * object.
 */
using Evbeto.AIP.Implementations;
using Evbeto.AIP.Services.Models;
using System.Linq;

namespace Evbeto.AIP.Services.Events
{
    public static class EventStreamParametersFactory
    {
        public static IEventStreamParameters FromAoEvento(AoEvento ev)
        {
           
            // The audio repeats unless the event is both a pulse and of track duration.
            // SpecialVolume falls back to 0 when no general volume is set.
            return new EventStreamParameters()
            {
                Actions = ev.Acciones.ToArray(),
                Name = ev.Nombre,
                SourceType = ev.TipoFuente,
                Source = ev.Fuente,
                Quality = ev.Calidad,
                RepeatAudio = ev.EsPulso && !ev.EsDuracionPista || !ev.EsPulso,
                SpecialVolume = ev.TieneVolumenGeneral ? ev.VolumenGeneral : 0
            };

        }
    }
}
