/*
 * Lists optional relay features, queried through IHaveSupport on IHasRelays.
 */
namespace Evbeto.AIP.Configurators
{
    public enum RelayFeatures
    {
        ActivationOnVoipFromMicrophone,
        ActivationOnMessageFromMicrophone
    }
}
