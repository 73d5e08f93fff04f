/*
 * States a device can report in a log entry.
 */
namespace AoComponents.Logging
{
    public enum EstadoDispositivo
    {
        Desconectado,
        Reproducido,
        NoReproducido,
        Ocupado,
        Interrumpido
    }
}
