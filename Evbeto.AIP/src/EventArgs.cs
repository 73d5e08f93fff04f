/*
 * Event payload classes. Each constructor stores its arguments in get-only properties, so a
 * payload's properties can't be reassigned after it is built, and none of the constructors checks
 * its arguments for null. Four of the classes carry no data and only mark that something happened.
 * AudioStreamControl fills several of them, and its handlers decide which fields may be null.
 */
using System;
using System.Collections.Generic;

namespace Evbeto.AIP
{
    /// <summary>
    /// Payloads of the events declared across the device interfaces (see Events.cs and the
    /// *EventHandler files).
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(IDeviceStatus device)
        {
            Device = device;
        }

        public IDeviceStatus Device { get; }
    }

    public class DeviceStreamEventArgs : EventArgs
    {
        /// <summary>
        /// AudioStreamControl raises DeviceLeftStream with the stream the device played before and
        /// DeviceJoinedStream with the one it plays now, so a device moving from A to B gets one of
        /// each.
        /// </summary>
        public DeviceStreamEventArgs(IDeviceStatus device, IAudioStream stream)
        {
            Device = device;
            Stream = stream;
        }

        public IDeviceStatus Device { get; }
        public IAudioStream Stream { get; }
    }

    /// <summary>
    /// IDStream is the stream's number on the network (StreamNumber).
    /// </summary>
    public class AudioStreamEventArgs : EventArgs
    {
        /// <summary>
        /// AudioStreamControl raises this with a local channel on StreamCreated, DeletingStream and
        /// StreamDeleted.
        /// </summary>
        public AudioStreamEventArgs(AipStream stream)
        {
            Stream = stream;
        }

        public AipStream Stream { get; }
        /// <summary>
        /// Read from Stream on every access rather than stored, so it needs a non-null Stream.
        /// </summary>
        public uint IDStream => Stream.StreamNumber;
    }

    public class ExternalAudioStreamEventArgs : EventArgs
    {
        /// <summary>
        /// Device is the source device whose coming or going made the stream appear or disappear.
        /// </summary>
        public ExternalAudioStreamEventArgs(IDevice device, AipStream stream)
        {
            Device = device;
            Stream = stream;
        }

        public IDevice Device { get; }
        public AipStream Stream { get; }
    }

    public class ChangingAudioStreamEventArgs : EventArgs
    {
        /// <summary>
        /// CurrentStream may be null: JoinToAudioStream passes the device's current stream, which
        /// is null when the device plays none.
        /// </summary>
        public ChangingAudioStreamEventArgs(IDeviceStatus device, IAudioStream currentStream, IAudioStream nextStream)
        {
            Device = device;
            CurrentStream = currentStream;
            NextStream = nextStream;
        }

        public IDeviceStatus Device { get; }
        public IAudioStream CurrentStream { get; }
        public IAudioStream NextStream { get; }
    }

    /// <summary>
    /// A null Stream means the device released the stream of the given Type.
    /// </summary>
    public class StreamAcceptedEventArgs : EventArgs
    {
        /// <summary>
        /// Type, IsLocalStream and IsPlayingNow are passed apart from Stream so they are set even
        /// when Stream is null. A release passes BackgroundMusic, false and false; a message or
        /// event passes true and whether the link reported it playing.
        /// </summary>
        public StreamAcceptedEventArgs(IDeviceStatus device, IAudioStream stream, StreamType type, bool isLocalStream, bool isPlayingNow)
        {
            Device = device;
            Stream = stream;
            Type = type;
            IsLocalStream = isLocalStream;
            IsPlayingNow = isPlayingNow;
        }

        public IDeviceStatus Device { get; }
        public IAudioStream Stream { get; }
        public StreamType Type { get; }
        public bool IsLocalStream { get; }
        public bool IsPlayingNow { get; }
    }

    /// <summary>
    /// ID is the message's number, the DeliveryResult.ID returned when it was sent.
    /// </summary>
    public class MessageStreamEventArgs : EventArgs
    {
        public MessageStreamEventArgs(uint id)
        {
            ID = id;
        }

        public uint ID { get; }
    }

    /// <summary>
    /// ID is the event's number, the DeliveryResult.ID returned when it was sent.
    /// </summary>
    public class EventStreamEventArgs : EventArgs
    {
        public EventStreamEventArgs(uint id)
        {
            ID = id;
        }

        public uint ID { get; }
    }

    public class MessageProgressEventArgs : EventArgs
    {
    }

    public class TrackProgressEventArgs : EventArgs
    {
    }

    public class PingEventArgs : EventArgs
    {
    }

    public class SensorEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Playback progress in seconds of the stream with the given id.
    /// </summary>
    public class TimeProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Stored as given; nothing checks that CurrentSeconds stays within SecondsDuration or that
        /// either is non-negative.
        /// </summary>
        public TimeProgressEventArgs(int currentSeconds, int secondsDuration, uint id)
        {
            CurrentSeconds = currentSeconds;
            SecondsDuration = secondsDuration;
            ID = id;
        }

        public int CurrentSeconds { get; }
        public int SecondsDuration { get; }
        public uint ID { get; }
    }

    public class TrackEventArgs : EventArgs
    {
        public TrackEventArgs(AudioTrack track)
        {
            Track = track;
        }

        public AudioTrack Track { get; }
    }

    public class TransferEventArgs : EventArgs
    {
        public TransferEventArgs(ITransfer transfer)
        {
            Transfer = transfer;
        }

        public ITransfer Transfer { get; }
    }

    public class RemoteFileEventArgs : EventArgs
    {
        public RemoteFileEventArgs(IRemoteFile file)
        {
            File = file;
        }

        public IRemoteFile File { get; }
    }

    public class VoipStartedEventArgs : EventArgs
    {
        /// <summary>
        /// The sequence is stored as passed, not copied, so a lazy query is run again on each
        /// enumeration.
        /// </summary>
        public VoipStartedEventArgs(IEnumerable<IDevice> devices)
        {
            Devices = devices;
        }

        public IEnumerable<IDevice> Devices { get; }
    }
}
