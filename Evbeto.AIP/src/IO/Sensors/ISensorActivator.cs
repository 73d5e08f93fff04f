/*
 * Collects relay names and offers activation with a reason string, plus deactivation.
 */
using System.Collections.Generic;

namespace Evbeto.AIP.IO.Sensors
{
    public interface ISensorActivator
    {
        void AddRelayName(string relayName);
        void AddRelayNames(IEnumerable<string> relayNames);

        void Activate(string reason);
        void Deactivate();
    }
}
