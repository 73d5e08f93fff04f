/*
 * Contract for applying credentials to an outgoing request.
 */
namespace Evbeto.AIP.GateApiClient
{
  public interface IAuthenticationHandler
  {
    void Authenticate(IRequest request, Credentials credentials);
  }
}
