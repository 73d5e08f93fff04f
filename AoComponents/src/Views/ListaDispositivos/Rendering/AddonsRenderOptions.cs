/*
 * Holds the per-device flags that DispositivoListViewItem computes and DispositivosItemRenderer
 * turns into icons; null fields draw nothing.
 */
namespace AoComponents.Views.ListaDispositivos.Rendering
{
    public class AddonsRenderOptions
    {
        public Evbeto.AIP.SipState? CurrentSipState;

        public bool? IsSplConnected;

        public bool NotInSamePCSubnet;

        public bool HasMulticastIssues;

        public bool HasStorageIssues;

        public Evbeto.AIP.ButtonColor? ButtonOnOffColor;
    }
}
