using System;
using System.Globalization;
using System.Linq;

namespace AoComponents.Data.Settings;

/// <summary>
/// The program's options, loaded and saved whole by AppSettingManager.
/// </summary>
[Serializable]
public class AppSettings : IComparable
{
    private static readonly string[] CulturasDisponibles = { "es", "en", "pt", "fr", "pl" };

    public bool AutoRun;
    public string Cultura = "es";
    public bool GuardarWorkspace = true;
    public bool MensajesProgramadosHabilitados = true;
    public bool EventosHabilitados = true;
    public bool ProgramacionAccionesHabilitadas = true;
    public bool MinimizarAreaNotificaciones;
    public bool MinimizarNoCerrar;
    public string NombreServidor = "";
    public string Password = "";
    public bool PasswordActivado;
    public bool PasswordEntrada;
    public bool PasswordSalida;
    public bool PermitirVoipSinPassword = true;
    public bool UserLoggerActivo = true;

    /// <summary>
    /// The culture itself when the program has its language, else Spanish.
    /// </summary>
    public static CultureInfo SeleccionarCulturaCorrecta(CultureInfo cultura)
    {
        return CulturasDisponibles.Contains(cultura.TwoLetterISOLanguageName.ToLower())
            ? cultura
            : new CultureInfo(CulturasDisponibles[0]);
    }

    /// <summary>
    /// 0 when every option is the same, 1 otherwise.
    /// </summary>
    public int CompareTo(object otro)
    {
        if (!(otro is AppSettings x))
            throw new ArgumentException("El objeto a comparar no es de tipo AppSettings");

        return GetType().GetFields().All(f => Equals(f.GetValue(this), f.GetValue(x))) ? 0 : 1;
    }
}
