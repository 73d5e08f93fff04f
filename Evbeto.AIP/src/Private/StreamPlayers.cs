/*
 * Implements three kinds of local channel: a playlist of files, a list of Internet resources, and
 * a PC sound output. The shared base keeps the stream, stereo and quality settings and routes
 * every event through the AudioStreamControl's Raise. The file player keeps track order in an
 * AudioTrackManager and paths and durations in a dictionary, both guarded by locking that
 * dictionary. It counts playback progress itself with a one-second timer; Begin starts its first
 * track, and Halt, which Destroy calls, disposes that timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// What a local channel plays; its events are raised on the stream control's context.
    /// </summary>
    internal abstract class StreamPlayer : IStreamPlayer
    {
        protected StreamPlayer(AudioStreamControl control, AipStream stream, IStreamCreationParameters parameters)
        {
            Control = control;
            Stream = stream;
            IsStereo = parameters.Stereo;
            Quality = parameters.Quality;
        }

        protected AudioStreamControl Control { get; }

        public IAudioStream Stream { get; }
        public bool IsStereo { get; }
        public AudioQuality Quality { get; }

        public event EventHandler Destroyed;

        /// <summary>
        /// Runs once the channel is registered.
        /// </summary>
        internal virtual void Begin()
        {
        }

        /// <summary>
        /// Stops the player's clock, when the channel goes or the service ends.
        /// </summary>
        internal virtual void Halt()
        {
        }

        /// <summary>
        /// Halt runs before Destroyed is raised, so a file player's timer is already disposed by
        /// then.
        /// </summary>
        internal virtual void Destroy()
        {
            Halt();
            Raise(() => Destroyed);
        }

        /// <summary>
        /// The handler is passed as a getter, so the event field is read when Control.Raise calls
        /// it and not when Raise is entered.
        /// </summary>
        protected void Raise(Func<EventHandler> handler)
        {
            Control.Raise(() => handler()?.Invoke(this, EventArgs.Empty));
        }

        protected void Raise(Func<TrackEventHandler> handler, AudioTrack track)
        {
            Control.Raise(() => handler()?.Invoke(this, new TrackEventArgs(track)));
        }
    }

    /// <summary>
    /// A channel of local files: the playlist (order kept by an AudioTrackManager), shuffle and
    /// repeat, and the position in the current track, which advances every second while it plays.
    /// A track the audio engine can't read is reported with ErrorMedia and skipped.
    /// </summary>
    internal class LocalFilesStreamPlayer : StreamPlayer, ILocalFilesStreamPlayer
    {
        /// <summary>
        /// _order holds the playlist order and hands out track IDs, while _files maps each ID to
        /// its path and the duration the link reported. Both change only under lock(_files).
        /// </summary>
        private readonly AudioTrackManager _order = new AudioTrackManager();
        private readonly Dictionary<Guid, Tuple<string, TimeSpan>> _files = new Dictionary<Guid, Tuple<string, TimeSpan>>();
        private readonly System.Random _shuffle = new System.Random();
        private readonly Timer _clock;
        private Guid _current = Guid.Empty;
        private TimeSpan _progress;
        private PlaybackState _state = PlaybackState.Stopped;
        private bool _repeat;
        private bool _random;
        private bool _monitor;
        /// <summary>
        /// Counts the unreadable tracks met in a row since the last track that played.
        /// </summary>
        private int _failures;

        public LocalFilesStreamPlayer(AudioStreamControl control, AipStream stream, ILocalFilesStreamCreationParameters parameters)
            : base(control, stream, parameters)
        {
            _repeat = parameters.Repeat;
            _random = parameters.Random;
            // Null InitialTracks gives an empty playlist. These tracks are added while the
            // constructor runs, so their TrackAdded events come before any caller holds the
            // player.
            foreach (var path in parameters.InitialTracks ?? new string[0])
                AddTrack(path);
            // The timer fires first one second after construction and then every second. Tick runs
            // on a timer thread and does nothing unless the player is playing.
            _clock = new Timer(_ => Tick(), null, 1000, 1000);
        }

        public event EventHandler MonitorEnabledChanged;
        public event EventHandler RepeatChanged;
        public event EventHandler RandomChanged;
        public event EventHandler StateChanged;
        public event EventHandler CurrentChanged;
        public event EventHandler ProgressChanged;
        public event TrackEventHandler TrackAdded;
        public event TrackEventHandler TrackRemoved;
        public event TrackEventHandler TrackMoved;
        public event TrackEventHandler ErrorMedia;
        public event EventHandler PlaybackError;

        public IEnumerable<AudioTrack> Tracks
        {
            get
            {
                // Walks positions 0 to Count-1 through _order and drops any position that gives no
                // track. Each AudioTrack is built anew, carrying its position at that moment.
                lock (_files)
                    return Enumerable.Range(0, _files.Count).Select(i => TrackAt(i)).Where(t => t != null).ToArray();
            }
        }

        public int TrackCount
        {
            get { lock (_files) return _files.Count; }
        }

        public bool Repeat
        {
            get => _repeat;
            set { if (_repeat == value) return; _repeat = value; Raise(() => RepeatChanged); }
        }

        public bool Random
        {
            get => _random;
            set { if (_random == value) return; _random = value; Raise(() => RandomChanged); }
        }

        public bool MonitorEnabled
        {
            get => _monitor;
            set { if (_monitor == value) return; _monitor = value; Raise(() => MonitorEnabledChanged); }
        }

        public PlaybackState State => _state;

        public AudioTrack Current
        {
            get { lock (_files) return TrackOf(_current); }
        }

        public TimeSpan Progress => _progress;

        private AudioTrack TrackAt(int position)
        {
            var metadata = _order.GetTrackMetadata(position);
            return metadata == null ? null : TrackOf(metadata.TrackID);
        }

        private AudioTrack TrackOf(Guid id)
        {
            // The position comes from _order, and the display name is the file name without its
            // extension: "song.mp3" gives "song".
            if (!_files.TryGetValue(id, out var file)) return null;
            var position = (uint)_order.GetTrackPosition(id);
            return new AudioTrack(id, position, file.Item1, Path.GetFileNameWithoutExtension(file.Item1), file.Item2);
        }

        internal override void Begin()
        {
            // Position 0 is started only when the list has tracks. An unreadable first track moves
            // on to the next one, as in Play.
            if (TrackCount > 0) StartTrack(0);
        }

        public void AddTrack(string filepath)
        {
            AudioTrack track;
            lock (_files)
            {
                // The new track goes at the end: with 3 tracks it is added at position 3, and its
                // ID is then read back from _order.
                var position = (uint)_files.Count;
                _order.AddTrack(position, Path.GetFileName(filepath));
                var id = _order.GetTrackMetadata((int)position).TrackID;
                // The link's AudioLength is stored as the duration. Play treats a duration of zero
                // or less as unreadable.
                _files[id] = Tuple.Create(filepath, Control.Link.AudioLength(filepath));
                track = TrackOf(id);
            }
            Raise(() => TrackAdded, track);
        }

        /// <summary>
        /// Removing the track that plays goes on with the one that takes its place.
        /// </summary>
        public void RemoveTrack(int position)
        {
            AudioTrack track;
            lock (_files)
            {
                track = TrackAt(position);
                if (track == null) return;
                _order.RemoveTrack(track.ID);
                _files.Remove(track.ID);
            }
            Raise(() => TrackRemoved, track);
            if (track.ID != _current) return;
            _current = Guid.Empty;
            // Example while playing 5 tracks: removing position 4 leaves 4 tracks, and Math.Min(4,
            // 3) starts the new last track. Removing position 2 starts the track that moved into
            // position 2. A paused player starts playing too, because Play sets Playing.
            if (TrackCount == 0 || _state == PlaybackState.Stopped) Stop();
            else StartTrack(Math.Min(position, TrackCount - 1));
        }

        public void MoveTracks(int[] sourceIndices, int targetIndex)
        {
            AudioTrack[] tracks;
            // All tracks are resolved against the order as it was before any move. They are then
            // sent to targetIndex, targetIndex+1 and onward in the order given; sources {4, 1}
            // with target 0 ask for the track at 4 to go to 0 and the one that was at 1 to go to
            // 1.
            lock (_files) tracks = sourceIndices.Select(TrackAt).Where(t => t != null).ToArray();
            for (var i = 0; i < tracks.Length; i++)
                Move(tracks[i], targetIndex + i);
        }

        public void MoveTrack(int sourceIndex, int targetIndex)
        {
            AudioTrack track;
            lock (_files) track = TrackAt(sourceIndex);
            if (track != null) Move(track, targetIndex);
        }

        private void Move(AudioTrack track, int target)
        {
            lock (_files)
            {
                // The target is clamped to 0..Count-1, so -2 becomes 0, and 99 in a 5-track list
                // becomes 4.
                _order.MoveTrack(track.ID, Math.Max(0, Math.Min(target, _files.Count - 1)));
                track = TrackOf(track.ID);
            }
            Raise(() => TrackMoved, track);
        }

        public void Pause()
        {
            // Pause acts only from Playing, and Resume only from Paused. In any other state they
            // change nothing.
            if (_state == PlaybackState.Playing) SetState(PlaybackState.Paused);
        }

        public void Resume()
        {
            if (_state == PlaybackState.Paused) SetState(PlaybackState.Playing);
        }

        public void Stop()
        {
            // Stop always resets progress and raises ProgressChanged. StateChanged fires only if
            // the player was not already stopped.
            _progress = TimeSpan.Zero;
            SetState(PlaybackState.Stopped);
            Raise(() => ProgressChanged);
        }

        internal override void Halt()
        {
            _clock.Dispose();
        }

        /// <summary>
        /// Resumes a paused track; a stopped player starts the current track, or the first.
        /// </summary>
        public void Start()
        {
            // A playing player is left alone. A stopped one restarts the current track from zero,
            // or position 0 when no track is current.
            if (_state == PlaybackState.Paused) Resume();
            else if (_state == PlaybackState.Stopped && TrackCount > 0) StartTrack(Current == null ? 0 : (int)Current.Position);
        }

        public void StartTrack(int trackPosition)
        {
            AudioTrack track;
            // An out-of-range position or an unknown ID finds no track and changes nothing.
            lock (_files) track = TrackAt(trackPosition);
            if (track != null) Play(track);
        }

        public void StartTrack(Guid trackId)
        {
            AudioTrack track;
            lock (_files) track = TrackOf(trackId);
            if (track != null) Play(track);
        }

        private void Play(AudioTrack track)
        {
            // Current and progress change before the readability check, so an unreadable track
            // still becomes current and raises CurrentChanged.
            _current = track.ID;
            _progress = TimeSpan.Zero;
            Raise(() => CurrentChanged);
            // Example with three unreadable tracks and Repeat off: position 0 sets _failures to 1
            // and calls Next, position 1 raises it to 2, and position 2 raises it to 3. That
            // reaches TrackCount, so the count resets and the player stops.
            if (track.Duration <= TimeSpan.Zero)
            {
                Raise(() => ErrorMedia, track);
                // Every track failing in a row stops the player instead of going round.
                if (++_failures >= TrackCount) { _failures = 0; Stop(); }
                else Next();
                return;
            }
            // A playable track clears the failure run, and the state goes to Playing even from
            // Paused.
            _failures = 0;
            SetState(PlaybackState.Playing);
            Raise(() => ProgressChanged);
        }

        /// <summary>
        /// The next track in order, or a random other one; past the last it starts again only with
        /// Repeat, else it stops.
        /// </summary>
        public void Next()
        {
            var count = TrackCount;
            if (count == 0) { Stop(); return; }
            // With no current track, -1 makes the sequential step start at position 0.
            var position = Current == null ? -1 : (int)Current.Position;
            int next;
            if (_random && count > 1)
            {
                // The draw repeats until it differs from the current position. Repeat is not
                // consulted, so random play never stops at the end. With a single track, the
                // sequential branch runs instead.
                do next = _shuffle.Next(count); while (next == position);
            }
            else
            {
                next = position + 1;
                // Example: 3 tracks at position 2 give 3, which wraps to 0 with Repeat and
                // otherwise stops the player.
                if (next >= count)
                {
                    if (!_repeat) { Stop(); return; }
                    next = 0;
                }
            }
            StartTrack(next);
        }

        public void Previous()
        {
            var count = TrackCount;
            if (count == 0) return;
            var position = Current == null ? 0 : (int)Current.Position;
            // At the first track, Repeat goes to the last track (count-1), and otherwise the first
            // track restarts. Random plays no part here.
            StartTrack(position > 0 ? position - 1 : (_repeat ? count - 1 : 0));
        }

        public void Seek(TimeSpan time)
        {
            var track = Current;
            if (track == null) return;
            // The value is clamped to 0..Duration. Seeking to 5:00 in a 3:00 track gives 3:00, and
            // while playing, the next Tick passes the end and calls Next.
            _progress = time < TimeSpan.Zero ? TimeSpan.Zero : time > track.Duration ? track.Duration : time;
            Raise(() => ProgressChanged);
        }

        private void SetState(PlaybackState state)
        {
            if (_state == state) return;
            _state = state;
            Raise(() => StateChanged);
        }

        private void Tick()
        {
            if (_state != PlaybackState.Playing) return;
            var track = Current;
            if (track == null) return;
            // Progress counts ticks, not the audio position. A 3-second track reaches 3 s on the
            // third tick, which calls Next instead of raising ProgressChanged.
            _progress += TimeSpan.FromSeconds(1);
            if (_progress >= track.Duration) Next();
            else Raise(() => ProgressChanged);
        }
    }

    /// <summary>
    /// A channel of Internet resources: the list, the one that plays and whether it plays.
    /// </summary>
    internal class OnlineStreamPlayer : StreamPlayer, IOnlineStreamPlayer
    {
        /// <summary>
        /// The list is sorted by Position at construction, and AddResource appends to it. Access is
        /// guarded by locking this list.
        /// </summary>
        private readonly List<OnlineResource> _resources;
        private OnlineResource _current;
        private bool _enabled = true;
        private bool _monitor;

        public OnlineStreamPlayer(AudioStreamControl control, AipStream stream, IOnlineStreamCreationParameters parameters)
            : base(control, stream, parameters)
        {
            // A missing or relative location gives null instead of throwing.
            Location = Uri.TryCreate(parameters.Location ?? "", UriKind.Absolute, out var uri) ? uri : null;
            _resources = (parameters.Resources ?? new OnlineResource[0]).OrderBy(r => r.Position).ToList();
            // The first resource in order is current, or null when the list is empty.
            _current = _resources.FirstOrDefault();
        }

        public event EventHandler MonitorEnabledChanged;
        public event EventHandler EnabledChanged;
        public event EventHandler CurrentChanged;
        public event EventHandler ResourcesChanged;

        public Uri Location { get; }

        public int ResourceCount
        {
            get { lock (_resources) return _resources.Count; }
        }

        public IEnumerable<OnlineResource> Resources
        {
            get { lock (_resources) return _resources.ToArray(); }
        }

        public OnlineResource Current => _current;

        public bool Enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Raise(() => EnabledChanged); }
        }

        public bool MonitorEnabled
        {
            get => _monitor;
            set { if (_monitor == value) return; _monitor = value; Raise(() => MonitorEnabledChanged); }
        }

        public void AddResource(Uri location, string name)
        {
            // Position is the count before adding, so new resources go last: with 4 resources, the
            // next one gets 4.
            lock (_resources)
                _resources.Add(new OnlineResource { Location = location.ToString(), Name = name, Position = _resources.Count });
            Raise(() => ResourcesChanged);
        }

        public void PlayResource(int positinon)
        {
            OnlineResource resource;
            // Matches the Position field, not the list index. No match leaves Current unchanged.
            lock (_resources) resource = _resources.FirstOrDefault(r => r.Position == positinon);
            Play(resource);
        }

        public void PlayResource(Guid id)
        {
            OnlineResource resource;
            lock (_resources) resource = _resources.FirstOrDefault(r => r.ID == id);
            Play(resource);
        }

        private void Play(OnlineResource resource)
        {
            if (resource == null) return;
            _current = resource;
            Raise(() => CurrentChanged);
        }

        public void Next() => Step(1);

        public void Previous() => Step(-1);

        /// <summary>
        /// Goes round the list.
        /// </summary>
        private void Step(int delta)
        {
            OnlineResource resource;
            lock (_resources)
            {
                if (_resources.Count == 0) return;
                // Adding Count keeps the left side non-negative before %, because C# keeps the
                // sign of the dividend. With 4 resources, Next from index 3 gives (3+1+4)%4 = 0,
                // and Previous from 0 gives 3. A Current not in the list has IndexOf -1, so Next
                // gives index 0.
                var index = (_resources.IndexOf(_current) + delta + _resources.Count) % _resources.Count;
                resource = _resources[index];
            }
            Play(resource);
        }
    }

    /// <summary>
    /// A channel that sends what the PC plays on one of its sound outputs.
    /// </summary>
    internal class OutputDeviceStreamPlayer : StreamPlayer, IOutputDeviceStreamPlayer
    {
        public OutputDeviceStreamPlayer(AudioStreamControl control, AipStream stream, IOutputDeviceStreamCreationParameters parameters)
            : base(control, stream, parameters)
        {
            // The output device is bound to this stream for the player's life. Destroy clears the
            // binding before the base Destroy raises Destroyed.
            SoundOutputDevice = parameters.Device;
            SoundOutputDevice.Stream = stream;
        }

        public SoundOutputDevice SoundOutputDevice { get; }

        internal override void Destroy()
        {
            SoundOutputDevice.Stream = null;
            base.Destroy();
        }
    }
}
