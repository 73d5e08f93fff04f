/*
 * Base for finite-event arguments, pairing an event UID with its TipoSucesoFinito. The protected
 * constructor leaves creation to subclasses, and the shared UID lets started, accepted and ended
 * args be matched to one another.
 */
using System;

namespace AoComponents.Logging
{
    public class SucesoEventArgs
    {
        protected Guid _uid;
        protected TipoSucesoFinito _tipo;

        protected SucesoEventArgs(Guid uid, TipoSucesoFinito tipo)
        {
            _uid = uid;
            _tipo = tipo;
        }

        public Guid UID
        {
            get
            {
                return _uid;
            }
        }

        public TipoSucesoFinito Tipo
        {
            get
            {
                return _tipo;
            }
        }
    }
}
