using System.Linq;

namespace Evbeto.AIP.Sip
{
    /// <summary>
    /// Checks the user names of SIP extensions.
    /// </summary>
    public static class ExtensionValidator
    {
        // The characters a SIP URI's user part holds unescaped (RFC 3261: unreserved and
        // user-unreserved).
        private const string Allowed = "-_.!~*'()&=+$,;?/";

        public static bool IsValidUserName(string user)
        {
            return !string.IsNullOrEmpty(user)
                && user.All(c => (c < 128 && char.IsLetterOrDigit(c)) || Allowed.IndexOf(c) >= 0);
        }
    }
}
