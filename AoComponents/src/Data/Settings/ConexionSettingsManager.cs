using AoComponents.Services;
using TelveRel.Data.Util;

namespace AoComponents.Data.Settings;

/// <summary>
/// Loads and saves the ConexionSettings, kept in the database under "conexion".
/// </summary>
public class ConexionSettingsManager : DataManagerBase, IConexionSettingsManager
{
    public ConexionSettingsManager() : base("conexion")
    {
    }

    public static ConexionSettings Cargar() => new ConexionSettingsManager().CargarDatos();

    /// <summary>
    /// The defaults when nothing was saved yet.
    /// </summary>
    public ConexionSettings CargarDatos()
    {
        return Desencriptar(GetDataFromDB(), out ConexionSettings settings) ? settings : new ConexionSettings();
    }

    public void GuardarDatos(ConexionSettings settings)
    {
        if (Encriptar(settings, out byte[] datos))
            SetDataToDB(datos);
    }
}
