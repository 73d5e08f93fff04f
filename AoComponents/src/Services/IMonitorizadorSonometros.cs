/*
 * Returns the EstadisticasSonometro kept for the device with a given MAC.
 */
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IMonitorizadorSonometros
    {
        EstadisticasSonometro EstadisticasPorMac(string mac);
    }
}
