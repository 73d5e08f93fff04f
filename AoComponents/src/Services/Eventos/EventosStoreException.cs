/*
 * Exception for event store failures that carries an EventosStoreError code next to the message
 * and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace AoComponents.Services.Eventos
{
    [Serializable]
    public class EventosStoreException : Exception
    {
        /// <summary>
        /// Leaves Error at the enum's default value.
        /// </summary>
        public EventosStoreException() { }

        public EventosStoreException(EventosStoreError error, string message)
            : base(message)
        {
            Error = error;
        }

        public EventosStoreException(EventosStoreError error, string message, Exception inner)
            : base(message, inner)
        {
            Error = error;
        }

        /// <summary>
        /// Chains to the three-argument constructor with Desconocido as the code.
        /// </summary>
        public EventosStoreException(string message, Exception inner)
            : this(EventosStoreError.Desconocido, message, inner) { }

        protected EventosStoreException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Get-only, so only a constructor can assign it.
        /// </summary>
        public EventosStoreError Error { get; }
    }
}
