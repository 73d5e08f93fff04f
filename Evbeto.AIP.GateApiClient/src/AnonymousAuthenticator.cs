/*
 * Authentication handler that leaves the request unchanged and adds no header.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class AnonymousAuthenticator : IAuthenticationHandler
    {
        public void Authenticate(IRequest request, Credentials credentials)
        {
        }
    }
}
