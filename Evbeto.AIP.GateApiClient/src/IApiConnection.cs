/*
 * Low-level HTTP transport contract: each call takes a URI and returns nothing, a typed result, a
 * raw event stream or one response header's value, and Clone yields a separate connection.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;

namespace Evbeto.AIP.GateApiClient
{
  public interface IApiConnection
  {
    Uri BaseAddress { get; }
    ICredentialsProvider CredentialsProvider { get; }

    Task Head(Uri url);

    Task<T> Get<T>(Uri url);
    Task<Stream> GetServerEventStream(Uri url);

    Task<string> PostForHeader(Uri url, object body, string header);
    Task<T> Post<T>(Uri url, object body);

    Task Delete(Uri url);

    Task Put(Uri url, object body);

    IApiConnection Clone();
  }
}
