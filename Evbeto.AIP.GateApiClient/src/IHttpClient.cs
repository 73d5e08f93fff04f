/*
 * Transport abstraction offering a buffered send, a streamed send and cloning.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IHttpClient
  {
    Task<IResponse> Send(IRequest request);
    Task<IResponseStream> GetStream(IRequest request);
    IHttpClient Clone();
  }
}
