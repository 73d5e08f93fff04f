/*
 * Stores sensor aliases in the ObjetosSerializados table: one row per sensor name, with the alias
 * kept in Datos as UTF-8 bytes. Lookups go through FindByNombre. SetAlias validates the name, then
 * adds or updates the row; RemoveAlias deletes the row. Both then save the data set's pending
 * changes inside a transaction.
 */
using System.Data;
using System.Text;

using AoComponents.Logging.Logio;
using ZenteTo;
using ZenteTo.ZenteToSetTableAdapters;
using Evbeto.AIP.IO.Sensors;

using Database = ZenteTo.ZenteToProvider;


namespace AoComponents.Services
{
    public class SensorNameProvider : ISensorNameProvider
    {
        /// <summary>
        /// Resolved through the service locator when the type is first initialized. The logger
        /// factory must be registered before this class is first used, or type initialization
        /// fails.
        /// </summary>
        private static readonly ISimpleLogger _logger = ServiceLocator.Instancia()
                                                                    .Resolve<ILogioHarvesterFactory>()
                                                                    .GetLogger(typeof(SensorNameProvider));

        private readonly ZenteToSet _dataSet;

        private ZenteToSet.ObjetosSerializadosDataTable ObjetosSerializados { get { return _dataSet.ObjetosSerializados; } }

        public SensorNameProvider(ZenteToSet dataSet)
        {
            _dataSet = dataSet;
        }

        public string GetAlias(string sensorName)
        {
            var row = ObjetosSerializados.FindByNombre(sensorName);
            // Returns null for an unknown sensor name; otherwise the stored bytes are decoded as
            // UTF-8.
            return row != null ? DecodeDataAsString(row.Datos) : null;
        }

        public bool RemoveAlias(string sensorName)
        {
            var row = ObjetosSerializados.FindByNombre(sensorName);
            if (row == null)
                return false;

            row.Delete();
            UpdateDataBase();
            return true;
        }

        public void SetAlias(string sensorName, string alias)
        {
            // Only SetAlias validates the name; GetAlias and RemoveAlias look it up as given.
            EnsureValidSensorName(sensorName);

            var row = ObjetosSerializados.FindByNombre(sensorName);
            if (row == null)
            {
                row = ObjetosSerializados.NewObjetosSerializadosRow();
                row.Nombre = sensorName;
                ObjetosSerializados.AddObjetosSerializadosRow(row);
            }

            // A null alias makes Encoding.UTF8.GetBytes throw ArgumentNullException.
            row.Datos = EncodeTextAsBytes(alias);
            UpdateDataBase();
        }

        private string DecodeDataAsString(byte[] data)
        {
            return Encoding.UTF8.GetString(data);
        }

        private byte[] EncodeTextAsBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        private void EnsureValidSensorName(string sensorName)
        {
            if (!SensorNameFieldsExtractor.IsValid(sensorName))
            {
                throw new System.ArgumentException("Sensor name is not valid", "sensorName");
            }
        }
        
        private void UpdateDataBase()
        {
            // GetChanges is taken over the whole data set, so pending changes in its other tables
            // are saved here too. A null result means there is nothing to save.
            var modified = _dataSet.GetChanges() as ZenteToSet;
            if (modified == null)
                return;

            var manager = Database.GetInstance().Adaptadores.Manager;
            // The connection is opened explicitly and closed once saved.
            manager.Connection.Open();
            using (var tran = manager.Connection.BeginTransaction())
            {
                try
                {
                    // UpdateAll writes the changed tables through the adapter manager, inside the
                    // open transaction.
                    manager.UpdateAll(modified);
                    _logger.Debug("Sensor alias table updated");
                    tran.Commit();
                }
                catch (System.Exception ex)
                {
                    // A failure is rolled back and passed on to the caller, and the changes stay
                    // pending in the data set for the next save.
                    _logger.Debug("Update sensor alias table failed: $" + ex.Message);
                    tran.Rollback();
                    manager.Connection.Close();
                    throw;
                }
                // Reached only after a commit.
                _dataSet.AcceptChanges();
            }
            // On success the connection is closed here; on failure it has already been closed
            // before the rethrow.
            manager.Connection.Close();
        }

    }
}
