using System;

namespace Evbeto.AIP.GateApiClient
{
    /// <summary>
    /// Thrown when a requested API resource does not exist. Response stays null when built from a
    /// message and inner exception, so callers must check it before reading.
    /// </summary>
    public class ResourceNotFoundException : Exception
    {

        /// <summary>
        /// The Response from the API
        /// </summary>
        public readonly IResponse Response;

        /// <summary>
        /// Create a Not Found Exception including the given Response
        /// </summary>
        /// <param name="response">The Response</param>
        public ResourceNotFoundException(IResponse response) : this(response, "API Resource not found") { }

        /// <summary>
        /// Create a Not Found Exception including the given message and Response
        /// </summary>
        /// <param name="response">The Response</param>
        /// <param name="message">The Exception message</param>
        public ResourceNotFoundException(IResponse response, string message) : base(message)
        {
            // Stored as given, even if null. Being readonly, it cannot change after construction.
            this.Response = response;
        }

        /// <summary>
        /// Create a Not Found Exception including the given message and inner exception
        /// </summary>
        /// <param name="message">The Exception message</param>
        /// <param name="inner">An inner exception</param>
        public ResourceNotFoundException(string message, Exception inner) : base(message, inner) { }
    }
}
