namespace Evbeto.AIP
{
    /// <summary>
    /// Sends and cancels message streams and reports their start, stop, progress and device
    /// acceptance.
    /// </summary>
    public interface IMessageStreamControl
    {
        event MessageStreamEventHandler MessageStarted;
        event MessageStreamEventHandler MessageStopped;

        event MessageProgressEventHandler MessageProgress;

        event StreamAcceptedEventHandler DeviceAcceptedStream;

        /// <summary>
        /// Returns false when the id does not match a message that can be cancelled.
        /// </summary>
        bool CancelMessage(int idMensaje);
        DeliveryResult SendMessage(IMessageStreamParameters configuracion);
        bool IsMessageActive(int id);
    }

    /// <summary>
    /// Message settings; an empty Actions array targets every device.
    /// </summary>
    public interface IMessageStreamParameters
    {
        MessageStreamType Type { get; }

        /// define las acciones que la stream va a realizar en el dispositivo destino (vacía para todas)
        DeviceActions[] Actions { get; }

        /// <summary>
        /// Nombre de la stream
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Ruta del archivo que define esta stream (path absoluto o UNC)
        /// </summary>
        string Filepath { get; }

        /// <summary>
        /// Opciones de codificación/decodificación de la stream
        /// </summary>
        AudioQuality Quality { get; }

        /// <summary>
        /// Volumen que se activa con el evento
        /// </summary>
        int SpecialVolume { get; }

        /// <summary>
        /// Optional audio played before and after the message file.
        /// </summary>
        string PreAudioFilepath { get; }
        string PostAudioFilepath { get; }
    }
}
