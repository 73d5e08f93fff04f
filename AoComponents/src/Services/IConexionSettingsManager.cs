/*
 * Loads and returns the stored ConexionSettings in one call.
 */
using AoComponents.Data.Settings;

namespace AoComponents.Services
{
    public interface IConexionSettingsManager
    {
        ConexionSettings CargarDatos();
    }
}
