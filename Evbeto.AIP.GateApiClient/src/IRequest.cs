/*
 * Describes one HTTP call: method, base address plus endpoint, headers, a parameter dictionary,
 * content type and a settable body.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Evbeto.AIP.GateApiClient
{
  public interface IRequest
  {
    object Body { get; set; }
    Dictionary<string,string> Headers { get; }
    HttpMethod Method { get; }
    Dictionary<string, string> Parameters { get; }
    Uri BaseAddress { get; }
    Uri Endpoint { get; }
    string ContentType { get; }
  }
}
