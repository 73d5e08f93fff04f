/*
 * Options applied when a SIP extension is linked: which of four relays to activate, and a playback
 * volume that defaults to 70 with every relay off.
 */
namespace Evbeto.AIP.Services.Sip
{
    public class ExtensionOptions
    {
        public bool ActivateRelay1
        {
            get; set;
        }

        public bool ActivateRelay2
        {
            get; set;
        }

        public bool ActivateRelay3
        {
            get; set;
        }

        public bool ActivateRelay4
        {
            get; set;
        }

        public int Volume
        {
            get; set;
        } = 70;
    }
}
