using System;

namespace Evbeto.AIP.Sip
{
    /// <summary>
    /// The extension can't be added, e.g. its user already exists on the server.
    /// </summary>
    public class InvalidExtensionException : Exception
    {
        public InvalidExtensionException(Extension extension)
            : base($"Invalid SIP extension '{extension.User}'")
        {
        }
    }
}
