using System;
using System.Linq;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// A device's status as the hub keeps it, refreshed from the link's snapshots; callers hold the
    /// same object while the device comes and goes.
    /// </summary>
    internal class DeviceStatus : AipDevice
    {
        public DeviceStatus(string mac)
        {
            SetMacFromBytes(NetworkHelper.StringToMacBytes(mac));
        }

        /// <summary>
        /// The stream number the device's music stream has on its source, as the link reports it.
        /// </summary>
        public string StreamSource { get; private set; }
        public uint StreamNumber { get; private set; }

        /// <summary>
        /// Copies the snapshot; returns true when the network settings changed.
        /// </summary>
        public bool Update(DeviceSnapshot s, bool connected)
        {
            var oldNetwork = Network;
            Name = s.Name;
            Type = s.Type;
            ModelName = s.Model;
            Version = System.Version.TryParse(s.Version, out var version) ? version : new Version(0, 0);
            IsConnected = connected;
            // A device has an IP only while it is online.
            IP = connected ? s.IP : null;
            DHCP = s.DHCP;
            Network = new NetworkConfiguration { DHCP = s.DHCP, IP = s.IP, SubnetMask = s.SubnetMask, Gateway = s.Gateway };
            Volume = s.Volume;
            CurrentVolume = s.Volume;
            MessagesVolume = s.MessagesVolume;
            EventsVolume = s.EventsVolume;
            VoipVolume = s.VoipVolume;
            ActionVolumesEnabled = s.ActionVolumesEnabled;
            VoipLatency = s.VoipLatency;
            HasMulticastIssues = s.MulticastIssues;
            for (var i = 0; i < RelaysState.Length; i++)
                RelaysState[i] = i < s.Relays.Length && s.Relays[i];
            var inputs = s.Sensors.Where(r => r.Type == IO.Sensors.SensorType.DigitalInput).ToArray();
            for (var i = 0; i < SensorsState.Length; i++)
                SensorsState[i] = i < inputs.Length && inputs[i].Value > 0;
            StreamSource = connected ? s.StreamSource : null;
            StreamNumber = s.StreamNumber;
            return oldNetwork != null && (oldNetwork.DHCP != s.DHCP || oldNetwork.IP != s.IP
                                          || oldNetwork.SubnetMask != s.SubnetMask || oldNetwork.Gateway != s.Gateway);
        }

        public void SetStream(AipStream stream)
        {
            CurrentStream = stream;
        }

        public override string ToString()
        {
            return $"{Name} ({MAC})";
        }
    }
}
