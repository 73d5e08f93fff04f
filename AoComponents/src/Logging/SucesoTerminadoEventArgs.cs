/*
 * Extends SucesoEventArgs with a Cancelado flag for the ended event. The UID and tipo come from
 * the base, and all values are fixed at construction.
 */
using System;

namespace AoComponents.Logging
{
    public class SucesoTerminadoEventArgs : SucesoEventArgs
    {
        protected bool _cancelado;

        public SucesoTerminadoEventArgs(Guid uid, TipoSucesoFinito tipo, bool cancelado)
            : base(uid, tipo)
        {
            _tipo = tipo;
            _cancelado = cancelado;
        }

        public bool Cancelado
        {
            get
            {
                return _cancelado;
            }
        }
    }
}
