/*
 * Reads one named section of a JSON debug settings file and converts it into a typed object. The
 * loader looks for a fixed file name in an ordered list of folders, by default the executing
 * assembly's folder and then the user profile, and uses the first copy that exists. The section
 * name comes either from the caller or from the ConfigFieldName attribute on the target class, as
 * AipGateConnection shows. When no file or section is found, Load returns null.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AoComponents.Tooling
{
    /// <summary>
    /// Load&lt;AipGateConnection&gt;() reads the "api_connection" property of the file's top-level
    /// object into this class.
    /// </summary>
    [ConfigFieldName("api_connection")]
    public class AipGateConnection
    {
        public string Address { get; set; }
        public int Port { get; set; }
        public string Protocol { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class,
      Inherited = false, AllowMultiple = true)]
    sealed class ConfigFieldNameAttribute : Attribute
    {
        private readonly string _fieldName;
        public ConfigFieldNameAttribute(string positionalString)
        {
            _fieldName = positionalString;
        }

        public string FieldName
        {
            get { return _fieldName; }
        }
    }

    public class DebugConfigLoader
    {
        private const string DefaultConfigFile = ".aipdebugrc";

        /// <summary>
        /// The assembly location is a file path; OnlyDirectoryPath turns it into its folder when
        /// the constructor normalizes the list.
        /// </summary>
        private static IEnumerable<string> DefaultFolders = new string[] {
            System.Reflection.Assembly.GetExecutingAssembly().Location,
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) };

        public DebugConfigLoader() : this(DefaultConfigFile, DefaultFolders) { }

        public DebugConfigLoader(string configFile) : this(configFile, DefaultFolders) { }

        public DebugConfigLoader(string file, IEnumerable<string> folders)
        {
            // Select is lazy, so the normalization runs again each time Folders is enumerated;
            // paths assigned later through the setter are used as given and must be folders.
            Folders = folders.Select(path => OnlyDirectoryPath(path));
            ConfigFile = file;
        }

        public IEnumerable<string> Folders { get; set; }

        public string ConfigFile { get; }

        public T Load<T>(string attribute) where T : class
        {
            EnsureNotEmptyOrNull(attribute);

            var configFilePath = FindFirstExistingFile();

            if (string.IsNullOrEmpty(configFilePath))
            {
                LogIt($"No debug config file ${ConfigFile} found");
                return null;
            }

            using (var reader = new StreamReader(configFilePath))
            {
                // The whole file must parse as one JSON object; a parse error is not caught here
                // and reaches the caller.
                var jsonObject = JObject.Parse(reader.ReadToEnd());
                
                // A missing property gives null; otherwise its members map onto T, so
                // {"api_connection": {"Address": "host", "Port": 8080}} fills Address and Port and
                // leaves Protocol null.
                var result =  jsonObject[attribute]?.ToObject<T>();

                if (result == null)
                    LogIt($"No {attribute} field found in {configFilePath}");

                return result;
            }
        }

        private void EnsureNotEmptyOrNull(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("No attribute name defined");
        }

        public T Load<T>() where T : class
        {
            var attribute = typeof(T).GetCustomAttribute<ConfigFieldNameAttribute>();
            // A class without the attribute passes a null name, which makes EnsureNotEmptyOrNull
            // throw ArgumentException.
            return Load<T>(attribute?.FieldName);
        }
        private string FindFirstExistingFile()
        {
            // Folders are tried in order, so a file beside the assembly wins over one in the user
            // profile; the result is null when none exists.
            return Folders
              .Select(folder => Path.Combine(folder, ConfigFile))
              .FirstOrDefault(path => File.Exists(path));
        }

        private static string OnlyDirectoryPath(string folderOrFilePath)
        {
            return File.Exists(folderOrFilePath) ? Path.GetDirectoryName(folderOrFilePath)
              : folderOrFilePath;
        }

        private static void LogIt(string message)
        {
        }
    }
}
