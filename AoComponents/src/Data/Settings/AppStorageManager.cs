/*
 * Keeps string values by key in one dictionary, loaded once from the "appstorage" blob and
 * rewritten whole on every set. The typed getters and setters keep bools, ints and floats as
 * strings, with numbers in the invariant culture, and parse them back on read. Every access to the
 * dictionary locks on it.
 */
using System.Collections.Generic;
using System.Globalization;
using AoComponents.Services;
using TelveRel.Data.Util;

namespace AoComponents.Data.Settings;

/// <summary>
/// The loose settings (volumes, latency, remembered user names...), kept together in the
/// database under "appstorage".
/// </summary>
public class AppStorageManager : DataManagerBase, IApplicationSettings
{
    private static AppStorageManager s_instance;
    private readonly Dictionary<string, string> _valores;

    private AppStorageManager() : base("appstorage")
    {
        // A missing blob, or one that fails to deserialize, starts an empty dictionary.
        if (!Desencriptar(GetDataFromDB(), out _valores))
            _valores = new Dictionary<string, string>();
    }

    public static AppStorageManager GetInstance() => s_instance ??= new AppStorageManager();

    public bool GetBool(string key, bool defaultValue) => bool.Parse(GetString(key, defaultValue.ToString()));

    public void SetBool(string key, bool value) => SetString(key, value.ToString());

    public int GetInt(string key, int defaultValue)
        => int.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

    public void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

    public float GetFloat(string key, float defaultValue)
        => float.Parse(GetString(key, defaultValue.ToString("R", CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);

    /// <summary>
    /// The "R" format writes enough digits for float.Parse in GetFloat to give back the same value.
    /// </summary>
    public void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));

    public string GetString(string key, string defaultValue)
    {
        lock (_valores)
            return _valores.TryGetValue(key, out string value) ? value : defaultValue;
    }

    public void SetString(string key, string value)
    {
        lock (_valores)
        {
            // Saving inside the lock means two concurrent sets can't write their blobs out of
            // order.
            _valores[key] = value;
            if (Encriptar(_valores, out byte[] datos))
                SetDataToDB(datos);
        }
    }
}
