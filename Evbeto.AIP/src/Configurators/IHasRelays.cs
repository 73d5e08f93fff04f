/*
 * Exposes a device's relays and relay feature checks, and sets their rest states in one call
 * through a string-keyed map.
 */
using System.Collections.Generic;
using Evbeto.AIP.IO;

namespace Evbeto.AIP.Configurators
{
    public interface IHasRelays : IHaveSupport<RelayFeatures>
    {
        int RelayCount { get; }

        IEnumerable<IRelay> Relays { get; }

        void SetRelayRestStates(IDictionary<string, RelayRestState> restStates);
    }
}
