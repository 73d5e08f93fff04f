/*
 * Links a SIP client to an extension on a server, finds the server the client is currently linked
 * to, and undoes the link. Linking adds the extension to the server, pushes matching SIP
 * parameters to the client and then resets the server's dialplan. Lookup matches servers on the
 * client's address, port and user/password. Unlinking removes the client's user from the server
 * and resets the client's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Sip;
using Evbeto.AIP.Implementations;

namespace Evbeto.AIP.Services.Sip
{
    public class SipAssignmentHelper
    {

        public ISipClient Client
        {
            get; private set;
        }

        public SipAssignmentHelper(ISipClient client)
        {
            Client = client;
        }

        public void LinkExtensionToServer(ISipServer server, Extension extension)
        {
            // Uses default options: all relays off and volume 70.
            LinkExtensionToServer(server, extension, new ExtensionOptions());
        }

        public void LinkExtensionToServer(ISipServer server, Extension extension, ExtensionOptions options)
        {
            // Uniqueness is by user name only, so a matching user with any password is rejected
            // before anything changes.
            if (DoesExtensionExistInServer(server, extension))
            {
                throw new InvalidExtensionException(extension);
            }

            // The server is changed before the client, so an exception from the client call leaves
            // the extension on the server.
            server.AddExtension(extension);

            var sipParams = new SipParameters()
            {
                Enabled = true,
                User = extension.User,
                Password = extension.Password,
                IP = server.Address,
                ServerPort = server.Port
            };
            
            // With null options, the relay and volume values stay as the new SipParameters object
            // sets them.
            if (options != null)
            {
                sipParams.Relay1 = options.ActivateRelay1;
                sipParams.Relay2 = options.ActivateRelay2;
                sipParams.Relay3 = options.ActivateRelay3;
                sipParams.Relay4 = options.ActivateRelay4;
                sipParams.Volume = options.Volume;
            }

            Client.SetPlayerSipParameters(sipParams);

            // The dialplan is reset only after both the server and the client are updated.
            server.ResetDialplan();
        }

        public ISipServer FindSipServer(IEnumerable<ISipServer> allServers)
        {
            ISipParameters sipParams = Client.SipParameters;

            // A disabled client counts as linked to no server.
            if (!sipParams.Enabled)
            {
                return null;
            }

            Extension currentExtension = new Extension()
            {
                User = sipParams.User,
                Password = sipParams.Password
            };

            var ipMatchingServers = allServers.Where(server => server.Address == sipParams.IP);
            var portMatchingServers = ipMatchingServers.Where(server => server.Port == sipParams.ServerPort);
            // A match needs the same address, the same port, and an extension equal to the
            // client's user and password under ExtensionEqualityComparer.
            var validServers = portMatchingServers.Where(server => server.Extensions.Contains<Extension>(currentExtension, new ExtensionEqualityComparer()));

            // Gives null when no server matches, and InvalidOperationException when more than one
            // does.
            return validServers.SingleOrDefault();
        }

        private static bool DoesExtensionExistInServer(ISipServer server, Extension extension)
        {
            return server.Extensions.Any(ex => ex.User == extension.User);
        }

        public bool UnlinkExtensionFromServer(ISipServer server)
        {
            // A null server skips the server side and only clears the client.
            if (server != null)
            {
                // If the server does not hold the client's user, false is returned and the client
                // keeps its parameters.
                if (!server.RemoveExtension(Client.SipParameters.User))
                {
                    return false;
                }

                server.ResetDialplan();
            }

            return ClearSipClient();
        }

        public bool ClearSipClient()
        {
            // A fresh SipParameters replaces the client's settings, and the result is always true.
            Client.SetPlayerSipParameters(new SipParameters());

            return true;
        }
    }
}
