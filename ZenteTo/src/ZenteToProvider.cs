using System.Data;
using System.Data.SQLite;
using System.IO;
using ZenteTo.Providers;

namespace ZenteTo
{
    /// <summary>
    /// The program's one access to its database: the DataSet every part shares, the adapters that
    /// load and save it, the data folder, and new connections for the queries run beside them.
    /// </summary>
    public class ZenteToProvider : IDbConnectionFactory
    {
        private static ZenteToProvider _instance;
        private readonly string _connectionString;

        private ZenteToProvider(ZenteToSet dataSet, string rutaDatos)
        {
            DataSet = dataSet;
            Directorio = Path.GetDirectoryName(rutaDatos);
            // BinaryGUID=False keeps Guids as text, so they read back into the DataSet's Guid columns.
            _connectionString = new SQLiteConnectionStringBuilder { DataSource = rutaDatos, BinaryGUID = false }.ToString();
            Adaptadores = new Adaptadores(_connectionString);
        }

        /// <summary>
        /// Makes the provider of the database file at rutaDatos. Nothing is opened yet: the file
        /// may not exist until DbUpgradeManager creates it.
        /// </summary>
        public static ZenteToProvider Inicializar(ZenteToSet dataSet, string rutaDatos)
        {
            _instance = new ZenteToProvider(dataSet, rutaDatos);
            return _instance;
        }

        public static ZenteToProvider GetInstance() => _instance;

        public ZenteToSet DataSet { get; }

        /// <summary>
        /// The folder of the database file, which also holds the program's other data files.
        /// </summary>
        public string Directorio { get; }

        public Adaptadores Adaptadores { get; }

        /// <summary>
        /// Loads every table from the database. Constraints are checked once all tables are in.
        /// </summary>
        public void CargarDataSet()
        {
            DataSet.EnforceConstraints = false;
            try
            {
                Adaptadores.Manager.FillAll(DataSet);
            }
            finally
            {
                DataSet.EnforceConstraints = true;
            }
        }

        /// <summary>
        /// A new, closed connection to the database, which the caller disposes.
        /// </summary>
        public IDbConnection GetConnection() => new SQLiteConnection(_connectionString);
    }
}
