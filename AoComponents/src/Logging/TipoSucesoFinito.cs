/*
 * Kinds of lasting occurrence: scheduled or instant message, event, voice.
 */
namespace AoComponents.Logging
{
    public enum TipoSucesoFinito
    {
        MensajeProgramado,
        MensajeInstantaneo,
        Evento,
        Voz
    }
}
