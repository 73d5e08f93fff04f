/*
 * Where an event's audio comes from: a file, an emitter or nothing.
 */
namespace AoComponents.Model.Events
{
    public enum TipoFuenteEvento
    {
        Nada,
        ArchivoAudio,
        Emisor,
        None
    }
}
