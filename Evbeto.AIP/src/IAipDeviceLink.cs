using System;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Private;

namespace Evbeto.AIP
{
    /// <summary>
    /// The device network as the hub sees it: the one way Evbeto.AIP reaches the AIP devices.
    /// Commands go through the members; what the devices report comes back as numeric notifications
    /// (a <see cref="LinkEvent"/>, two parameters and a stream number) to the targets added to it,
    /// the way <see cref="MessageRootBase"/> hands them on. Unless a member says otherwise, param1 is
    /// the device's index in <see cref="Devices"/>. The program names the class in its config file
    /// (see <see cref="AipServiceHub"/>).
    /// </summary>
    public interface IAipDeviceLink : IMessageSource
    {
        /// <summary>
        /// Joins the network and reads the devices listed in devicesFile; the devices present are
        /// reported with DeviceSeen before it returns.
        /// </summary>
        void Start(IServerConnectionConfiguration connection, string devicesFile);

        void Stop();

        /// <summary>
        /// Every device known, online or not; the index never changes while the link runs.
        /// </summary>
        DeviceSnapshot[] Devices { get; }

        /// <summary>
        /// A configuration value kept by the device, null when never set. Keys that name a
        /// <see cref="DeviceSnapshot"/> member change that member and report DeviceChanged (or
        /// NetworkChanged for the network members).
        /// </summary>
        object ReadSetting(string mac, string key);

        void WriteSetting(string mac, string key, object value);

        /// <summary>
        /// The device goes offline (DeviceLost) and comes back (DeviceSeen) a moment later.
        /// </summary>
        void Reboot(string mac);

        /// <summary>
        /// The device tunes to the music stream streamNumber of sourceMac and reports DeviceChanged.
        /// </summary>
        void Join(string mac, string sourceMac, uint streamNumber);

        void Release(string mac);

        /// <summary>
        /// Plays a message, event or VoIP stream on the target devices and returns the MACs that take
        /// it. The link then reports StreamStarted, StreamAccepted for each of them and, once the files
        /// are played (or when stopped, for a stream without files or one that repeats), StreamEnded.
        /// </summary>
        string[] Play(uint streamNumber, StreamType type, string sourceMac, DeviceActions[] targets, string[] files, int volume, bool repeat);

        void StopPlaying(uint streamNumber);

        /// <summary>
        /// The device's folders (entries without Name) and files.
        /// </summary>
        RemoteEntry[] ListFiles(string mac);

        void CreateFolder(string mac, RemoteEntry folder);

        void RenameFolder(string mac, RemoteEntry folder, string newName);

        /// <summary>
        /// Deletes a file or, for an entry without Name, a folder; reports FilesChanged.
        /// </summary>
        void Delete(string mac, RemoteEntry entry);

        /// <summary>
        /// Sends a file to the device (remote: where it goes; null for a firmware image, after which
        /// the device reboots with it) or, with upload false, copies remote to localPath. Reports
        /// TransferProgress (param1 = id, param2 = percent) and TransferEnded (param2 = 1 when done).
        /// </summary>
        void StartTransfer(int id, string mac, string localPath, RemoteEntry remote, bool upload);

        /// <summary>
        /// Paused, InProgress (resume) or Canceled.
        /// </summary>
        void ControlTransfer(int id, TransferState state);

        /// <summary>
        /// How long the audio engine plays a local file; zero when it can't read it.
        /// </summary>
        TimeSpan AudioLength(string path);

        /// <summary>
        /// The PC's sound outputs that a channel can capture, the default first.
        /// </summary>
        string[] SoundOutputs { get; }
    }

    /// <summary>
    /// What a link reports to its targets; the comment says what param1 and param2 carry.
    /// </summary>
    public enum LinkEvent : uint
    {
        DeviceSeen = 1,
        DeviceLost,
        DeviceChanged,
        NetworkChanged,
        /// <summary>idStream began on its devices.</summary>
        StreamStarted,
        /// <summary>param1 device, param2 1 when it plays the stream now.</summary>
        StreamAccepted,
        StreamEnded,
        /// <summary>param1 device, param2 index in its Sensors.</summary>
        SensorChanged,
        /// <summary>param1 device, param2 tenths of dB.</summary>
        SplMeasure,
        FilesChanged,
        TransferProgress,
        TransferEnded
    }

    /// <summary>
    /// A device as the link last saw it.
    /// </summary>
    public class DeviceSnapshot
    {
        public string Mac { get; set; }
        public string Name { get; set; }
        public DeviceType Type { get; set; }
        public string Model { get; set; }
        public string Version { get; set; } = "1.0";
        public bool Online { get; set; } = true;
        public bool DHCP { get; set; }
        public string IP { get; set; }
        public string SubnetMask { get; set; } = "255.0.0.0";
        public string Gateway { get; set; } = "";
        public int Volume { get; set; } = 70;
        public int MessagesVolume { get; set; } = 70;
        public int EventsVolume { get; set; } = 70;
        public int VoipVolume { get; set; } = 70;
        public bool ActionVolumesEnabled { get; set; }
        public LatencyLevel VoipLatency { get; set; } = LatencyLevel.Medium;
        public bool[] Relays { get; set; } = new bool[0];
        public SensorReading[] Sensors { get; set; } = new SensorReading[0];
        /// <summary>The music stream the device plays: its source and number (null: none).</summary>
        public string StreamSource { get; set; }
        public uint StreamNumber { get; set; }
        /// <summary>The stream a source device sends to the network (0: none).</summary>
        public uint OutStreamNumber { get; set; }
        public int ButtonModules { get; set; }
        public bool MulticastIssues { get; set; }
    }

    /// <summary>
    /// One sensor of a device; ClassName and Unit make its name (see SensorNameBuilder).
    /// </summary>
    public class SensorReading
    {
        public string ClassName { get; set; } = SensorClassNames.DigitalInput;
        public int Unit { get; set; }
        public SensorType Type { get; set; } = SensorType.DigitalInput;
        public SensorUnits Units { get; set; } = SensorUnits.DigitalLevel;
        public float Value { get; set; }
    }

    /// <summary>
    /// A folder (Name null) or a file on a device.
    /// </summary>
    public class RemoteEntry
    {
        public FileCategory Category { get; set; }
        public string Folder { get; set; }
        public string Name { get; set; }
    }
}
