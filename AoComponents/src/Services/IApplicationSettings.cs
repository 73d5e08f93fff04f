/*
 * Typed get and set pairs for bool, int, float and string values under string keys, where every
 * getter also takes a default value next to the key.
 */
namespace AoComponents.Services
{
    /// <summary>
    /// A key/value store of the application's loose settings.
    /// </summary>
    public interface IApplicationSettings
    {
        bool GetBool(string key, bool defaultValue);
        void SetBool(string key, bool value);
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);
        float GetFloat(string key, float defaultValue);
        void SetFloat(string key, float value);
        string GetString(string key, string defaultValue);
        void SetString(string key, string value);
    }
}
