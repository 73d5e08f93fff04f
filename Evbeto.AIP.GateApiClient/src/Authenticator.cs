/*
 * Applies credentials to outgoing requests. Each Apply call fetches the current credentials from
 * the provider and dispatches them to the handler registered for their Type.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Helpers;

    public class Authenticator
    {
        public readonly ICredentialsProvider CredentialsProvider;
        /// <summary>
        /// Holds one handler per supported AuthenticationType. A credential type missing from this
        /// map makes Apply throw KeyNotFoundException from the indexer.
        /// </summary>
        private readonly Dictionary<AuthenticationType, IAuthenticationHandler> _authenticationHandlers = new Dictionary<AuthenticationType, IAuthenticationHandler>()
        {
            { AuthenticationType.Anonymous, new AnonymousAuthenticator() },
            { AuthenticationType.Basic, new BasicAuthenticator() },
            { AuthenticationType.Bearer, new BearerAuthenticator() },
        };

        /// <summary>
        /// Wraps fixed credentials in an in-memory provider, so both constructors end in the same
        /// null-checked path.
        /// </summary>
        public Authenticator(Credentials credentials)
            : this(new InMemoryCredentialsProvider(credentials))
        {
        }

        public Authenticator(ICredentialsProvider credentialsProvider)
        {
            Ensure.ArgumentNotNull(credentialsProvider, nameof(credentialsProvider));
            CredentialsProvider = credentialsProvider;
        }

        public async Task Apply(IRequest request)
        {
            // Credentials are fetched on every call and not cached here, so each request uses
            // whatever the provider returns at that moment, including after InvalidateCredentials.
            var credentials = await CredentialsProvider.GetCredentials()
                .ConfigureAwait(false);
            _authenticationHandlers[credentials.Type].Authenticate(request, credentials);
        }

        public async Task InvalidateCredentials()
        {
            await CredentialsProvider.Invalidate()
                .ConfigureAwait(false);
        }
    }
}
