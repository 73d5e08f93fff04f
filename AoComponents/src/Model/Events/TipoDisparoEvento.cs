/*
 * How an event triggers: on a level, or as a pulse timed by the audio or by a time.
 */
namespace AoComponents.Model.Events
{
    public enum TipoDisparoEvento
    {
        Nivel,
        PulsoDuracionAudio,
        PulsoDuracionTiempo
    }
}
