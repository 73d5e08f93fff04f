/*
 * Sends the credentials' Password field as a bearer token and does not use Login.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class BearerAuthenticator : IAuthenticationHandler
    {
        public void Authenticate(IRequest request, Credentials credentials)
        {
            request.Headers["Authorization"] = $"Bearer {credentials.Password}";
        }
    }
}
