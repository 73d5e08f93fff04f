/*
 * Shares one table of 100 stream numbers among the message, event and VoIP controls. Deliver keeps
 * the online devices that can play the type, reserves a number in PlayStreams and asks the link to
 * play. If the link throws or no device accepts, the number is freed again. Each control then
 * follows the link's StreamStarted, StreamAccepted and StreamEnded events for streams of its own
 * types, frees the number on StreamEnded and posts its public events through Raise. Cancelling
 * only asks the link to stop, so a number stays taken until the link reports the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// The streams this server plays on devices for a while (messages, events, VoIP), numbered 0..99:
    /// the number is the stream's StreamNumber and the ID callers get in DeliveryResult.
    /// </summary>
    internal class PlayStreams
    {
        /// <summary>
        /// Stream numbers run from 0 to 99 and index the slot array directly.
        /// </summary>
        public const int Limit = 100;

        /// <summary>
        /// A null slot is a free number. Every access locks the array, so opens from different
        /// controls can't take the same slot.
        /// </summary>
        private readonly AipStream[] _slots = new AipStream[Limit];

        /// <summary>
        /// MaxMessagesException when the network carries as many as it can.
        /// </summary>
        public AipStream Open(StreamType type, string name, string sourceMac)
        {
            lock (_slots)
            {
                // The lowest free number is reused: with 0 and 2 taken and 1 free, the next stream
                // gets 1.
                var number = Array.IndexOf(_slots, null);
                if (number < 0) throw new MaxMessagesException();
                // The stream number is the slot index, and each stream gets a new Guid.
                return _slots[number] = new AipStream(Guid.NewGuid(), name, sourceMac, (uint)number, type, StreamContentType.LocalFiles, true);
            }
        }

        public AipStream this[uint number]
        {
            // A number of Limit or more gives null instead of an index error, so link events with
            // an unknown number are ignored.
            get { lock (_slots) return number < Limit ? _slots[number] : null; }
        }

        public void Close(uint number)
        {
            // Expects a number below Limit; the array index throws for larger ones.
            lock (_slots) _slots[number] = null;
        }
    }

    /// <summary>
    /// Sends a stream of some types through the link and follows it: started, accepted by each
    /// device, ended (the number is free again then).
    /// </summary>
    internal abstract class PlayStreamControl : HubControl
    {
        /// <summary>
        /// The stream types this control answers for; events and IDs of streams with other types
        /// are passed over.
        /// </summary>
        private readonly StreamType[] _types;

        protected PlayStreamControl(IAipDeviceLink link, DeviceRegistry devices, PlayStreams streams, IServer server, params StreamType[] types)
            : base(link)
        {
            Devices = devices;
            Streams = streams;
            Server = server;
            _types = types;
        }

        protected DeviceRegistry Devices { get; }
        protected PlayStreams Streams { get; }
        protected IServer Server { get; }

        /// <summary>
        /// The path of an audio file the devices can play; FormatFileException for a missing name or
        /// a format they don't take, FileNotFoundException for a file that isn't there.
        /// </summary>
        protected static string CheckFile(string path)
        {
            // Checks run in order: empty name, existence, then extension. For example "Song.MP3"
            // is compared as "mp3".
            if (string.IsNullOrEmpty(path)) throw new FormatFileException();
            if (!File.Exists(path)) throw new FileNotFoundException("Audio file not found", path);
            if (!Skills.AllowedAudioExtensions.Contains(Path.GetExtension(path).TrimStart('.').ToLowerInvariant()))
                throw new FormatFileException();
            return path;
        }

        /// <summary>
        /// Plays on the online devices of the actions that can; not delivered when none takes it.
        /// </summary>
        protected DeliveryResult Deliver(StreamType type, string name, string sourceMac, IEnumerable<DeviceActions> actions,
                                         Func<IDevice, bool> canPlay, string[] files, int volume, bool repeat)
        {
            // Actions whose device is offline or whose device fails canPlay are dropped before the
            // link is asked; an empty list still opens a number and calls the link.
            var targets = actions.Where(a => Devices.DeviceByMac(a.MAC) is IDevice d && canPlay(d)).ToArray();
            // Throws MaxMessagesException when all 100 numbers are taken, before the link is
            // contacted.
            var stream = Streams.Open(type, name, sourceMac);
            string[] accepted;
            try
            {
                // The link answers with the MACs that accepted the stream.
                accepted = Link.Play(stream.StreamNumber, type, sourceMac, targets, files, volume, repeat);
            }
            catch
            {
                // The number is freed and the exception rethrown with its stack intact, so a
                // failed send leaves no slot taken.
                Streams.Close(stream.StreamNumber);
                throw;
            }
            // With no acceptance the number is freed at once, yet the result still carries it with
            // Delivered false.
            if (accepted.Length == 0) Streams.Close(stream.StreamNumber);
            return new DeliveryResult(accepted.Length > 0, stream.StreamNumber, accepted);
        }

        protected bool IsMine(int id)
        {
            // Negative IDs are ruled out before the cast to uint, where -1 would become
            // 4294967295.
            var stream = id < 0 ? null : Streams[(uint)id];
            return stream != null && _types.Contains(stream.Type);
        }

        protected bool Stop(int id)
        {
            // An ID of a stream owned by another control, or of a free number, gives false without
            // calling the link.
            if (!IsMine(id)) return false;
            // The number is not freed here; it stays taken until StreamEnded arrives from the
            // link.
            Link.StopPlaying((uint)id);
            return true;
        }

        public override void Message(uint idEvent, uint param1, uint param2, uint idStream)
        {
            var kind = (LinkEvent)idEvent;
            if (kind != LinkEvent.StreamStarted && kind != LinkEvent.StreamAccepted && kind != LinkEvent.StreamEnded) return;
            var stream = Streams[idStream];
            // A stream that is already closed or of another control's type is ignored.
            if (stream == null || !_types.Contains(stream.Type)) return;
            switch (kind)
            {
                case LinkEvent.StreamStarted:
                    OnStarted(stream);
                    break;
                case LinkEvent.StreamAccepted:
                    // param1 is the device's index in the link's device list; an offline device
                    // raises nothing, and a param2 of 1 sets the args' last flag.
                    var device = Devices.DeviceByMac(Link.Devices[param1].Mac);
                    if (device != null) OnAccepted(new StreamAcceptedEventArgs(device, stream, stream.Type, true, param2 == 1));
                    break;
                default:
                    // The slot is freed before OnEnded runs.
                    Streams.Close(idStream);
                    OnEnded(stream);
                    break;
            }
        }

        protected abstract void OnStarted(AipStream stream);

        protected virtual void OnAccepted(StreamAcceptedEventArgs e)
        {
        }

        protected abstract void OnEnded(AipStream stream);
    }

    internal class MessageStreamControl : PlayStreamControl, IMessageStreamControl
    {
        public MessageStreamControl(IAipDeviceLink link, DeviceRegistry devices, PlayStreams streams, IServer server)
            : base(link, devices, streams, server, StreamType.InstantMessage, StreamType.ScheduledMessage)
        {
        }

        public event MessageStreamEventHandler MessageStarted;
        public event MessageStreamEventHandler MessageStopped;
        public event MessageProgressEventHandler MessageProgress;
        public event StreamAcceptedEventHandler DeviceAcceptedStream;

        /// <summary>
        /// The file with its chimes before and after, if any, on the devices that play messages.
        /// </summary>
        public DeliveryResult SendMessage(IMessageStreamParameters configuracion)
        {
            // Keeps the message file even when its path is empty, so CheckFile throws
            // FormatFileException for it, and drops empty chimes: pre "", file "a.wav", post
            // "b.wav" gives ["a.wav", "b.wav"].
            var files = new[] { configuracion.PreAudioFilepath, configuracion.Filepath, configuracion.PostAudioFilepath }
                        .Where((path, i) => i == 1 || !string.IsNullOrEmpty(path)).Select(CheckFile).ToArray();
            var scheduled = configuracion.Type == MessageStreamType.Scheduled;
            // Messages are always sent with this server's MAC as their source.
            return Deliver(scheduled ? StreamType.ScheduledMessage : StreamType.InstantMessage, configuracion.Name, Server.LocalMAC,
                           configuracion.Actions, d => scheduled ? Skills.CanPlayScheduledMessages(d) : Skills.CanPlayInstantMessages(d),
                           files, configuracion.SpecialVolume, false);
        }

        /// <summary>
        /// The ID of an event or VoIP stream gives false, since this control's types are the two
        /// message types.
        /// </summary>
        public bool CancelMessage(int idMensaje) => Stop(idMensaje);

        public bool IsMessageActive(int id) => IsMine(id);

        protected override void OnStarted(AipStream stream)
        {
            Raise(() => MessageStarted?.Invoke(this, new MessageStreamEventArgs(stream.StreamNumber)));
        }

        protected override void OnAccepted(StreamAcceptedEventArgs e)
        {
            Raise(() => DeviceAcceptedStream?.Invoke(this, e));
        }

        protected override void OnEnded(AipStream stream)
        {
            Raise(() => MessageStopped?.Invoke(this, new MessageStreamEventArgs(stream.StreamNumber)));
        }
    }

    internal class EventStreamControl : PlayStreamControl, IEventStreamControl
    {
        public EventStreamControl(IAipDeviceLink link, DeviceRegistry devices, PlayStreams streams, IServer server)
            : base(link, devices, streams, server, StreamType.Event)
        {
        }

        public event EventStreamEventHandler EventStarted;
        public event EventStreamEventHandler EventStopped;

        /// <summary>
        /// An event plays a file (once or until cancelled) or, from an emitter, what the emitter
        /// sends until cancelled.
        /// </summary>
        public DeliveryResult SendEvent(IEventStreamParameters startParameters)
        {
            var fromFile = startParameters.SourceType == EventSourceType.AudioFile;
            // Only an audio-file event sends a file, and CheckFile can throw for it; other source
            // types send none.
            var files = fromFile ? new[] { CheckFile(startParameters.Source) } : new string[0];
            // For an emitter, Source is passed as the stream's source MAC. Every other source type
            // uses the server's MAC.
            var source = startParameters.SourceType == EventSourceType.Emitter ? startParameters.Source : Server.LocalMAC;
            return Deliver(StreamType.Event, startParameters.Name, source, startParameters.Actions, Skills.CanPlayEventStreams,
                           files, startParameters.SpecialVolume, fromFile && startParameters.RepeatAudio);
        }

        public bool CancelEvent(int idEvent) => Stop(idEvent);

        protected override void OnStarted(AipStream stream)
        {
            Raise(() => EventStarted?.Invoke(this, new EventStreamEventArgs(stream.StreamNumber)));
        }

        protected override void OnEnded(AipStream stream)
        {
            Raise(() => EventStopped?.Invoke(this, new EventStreamEventArgs(stream.StreamNumber)));
        }
    }

    /// <summary>
    /// One intercom call at a time from the PC's microphone to the chosen players.
    /// </summary>
    internal class VoIPStreamControl : PlayStreamControl, IVoIPStreamControl
    {
        /// <summary>
        /// The live call, or null between calls; read and written under lock(this).
        /// </summary>
        private AipStream _call;
        private string[] _devices = new string[0];

        public VoIPStreamControl(IAipDeviceLink link, DeviceRegistry devices, PlayStreams streams, IServer server)
            : base(link, devices, streams, server, StreamType.Voip)
        {
        }

        public event EventHandler MicrophoneReady;
        public event VoipStartedEventHandler VoIPStreamStarted;
        public event EventHandler VoIPStreamStopped;

        /// <summary>
        /// False while a call is on or when no device takes it.
        /// </summary>
        public bool StartVoIP(IVoIPStreamParameters startParameters)
        {
            // The check and the send happen under one lock, so two concurrent starts can't both
            // deliver a call.
            lock (this)
            {
                if (_call != null) return false;
                // Each requested MAC becomes an action with true as its flag.
                var result = Deliver(StreamType.Voip, "VoIP", Server.LocalMAC, startParameters.Devices.Select(mac => new DeviceActions(mac, true)),
                                     Skills.CanPlayVoip, new string[0], startParameters.SpecialVolume, false);
                if (!result.Delivered) return false;
                // Looked up by the number the delivery returned, which stays taken while the call
                // is on.
                _call = Streams[result.ID];
                // Only the MACs that accepted; OnStarted reports these.
                _devices = result.Devices;
                return true;
            }
        }

        public bool StopVoIP()
        {
            // False when no call is on. A true result only means the stop was asked for; _call is
            // cleared when the link reports the end.
            lock (this)
                return _call != null && Stop((int)_call.StreamNumber);
        }

        protected override void OnStarted(AipStream stream)
        {
            // Devices that went offline since the call started are left out of VoIPStreamStarted.
            var devices = _devices.Select(Devices.DeviceByMac).Where(d => d != null).ToArray();
            Raise(() => MicrophoneReady?.Invoke(this, EventArgs.Empty));
            Raise(() => VoIPStreamStarted?.Invoke(this, new VoipStartedEventArgs(devices)));
        }

        protected override void OnEnded(AipStream stream)
        {
            // Clearing the call here is what lets the next StartVoIP proceed.
            lock (this) _call = null;
            Raise(() => VoIPStreamStopped?.Invoke(this, EventArgs.Empty));
        }
    }
}
