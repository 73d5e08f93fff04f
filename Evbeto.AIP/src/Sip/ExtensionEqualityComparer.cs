using System.Collections.Generic;

namespace Evbeto.AIP.Sip
{
    /// <summary>
    /// Extensions are the same when their users are.
    /// </summary>
    public class ExtensionEqualityComparer : IEqualityComparer<Extension>
    {
        public bool Equals(Extension x, Extension y)
        {
            if (x == null || y == null) return x == y;
            return x.User == y.User;
        }

        public int GetHashCode(Extension obj)
        {
            return obj.User == null ? 0 : obj.User.GetHashCode();
        }
    }
}
