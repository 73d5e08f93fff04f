/*
 * Wraps the token and auth endpoints. It creates, lists and revokes tokens and detects whether the
 * server has authentication turned on.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Helpers;

    public class AuthenticationClient : ApiClient, IAuthenticationClient
    {
        public AuthenticationClient(IApiConnection connection)
            : base(connection)
        {
        }

        public async Task<TokenCreationData> CreateToken(TokenParameters tokenParameters)
        {
            Ensure.ArgumentNotNull(tokenParameters, nameof(tokenParameters));
            var result = await Connection.Post<TokenCreationData>(ApiUrls.Tokens(), tokenParameters);
            return result;
        }

        /// <summary>
        /// This endpoint is read as a plain array rather than a PagedResponse, and the array is
        /// wrapped read-only.
        /// </summary>
        public async Task<IReadOnlyCollection<TokenData>> GetAllTokens()
        {
            var tokenResults = await Connection.Get<TokenData[]>(ApiUrls.Tokens());
            return new ReadOnlyCollection<TokenData>(tokenResults);
        }

        /// <summary>
        /// Probes api/auth with a HEAD request. A not-found response means auth is disabled, and
        /// any other exception reaches the caller.
        /// </summary>
        public async Task<bool> IsAuthEnabled()
        {
            try
            {
                await Connection.Head(ApiUrls.Auth());
                return true;
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// The id is checked first because an empty id would make Tokens() return the collection
        /// path api/auth/tokens.
        /// </summary>
        public Task RevokeToken(string tokenId)
        {
            Ensure.ArgumentNotNullOrEmpty(tokenId, nameof(tokenId));
            return Connection.Delete(ApiUrls.Tokens(tokenId));
        }
    }
}
