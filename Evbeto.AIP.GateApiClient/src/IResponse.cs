/*
 * Buffered HTTP response holding body text, headers, status code and content type.
 */
using System.Collections.Generic;
using System.Net;

namespace Evbeto.AIP.GateApiClient
{
  public interface IResponse
  {
    string Body { get; }
    IReadOnlyDictionary<string, string> Headers { get; }
    HttpStatusCode StatusCode { get; }
    string ContentType { get; }  
  }
}
