/*
 * Per-device actions keyed by Mac: relay numbers and an audio flag.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class DeviceActions
    {
        public string Mac { get; set; }
        public int[] Relays { get; set; }
        public bool Audio { get; set; }
    }
}
