/*
 * Moves rows between the SQLite programaciones table and the Programaciones table of the
 * ZenteToSet typed dataset. The adapter, the connection and a one-element command array are each
 * created lazily on first access and then shared by every operation; the connection string comes
 * from the dataConnectionString1 application setting. Reads go through Fill or GetData, which
 * point the adapter's SelectCommand at the single SELECT before loading. Writes go either through
 * the batch Update overloads, where the adapter picks INSERT, UPDATE or DELETE from each row's
 * state, or through Insert, Delete and the long Update, which load those same commands' parameters
 * by position and run them directly. The DELETE and UPDATE statements match a row only when every
 * original column value still equals what is stored.
 */
namespace ZenteTo.ZenteToSetTableAdapters {
    using System.Data;

    /// <summary>
    /// Component that exposes the table's SQL through typed methods; the DataObject attributes here
    /// and on Fill, GetData, Insert, Delete and the long Update let data-binding tools list them as
    /// the table's default select, fill, insert, delete and update operations.
    /// </summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class ProgramacionesTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Created on first read of Adapter by InitAdapter; holds the column mapping and the
        /// INSERT, UPDATE and DELETE commands, and gets its SelectCommand only when Fill or GetData
        /// runs.
        /// </summary>
        private global::System.Data.SQLite.SQLiteDataAdapter _adapter;
        
        /// <summary>
        /// Created on first read of Connection; each command built in this class is bound to
        /// whatever this field holds when that command is built, and the Connection setter rebinds
        /// commands that already exist.
        /// </summary>
        private global::System.Data.SQLite.SQLiteConnection _connection;
        
        /// <summary>
        /// Null until Transaction is assigned; the setter copies it onto the SELECT and the three
        /// write commands.
        /// </summary>
        private global::System.Data.SQLite.SQLiteTransaction _transaction;
        
        /// <summary>
        /// One-element array whose only entry is the SELECT used by Fill and GetData; built lazily
        /// by InitCommandCollection.
        /// </summary>
        private global::System.Data.SQLite.SQLiteCommand[] _commandCollection;

        /// <summary>
        /// Read only by Fill; GetData always loads into a fresh table, so this flag has no effect
        /// there.
        /// </summary>
        private bool _clearBeforeFill;

        /// <summary>
        /// Sets ClearBeforeFill to true, so a plain Fill replaces the table's contents rather than
        /// adding to them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public ProgramacionesTableAdapter() {
            this.ClearBeforeFill = true;
        }

        /// <summary>
        /// Builds the adapter on first access, so any member that reads Adapter, including the
        /// Connection and Transaction setters, triggers InitAdapter and, through it, InitConnection
        /// if no connection exists yet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected internal global::System.Data.SQLite.SQLiteDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        /// <summary>
        /// The getter creates the connection from settings on first use. The setter stores the new
        /// value before touching Adapter or CommandCollection, and that order matters: if those are
        /// still null, their lazy initializers read this.Connection and so bind to the new value;
        /// if they already exist, the checks and loop below rebind the INSERT, DELETE, UPDATE and
        /// SELECT commands. The adapter's SelectCommand is not set here, but Fill and GetData
        /// reassign it from CommandCollection[0] on every call.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal global::System.Data.SQLite.SQLiteConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                this._connection = value;
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                // The SELECT lives in CommandCollection rather than on the adapter, so it is
                // rebound here; null entries are skipped.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        this.CommandCollection[i].Connection = value;
                    }
                }
            }
        }

        /// <summary>
        /// Assigning a transaction, or null to clear it, pushes it onto the SELECT and onto the
        /// DELETE, INSERT and UPDATE commands so they all run inside it. Reading CommandCollection
        /// and Adapter here builds them first if they do not exist yet. Nothing in this class
        /// commits, rolls back or disposes the transaction; that stays with the caller who assigned
        /// it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal global::System.Data.SQLite.SQLiteTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                this._transaction = value;
                // Reaches the SELECT through CommandCollection, which its getter builds first when
                // needed.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.DeleteCommand != null))) {
                    this.Adapter.DeleteCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.InsertCommand != null))) {
                    this.Adapter.InsertCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.UpdateCommand != null))) {
                    this.Adapter.UpdateCommand.Transaction = this._transaction;
                }
            }
        }

        /// <summary>
        /// Lazily built array of query commands; index 0 is its only entry and holds the SELECT
        /// that Fill and GetData install as the adapter's SelectCommand.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected global::System.Data.SQLite.SQLiteCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }

        /// <summary>
        /// When true, Fill empties the target table before loading; when false, the loaded rows go
        /// into the table alongside the rows it already holds.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        /// <summary>
        /// Builds the adapter, its column mapping and the DELETE, INSERT and UPDATE commands with
        /// their parameters. The order of the Add calls carries meaning: Delete, Insert and the
        /// long Update write values by index, so adding, removing or reordering any Add call below
        /// shifts every later index those methods rely on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitAdapter() {
            this._adapter = new global::System.Data.SQLite.SQLiteDataAdapter();
            // Maps "Table", the result-set name DataAdapter.Fill uses when given no other name, to
            // the dataset's Programaciones table, and maps each lowercase database column to its
            // dataset column, e.g. fecha_inicio to FechaInicio; Update(dataSet) relies on the same
            // table name.
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Programaciones";
            tableMapping.ColumnMappings.Add("id", "ID");
            tableMapping.ColumnMappings.Add("inicio", "Inicio");
            tableMapping.ColumnMappings.Add("descripcion", "Descripcion");
            tableMapping.ColumnMappings.Add("fecha_inicio", "FechaInicio");
            tableMapping.ColumnMappings.Add("fecha_fin", "FechaFin");
            tableMapping.ColumnMappings.Add("dias_semana", "DiasSemana");
            tableMapping.ColumnMappings.Add("activado", "Activado");
            tableMapping.ColumnMappings.Add("uid", "Uid");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new global::System.Data.SQLite.SQLiteCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            // Optimistic-concurrency delete: the row is removed only if id and every other column
            // still hold their original values, so a row changed or removed elsewhere since it was
            // read matches nothing and the statement affects 0 rows. The nullable date columns
            // carry an IsNull flag because comparing NULL with = never succeeds: flag 1 together
            // with the IS NULL test matches a row whose original date was null, and flag 0 falls
            // through to plain equality.
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [main].[sqlite_default_schema].[programaciones] WHERE (([id] = @Origi" +
                "nal_id) AND ([inicio] = @Original_inicio) AND ([uid] = @Original_uid) AND ([des" +
                "cripcion] = @Original_descripcion) AND ((@IsNull_fecha_inicio = 1 AND [fecha_in" +
                "icio] IS NULL) OR ([fecha_inicio] = @Original_fecha_inicio)) AND ((@IsNull_fech" +
                "a_fin = 1 AND [fecha_fin] IS NULL) OR ([fecha_fin] = @Original_fecha_fin)) AND " +
                "([dias_semana] = @Original_dias_semana) AND ([activado] = @Original_activado))";
            this._adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            // Each Original_ parameter reads the row's Original version, the value as last loaded
            // or accepted, not the edited Current value, so the WHERE clause finds the row as it
            // was read.
            global::System.Data.SQLite.SQLiteParameter oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_id";
            oparam.DbType = System.Data.DbType.Int64;
            oparam.DbType = System.Data.DbType.Int64;
            oparam.SourceColumn = "id";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_inicio";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "inicio";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_uid";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "uid";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_descripcion";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "descripcion";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            // With SourceColumnNullMapping set, the adapter fills this Int32 flag itself during a
            // batch Update, as 1 when the original fecha_inicio is null and 0 otherwise; the typed
            // Delete method sets it by hand to the same values.
            oparam.ParameterName = "@IsNull_fecha_inicio";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "fecha_inicio";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            oparam.SourceColumnNullMapping = true;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_fecha_inicio";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_inicio";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            // Same flag scheme for fecha_fin, placed at index 6 so that Delete writes it through
            // Parameters[6] and its date through Parameters[7].
            oparam.ParameterName = "@IsNull_fecha_fin";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "fecha_fin";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            oparam.SourceColumnNullMapping = true;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_fecha_fin";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_fin";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_dias_semana";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "dias_semana";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_activado";
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.SourceColumn = "activado";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(oparam);
            // INSERT writes every column including id, so the key comes from the row or the caller
            // rather than from the database. These parameters set no SourceVersion, so during a
            // batch Update they take each row's Current values.
            this._adapter.InsertCommand = new global::System.Data.SQLite.SQLiteCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [main].[sqlite_default_schema].[programaciones] ([id], [inicio], [uid" +
                "], [descripcion], [fecha_inicio], [fecha_fin], [dias_semana], [activado]) VALUES" +
                " (@id, @inicio, @uid, @descripcion, @fecha_inicio, @fecha_fin, @dias_semana, @a" +
                "ctivado)";
            this._adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@id";
            oparam.DbType = System.Data.DbType.Int64;
            oparam.DbType = System.Data.DbType.Int64;
            oparam.SourceColumn = "id";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@inicio";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "inicio";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@uid";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "uid";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@descripcion";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "descripcion";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@fecha_inicio";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_inicio";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@fecha_fin";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_fin";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@dias_semana";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "dias_semana";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@activado";
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.SourceColumn = "activado";
            this._adapter.InsertCommand.Parameters.Add(oparam);
            // Parameters for this command are the new values at indexes 0 to 7 and the originals
            // at 8 to 17, in the same relative order as the DELETE's 0 to 9; e.g.
            // @IsNull_fecha_fin sits at 6 in the DELETE and at 14 here.
            this._adapter.UpdateCommand = new global::System.Data.SQLite.SQLiteCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            // id appears in the SET list as well, so a changed key is written while the original
            // id still locates the row; as with the delete, a concurrency mismatch makes the
            // statement affect 0 rows.
            this._adapter.UpdateCommand.CommandText = @"UPDATE [main].[sqlite_default_schema].[programaciones] SET [id] = @id, [inicio] = @inicio, [uid] = @uid, [descripcion] = @descripcion, [fecha_inicio] = @fecha_inicio, [fecha_fin] = @fecha_fin, [dias_semana] = @dias_semana, [activado] = @activado WHERE (([id] = @Original_id) AND ([inicio] = @Original_inicio) AND ([uid] = @Original_uid) AND ([descripcion] = @Original_descripcion) AND ((@IsNull_fecha_inicio = 1 AND [fecha_inicio] IS NULL) OR ([fecha_inicio] = @Original_fecha_inicio)) AND ((@IsNull_fecha_fin = 1 AND [fecha_fin] IS NULL) OR ([fecha_fin] = @Original_fecha_fin)) AND ([dias_semana] = @Original_dias_semana) AND ([activado] = @Original_activado))";
            this._adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@id";
            oparam.DbType = System.Data.DbType.Int64;
            oparam.DbType = System.Data.DbType.Int64;
            oparam.SourceColumn = "id";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@inicio";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "inicio";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@uid";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "uid";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@descripcion";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "descripcion";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@fecha_inicio";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_inicio";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@fecha_fin";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_fin";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@dias_semana";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "dias_semana";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@activado";
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.SourceColumn = "activado";
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            // WHERE-clause parameters begin here at index 8, each reading the row's Original
            // version.
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_id";
            oparam.DbType = System.Data.DbType.Int64;
            oparam.DbType = System.Data.DbType.Int64;
            oparam.SourceColumn = "id";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_inicio";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "inicio";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_uid";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "uid";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_descripcion";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "descripcion";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@IsNull_fecha_inicio";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "fecha_inicio";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            oparam.SourceColumnNullMapping = true;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_fecha_inicio";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_inicio";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@IsNull_fecha_fin";
            oparam.DbType = System.Data.DbType.Int32;
            oparam.DbType = System.Data.DbType.Int32;
            oparam.SourceColumn = "fecha_fin";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            oparam.SourceColumnNullMapping = true;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_fecha_fin";
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.DbType = System.Data.DbType.DateTime;
            oparam.SourceColumn = "fecha_fin";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_dias_semana";
            oparam.DbType = System.Data.DbType.String;
            oparam.SourceColumn = "dias_semana";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
            oparam = new global::System.Data.SQLite.SQLiteParameter();
            oparam.ParameterName = "@Original_activado";
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.DbType = System.Data.DbType.Boolean;
            oparam.SourceColumn = "activado";
            oparam.SourceVersion = System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(oparam);
        }

        /// <summary>
        /// Takes the connection string from the application's dataConnectionString1 setting. The
        /// connection is only created, not opened; opening is left to the adapter during Fill and
        /// Update, or to the typed command methods.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitConnection() {
            this._connection = new global::System.Data.SQLite.SQLiteConnection();
            this._connection.ConnectionString = global::ZenteTo.Properties.Settings.Default.dataConnectionString1;
        }

        /// <summary>
        /// Creates a single SELECT over all eight columns with no WHERE clause, so Fill and GetData
        /// always load the whole programaciones table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitCommandCollection() {
            this._commandCollection = new global::System.Data.SQLite.SQLiteCommand[1];
            this._commandCollection[0] = new global::System.Data.SQLite.SQLiteCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT id, inicio, uid, descripcion, fecha_inicio, fecha_fin, dias_semana, activad" +
                "o FROM programaciones";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }

        /// <summary>
        /// Fills the given table and returns the number of rows the adapter added or refreshed. The
        /// SELECT is reattached to the adapter on each call, which keeps it in step with whatever
        /// connection and transaction were last set on CommandCollection[0]. With ClearBeforeFill
        /// true, a table holding 5 rows before a fill that reads 3 ends with only those 3; with it
        /// false, the earlier rows stay as well.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(ZenteToSet.ProgramacionesDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }

        /// <summary>
        /// Runs the same query as Fill, but into a newly created table that is then returned; the
        /// table starts empty, so ClearBeforeFill plays no part.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual ZenteToSet.ProgramacionesDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            ZenteToSet.ProgramacionesDataTable dataTable = new ZenteToSet.ProgramacionesDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Sends every pending change in the table to the database: the adapter runs the INSERT for
        /// Added rows, the UPDATE for Modified rows and the DELETE for Deleted rows, skips
        /// Unchanged rows, and returns the total number of rows affected. When an UPDATE or DELETE
        /// affects 0 rows because the concurrency check failed, the adapter by default throws
        /// DBConcurrencyException. Rows that succeed have their changes accepted.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ZenteToSet.ProgramacionesDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }

        /// <summary>
        /// Updates only the dataset's Programaciones table, found by the same name the table
        /// mapping targets; other tables in the dataset are not touched.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ZenteToSet dataSet) {
            return this.Adapter.Update(dataSet, "Programaciones");
        }
        
        /// <summary>
        /// Wraps a single row in an array and hands it to the adapter, so the row's RowState alone
        /// decides which command runs; an Unchanged row sends nothing and yields 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new System.Data.DataRow[] {
                        dataRow});
        }
        
        /// <summary>
        /// Applies changes for just the given rows. These can be a subset of the table, such as
        /// only its deleted rows, which lets callers control the order in which inserts, updates
        /// and deletes reach the database.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
        
        /// <summary>
        /// Deletes by explicit original values instead of by a DataRow, reusing the adapter's
        /// DELETE command. Each argument goes into the parameter at the index where InitAdapter
        /// added it. A null uid, descripcion or dias_semana throws ArgumentNullException before any
        /// SQL runs. Returns the number of rows deleted, which is 0 when any stored value differs
        /// from the one passed, e.g. if activado was flipped after the row was read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(long Original_id, int Original_inicio, string Original_uid, string Original_descripcion, System.Nullable<System.DateTime> Original_fecha_inicio, System.Nullable<System.DateTime> Original_fecha_fin, string Original_dias_semana, bool Original_activado) {
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[0])).Value = ((long)(Original_id));
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[1])).Value = ((int)(Original_inicio));
            if ((Original_uid == null)) {
                throw new global::System.ArgumentNullException("Original_uid");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[2])).Value = ((string)(Original_uid));
            }
            if ((Original_descripcion == null)) {
                throw new global::System.ArgumentNullException("Original_descripcion");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[3])).Value = ((string)(Original_descripcion));
            }
            // Nullable date handling: a set value gives flag 0 and goes to the equality branch; no
            // value gives flag 1 and DBNull, so only a row whose fecha_inicio IS NULL matches.
            if ((Original_fecha_inicio.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[4])).Value = ((object)(0));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[5])).Value = ((System.DateTime)(Original_fecha_inicio.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[4])).Value = ((object)(1));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[5])).Value = global::System.DBNull.Value;
            }
            if ((Original_fecha_fin.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[6])).Value = ((object)(0));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[7])).Value = ((System.DateTime)(Original_fecha_fin.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[6])).Value = ((object)(1));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[7])).Value = global::System.DBNull.Value;
            }
            if ((Original_dias_semana == null)) {
                throw new global::System.ArgumentNullException("Original_dias_semana");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[8])).Value = ((string)(Original_dias_semana));
            }
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.DeleteCommand.Parameters[9])).Value = ((bool)(Original_activado));
            // Records the prior state so the finally block closes the connection only if it was
            // Closed before this call. A connection the caller opened, for instance to run several
            // calls under one Transaction, stays open afterwards. The bitwise test treats any
            // state that includes the Open flag as already open.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.DeleteCommand.Connection.Open();
            }
            int returnValue;
            // The try/finally restores the connection state even when ExecuteNonQuery throws, for
            // example on a constraint violation.
            try {
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Inserts one row from explicit values through the adapter's INSERT, filling parameters 0
        /// to 7 in the order InitAdapter added them. A null uid, descripcion or dias_semana throws
        /// ArgumentNullException; a null fecha_inicio or fecha_fin is stored as SQL NULL. Returns
        /// the number of rows inserted, normally 1; a constraint failure surfaces as an exception
        /// from ExecuteNonQuery.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(long id, int inicio, string uid, string descripcion, System.Nullable<System.DateTime> fecha_inicio, System.Nullable<System.DateTime> fecha_fin, string dias_semana, bool activado) {
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[0])).Value = ((long)(id));
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[1])).Value = ((int)(inicio));
            if ((uid == null)) {
                throw new global::System.ArgumentNullException("uid");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[2])).Value = ((string)(uid));
            }
            if ((descripcion == null)) {
                throw new global::System.ArgumentNullException("descripcion");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[3])).Value = ((string)(descripcion));
            }
            // Unlike the WHERE clauses, inserted dates need no IsNull flag: DBNull is written
            // directly as NULL.
            if ((fecha_inicio.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[4])).Value = ((System.DateTime)(fecha_inicio.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[4])).Value = global::System.DBNull.Value;
            }
            if ((fecha_fin.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[5])).Value = ((System.DateTime)(fecha_fin.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[5])).Value = global::System.DBNull.Value;
            }
            if ((dias_semana == null)) {
                throw new global::System.ArgumentNullException("dias_semana");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[6])).Value = ((string)(dias_semana));
            }
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.InsertCommand.Parameters[7])).Value = ((bool)(activado));
            // Same handling as Delete: open only when needed, and close only if the connection was
            // Closed before.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Updates one row from explicit values: the first eight arguments fill the SET list at
        /// indexes 0 to 7, and the Original_ ones fill the WHERE clause at 8 to 17. Passing the
        /// same value for id and Original_id keeps the key; a different id changes it. Returns 0
        /// when the stored row no longer equals all the originals; unlike the batch Update, no
        /// exception follows, so callers must check the count.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(long id, int inicio, string uid, string descripcion, System.Nullable<System.DateTime> fecha_inicio, System.Nullable<System.DateTime> fecha_fin, string dias_semana, bool activado, long Original_id, int Original_inicio, string Original_uid, string Original_descripcion, System.Nullable<System.DateTime> Original_fecha_inicio, System.Nullable<System.DateTime> Original_fecha_fin, string Original_dias_semana, bool Original_activado) {
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[0])).Value = ((long)(id));
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[1])).Value = ((int)(inicio));
            if ((uid == null)) {
                throw new global::System.ArgumentNullException("uid");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[2])).Value = ((string)(uid));
            }
            if ((descripcion == null)) {
                throw new global::System.ArgumentNullException("descripcion");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[3])).Value = ((string)(descripcion));
            }
            if ((fecha_inicio.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[4])).Value = ((System.DateTime)(fecha_inicio.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[4])).Value = global::System.DBNull.Value;
            }
            if ((fecha_fin.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[5])).Value = ((System.DateTime)(fecha_fin.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[5])).Value = global::System.DBNull.Value;
            }
            if ((dias_semana == null)) {
                throw new global::System.ArgumentNullException("dias_semana");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[6])).Value = ((string)(dias_semana));
            }
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[7])).Value = ((bool)(activado));
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[8])).Value = ((long)(Original_id));
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[9])).Value = ((int)(Original_inicio));
            // Original values follow the Delete method's layout shifted by 8, e.g. Original_uid is
            // index 2 there and 10 here.
            if ((Original_uid == null)) {
                throw new global::System.ArgumentNullException("Original_uid");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[10])).Value = ((string)(Original_uid));
            }
            if ((Original_descripcion == null)) {
                throw new global::System.ArgumentNullException("Original_descripcion");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[11])).Value = ((string)(Original_descripcion));
            }
            // The flag and value pairs at 12-13 and 14-15 follow the same null rule as Delete:
            // flag 0 with the date, or flag 1 with DBNull.
            if ((Original_fecha_inicio.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[12])).Value = ((object)(0));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[13])).Value = ((System.DateTime)(Original_fecha_inicio.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[12])).Value = ((object)(1));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[13])).Value = global::System.DBNull.Value;
            }
            if ((Original_fecha_fin.HasValue == true)) {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[14])).Value = ((object)(0));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[15])).Value = ((System.DateTime)(Original_fecha_fin.Value));
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[14])).Value = ((object)(1));
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[15])).Value = global::System.DBNull.Value;
            }
            if ((Original_dias_semana == null)) {
                throw new global::System.ArgumentNullException("Original_dias_semana");
            }
            else {
                ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[16])).Value = ((string)(Original_dias_semana));
            }
            ((global::System.Data.SQLite.SQLiteParameter)(this.Adapter.UpdateCommand.Parameters[17])).Value = ((bool)(Original_activado));
            // Connection handling matches Delete and Insert: open if needed, and restore Closed in
            // the finally block.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}
