/*
 * Sets an HTTP Basic Authorization header from the login and password.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System;
    using System.Text;

    public class BasicAuthenticator : IAuthenticationHandler
    {
        public void Authenticate(IRequest request, Credentials credentials)
        {
            // Joins login and password with a colon, then UTF-8 encodes and base64-encodes the
            // result. For example, "a:b" becomes "YTpi".
            var userName = credentials.Login + ":" + credentials.Password;
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName));
            request.Headers["Authorization"] = "Basic " + encoded;
        }
    }
}
