/*
 * Manages a SIP server hosted on a device, listing, adding and removing its extensions and
 * conference bridges. It also adds extensions to bridges and removes them, by name. Removals
 * return bool, additions return nothing, and change events report list updates.
 */
using System.Collections.Generic;
using Evbeto.AIP.Sip;

namespace Evbeto.AIP
{
    public interface ISipServer
    {
        IDevice Device { get; }

        string Address { get; }
        int Port { get; }

        IEnumerable<Extension> Extensions { get; }
        IEnumerable<ConferenceBridge> ConferenceBridges { get; }

        event System.EventHandler ExtensionsChanged;
        event System.EventHandler ConferenceBridgesChanged;

        void AddExtension(Extension newExtension);
        bool RemoveExtension(string user);

        void AddConferenceBridge(ConferenceBridge newConferenceBridge);
        bool RemoveConferenceBridge(string conferenceName);

        void AddExtensionToConferenceBridge(string conferenceName, string extension);
        bool RemoveExtensionFromConferenceBridge(string conferenceName, string extension);

        void ResetDialplan();
    }
}
