/*
 * Internal counterpart of Response that carries the body as a Stream instead of a string, along
 * with headers, status code and content type.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Evbeto.AIP.GateApiClient
{
    internal class ResponseStream : IResponseStream
    {
        public IReadOnlyDictionary<string, string> Headers { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string ContentType { get; set; } = null;
        public Stream ContentStream { get; set; } = null;
    }
}
