using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP
{
    /// <summary>
    /// What a message or event does on one device: play its audio and/or switch relays (by name).
    /// </summary>
    public class DeviceActions
    {
        public DeviceActions()
        {
        }

        public DeviceActions(string mac)
        {
            MAC = mac;
        }

        public DeviceActions(string mac, bool playAudio, params string[] relays)
        {
            MAC = mac;
            PlayAudio = playAudio;
            Relays.AddRange(relays);
        }

        public string MAC { get; set; }
        public bool PlayAudio { get; set; }
        public List<string> Relays { get; } = new List<string>();
    }

    /// <summary>
    /// The actions of a message, one per device.
    /// </summary>
    public class DeviceActionsCollection : List<DeviceActions>
    {
        public DeviceActions this[string mac]
        {
            get { return this.First(a => a.MAC == mac); }
        }

        public bool ContainsDevice(string mac)
        {
            return this.Any(a => a.MAC == mac);
        }
    }
}
