/*
 * Raised when an endpoint gave no response, so there is no status to report: it passes
 * HttpStatusCode.Unused and keeps the request that was sent.
 */
using System.Net;

namespace Evbeto.AIP.GateApiClient
{
    public class NoApiResponseException : ApiException
    {
        public readonly IRequest Request;

        public NoApiResponseException(IRequest request) : this(request, "No response from API endpoint") { }

        public NoApiResponseException(IRequest request, string message): base(HttpStatusCode.Unused, message)
        {
            Request = request;
        }
    }
}
