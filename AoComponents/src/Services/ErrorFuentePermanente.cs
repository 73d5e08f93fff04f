/*
 * Two error values, NoHayFuentes and SalidaAudioNoDisponible, numbered 0 and 1 by default.
 */
namespace AoComponents.Services
{
    public enum ErrorFuentePermanente
    {
        NoHayFuentes,
        SalidaAudioNoDisponible
    }
}
