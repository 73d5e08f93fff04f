/*
 * Defines the shared enumerations for the library's interfaces. They cover initialization
 * failures, latency, message stream and stream kinds, playback, SIP, transfer and update states,
 * stream errors, power sources and screensaver delays.
 */
namespace Evbeto.AIP
{
    public enum InitializationError
    {
        None,
        CommunicationsBasePort,
        CommunicationsAltPorts,
        StreamsAltPorts,
        MulticastGroup,
        /// <summary>
        /// Unknown is set to 0x0100 (256), apart from the other members, which count up from None =
        /// 0 to MulticastGroup = 4.
        /// </summary>
        Unknown = 0x0100
    }

    public enum LatencyLevel
    {
        High,
        Medium,
        Low
    }

    public enum MessageStreamType { None, Normal, Scheduled };

    /// <summary>
    /// Playing, Stopped and Paused take 0, 1 and 2, while Unknown is set to 0x80 (128).
    /// </summary>
    public enum PlaybackState { Playing, Stopped, Paused, Unknown = 0x80 }

    public enum PowerSourceKind
    {
        Poe7W,
        Poe15W,
        Poe30W,
        Poe45W,
        Poe60W,
        Psu24v7W,
        Psu24v15W,
        Psu24v30W,
        Psu24v45W,
        Psu24v60W,
        Psu24v75W,
        Unknown
    }

    /// <summary>
    /// Stored as a byte, the values are sequential codes and not minute counts: FiveMinutes is 3
    /// and TwoHours is 7.
    /// </summary>
    public enum ScreensaverDelay : byte
    {
        Disabled = 0x00,
        OneMinute = 0x01,
        TwoMinutes = 0x02,
        FiveMinutes = 0x03,
        TenMinutes = 0x04,
        TwentyMinutes = 0x05,
        OneHour = 0x06,
        TwoHours = 0x07
    }

    public enum SipState
    {
        Disconnected,
        Registering,
        Registered,
        CallInProgress,
        Error,
        /// <summary>
        /// The SIP server refused the credentials (401).
        /// </summary>
        NOK401
    }

    public enum StreamContentType { LocalFiles, Online, Unknown, SoundOutputDevice };

    public enum StreamError { Unknown, NoPortsAvailable, MaxStreams, FilepathNotFound };

    public enum StreamType
    {
        BackgroundMusic,
        Voip,
        Video,
        ScheduledMessage,
        Event,
        InstantMessage,
        Sip,
        Unknown
    };

    public enum TransferState
    {
        Canceled,
        Paused,
        Queued,
        InProgress,
        Completed,
        Error
    }

    public enum UpdateState
    {
        Uploading,
        Updating,
        CheckingFile,
        Rebooting,
        UpdateCompleted,
        Error
    }
}
