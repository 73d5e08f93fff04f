/*
 * HTTP response data with the body as a string, read-only headers, status code and content type.
 */
using System.Collections.Generic;
using System.Net;

namespace Evbeto.AIP.GateApiClient
{
    public class Response : IResponse
    {
        public string Body { get; set; } = null;
        public IReadOnlyDictionary<string, string> Headers { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string ContentType { get; set; } = null;
    }
}
