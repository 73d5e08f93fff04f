/*
 * Describes one HTTP request: method, endpoint, base address, content type and body. The header
 * and parameter dictionaries exist from construction and have no setters, so they are filled in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Evbeto.AIP.GateApiClient
{
    public class Request : IRequest
    {
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        public object Body { get; set; }
        public HttpMethod Method { get; set; }
        public Uri Endpoint { get; set; }
        public string ContentType { get; set; }
        public Uri BaseAddress { get; set; }
    }
}
