/*
 * Manages API tokens: checks whether authentication is enabled, lists and creates tokens, and
 * revokes one by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
namespace Evbeto.AIP.GateApiClient
{
  public interface IAuthenticationClient
  {
    Task<bool> IsAuthEnabled();
    Task<IReadOnlyCollection<TokenData>> GetAllTokens();
    Task<TokenCreationData> CreateToken(TokenParameters request);
    Task RevokeToken(string tokenId);
  }
}
