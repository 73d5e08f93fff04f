/*
 * Pairs a typed body with the raw response it came from.
 */
namespace Evbeto.AIP.GateApiClient
{
  public interface IApiResponse<T>
  {
    T Body { get; }
    IResponse Response { get; }
  }
}
