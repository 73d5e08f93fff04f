/*
 * Token request data: a description and an ExpireIn kept as a string.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class TokenParameters
    {
        public string Description {get; set;}
        public string ExpireIn {get; set; }
    }
}
