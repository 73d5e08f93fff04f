/*
 * Immutable authentication data whose form is chosen by constructor: anonymous, bearer with a
 * token, or basic with login and password. The shared Anonymous instance covers the first form.
 */
using Evbeto.AIP.GateApiClient.Helpers;

namespace Evbeto.AIP.GateApiClient
{
    public class Credentials
    {
        public Credentials()
        {
            Type = AuthenticationType.Anonymous;
        }

        public Credentials(string token)
        {
            Ensure.ArgumentNotNullOrEmpty(token, nameof(token));
            // A bearer token is kept in Password, and Login stays null.
            Password = token;
            Type = AuthenticationType.Bearer;
        }

        public Credentials(string login, string password)
        {
            // Both values must be non-null and not blank, or Ensure throws before any property is
            // set.
            Ensure.ArgumentNotNullOrEmpty(login, nameof(login));
            Ensure.ArgumentNotNullOrEmpty(password, nameof(password));

            Login = login;
            Password = password;
            Type = AuthenticationType.Basic;
        }

        public string Login { get; }
        public string Password { get; }
        public AuthenticationType Type { get; }

        public static readonly Credentials Anonymous = new Credentials();
    }
}
