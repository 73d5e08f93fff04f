using System;
using System.Data.SQLite;
using System.IO;

namespace ZenteTo
{
    /// <summary>
    /// Creates the database file and brings it up to ZenteToSet.VERSIONDATABASE with the schema
    /// script shipped in this assembly. Every statement of the script is CREATE ... IF NOT EXISTS,
    /// and the script ends by leaving PRAGMA user_version at the version it builds.
    /// </summary>
    public class DbUpgradeManager
    {
        /// <summary>
        /// Creates the folder and the database file at path with every table.
        /// </summary>
        public bool AseguraArchivoDB(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            EjecutarEsquema(path);
            return File.Exists(path);
        }

        /// <summary>
        /// The schema version stored in the file, 0 for a file no version was written to.
        /// </summary>
        public int GetVersion(string path)
        {
            using (var connection = Abrir(path))
            using (var command = new SQLiteCommand("PRAGMA user_version", connection))
                return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Adds what the file lacks of the schema; true when it is then at least at version.
        /// </summary>
        public bool Upgrade(string path, int version)
        {
            EjecutarEsquema(path);
            return GetVersion(path) >= version;
        }

        private static void EjecutarEsquema(string path)
        {
            string esquema;
            using (var stream = typeof(DbUpgradeManager).Assembly.GetManifestResourceStream("ZenteTo.Schema.sql"))
            using (var reader = new StreamReader(stream))
                esquema = reader.ReadToEnd();
            using (var connection = Abrir(path))
            using (var command = new SQLiteCommand(esquema, connection))
                command.ExecuteNonQuery();
        }

        private static SQLiteConnection Abrir(string path)
        {
            var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path }.ToString());
            connection.Open();
            return connection;
        }
    }
}
