/*
 * Exception for message store failures that carries a MensajesStoreError code alongside the
 * message, with the serialization constructor the Serializable attribute expects.
 */
using System;
using System.Runtime.Serialization;

namespace AoComponents.Services.Mensajes
{
    [Serializable]
    public class MensajesStoreException : Exception
    {
        /// <summary>
        /// Only the constructor that takes an error sets this; every other constructor leaves
        /// Unknown.
        /// </summary>
        public readonly MensajesStoreError Error = MensajesStoreError.Unknown;

        public MensajesStoreException() { }
        public MensajesStoreException(MensajesStoreError error, string message) : base(message) { Error = error; }
        public MensajesStoreException(string message) : base(message) { }
        public MensajesStoreException(string message, Exception inner) : base(message, inner) { }
        protected MensajesStoreException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
