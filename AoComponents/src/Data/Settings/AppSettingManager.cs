using TelveRel.Data.Util;

namespace AoComponents.Data.Settings;

/// <summary>
/// Loads and saves the AppSettings, kept in the database under "appsettings".
/// </summary>
public class AppSettingManager : DataManagerBase
{
    public AppSettingManager() : base("appsettings")
    {
    }

    public static AppSettings Cargar() => new AppSettingManager().CargarDatos();

    public bool HayDatosGuardados() => GetDataFromDB() != null;

    /// <summary>
    /// The defaults when nothing was saved yet.
    /// </summary>
    public AppSettings CargarDatos()
    {
        return Desencriptar(GetDataFromDB(), out AppSettings settings) ? settings : new AppSettings();
    }

    public void GuardarDatos(AppSettings settings)
    {
        if (Encriptar(settings, out byte[] datos))
            SetDataToDB(datos);
    }
}
