/*
 * Event data that carries a sequence of action schedules, stored as given, so a lazy sequence is
 * only enumerated when a handler reads it.
 */
using System;
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public class ProgramacionesEventArgs : EventArgs
    {
        public ProgramacionesEventArgs(IEnumerable<ProgramacionAcciones> programaciones)
        {
            Programaciones = programaciones;
        }

        public IEnumerable<ProgramacionAcciones> Programaciones { get; private set; }
    }
}
