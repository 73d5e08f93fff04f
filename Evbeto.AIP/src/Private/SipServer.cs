/*
 * Keeps a device's SIP extensions and conference bridges as two lists, stored through the
 * DeviceComponent Get and Set under fixed keys; the SIP port is read the same way and the address
 * comes from the device status. Every change builds a new list and stores it whole, passing the
 * matching Changed event along. Extension users must be unique, and bridges are matched by name.
 * Removing an extension also takes it out of each bridge that lists it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.Sip;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The SIP server of an AIP-GATE: its extensions and conference bridges, kept by the device.
    /// </summary>
    internal class SipServer : DeviceComponent, ISipServer
    {
        private const string ExtensionsKey = "SipExtensions";
        private const string BridgesKey = "SipBridges";

        public SipServer(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        public event EventHandler ExtensionsChanged;
        public event EventHandler ConferenceBridgesChanged;

        public string Address => Status.IP;
        /// <summary>
        /// 5060, the standard SIP port, is used when no SipPort value is stored.
        /// </summary>
        public int Port => Get("SipPort", 5060);

        /// <summary>
        /// Both lists are handed out as new arrays, so a caller adding to or removing from the
        /// result leaves the stored list as it was.
        /// </summary>
        public IEnumerable<Extension> Extensions => Get(ExtensionsKey, new List<Extension>()).ToArray();
        public IEnumerable<ConferenceBridge> ConferenceBridges => Get(BridgesKey, new List<ConferenceBridge>()).ToArray();

        /// <summary>
        /// An extension without user or password, or with a user the server has, is refused.
        /// </summary>
        public void AddExtension(Extension newExtension)
        {
            // Users are compared with ==, so the match is exact and case-sensitive: "Alice" and
            // "alice" count as two users.
            if (string.IsNullOrEmpty(newExtension.User) || string.IsNullOrEmpty(newExtension.Password)
                || Extensions.Any(e => e.User == newExtension.User))
                throw new InvalidExtensionException(newExtension);
            Set(ExtensionsKey, Extensions.Concat(new[] { newExtension }).ToList(), () => ExtensionsChanged);
        }

        public bool RemoveExtension(string user)
        {
            var extensions = Extensions.ToList();
            if (extensions.RemoveAll(e => e.User == user) == 0) return false;
            // The extensions are stored first. The bridge loop then walks an array taken from
            // ConferenceBridges, so each bridge list stored by RemoveExtensionFromConferenceBridge
            // does not disturb the walk.
            Set(ExtensionsKey, extensions, () => ExtensionsChanged);
            // An extension that leaves the server leaves its bridges too.
            foreach (var bridge in ConferenceBridges.Where(b => b.Extensions.Contains(user)))
                RemoveExtensionFromConferenceBridge(bridge.Name, user);
            return true;
        }

        public void AddConferenceBridge(ConferenceBridge newConferenceBridge)
        {
            if (ConferenceBridges.Any(b => b.Name == newConferenceBridge.Name))
                throw new ArgumentException($"Conference bridge {newConferenceBridge.Name} exists");
            SetBridges(ConferenceBridges.Concat(new[] { newConferenceBridge }));
        }

        public bool RemoveConferenceBridge(string conferenceName)
        {
            var bridges = ConferenceBridges.ToList();
            if (bridges.RemoveAll(b => b.Name == conferenceName) == 0) return false;
            SetBridges(bridges);
            return true;
        }

        public void AddExtensionToConferenceBridge(string conferenceName, string extension)
        {
            // The extension must already be on the server. The exception carries a new Extension
            // that holds only that user.
            if (Extensions.All(e => e.User != extension))
                throw new InvalidExtensionException(new Extension { User = extension });
            // Union drops duplicates, so adding a member twice leaves one copy, although the
            // bridge list is still stored again.
            ChangeBridge(conferenceName, b => b.Extensions.Union(new[] { extension }).ToArray());
        }

        public bool RemoveExtensionFromConferenceBridge(string conferenceName, string extension)
        {
            var bridge = ConferenceBridges.FirstOrDefault(b => b.Name == conferenceName);
            // A missing bridge or member gives false. This differs from ChangeBridge, which throws
            // for an unknown name.
            if (bridge == null || !bridge.Extensions.Contains(extension)) return false;
            ChangeBridge(conferenceName, b => b.Extensions.Where(e => e != extension).ToArray());
            return true;
        }

        /// <summary>
        /// The dial plan is made from the extensions and bridges the server holds, so nothing is left
        /// to send.
        /// </summary>
        public void ResetDialplan()
        {
        }

        /// <summary>
        /// Replaces the named bridge with a new ConferenceBridge that has the same name and the
        /// extensions the function derives from the old one, and keeps every other bridge in its
        /// order. For example, bridges A[1] and B[2], with 3 added to B, become A[1] and B[2,3]. An
        /// unknown name throws before anything is stored.
        /// </summary>
        private void ChangeBridge(string conferenceName, Func<ConferenceBridge, string[]> extensions)
        {
            if (ConferenceBridges.All(b => b.Name != conferenceName))
                throw new ArgumentException($"Conference bridge {conferenceName} does not exist");
            SetBridges(ConferenceBridges.Select(b => b.Name != conferenceName ? b
                                                     : new ConferenceBridge { Name = b.Name, Extensions = extensions(b) }));
        }

        private void SetBridges(IEnumerable<ConferenceBridge> bridges)
        {
            Set(BridgesKey, bridges.ToList(), () => ConferenceBridgesChanged);
        }
    }
}
