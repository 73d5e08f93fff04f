using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenteTo.ZenteToSetTableAdapters
{
    /// <summary>
    /// Reads and writes one ZenteToSet table in the database table of the same name in snake_case
    /// (DispositivosMensaje in dispositivos_mensaje, IDDispositivo in id_dispositivo). Fill reads
    /// every column; Update inserts, updates and deletes rows by their RowState, every value a
    /// parameter, keyed on id (or on the table's primary key where it has no ID), the id itself
    /// written as the DataSet made it. A closed connection is opened and closed again around each
    /// call; an open one, with any transaction begun on it, is used as it is.
    /// </summary>
    public class ZenteToTableAdapter : Component
    {
        private readonly SQLiteDataAdapter _adapter = new SQLiteDataAdapter();

        internal ZenteToTableAdapter(DataTable schema)
        {
            string table = SqlName(schema.TableName);
            var mapping = _adapter.TableMappings.Add("Table", schema.TableName);
            string[] columns = schema.Columns.Cast<DataColumn>().Select(c => SqlName(c.ColumnName)).ToArray();
            foreach (DataColumn column in schema.Columns)
                mapping.ColumnMappings.Add(SqlName(column.ColumnName), column.ColumnName);
            string key = SqlName(schema.Columns.Contains("ID") ? "ID" : schema.PrimaryKey[0].ColumnName);
            _adapter.SelectCommand = Command("SELECT * FROM [" + table + "]", new string[0], null);
            _adapter.InsertCommand = Command("INSERT INTO [" + table + "] (" + string.Join(", ", columns.Select(c => "[" + c + "]"))
                + ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c)) + ")", columns, null);
            _adapter.UpdateCommand = Command("UPDATE [" + table + "] SET " + string.Join(", ", columns.Select(c => "[" + c + "] = @" + c))
                + " WHERE [" + key + "] = @Original_" + key, columns, key);
            _adapter.DeleteCommand = Command("DELETE FROM [" + table + "] WHERE [" + key + "] = @Original_" + key, new string[0], key);
        }

        private static SQLiteCommand Command(string sql, string[] columns, string key)
        {
            var command = new SQLiteCommand(sql);
            foreach (string column in columns)
                command.Parameters.Add(new SQLiteParameter("@" + column) { SourceColumn = column });
            if (key != null)
                command.Parameters.Add(new SQLiteParameter("@Original_" + key) { SourceColumn = key, SourceVersion = DataRowVersion.Original });
            return command;
        }

        internal static string SqlName(string name) =>
            Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", "_").ToLowerInvariant();

        internal SQLiteConnection Connection
        {
            get { return _adapter.SelectCommand.Connection; }
            set
            {
                _adapter.SelectCommand.Connection = value;
                _adapter.InsertCommand.Connection = value;
                _adapter.UpdateCommand.Connection = value;
                _adapter.DeleteCommand.Connection = value;
            }
        }

        /// <summary>
        /// Adds the database's rows to the table, replacing rows already there with the same key.
        /// </summary>
        internal int FillTable(DataTable dataTable) => _adapter.Fill(dataTable);

        /// <summary>
        /// Writes the added, modified and deleted rows and accepts them; returns the rows written.
        /// </summary>
        internal int UpdateTable(DataTable dataTable) => _adapter.Update(dataTable);
    }

    public class ZenteToTableAdapter<TTable> : ZenteToTableAdapter where TTable : DataTable, new()
    {
        public ZenteToTableAdapter() : base(new TTable()) { }

        public virtual int Fill(TTable dataTable) => FillTable(dataTable);

        public virtual int Update(TTable dataTable) => UpdateTable(dataTable);

        /// <summary>
        /// Update inside a transaction of its own: every row is written, or none.
        /// </summary>
        public virtual int UpdateWithTransaction(TTable dataTable)
        {
            bool cerrada = Connection.State != ConnectionState.Open;
            if (cerrada)
                Connection.Open();
            try
            {
                using (var transaction = Connection.BeginTransaction())
                {
                    int result = Update(dataTable);
                    transaction.Commit();
                    return result;
                }
            }
            finally
            {
                if (cerrada)
                    Connection.Close();
            }
        }
    }

    public class DispositivosTableAdapter : ZenteToTableAdapter<ZenteToSet.DispositivosDataTable> { }
    public class MensajesTableAdapter : ZenteToTableAdapter<ZenteToSet.MensajesDataTable> { }
    public class DispositivosMensajeTableAdapter : ZenteToTableAdapter<ZenteToSet.DispositivosMensajeDataTable> { }
    public class RelesMensajesTableAdapter : ZenteToTableAdapter<ZenteToSet.RelesMensajesDataTable> { }
    public class EventosTableAdapter : ZenteToTableAdapter<ZenteToSet.EventosDataTable> { }
    public class DispositivosEventosTableAdapter : ZenteToTableAdapter<ZenteToSet.DispositivosEventosDataTable> { }
    public class RelesEventosTableAdapter : ZenteToTableAdapter<ZenteToSet.RelesEventosDataTable> { }
    public class ListasReproduccionTableAdapter : ZenteToTableAdapter<ZenteToSet.ListasReproduccionDataTable> { }
    public class PistasListasReproduccionTableAdapter : ZenteToTableAdapter<ZenteToSet.PistasListasReproduccionDataTable> { }
    public class HistorialInstantaneosTableAdapter : ZenteToTableAdapter<ZenteToSet.HistorialInstantaneosDataTable> { }
}
