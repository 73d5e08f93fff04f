namespace Evbeto.AIP
{
    /// <summary>
    /// Starts and cancels event streams; the start and stop of each event are reported through the
    /// two events below.
    /// </summary>
    public interface IEventStreamControl
    {
        /// <summary>
        /// The DeliveryResult reports whether the event could be sent; the id passed to CancelEvent
        /// identifies an event started here.
        /// </summary>
        DeliveryResult SendEvent(IEventStreamParameters startParameters);
        bool CancelEvent(int idEvent);

        event EventStreamEventHandler EventStarted;
        event EventStreamEventHandler EventStopped;
    }

    /// <summary>
    /// Event start settings; an empty Actions array targets every device.
    /// </summary>
    public interface IEventStreamParameters
    {
        /// <summary>
        /// Define la lista de dispositivos objetivo (vacia para todos los dispositivos)
        /// </summary>
        DeviceActions[] Actions { get; }
        /// <summary>
        /// Nombre de la stream
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Tipo de fuente del audio
        /// </summary>
        EventSourceType SourceType { get; }

        /// <summary>
        /// Definición de la fuente del audio
        /// </summary>
        string Source { get; }
        /// <summary>
        /// Calidad del audio
        /// </summary>
        AudioQuality Quality { get; }
        /// <summary>
        /// Audio en bucle continuo
        /// </summary>
        bool RepeatAudio { get; }
        /// <summary>
        /// Volumen que se activa con el evento
        /// </summary>
        int SpecialVolume { get; }
    }
}
