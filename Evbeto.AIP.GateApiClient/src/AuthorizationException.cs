/*
 * Signals an unauthorized request; its status stays HttpStatusCode.Unused because only a message
 * is passed.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class AuthorizationException: ApiException
    {
        public AuthorizationException(): base("Unauthorized request") { }

        public AuthorizationException(string message): base(message) { }
    }
}
