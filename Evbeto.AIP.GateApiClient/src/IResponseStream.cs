/*
 * Streamed HTTP response holding headers, status, content type and the body as an open Stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Evbeto.AIP.GateApiClient
{
  public interface IResponseStream
  {
    IReadOnlyDictionary<string, string> Headers { get; }
    HttpStatusCode StatusCode { get; }
    string ContentType { get; }
    Stream ContentStream { get; }
  }
}
