/*
 * Base for logged events, holding a unique identifier and a start time. The constructors are
 * protected, so only subclasses such as SucesoFinito and SucesoPuntual create instances.
 */
using System;

namespace AoComponents.Logging
{
    public class SucesoAbstract
    {
        protected Guid _uid;
        protected DateTime _inicio;

        protected SucesoAbstract(Guid uid, DateTime inicio)
        {
            _uid = uid;
            _inicio = inicio;
        }

        /// <summary>
        /// Stamps the start with the local clock at the moment of construction.
        /// </summary>
        protected SucesoAbstract(Guid uid)
            : this(uid, DateTime.Now)
        {
        }   

        public Guid UID
        {
            get
            {
                return _uid;
            }
        }

        public DateTime Inicio
        {
            get
            {
                return _inicio;
            }
        }
    }
}
