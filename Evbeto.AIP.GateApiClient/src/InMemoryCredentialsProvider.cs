/*
 * Credentials provider that returns, as an already completed task, the one Credentials object
 * given at construction. Invalidate does nothing, so later calls still return that same object.
 */
using System.Threading.Tasks;
using Evbeto.AIP.GateApiClient.Helpers;

namespace Evbeto.AIP.GateApiClient
{
    public class InMemoryCredentialsProvider : ICredentialsProvider
    {
        private Credentials _credentials;

        public InMemoryCredentialsProvider(Credentials credentials)
        {
            Ensure.ArgumentNotNull(credentials, nameof(credentials));

            _credentials = credentials;
        }

        public Task<Credentials> GetCredentials()
        {
            return Task.FromResult(_credentials);
        }

        public Task Invalidate()
        {
            return Task.CompletedTask;
        }
    }
}
