/*
 * Keeps the network's music streams and tells listeners how devices move between them. Local
 * channels are numbered and listed here, each with a player begun on creation and destroyed on
 * deletion. External streams are added when DeviceRegistry reports a source device seen and
 * removed when it reports it lost. Joins and releases are only requested from the link; what
 * devices actually play comes back through DeviceRegistry's StreamChanged and becomes left, joined
 * and accepted events, while link notifications add acceptances of message, event and VoIP
 * streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The music streams: the local channels this server sends (with their players), the streams
    /// other devices send, and which device plays which. Devices report the stream they play; the
    /// joins, leaves and acceptances are told from those reports.
    /// </summary>
    internal class AudioStreamControl : HubControl, IAudioStreamControl, IAudioStreamPlayerRepository
    {
        private readonly DeviceRegistry _devices;
        private readonly PlayStreams _playStreams;
        private readonly IServer _server;
        /// <summary>
        /// _local is also the lock for _external and _players. Every read or change of the three
        /// lists happens under it, and the properties hand out copies so callers enumerate outside
        /// the lock.
        /// </summary>
        private readonly List<AipStream> _local = new List<AipStream>();
        private readonly List<AipStream> _external = new List<AipStream>();
        private readonly List<StreamPlayer> _players = new List<StreamPlayer>();
        private readonly SoundOutputDevice[] _outputs;

        public AudioStreamControl(IAipDeviceLink link, DeviceRegistry devices, PlayStreams playStreams, IServer server) : base(link)
        {
            _devices = devices;
            _playStreams = playStreams;
            _server = server;
            server.NetworkNameChanged += (s, e) => NetworkNameChanged?.Invoke(this, e);
            // The first output the link lists is marked default: outputs [A, B] make A the default
            // and B not.
            _outputs = link.SoundOutputs.Select((name, i) => new SoundOutputDevice(name, i == 0)).ToArray();
            // These hooks are in place before the hub calls link.Start, because the hub builds
            // this control first.
            devices.FindStream = FindStream;
            devices.StreamChanged += OnDeviceStreamChanged;
            devices.Seen += OnDeviceSeen;
            devices.Lost += OnDeviceLost;
        }

        public event EventHandler StreamsChanged;
        public event EventHandler MonitorizedStreamChanged;
        public event ExternalAudioStreamEventHandler ExternalStreamDetected;
        public event ExternalAudioStreamEventHandler ExternalStreamDisappeared;
        public event EventHandler NetworkNameChanged;
        public event AudioStreamEventHandler StreamCreated;
        public event AudioStreamEventHandler StreamDeleted;
        public event AudioStreamEventHandler DeletingStream;
        public event StreamAcceptedEventHandler DeviceAcceptedStream;
        public event DeviceStreamEventHandler DeviceJoinedStream;
        public event DeviceStreamEventHandler DeviceLeftStream;
        public event ChangingAudioStreamEventHandler DeviceMusicStreamChanging;

        public int StreamNameMaxLength => 32;

        public AipStream MonitorizedStream => null;

        public IEnumerable<AipStream> LocalStreams
        {
            get { lock (_local) return _local.ToArray(); }
        }

        public IEnumerable<AipStream> ExternalStreams
        {
            get { lock (_local) return _external.ToArray(); }
        }

        /// <summary>
        /// Local channels come first, then external ones, and each half is copied under its own
        /// lock.
        /// </summary>
        public IEnumerable<AipStream> Streams => LocalStreams.Concat(ExternalStreams).ToArray();

        public IEnumerable<SoundOutputDevice> SoundOutputDevices => _outputs;

        public IAudioStreamPlayerRepository PlayerRepository => this;

        public IEnumerable<ILocalFilesStreamPlayer> LocalFilesStreamPlayers => Players<ILocalFilesStreamPlayer>();
        public IEnumerable<IOnlineStreamPlayer> OnlineStreamPlayers => Players<IOnlineStreamPlayer>();
        public IEnumerable<IOutputDeviceStreamPlayer> OutputDeviceStreamPlayers => Players<IOutputDeviceStreamPlayer>();

        private T[] Players<T>()
        {
            lock (_local) return _players.OfType<T>().ToArray();
        }

        internal new IAipDeviceLink Link => base.Link;

        public AipStream GetStream(Guid idStream)
        {
            return Streams.FirstOrDefault(s => s.ID == idStream);
        }

        private AipStream FindStream(string sourceMac, uint number)
        {
            return Streams.FirstOrDefault(s => s.SourceMAC == sourceMac && s.StreamNumber == number);
        }

        public IEnumerable<IDeviceStatus> GetDevicesJoinedToStream(Guid uidStream)
        {
            return _devices.Devices.Where(d => d.CurrentStream != null && d.CurrentStream.ID == uidStream).ToArray();
        }

        public bool CreateStreamFromLocalFiles(ILocalFilesStreamCreationParameters paramters)
        {
            var stream = NewLocalStream(paramters, StreamContentType.LocalFiles);
            return stream != null && Register(stream, new LocalFilesStreamPlayer(this, stream, paramters));
        }

        public bool CreateStreamFromOnlineEndpoint(IOnlineStreamCreationParameters parameters)
        {
            var stream = NewLocalStream(parameters, StreamContentType.Online);
            return stream != null && Register(stream, new OnlineStreamPlayer(this, stream, parameters));
        }

        /// <summary>
        /// A sound output carries one channel at a time.
        /// </summary>
        public bool CreateStreamFromSoundOutputDevice(IOutputDeviceStreamCreationParameters parameters)
        {
            // A missing output, or one already carrying a channel, gives false before any number
            // is taken.
            if (parameters.Device == null || parameters.Device.Stream != null) return false;
            var stream = NewLocalStream(parameters, StreamContentType.SoundOutputDevice);
            return stream != null && Register(stream, new OutputDeviceStreamPlayer(this, stream, parameters));
        }

        /// <summary>
        /// Null when the name is empty or too long, or a channel has the UID already. Channels are
        /// numbered after the highest one and listed under the same lock, so that channels created
        /// at once get numbers of their own.
        /// </summary>
        private AipStream NewLocalStream(IStreamCreationParameters parameters, StreamContentType content)
        {
            // Names of 1 to 32 characters pass. An empty or 33-character name gives null, and the
            // caller returns false.
            if (string.IsNullOrEmpty(parameters.Name) || parameters.Name.Length > StreamNameMaxLength) return null;
            lock (_local)
            {
                if (_local.Any(s => s.ID == parameters.UID)) return null;
                // Numbers follow the highest in use and gaps are not refilled: channels 1, 2 and 5
                // give 6 next, and an empty list gives 1.
                var number = _local.Any() ? _local.Max(s => s.StreamNumber) + 1 : 1;
                var stream = new AipStream(parameters.UID, parameters.Name, _server.LocalMAC, number, StreamType.BackgroundMusic, content, true);
                _local.Add(stream);
                return stream;
            }
        }

        /// <summary>
        /// The player is registered before StreamCreated is raised, so that handlers find it.
        /// </summary>
        private bool Register(AipStream stream, StreamPlayer player)
        {
            // Only the list change is locked; Begin and the events run outside the lock.
            lock (_local)
            {
                _players.Add(player);
            }
            player.Begin();
            Raise(() => StreamCreated?.Invoke(this, new AudioStreamEventArgs(stream)));
            Raise(() => StreamsChanged?.Invoke(this, EventArgs.Empty));
            // Always true once reached; a create call's false comes only from the checks before
            // Register.
            return true;
        }

        /// <summary>
        /// The devices playing the channel are released and its player is destroyed.
        /// </summary>
        public void DeleteLocalStream(Guid uid)
        {
            StreamPlayer player;
            AipStream stream;
            lock (_local)
            {
                stream = _local.FirstOrDefault(s => s.ID == uid);
                if (stream == null) return;
                player = _players.First(p => p.Stream.ID == uid);
            }
            // Raised while the channel is still listed and its devices still joined, so handlers
            // can still find both.
            Raise(() => DeletingStream?.Invoke(this, new AudioStreamEventArgs(stream)));
            // Each device playing the channel, matched by its CurrentStream, is asked to release
            // it before the channel leaves the list.
            foreach (var device in GetDevicesJoinedToStream(uid))
                Link.Release(device.MAC);
            lock (_local)
            {
                _local.Remove(stream);
                _players.Remove(player);
            }
            // Destroy runs outside the lock, after the channel and player are unlisted, so
            // StreamDeleted handlers no longer see them.
            player.Destroy();
            Raise(() => StreamDeleted?.Invoke(this, new AudioStreamEventArgs(stream)));
            Raise(() => StreamsChanged?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// The players stop with the service; the channels are not deleted.
        /// </summary>
        internal void Close()
        {
            // Works on a copy of the players, so the list is not locked while each Halt runs.
            foreach (var player in Players<StreamPlayer>())
                player.Halt();
        }

        public void JoinToAudioStream(string deviceMac, Guid uidStream)
        {
            var device = _devices.Online(deviceMac);
            var stream = GetStream(uidStream);
            // An unknown stream ID returns quietly, with no event and no request to the link.
            if (stream == null) return;
            // DeviceMusicStreamChanging fires before the join is requested, with a null
            // CurrentStream for a device playing nothing. The join itself is told through
            // OnDeviceStreamChanged, not here.
            Raise(() => DeviceMusicStreamChanging?.Invoke(this, new ChangingAudioStreamEventArgs(device, device.CurrentStream, stream)));
            Link.Join(deviceMac, stream.SourceMAC, stream.StreamNumber);
        }

        public void ReleaseFromAudioStream(string deviceMac)
        {
            _devices.Online(deviceMac);
            Link.Release(deviceMac);
        }

        public void StartStreamMonitor(Guid uidStream)
        {
        }

        public void EndStreamMonitor()
        {
        }

        /// <summary>
        /// Left comes before joined: a device moving from A to B raises DeviceLeftStream(A), then
        /// DeviceJoinedStream(B), then DeviceAcceptedStream(B, playing now). A released device
        /// raises DeviceLeftStream(A) and then an acceptance with a null stream.
        /// </summary>
        private void OnDeviceStreamChanged(DeviceStatus device, IAudioStream previous)
        {
            var current = device.CurrentStream;
            if (previous != null)
                Raise(() => DeviceLeftStream?.Invoke(this, new DeviceStreamEventArgs(device, previous)));
            if (current != null)
            {
                Raise(() => DeviceJoinedStream?.Invoke(this, new DeviceStreamEventArgs(device, current)));
                Raise(() => DeviceAcceptedStream?.Invoke(this, new StreamAcceptedEventArgs(device, current, current.Type, current.IsLocalStream, true)));
            }
            else
            {
                // A null stream tells that the device was released.
                Raise(() => DeviceAcceptedStream?.Invoke(this, new StreamAcceptedEventArgs(device, null, StreamType.BackgroundMusic, false, false)));
            }
        }

        /// <summary>
        /// A source device that comes online brings the stream it sends.
        /// </summary>
        private void OnDeviceSeen(DeviceStatus device)
        {
            var number = _devices.Snapshot(device.MAC).OutStreamNumber;
            if (number == 0) return;
            var mac = device.MacBytes;
            // The ID is built from the stream number and the six MAC bytes, so the same source and
            // number give the same Guid each time the device comes back. Number 3 puts 3 in the
            // first field, zeros in the next two, then the MAC bytes and two zero bytes.
            var stream = new AipStream(new Guid((int)number, 0, 0, mac[0], mac[1], mac[2], mac[3], mac[4], mac[5], 0, 0),
                                       device.Name, device.MAC, number, StreamType.BackgroundMusic, StreamContentType.Unknown, false);
            lock (_local)
            {
                // That fixed ID lets a source seen twice be ignored without raising events.
                if (_external.Any(s => s.ID == stream.ID)) return;
                _external.Add(stream);
            }
            Raise(() => ExternalStreamDetected?.Invoke(this, new ExternalAudioStreamEventArgs(device, stream)));
            Raise(() => StreamsChanged?.Invoke(this, EventArgs.Empty));
        }

        private void OnDeviceLost(DeviceStatus device)
        {
            AipStream[] gone;
            lock (_local)
            {
                // Every stream whose source is the lost device is removed. One
                // ExternalStreamDisappeared is raised per stream, and StreamsChanged once, only if
                // any were removed.
                gone = _external.Where(s => s.SourceMAC == device.MAC).ToArray();
                _external.RemoveAll(gone.Contains);
            }
            foreach (var stream in gone)
                Raise(() => ExternalStreamDisappeared?.Invoke(this, new ExternalAudioStreamEventArgs(device, stream)));
            if (gone.Any())
                Raise(() => StreamsChanged?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Devices that take a message, event or VoIP stream.
        /// </summary>
        public override void Message(uint idEvent, uint param1, uint param2, uint idStream)
        {
            // Only StreamAccepted is handled; every other notification is ignored here.
            if ((LinkEvent)idEvent != LinkEvent.StreamAccepted) return;
            var stream = _playStreams[idStream];
            // param1 indexes the link's device list. A stream number or MAC that resolves to null
            // drops the notification.
            var device = _devices.DeviceByMac(Link.Devices[param1].Mac);
            if (stream == null || device == null) return;
            // The stream is reported as local, and as playing now only when param2 is 1.
            Raise(() => DeviceAcceptedStream?.Invoke(this, new StreamAcceptedEventArgs(device, stream, stream.Type, true, param2 == 1)));
        }
    }
}
