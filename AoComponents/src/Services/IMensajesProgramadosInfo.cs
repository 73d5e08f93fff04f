/*
 * Reports whether a duration limit is supported for scheduled messages.
 */
namespace AoComponents.Services
{
    public interface IMensajesProgramadosInfo
    {
        bool SoportaDuracionLimite { get; }
    }
}
