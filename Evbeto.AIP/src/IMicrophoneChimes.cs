namespace Evbeto.AIP
{
    /// <summary>
    /// Chime files played around a microphone message or VoIP call, used only when the microphone
    /// supports MicrophoneFeatures.Chimes.
    /// </summary>
    public interface IMicrophoneChimes
    {
        /// <summary>
        /// Mensage audio que se emite antes de la locución desde el microfono
        /// </summary>
        string MessagePreviousAudio { get; }
        /// <summary>
        /// Mensaje audio que se emite tras la locución desde el microfono
        /// </summary>
        string MessagePostAudio { get; }

        /// <summary>
        /// Archivo audio que se emite antes de iniciar la llamada VoIP desde el microfono
        /// </summary>
        string VoIPPreviousAudio { get; }
        /// <summary>
        /// Archivo audio que se emite tras terminar la llamada VoIP desde el microfono
        /// </summary>
        string VoIPPostAudio { get; }
    }
}
