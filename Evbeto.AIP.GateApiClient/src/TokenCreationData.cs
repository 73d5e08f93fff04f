/*
 * TokenData extended with the full Token string.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class TokenCreationData: TokenData
    {
        public string Token {get;set;}
    }
}
