/*
 * Declares four handler delegates for AoMensajeProgramado notifications and a manager contract for
 * such messages, whose single-message operations take a Guid. NuevoMensaje and EditarMensaje
 * report success as a bool rather than returning an ID. The listing members return arrays of
 * AoMensajeProgramado, one of them filtered by a device MAC string. Like IEventosManager, it pairs
 * a settable Habilitado with HabilitadoChanged.
 */
using System;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public delegate void AoMensajeProgramadoAceptadoEventHandler(object sender, AoMensajeProgramadoAceptadoEventArgs e);
    public delegate void AoMensajeProgramadoErrorEventHandler(object sender, AoMensajeProgramadoErrorEventArgs e);
    public delegate void AoMensajeProgramadoEventHandler(object sender, AoMensajeProgramadoEventArgs e);
    public delegate void AoMensajeProgramadoTerminadoEventHandler(object sender, AoMensajeProgramadoTerminadoEventArgs e);

    public interface IProgramadosManager
    {
        event EventHandler HabilitadoChanged;
        event AoMensajeProgramadoAceptadoEventHandler MensajeAceptado;
        event AoMensajeProgramadoErrorEventHandler MensajeFallado;
        event AoMensajeProgramadoEventHandler MensajeIniciado;
        event MessageProgressEventHandler MensajeSegundos;
        event AoMensajeProgramadoTerminadoEventHandler MensajeTerminado;

        bool Habilitado { get; set; }
        bool BorrarMensaje(Guid idMensaje);
        void BorrarTodosMensajes();
        bool EditarMensaje(Guid idMensaje, AoMensajeProgramado msj);
        AoMensajeProgramado[] ListarMensajes();
        AoMensajeProgramado MensajePorID(Guid idMensaje);
        AoMensajeProgramado MensajeReproduciendosePorID(Guid idMensaje);
        AoMensajeProgramado[] MensajesPorDispositivo(string mac);
        AoMensajeProgramado[] MensajesSonando();
        bool NuevoMensaje(AoMensajeProgramado msj);
        bool PararMensajeProgramado(Guid idMensaje);
    }
}
