using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;

namespace ZenteTo.ZenteToSetTableAdapters
{
    /// <summary>
    /// Loads and saves every table of a ZenteToSet through one adapter per table, all on one
    /// connection.
    /// </summary>
    public class TableAdapterManager : Component
    {
        private readonly SQLiteConnection _connection;
        private readonly ProgramacionesTableAdapter _programaciones;
        private readonly Dictionary<string, ZenteToTableAdapter> _adapters = new Dictionary<string, ZenteToTableAdapter>();

        internal TableAdapterManager(SQLiteConnection connection, ProgramacionesTableAdapter programaciones)
        {
            _connection = connection;
            _programaciones = programaciones;
            Connection = new ManagerConnection(connection);
            foreach (DataTable table in new ZenteToSet().Tables)
                if (table.TableName != "Programaciones")
                    _adapters[table.TableName] = new ZenteToTableAdapter(table) { Connection = connection };
        }

        public ManagerConnection Connection { get; }

        /// <summary>
        /// Writes the pending changes of every table, parents first, and accepts them. Runs in the
        /// transaction the caller began on Connection; on a closed connection it opens it, writes
        /// everything in a transaction of its own and closes it again.
        /// </summary>
        public int UpdateAll(ZenteToSet dataSet)
        {
            bool cerrada = _connection.State != ConnectionState.Open;
            if (cerrada)
                _connection.Open();
            try
            {
                using (var transaction = cerrada ? _connection.BeginTransaction() : null)
                {
                    int result = 0;
                    foreach (DataTable table in dataSet.Tables)
                        result += table.TableName == "Programaciones"
                            ? _programaciones.Update(dataSet.Programaciones)
                            : _adapters[table.TableName].UpdateTable(table);
                    transaction?.Commit();
                    return result;
                }
            }
            finally
            {
                if (cerrada)
                    _connection.Close();
            }
        }

        /// <summary>
        /// Loads every table from the database, parents first.
        /// </summary>
        internal void FillAll(ZenteToSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
                if (table.TableName == "Programaciones")
                    _programaciones.Fill(dataSet.Programaciones);
                else
                    _adapters[table.TableName].FillTable(table);
        }
    }

    /// <summary>
    /// The manager's connection as its callers use it: each save opens it, begins a transaction
    /// and closes it again.
    /// </summary>
    public class ManagerConnection
    {
        private readonly SQLiteConnection _connection;

        internal ManagerConnection(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public void Open() => _connection.Open();

        public SQLiteTransaction BeginTransaction() => _connection.BeginTransaction();

        public void Close() => _connection.Close();
    }
}
