using Evbeto.AIP.Sip;

namespace AoComponents.Model.Sip
{
    /// <summary>
    /// Contiene la información sobre la extensión y el cliente SIP que la usa.
    /// </summary>
    public class ClientExtension
    {
        /// <summary>
        /// Constructor principal.
        /// </summary>
        /// <param name="extension">Extensión a la que asocia el cliente SIP.</param>
        /// <param name="clientName">Nombre del cliente SIP.</param>
        public ClientExtension(Extension extension, string clientName)
        {
            // Only the user name is kept from the extension; the extension itself is not retained.
            User = extension.User;
            ClientName = clientName;
        }

        /// <summary>
        /// Nombre de la extensión.
        /// </summary>
        public string User { get; }

        /// <summary>
        /// Nombre del cliente SIP que usa la extensión.
        /// </summary>
        public string ClientName { get; }
    }
}
