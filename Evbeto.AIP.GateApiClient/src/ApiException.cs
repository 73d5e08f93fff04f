/*
 * Base exception for the client's API errors, carrying an HTTP status. The constructors chain down
 * to the three-argument one, and those given only a message leave StatusCode at
 * HttpStatusCode.Unused.
 */
using System;
using System.Net;

namespace Evbeto.AIP.GateApiClient
{
    public class ApiException: Exception
    {
        public ApiException(IRequest request) : this(HttpStatusCode.Unused) { }

        public HttpStatusCode StatusCode { get; private set; } = HttpStatusCode.Unused;

        public ApiException(string message) : base(message)
        {
            
        }

        public ApiException(HttpStatusCode status) : this(status, null)
        {
        }

        public ApiException(HttpStatusCode status, string message) : this(status, message, null)
        {
            
        }

        /// <summary>
        /// This is the only constructor that assigns StatusCode, and every status-carrying overload
        /// chains to it.
        /// </summary>
        public ApiException(HttpStatusCode status, string message, Exception inner): base(message, inner)
        {
            StatusCode = status;
        }
    }
}
