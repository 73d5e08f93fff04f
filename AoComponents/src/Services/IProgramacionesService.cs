/*
 * Lists, creates, edits and deletes ProgramacionAcciones asynchronously for one Source device.
 * Habilitado switches the schedules on or off, and HabilitadoChanged reports that switch.
 * ProgramacionesIniciadas carries a ProgramacionesEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AoComponents.Model;

namespace AoComponents.Services
{
    /// <summary>
    /// The action schedules of one source: this PC, or an AIP-GATE.
    /// </summary>
    public interface IProgramacionesService
    {
        Dispositivo Source { get; }
        bool PuedeDeshabilitar { get; }
        bool Habilitado { get; set; }

        event EventHandler HabilitadoChanged;
        event ProgramacionesEventHandler ProgramacionesIniciadas;

        Task<IReadOnlyCollection<ProgramacionAcciones>> GetProgramaciones();
        Task BorrarAsync(ProgramacionAcciones programacion);
        Task EditarAsync(ProgramacionAcciones programacion);
        Task<ProgramacionAcciones> CrearNuevaAsync(ProgramacionAcciones nuevaProgramacion);
        /// <summary>
        /// Tells asynchronously whether the channel with this Guid is one used by an action.
        /// </summary>
        Task<bool> EsCanalDeAccion(Guid uidCanal);
    }
}
