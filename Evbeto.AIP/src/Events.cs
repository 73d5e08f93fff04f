/*
 * Declares the event delegate types used by the library's interfaces. Each takes the sender and an
 * event-argument object matching its name, following the standard .NET event pattern.
 */
namespace Evbeto.AIP
{
    #region Event Definitions

    public delegate void MessageStreamEventHandler(object sender, MessageStreamEventArgs e);
    public delegate void MessageProgressEventHandler(object sender, MessageProgressEventArgs e);
    public delegate void PingEventHandler(object sender, PingEventArgs e);
    public delegate void RemoteFileEventHandler(object sender, RemoteFileEventArgs e);
    public delegate void StreamAcceptedEventHandler(object sender, StreamAcceptedEventArgs e);
    public delegate void TimeProgressEventHandler(object sender, TimeProgressEventArgs e);
    public delegate void TrackEventHandler(object sender, TrackEventArgs e);
    public delegate void TrackProgressEventHandler(object sender, TrackProgressEventArgs e);
    /// <summary>
    /// Unlike the others, its argument parameter is named args rather than e, which matters only to
    /// callers passing named arguments.
    /// </summary>
    public delegate void TransferEventHandler(object sender, TransferEventArgs args);
    public delegate void VoipStartedEventHandler(object sender, VoipStartedEventArgs e);

    public delegate void SensorEventHandler(object sender, SensorEventArgs e);

    #endregion
}
