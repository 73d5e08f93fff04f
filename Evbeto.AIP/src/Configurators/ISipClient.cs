/*
 * Exposes a device's SIP parameters, lets them be replaced and signals when they change.
 */
using System;

namespace Evbeto.AIP.Configurators
{
    public interface ISipClient
    {
        ISipParameters SipParameters { get; }

        void SetPlayerSipParameters(ISipParameters parameters);

        event EventHandler SipParametersChanged;
    }
}
