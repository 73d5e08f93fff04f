/*
 * Declares five handler delegates, four of which type the events of ISensorEventTrigger, plus a
 * manager contract built around AoEvento items. ProgramarEvento returns the Guid that the other
 * lookup, change and stop members take. GetAccionDispositivoEvento adds a MAC string to select one
 * device's DeviceActions. Habilitado is settable and paired with a HabilitadoChanged notification.
 */
using System;
using Evbeto.AIP.Services.Models;
using Evbeto.AIP.Services.Events;

namespace Evbeto.AIP.Services
{
    public delegate void AoEventoErrorEventHandler(object sender, AoEventoErrorEventArgs e);
    public delegate void AoEventoEventHandler(object sender, AoEventoEventArgs e);
    public delegate void AoEventoTerminadoEventHandler(object sender, AoEventoTerminadoEventArgs e);
    public delegate void EventAcceptedEventHandler(object sender, EventAcceptedEventArgs e);
    public delegate void EventTimeProgressEventHandler(object sender, EventTimeProgressEventArgs e);

    public interface IEventosManager
    {
        bool Habilitado { get; set; }

        Guid ProgramarEvento(AoEvento ev);
        bool BorrarEvento(Guid idEvento);
        bool ModificarEvento(Guid idEvento, AoEvento e);
        AoEvento EventoPorGUID(Guid idEvento);
        bool EstaSonandoEvento(Guid idEvento);
        bool PararEvento(Guid idEvento);
        DeviceActions GetAccionDispositivoEvento(Guid idEvento, string mac);
        AoEvento[] EventosSonando();

        event AoEventoEventHandler EventoIniciado;
        event AoEventoTerminadoEventHandler EventoTerminado;
        event AoEventoErrorEventHandler EventoError;
        event EventAcceptedEventHandler EventoAceptado;
        event EventTimeProgressEventHandler EventoSegundos;
        event EventHandler HabilitadoChanged;
    }
}
