/*
 * Lists optional player features queried through IHaveSupport, such as SIP or front controls.
 */
namespace Evbeto.AIP.Configurators
{
    public enum PlayerFeatures
    {
        AutoVolumeWithSPL,
        SIP,
        Display,
        FrontControls
    }
}
