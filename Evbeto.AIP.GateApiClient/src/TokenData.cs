/*
 * Token metadata: Id, Hash, TokenLastEight, a DateTime ExpireIn and a description.
 */
using System;

namespace Evbeto.AIP.GateApiClient
{
    public class TokenData
    {
        public string TokenLastEight { get; set; }
        public string Hash { get; set; }
        public string Id {get;set;}
        public DateTime ExpireIn { get; set;}
        public string Description {get; set;}
    }
}
