/*
 * Abstract base holding the reported state of one device: identity, network, version, volumes,
 * relay and sensor flags and the stream now playing. Derived classes set the values through
 * protected setters, and other code reads them through IDevice and IDeviceStatus. Devices are
 * ordered by their MAC text, ignoring case.
 */
using System;
using Evbeto.AIP.Helpers;

namespace Evbeto.AIP.Private
{
    public abstract class AipDevice : IComparable, IDeviceStatus, IDevice
    {
        public bool IsConnected { get; protected set; }

        public bool IsPlayingStream
        {
            get { return CurrentStream != null; }
        }

        /// <summary>
        /// Fixed 6-byte buffer. SetMacFromBytes copies into it rather than replacing it, and
        /// Array.Copy throws if the source holds fewer than 6 bytes.
        /// </summary>
        public byte[] MacBytes { get; protected set; } = new byte[6];
        public string MAC
        {
            get { return NetworkHelper.MacBytesToString(MacBytes); }
        }
        public string Name { get; protected set; }
        public string IP { get; protected set; }
        public bool DHCP { get; protected set; }
        public DeviceType Type { get; protected set; }
        /// <summary>
        /// Both arrays have 4 fixed slots; the property cannot be reassigned but its elements can
        /// be written.
        /// </summary>
        public bool[] RelaysState { get; } = new bool[4];
        public bool[] SensorsState { get; } = new bool[4];
        public Version Version { get; protected set; }
        public int Volume { get; protected set; }
        public bool ActionVolumesEnabled { get; protected set; }
        public int MessagesVolume { get; protected set; }
        public int EventsVolume { get; protected set; }
        public int VoipVolume { get; protected set; }
        public int CurrentVolume { get; protected set; }
        public INetworkConfiguration Network { get; protected set; }

        public AipStream CurrentStream { get; protected set; }

        public string ModelName { get; protected set; }

        public bool HasMulticastIssues { get; set; }

        IAudioStream IDeviceStatus.CurrentStream
        {
            get { return CurrentStream; }
        }

        public LatencyLevel VoipLatency { get; protected set; }

        protected void SetMacFromBytes(byte[] macBytes)
        {
            Array.Copy(macBytes, MacBytes, MacBytes.Length);
        }

        public int CompareTo(object obj)
        {
            if (!(obj is IDevice)) return -1;
            var other = (IDevice)obj;
            return String.Compare(MAC, other.MAC, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int Compare(AipStream stream1, AipStream stream2)
        {
            return stream1.CompareTo(stream2);
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares MacBytes, RelaysState and SensorsState
        /// with this device.
        /// </summary>
        private void CopyTo(out AipDevice other)
        {
            other = (AipDevice)this.MemberwiseClone();
        }
    }
}
