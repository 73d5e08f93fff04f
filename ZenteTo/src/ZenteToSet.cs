/*
 * Builds, in one constructor, the in-memory schema of the program's SQLite data: a fixed list of
 * typed tables, then the relations between them. Each table subclass passes its columns to a
 * shared generic base, which makes the typed row through a factory delegate and sets up the ID key
 * and counter. Each row subclass reads and writes its columns through helpers that turn DBNull
 * into default values and null into DBNull. Parent and child accessors build relation names from
 * two table names, so they work only while the names given to Relate match each table's TableName.
 * A few tables also re-raise row events as typed events that carry the typed row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZenteTo
{
    /// <summary>
    /// Typed DataSet of the program's SQLite database: one table per database table, relations
    /// named Parent_Child whose foreign keys cascade deletes to the children. Row and table
    /// members find their columns and relations by name, so the copies made by GetChanges work
    /// as well as the live DataSet. Ids are made here: every ID column counts up from the highest
    /// id loaded, and the adapters write it.
    /// </summary>
    public partial class ZenteToSet : DataSet
    {
        /// <summary>
        /// Version of the database schema this build expects (PRAGMA user_version).
        /// </summary>
        public const int VERSIONDATABASE = 1;

        /// <summary>
        /// Tables are added before any relation is made because Relate finds both tables by name,
        /// and Tables[name] gives null for a table not yet added, which would make Relate fail on
        /// its Columns lookup.
        /// </summary>
        public ZenteToSet()
        {
            DataSetName = "ZenteToSet";
            // Parents come before their children, which is also the order tables are loaded and saved in.
            Tables.AddRange(new DataTable[] {
                new DispositivosDataTable(), new AreasDataTable(), new DispositivosAreasDataTable(),
                new GruposDataTable(), new DispositivosGruposDataTable(),
                new MensajesDataTable(), new DispositivosMensajeDataTable(), new RelesMensajesDataTable(),
                new EventosDataTable(), new DispositivosEventosDataTable(), new RelesEventosDataTable(),
                new CanalesDataTable(), new DispositivosCanalesDataTable(), new PistasCanalesDataTable(),
                new ListasReproduccionDataTable(), new PistasListasReproduccionDataTable(),
                new HistorialInstantaneosDataTable(), new ObjetosSerializadosDataTable(),
                new ProgramacionesDataTable(), new AccionesCambioCanalDataTable(), new AccionesCambioVolumenDataTable(),
                new AccionesCambioEmisorDataTable(), new AccionesSilenciarCanalDataTable(),
                new DispositivosAccionesCambioCanalDataTable(), new DispositivosAccionesCambioVolumenDataTable(),
                new DispositivosAccionesCambioEmisorDataTable(), new DispositivosAccionesSilenciarCanalDataTable() });
            // Each call names its relation Parent_Child, here Areas_DispositivosAreas, the same
            // string that DispositivosAreasRow.AreasRow and AreasRow.GetDispositivosAreasRows
            // build from their TableName; renaming a table means these strings must still agree.
            Relate("Areas", "DispositivosAreas", "IDArea");
            // DispositivosAreas has two parents, so deleting either an area or a device deletes
            // the link rows that name it.
            Relate("Dispositivos", "DispositivosAreas", "IDDispositivo");
            Relate("Grupos", "DispositivosGrupos", "IDGrupo");
            Relate("Dispositivos", "DispositivosGrupos", "IDDispositivo");
            Relate("Mensajes", "DispositivosMensaje", "IDMensaje");
            Relate("Dispositivos", "DispositivosMensaje", "IDDispositivo");
            Relate("Mensajes", "RelesMensajes", "IDMensaje");
            Relate("Dispositivos", "RelesMensajes", "IDDispositivo");
            // Eventos is a child of Dispositivos through its own IDDispositivo and a parent of
            // DispositivosEventos and RelesEventos, so deleting a device cascades two levels: its
            // events go, and with each event its link and relay rows, even rows naming other
            // devices.
            Relate("Dispositivos", "Eventos", "IDDispositivo");
            Relate("Eventos", "DispositivosEventos", "IDEvento");
            Relate("Dispositivos", "DispositivosEventos", "IDDispositivo");
            Relate("Eventos", "RelesEventos", "IDEvento");
            Relate("Dispositivos", "RelesEventos", "IDDispositivo");
            // Deleting a channel deletes its DispositivosCanales and PistasCanales rows; the
            // relation made after the loop adds the channel-change actions that name it.
            Relate("Canales", "DispositivosCanales", "IDCanal");
            Relate("Dispositivos", "DispositivosCanales", "IDDispositivo");
            Relate("Canales", "PistasCanales", "IDCanal");
            // Playlists relate only to their own tracks, so no device or channel delete reaches
            // them.
            Relate("ListasReproduccion", "PistasListasReproduccion", "IDListaReproduccion");
            // Each pass makes three relations; for AccionesCambioVolumen they are
            // Programaciones_AccionesCambioVolumen,
            // AccionesCambioVolumen_DispositivosAccionesCambioVolumen and
            // Dispositivos_DispositivosAccionesCambioVolumen. The link tables must therefore be
            // named as the action table with Dispositivos in front, and every one of them must
            // have IDAccion and IDDispositivo columns.
            foreach (string accion in new[] { "AccionesCambioCanal", "AccionesCambioVolumen", "AccionesCambioEmisor", "AccionesSilenciarCanal" })
            {
                // Deleting a Programaciones row deletes its actions of all four kinds, and through
                // the next relation the device rows of each of those actions.
                Relate("Programaciones", accion, "IDProgramacion");
                Relate(accion, "Dispositivos" + accion, "IDAccion");
                Relate("Dispositivos", "Dispositivos" + accion, "IDDispositivo");
            }
            // Only channel-change actions name a channel, so this relation stays outside the loop;
            // deleting a Canales row also deletes the AccionesCambioCanal rows that switch to it,
            // with their DispositivosAccionesCambioCanal rows.
            Relate("Canales", "AccionesCambioCanal", "IDCanal");
            // AccionesCambioEmisor names one device directly besides its
            // DispositivosAccionesCambioEmisor rows, so deleting that device deletes those actions
            // and, by cascade, all of their link rows, including rows for other devices.
            Relate("Dispositivos", "AccionesCambioEmisor", "IDDispositivo");
        }

        /// <summary>
        /// With createConstraints true, the relation adds a unique constraint on the parent's ID
        /// and a foreign key on the child column; the foreign key's default rules cascade both
        /// deletes and changes of the parent ID, so renumbering a parent rewrites its children's
        /// column. While EnforceConstraints is on, a child value that matches no parent ID throws,
        /// and a DBNull child value is accepted.
        /// </summary>
        private void Relate(string parent, string child, string column)
        {
            // The relation's foreign key constraint deletes the child rows with their parent.
            Relations.Add(parent + "_" + child, Tables[parent].Columns["ID"], Tables[child].Columns[column], true);
        }

        /// <summary>
        /// Each accessor looks its table up by name and casts it on every call; none holds a
        /// reference of its own.
        /// </summary>
        public DispositivosDataTable Dispositivos => (DispositivosDataTable)Tables["Dispositivos"];
        public AreasDataTable Areas => (AreasDataTable)Tables["Areas"];
        public DispositivosAreasDataTable DispositivosAreas => (DispositivosAreasDataTable)Tables["DispositivosAreas"];
        public GruposDataTable Grupos => (GruposDataTable)Tables["Grupos"];
        public DispositivosGruposDataTable DispositivosGrupos => (DispositivosGruposDataTable)Tables["DispositivosGrupos"];
        public MensajesDataTable Mensajes => (MensajesDataTable)Tables["Mensajes"];
        public DispositivosMensajeDataTable DispositivosMensaje => (DispositivosMensajeDataTable)Tables["DispositivosMensaje"];
        public RelesMensajesDataTable RelesMensajes => (RelesMensajesDataTable)Tables["RelesMensajes"];
        public EventosDataTable Eventos => (EventosDataTable)Tables["Eventos"];
        public DispositivosEventosDataTable DispositivosEventos => (DispositivosEventosDataTable)Tables["DispositivosEventos"];
        public RelesEventosDataTable RelesEventos => (RelesEventosDataTable)Tables["RelesEventos"];
        public CanalesDataTable Canales => (CanalesDataTable)Tables["Canales"];
        public DispositivosCanalesDataTable DispositivosCanales => (DispositivosCanalesDataTable)Tables["DispositivosCanales"];
        public PistasCanalesDataTable PistasCanales => (PistasCanalesDataTable)Tables["PistasCanales"];
        public ListasReproduccionDataTable ListasReproduccion => (ListasReproduccionDataTable)Tables["ListasReproduccion"];
        public PistasListasReproduccionDataTable PistasListasReproduccion => (PistasListasReproduccionDataTable)Tables["PistasListasReproduccion"];
        public HistorialInstantaneosDataTable HistorialInstantaneos => (HistorialInstantaneosDataTable)Tables["HistorialInstantaneos"];
        /// <summary>
        /// ObjetosSerializados has no ID column; it and HistorialInstantaneos take part in no
        /// relation, so no cascade ever reaches their rows.
        /// </summary>
        public ObjetosSerializadosDataTable ObjetosSerializados => (ObjetosSerializadosDataTable)Tables["ObjetosSerializados"];
        public ProgramacionesDataTable Programaciones => (ProgramacionesDataTable)Tables["Programaciones"];
        public AccionesCambioCanalDataTable AccionesCambioCanal => (AccionesCambioCanalDataTable)Tables["AccionesCambioCanal"];
        public AccionesCambioVolumenDataTable AccionesCambioVolumen => (AccionesCambioVolumenDataTable)Tables["AccionesCambioVolumen"];
        public AccionesCambioEmisorDataTable AccionesCambioEmisor => (AccionesCambioEmisorDataTable)Tables["AccionesCambioEmisor"];
        public AccionesSilenciarCanalDataTable AccionesSilenciarCanal => (AccionesSilenciarCanalDataTable)Tables["AccionesSilenciarCanal"];
        public DispositivosAccionesCambioCanalDataTable DispositivosAccionesCambioCanal => (DispositivosAccionesCambioCanalDataTable)Tables["DispositivosAccionesCambioCanal"];
        public DispositivosAccionesCambioVolumenDataTable DispositivosAccionesCambioVolumen => (DispositivosAccionesCambioVolumenDataTable)Tables["DispositivosAccionesCambioVolumen"];
        public DispositivosAccionesCambioEmisorDataTable DispositivosAccionesCambioEmisor => (DispositivosAccionesCambioEmisorDataTable)Tables["DispositivosAccionesCambioEmisor"];
        public DispositivosAccionesSilenciarCanalDataTable DispositivosAccionesSilenciarCanal => (DispositivosAccionesSilenciarCanalDataTable)Tables["DispositivosAccionesSilenciarCanal"];

        #region Base table, row and event types

        /// <summary>
        /// A table of typed rows, enumerable for LINQ. The columns are given as name and type
        /// pairs; an ID column counts up from 1, or from the highest id loaded into it.
        /// </summary>
        public abstract class ZenteToDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
        {
            /// <summary>
            /// Makes the row subclass for a builder; NewRowFromBuilder calls it for every row this
            /// table creates.
            /// </summary>
            private readonly Func<DataRowBuilder, TRow> _newRow;

            /// <summary>
            /// columns is a flat list of name and type pairs, so its length must be even: for
            /// Areas, "ID", typeof(long), "Nombre", typeof(string) gives two columns. An odd count
            /// fails on columns[i + 1], and a pair in the wrong order fails its cast.
            /// </summary>
            protected ZenteToDataTable(string name, Func<DataRowBuilder, TRow> newRow, params object[] columns)
            {
                TableName = name;
                _newRow = newRow;
                for (int i = 0; i < columns.Length; i += 2)
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
                // Columns[name] gives null when the name is absent, which is how
                // ObjetosSerializados, whose columns are Nombre and Datos, gets neither a key nor
                // a counter here.
                DataColumn id = Columns["ID"];
                if (id != null)
                {
                    // With AutoIncrement on, NewRow fills ID itself, and storing a larger id moves
                    // the counter past it: after ids 1, 2 and 7 are loaded, the next new row gets
                    // 8.
                    id.AutoIncrement = true;
                    // With the default step of 1, the first new row of an empty table gets ID 1.
                    id.AutoIncrementSeed = 1;
                    // Making ID the key lets Rows.Find take an id and rejects a second row with
                    // the same id; a subclass may replace the key afterwards, as the device table
                    // does with MAC.
                    PrimaryKey = new[] { id };
                }
            }

            /// <summary>
            /// Rows.Count includes rows marked deleted but not yet accepted, so Count, the indexer
            /// and the enumerator can all reach rows whose columns can no longer be read.
            /// </summary>
            public int Count => Rows.Count;

            /// <summary>
            /// Positions follow Rows, deleted rows included; an index outside 0 to Count - 1 throws
            /// as Rows does.
            /// </summary>
            public TRow this[int index] => (TRow)Rows[index];

            /// <summary>
            /// Cast and not OfType: NewRowFromBuilder gives every row of the table the TRow type,
            /// so the cast drops no row.
            /// </summary>
            public IEnumerator<TRow> GetEnumerator() => Rows.Cast<TRow>().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

            /// <summary>
            /// The table builds its row arrays, such as the result of Select, with this type as
            /// element type, so they can be cast to TRow[].
            /// </summary>
            protected override Type GetRowType() => typeof(TRow);

            /// <summary>
            /// DataTable calls this for every row it creates, by NewRow or while loading, which is
            /// why casts such as (DispositivosRow)NewRow() and (TRow)Rows[index] hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => _newRow(builder);

            /// <summary>
            /// A new row starts with this value instead of DBNull; an unknown column name throws
            /// NullReferenceException because Columns[column] is null.
            /// </summary>
            protected void Default(string column, object value) => Columns[column].DefaultValue = value;
        }

        /// <summary>
        /// A typed row: a column's getter gives the type's default value where the column is null.
        /// </summary>
        public abstract class ZenteToRow : DataRow
        {
            protected ZenteToRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A DBNull cell is not a T, so it reads as default(T): 0 for numbers, false for
            /// booleans, DateTime.MinValue for dates, Guid.Empty for Guid columns and null for
            /// strings and byte arrays. A database NULL therefore can't be told from a stored zero
            /// or false; IsPathNull and the IsFecha...Null methods read the difference directly.
            /// Reading any column of a deleted row throws.
            /// </summary>
            protected T Get<T>(string column) => this[column] is T value ? value : default(T);

            /// <summary>
            /// A null value becomes DBNull, so assigning null to a string property stores NULL;
            /// value-type properties pass boxed values that are never null, so they can't clear a
            /// column through their setter.
            /// </summary>
            protected void Set(string column, object value) => this[column] = value ?? DBNull.Value;

            /// <summary>
            /// The relation name is ParentTable_ThisTable, e.g. Areas_DispositivosAreas for
            /// DispositivosAreasRow.AreasRow; the result is null when no parent row carries this
            /// row's key, as with a DBNull foreign key.
            /// </summary>
            protected T Parent<T>(string parentTable) where T : DataRow => (T)GetParentRow(parentTable + "_" + Table.TableName);

            /// <summary>
            /// SetParentRow copies the parent's ID into this row's foreign key column, so setting
            /// DispositivosRow writes the device's ID into IDDispositivo; the parent must be a row
            /// of the relation's parent table.
            /// </summary>
            protected void SetParent(string parentTable, DataRow parent) => SetParentRow(parent, Table.ParentRelations[parentTable + "_" + Table.TableName]);

            /// <summary>
            /// The name is ThisTable_ChildTable, e.g. Dispositivos_Eventos for GetEventosRows;
            /// ToArray returns a new array, which rows added to the table later don't join.
            /// </summary>
            protected T[] Children<T>(string childTable) where T : DataRow => GetChildRows(Table.TableName + "_" + childTable).Cast<T>().ToArray();
        }

        /// <summary>
        /// Carries the typed row and the DataRowAction of a DataTable row event to the typed
        /// handlers declared below.
        /// </summary>
        public class RowChangeEvent<TRow> : EventArgs where TRow : DataRow
        {
            public RowChangeEvent(TRow row, DataRowAction action) { Row = row; Action = action; }
            public TRow Row { get; }
            public DataRowAction Action { get; }
        }

        /// <summary>
        /// Only Areas, Mensajes, DispositivosMensaje and RelesMensajes have typed events; the other
        /// tables raise only the standard DataTable events.
        /// </summary>
        public class AreasRowChangeEvent : RowChangeEvent<AreasRow> { public AreasRowChangeEvent(AreasRow row, DataRowAction action) : base(row, action) { } }
        public class MensajesRowChangeEvent : RowChangeEvent<MensajesRow> { public MensajesRowChangeEvent(MensajesRow row, DataRowAction action) : base(row, action) { } }
        public class DispositivosMensajeRowChangeEvent : RowChangeEvent<DispositivosMensajeRow> { public DispositivosMensajeRowChangeEvent(DispositivosMensajeRow row, DataRowAction action) : base(row, action) { } }
        public class RelesMensajesRowChangeEvent : RowChangeEvent<RelesMensajesRow> { public RelesMensajesRowChangeEvent(RelesMensajesRow row, DataRowAction action) : base(row, action) { } }
        public delegate void AreasRowChangeEventHandler(object sender, AreasRowChangeEvent e);
        public delegate void MensajesRowChangeEventHandler(object sender, MensajesRowChangeEvent e);
        public delegate void DispositivosMensajeRowChangeEventHandler(object sender, DispositivosMensajeRowChangeEvent e);
        public delegate void RelesMensajesRowChangeEventHandler(object sender, RelesMensajesRowChangeEvent e);

        #endregion

        #region Tables

        public class DispositivosDataTable : ZenteToDataTable<DispositivosRow>
        {
            /// <summary>
            /// Device positions PosX and PosY are doubles, while a channel's PosX and PosY are
            /// ints.
            /// </summary>
            public DispositivosDataTable() : base("Dispositivos", b => new DispositivosRow(b), "ID", typeof(long), "MAC", typeof(string),
                "Nombre", typeof(string), "Tipo", typeof(int), "UltimaConexion", typeof(DateTime), "PosX", typeof(double),
                "PosY", typeof(double), "VerOffline", typeof(bool), "RelesInfo", typeof(int), "SensoresInfo", typeof(int))
            {
                // Devices are looked up by MAC; the ID stays unique as the relations' parent key.
                PrimaryKey = new[] { Columns["MAC"] };
                Columns["ID"].Unique = true;
                // A row made by NewDispositivosRow starts with these values instead of DBNull, so
                // it reads 0.5, 0.5, false, 0 and 0 before anything is set; MAC, the key, has no
                // default and must be set before the row is added.
                Default("PosX", 0.5); Default("PosY", 0.5); Default("VerOffline", false); Default("RelesInfo", 0); Default("SensoresInfo", 0);
            }
            public DispositivosRow NewDispositivosRow() => (DispositivosRow)NewRow();
            public void AddDispositivosRow(DispositivosRow row) => Rows.Add(row);
            /// <summary>
            /// Find searches the MAC key and returns null when no row matches; keys compare without
            /// case unless CaseSensitive is set, so two MACs that differ only in case clash. No
            /// FindByID exists for devices, as ID is not the key.
            /// </summary>
            public DispositivosRow FindByMAC(string mac) => (DispositivosRow)Rows.Find(mac);
        }

        public class AreasDataTable : ZenteToDataTable<AreasRow>
        {
            public AreasDataTable() : base("Areas", b => new AreasRow(b), "ID", typeof(long), "Nombre", typeof(string)) { }
            /// <summary>
            /// Raised for every action RowChanged reports, Add and Change as well as the Commit
            /// that AcceptChanges raises, so handlers need to check Action.
            /// </summary>
            public event AreasRowChangeEventHandler AreasRowChanged;
            /// <summary>
            /// Raised after the delete: the row's state is then Deleted and the typed getters throw
            /// on it, so handlers can use the row reference but not its values.
            /// </summary>
            public event AreasRowChangeEventHandler AreasRowDeleted;
            public AreasRow NewAreasRow() => (AreasRow)NewRow();
            public void AddAreasRow(AreasRow row) => Rows.Add(row);
            public AreasRow FindByID(long id) => (AreasRow)Rows.Find(id);
            /// <summary>
            /// base runs first, so handlers of the plain RowChanged event run before
            /// AreasRowChanged handlers.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e) { base.OnRowChanged(e); AreasRowChanged?.Invoke(this, new AreasRowChangeEvent((AreasRow)e.Row, e.Action)); }
            protected override void OnRowDeleted(DataRowChangeEventArgs e) { base.OnRowDeleted(e); AreasRowDeleted?.Invoke(this, new AreasRowChangeEvent((AreasRow)e.Row, e.Action)); }
        }

        public class DispositivosAreasDataTable : ZenteToDataTable<DispositivosAreasRow>
        {
            public DispositivosAreasDataTable() : base("DispositivosAreas", b => new DispositivosAreasRow(b), "ID", typeof(long), "IDArea", typeof(long), "IDDispositivo", typeof(long)) { }
            public DispositivosAreasRow NewDispositivosAreasRow() => (DispositivosAreasRow)NewRow();
            public void AddDispositivosAreasRow(DispositivosAreasRow row) => Rows.Add(row);
        }

        public class GruposDataTable : ZenteToDataTable<GruposRow>
        {
            public GruposDataTable() : base("Grupos", b => new GruposRow(b), "ID", typeof(long), "Nombre", typeof(string), "Descripcion", typeof(string), "Orden", typeof(int))
            {
                // New groups start with an empty description and Orden 0 instead of DBNull.
                Default("Descripcion", ""); Default("Orden", 0);
            }
            public GruposRow NewGruposRow() => (GruposRow)NewRow();
            public void AddGruposRow(GruposRow row) => Rows.Add(row);
            /// <summary>
            /// The counter fills ID when NewGruposRow creates the row, so the row returned already
            /// has its id; Rows.Add then checks the key and constraints and throws on a clash.
            /// </summary>
            public GruposRow AddGruposRow(string nombre, string descripcion, int orden)
            {
                var row = NewGruposRow();
                row.Nombre = nombre; row.Descripcion = descripcion; row.Orden = orden;
                Rows.Add(row);
                return row;
            }
        }

        public class DispositivosGruposDataTable : ZenteToDataTable<DispositivosGruposRow>
        {
            public DispositivosGruposDataTable() : base("DispositivosGrupos", b => new DispositivosGruposRow(b), "ID", typeof(long), "IDDispositivo", typeof(long), "IDGrupo", typeof(long)) { }
            public DispositivosGruposRow NewDispositivosGruposRow() => (DispositivosGruposRow)NewRow();
            public void AddDispositivosGruposRow(DispositivosGruposRow row) => Rows.Add(row);
            /// <summary>
            /// Setting both parents copies their IDs into IDDispositivo and IDGrupo before
            /// Rows.Add, so the foreign key checks pass only if both parents are already in their
            /// tables.
            /// </summary>
            public DispositivosGruposRow AddDispositivosGruposRow(DispositivosRow dispositivo, GruposRow grupo)
            {
                var row = NewDispositivosGruposRow();
                row.DispositivosRow = dispositivo; row.GruposRow = grupo;
                Rows.Add(row);
                return row;
            }
        }

        public class MensajesDataTable : ZenteToDataTable<MensajesRow>
        {
            /// <summary>
            /// UID is a Guid column here, while Canales keeps its UID as text.
            /// </summary>
            public MensajesDataTable() : base("Mensajes", b => new MensajesRow(b), "ID", typeof(long), "UID", typeof(Guid), "Nombre", typeof(string),
                "Inicio", typeof(DateTime), "FinPeriodo", typeof(DateTime), "EsCiclo", typeof(bool), "SegundosPeriodo", typeof(int),
                "EsLimitadoFecha", typeof(bool), "FechaInicio", typeof(DateTime), "FechaFin", typeof(DateTime), "DiasSemana", typeof(string),
                "Path", typeof(string), "TipoFuente", typeof(int), "AudioPrevio", typeof(string), "AudioCierre", typeof(string),
                "Calidad", typeof(int), "TieneVolumenGeneral", typeof(bool), "ValorVolumenGeneral", typeof(int), "LimiteDuracion", typeof(int),
                "Activado", typeof(bool))
            {
                // Only TipoFuente and LimiteDuracion get defaults; the other columns of a new
                // message stay DBNull until set.
                Default("TipoFuente", 0); Default("LimiteDuracion", 0);
            }
            public event MensajesRowChangeEventHandler MensajesRowChanged;
            /// <summary>
            /// Raised before the delete, unlike AreasRowDeleted, so handlers can still read the
            /// message's columns.
            /// </summary>
            public event MensajesRowChangeEventHandler MensajesRowDeleting;
            public MensajesRow NewMensajesRow() => (MensajesRow)NewRow();
            public void AddMensajesRow(MensajesRow row) => Rows.Add(row);
            protected override void OnRowChanged(DataRowChangeEventArgs e) { base.OnRowChanged(e); MensajesRowChanged?.Invoke(this, new MensajesRowChangeEvent((MensajesRow)e.Row, e.Action)); }
            /// <summary>
            /// Only the deleting stage is forwarded for Mensajes; after the delete nothing typed is
            /// raised.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e) { base.OnRowDeleting(e); MensajesRowDeleting?.Invoke(this, new MensajesRowChangeEvent((MensajesRow)e.Row, e.Action)); }
        }

        public class DispositivosMensajeDataTable : ZenteToDataTable<DispositivosMensajeRow>
        {
            /// <summary>
            /// A message deleted in Mensajes also deletes its rows here, and each such delete goes
            /// through OnRowDeleting below.
            /// </summary>
            public DispositivosMensajeDataTable() : base("DispositivosMensaje", b => new DispositivosMensajeRow(b), "ID", typeof(long), "IDMensaje", typeof(long), "IDDispositivo", typeof(long)) { }
            public event DispositivosMensajeRowChangeEventHandler DispositivosMensajeRowChanged;
            public event DispositivosMensajeRowChangeEventHandler DispositivosMensajeRowDeleting;
            public DispositivosMensajeRow NewDispositivosMensajeRow() => (DispositivosMensajeRow)NewRow();
            public void AddDispositivosMensajeRow(DispositivosMensajeRow row) => Rows.Add(row);
            protected override void OnRowChanged(DataRowChangeEventArgs e) { base.OnRowChanged(e); DispositivosMensajeRowChanged?.Invoke(this, new DispositivosMensajeRowChangeEvent((DispositivosMensajeRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(DataRowChangeEventArgs e) { base.OnRowDeleting(e); DispositivosMensajeRowDeleting?.Invoke(this, new DispositivosMensajeRowChangeEvent((DispositivosMensajeRow)e.Row, e.Action)); }
        }

        public class RelesMensajesDataTable : ZenteToDataTable<RelesMensajesRow>
        {
            /// <summary>
            /// Besides its two parent IDs, a row holds an int Rele and its NombreRele text; nothing
            /// here checks Rele against the device's RelesInfo.
            /// </summary>
            public RelesMensajesDataTable() : base("RelesMensajes", b => new RelesMensajesRow(b), "ID", typeof(long), "IDMensaje", typeof(long), "IDDispositivo", typeof(long),
                "Rele", typeof(int), "NombreRele", typeof(string)) { }
            public event RelesMensajesRowChangeEventHandler RelesMensajesRowChanged;
            public event RelesMensajesRowChangeEventHandler RelesMensajesRowDeleting;
            public RelesMensajesRow NewRelesMensajesRow() => (RelesMensajesRow)NewRow();
            public void AddRelesMensajesRow(RelesMensajesRow row) => Rows.Add(row);
            protected override void OnRowChanged(DataRowChangeEventArgs e) { base.OnRowChanged(e); RelesMensajesRowChanged?.Invoke(this, new RelesMensajesRowChangeEvent((RelesMensajesRow)e.Row, e.Action)); }
            protected override void OnRowDeleting(DataRowChangeEventArgs e) { base.OnRowDeleting(e); RelesMensajesRowDeleting?.Invoke(this, new RelesMensajesRowChangeEvent((RelesMensajesRow)e.Row, e.Action)); }
        }

        public class EventosDataTable : ZenteToDataTable<EventosRow>
        {
            /// <summary>
            /// IDDispositivo ties the event to one device through Dispositivos_Eventos, apart from
            /// the devices its DispositivosEventos rows list.
            /// </summary>
            public EventosDataTable() : base("Eventos", b => new EventosRow(b), "ID", typeof(long), "UID", typeof(Guid), "Nombre", typeof(string),
                "Descripcion", typeof(string), "Activo", typeof(bool), "TipoFuente", typeof(int), "Pista", typeof(string), "Calidad", typeof(int),
                "EsPulso", typeof(bool), "EsDuracionAudio", typeof(bool), "Duracion", typeof(int), "TieneVolumenGeneral", typeof(bool),
                "ValorVolumenGeneral", typeof(int), "IDDispositivo", typeof(long), "Sensor", typeof(int), "NombreSensor", typeof(string))
            {
                // Only Descripcion gets a default, an empty string, so every other column of a new
                // event starts as DBNull.
                Default("Descripcion", "");
            }
            public EventosRow NewEventosRow() => (EventosRow)NewRow();
            public void AddEventosRow(EventosRow row) => Rows.Add(row);
        }

        public class DispositivosEventosDataTable : ZenteToDataTable<DispositivosEventosRow>
        {
            public DispositivosEventosDataTable() : base("DispositivosEventos", b => new DispositivosEventosRow(b), "ID", typeof(long), "IDDispositivo", typeof(long), "IDEvento", typeof(long)) { }
            public DispositivosEventosRow NewDispositivosEventosRow() => (DispositivosEventosRow)NewRow();
            public void AddDispositivosEventosRow(DispositivosEventosRow row) => Rows.Add(row);
            /// <summary>
            /// The device is assigned before the event, but both are copied into the row before
            /// Rows.Add, so the order of the two assignments makes no difference to the checks.
            /// </summary>
            public DispositivosEventosRow AddDispositivosEventosRow(DispositivosRow dispositivo, EventosRow evento)
            {
                var row = NewDispositivosEventosRow();
                row.DispositivosRow = dispositivo; row.EventosRow = evento;
                Rows.Add(row);
                return row;
            }
        }

        public class RelesEventosDataTable : ZenteToDataTable<RelesEventosRow>
        {
            public RelesEventosDataTable() : base("RelesEventos", b => new RelesEventosRow(b), "ID", typeof(long), "IDEvento", typeof(long), "IDDispositivo", typeof(long),
                "Rele", typeof(int), "NombreRele", typeof(string)) { }
            public RelesEventosRow NewRelesEventosRow() => (RelesEventosRow)NewRow();
            public void AddRelesEventosRow(RelesEventosRow row) => Rows.Add(row);
        }

        public class CanalesDataTable : ZenteToDataTable<CanalesRow>
        {
            /// <summary>
            /// No defaults are set, so a new channel's columns start as DBNull and its bool and int
            /// getters read false and 0 until set.
            /// </summary>
            public CanalesDataTable() : base("Canales", b => new CanalesRow(b), "ID", typeof(long), "UID", typeof(string), "Nombre", typeof(string),
                "Aleatorio", typeof(bool), "Autoinicio", typeof(bool), "EsEstereo", typeof(bool), "Loop", typeof(bool), "PistaActual", typeof(int),
                "Calidad", typeof(int), "PosX", typeof(int), "PosY", typeof(int), "RestaurarDispositivos", typeof(bool),
                "RestaurarReproduccion", typeof(bool), "TipoFuente", typeof(int)) { }
            public CanalesRow NewCanalesRow() => (CanalesRow)NewRow();
            public void AddCanalesRow(CanalesRow row) => Rows.Add(row);

            /// <summary>
            /// The channel whose UID holds this Guid, or null; deleted rows are skipped.
            /// </summary>
            public CanalesRow FindCanalByUID(Guid uid) =>
                this.FirstOrDefault(r => r.RowState != DataRowState.Deleted && string.Equals(r.UID, uid.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        public class DispositivosCanalesDataTable : ZenteToDataTable<DispositivosCanalesRow>
        {
            public DispositivosCanalesDataTable() : base("DispositivosCanales", b => new DispositivosCanalesRow(b), "ID", typeof(long), "IDCanal", typeof(long), "IDDispositivo", typeof(long)) { }
            public DispositivosCanalesRow NewDispositivosCanalesRow() => (DispositivosCanalesRow)NewRow();
            public void AddDispositivosCanalesRow(DispositivosCanalesRow row) => Rows.Add(row);
            /// <summary>
            /// The channel comes first here, unlike AddDispositivosGruposRow, whose device comes
            /// first.
            /// </summary>
            public DispositivosCanalesRow AddDispositivosCanalesRow(CanalesRow canal, DispositivosRow dispositivo)
            {
                var row = NewDispositivosCanalesRow();
                row.CanalesRow = canal; row.DispositivosRow = dispositivo;
                Rows.Add(row);
                return row;
            }
        }

        public class PistasCanalesDataTable : ZenteToDataTable<PistasCanalesRow>
        {
            public PistasCanalesDataTable() : base("PistasCanales", b => new PistasCanalesRow(b), "ID", typeof(long), "IDCanal", typeof(long), "Path", typeof(string), "Posicion", typeof(int)) { }
            public PistasCanalesRow NewPistasCanalesRow() => (PistasCanalesRow)NewRow();
            public void AddPistasCanalesRow(PistasCanalesRow row) => Rows.Add(row);
            /// <summary>
            /// Posicion is stored as given; nothing here renumbers the channel's other tracks or
            /// rejects a repeated position.
            /// </summary>
            public PistasCanalesRow AddPistasCanalesRow(CanalesRow canal, string path, int posicion)
            {
                var row = NewPistasCanalesRow();
                row.CanalesRow = canal; row.Path = path; row.Posicion = posicion;
                Rows.Add(row);
                return row;
            }
        }

        public class ListasReproduccionDataTable : ZenteToDataTable<ListasReproduccionRow>
        {
            public ListasReproduccionDataTable() : base("ListasReproduccion", b => new ListasReproduccionRow(b), "ID", typeof(long), "Nombre", typeof(string), "Descripcion", typeof(string))
            {
                // A new playlist starts with an empty description instead of DBNull.
                Default("Descripcion", "");
            }
            public ListasReproduccionRow NewListasReproduccionRow() => (ListasReproduccionRow)NewRow();
            public void AddListasReproduccionRow(ListasReproduccionRow row) => Rows.Add(row);
            /// <summary>
            /// Find searches the ID key; the result is null for an unknown id.
            /// </summary>
            public ListasReproduccionRow FindByID(long id) => (ListasReproduccionRow)Rows.Find(id);
        }

        public class PistasListasReproduccionDataTable : ZenteToDataTable<PistasListasReproduccionRow>
        {
            public PistasListasReproduccionDataTable() : base("PistasListasReproduccion", b => new PistasListasReproduccionRow(b), "ID", typeof(long),
                "IDListaReproduccion", typeof(long), "Path", typeof(string), "Duracion", typeof(int), "Nombre", typeof(string)) { }
            public PistasListasReproduccionRow NewPistasListasReproduccionRow() => (PistasListasReproduccionRow)NewRow();
            public void AddPistasListasReproduccionRow(PistasListasReproduccionRow row) => Rows.Add(row);
            /// <summary>
            /// duracion is stored as an int with no conversion, and setting the list copies its ID
            /// into IDListaReproduccion.
            /// </summary>
            public PistasListasReproduccionRow AddPistasListasReproduccionRow(ListasReproduccionRow lista, string path, int duracion, string nombre)
            {
                var row = NewPistasListasReproduccionRow();
                row.ListasReproduccionRow = lista; row.Path = path; row.Duracion = duracion; row.Nombre = nombre;
                Rows.Add(row);
                return row;
            }
        }

        public class HistorialInstantaneosDataTable : ZenteToDataTable<HistorialInstantaneosRow>
        {
            /// <summary>
            /// No relation touches this table, so its rows are added and deleted only on their own.
            /// </summary>
            public HistorialInstantaneosDataTable() : base("HistorialInstantaneos", b => new HistorialInstantaneosRow(b), "ID", typeof(long), "Path", typeof(string), "Fecha", typeof(DateTime)) { }
            public HistorialInstantaneosRow NewHistorialInstantaneosRow() => (HistorialInstantaneosRow)NewRow();
            public void AddHistorialInstantaneosRow(HistorialInstantaneosRow row) => Rows.Add(row);
        }

        public class ObjetosSerializadosDataTable : ZenteToDataTable<ObjetosSerializadosRow>
        {
            /// <summary>
            /// Keyed by Nombre alone, so the base constructor sets no counter and a second row with
            /// the same name is rejected by the key.
            /// </summary>
            public ObjetosSerializadosDataTable() : base("ObjetosSerializados", b => new ObjetosSerializadosRow(b), "Nombre", typeof(string), "Datos", typeof(byte[]))
            {
                PrimaryKey = new[] { Columns["Nombre"] };
            }
            public ObjetosSerializadosRow NewObjetosSerializadosRow() => (ObjetosSerializadosRow)NewRow();
            public void AddObjetosSerializadosRow(ObjetosSerializadosRow row) => Rows.Add(row);
            /// <summary>
            /// Compares names without case unless CaseSensitive is set, and returns null when none
            /// matches.
            /// </summary>
            public ObjetosSerializadosRow FindByNombre(string nombre) => (ObjetosSerializadosRow)Rows.Find(nombre);
        }

        public class ProgramacionesDataTable : ZenteToDataTable<ProgramacionesRow>
        {
            /// <summary>
            /// No defaults are set, so FechaInicio and FechaFin stay DBNull until assigned, which
            /// IsFechaInicioNull and IsFechaFinNull report.
            /// </summary>
            public ProgramacionesDataTable() : base("Programaciones", b => new ProgramacionesRow(b), "ID", typeof(long), "Inicio", typeof(int), "Uid", typeof(string),
                "Descripcion", typeof(string), "FechaInicio", typeof(DateTime), "FechaFin", typeof(DateTime), "DiasSemana", typeof(string), "Activado", typeof(bool)) { }
            public ProgramacionesRow NewProgramacionesRow() => (ProgramacionesRow)NewRow();
            public void AddProgramacionesRow(ProgramacionesRow row) => Rows.Add(row);
        }

        public class AccionesCambioCanalDataTable : ZenteToDataTable<AccionesCambioCanalRow>
        {
            /// <summary>
            /// Each row has two parents, a schedule and a channel, so deleting either one deletes
            /// the row.
            /// </summary>
            public AccionesCambioCanalDataTable() : base("AccionesCambioCanal", b => new AccionesCambioCanalRow(b), "ID", typeof(long), "IDProgramacion", typeof(long), "IDCanal", typeof(long)) { }
            public AccionesCambioCanalRow NewAccionesCambioCanalRow() => (AccionesCambioCanalRow)NewRow();
            public void AddAccionesCambioCanalRow(AccionesCambioCanalRow row) => Rows.Add(row);
        }

        public class AccionesCambioVolumenDataTable : ZenteToDataTable<AccionesCambioVolumenRow>
        {
            /// <summary>
            /// Modo and Valor are plain ints with no default and no range check here.
            /// </summary>
            public AccionesCambioVolumenDataTable() : base("AccionesCambioVolumen", b => new AccionesCambioVolumenRow(b), "ID", typeof(long), "IDProgramacion", typeof(long),
                "Modo", typeof(int), "Valor", typeof(int)) { }
            public AccionesCambioVolumenRow NewAccionesCambioVolumenRow() => (AccionesCambioVolumenRow)NewRow();
            public void AddAccionesCambioVolumenRow(AccionesCambioVolumenRow row) => Rows.Add(row);
        }

        public class AccionesCambioEmisorDataTable : ZenteToDataTable<AccionesCambioEmisorRow>
        {
            /// <summary>
            /// IDDispositivo here is the relation to Dispositivos made after the loop, separate
            /// from the devices listed in DispositivosAccionesCambioEmisor.
            /// </summary>
            public AccionesCambioEmisorDataTable() : base("AccionesCambioEmisor", b => new AccionesCambioEmisorRow(b), "ID", typeof(long), "IDProgramacion", typeof(long), "IDDispositivo", typeof(long)) { }
            public AccionesCambioEmisorRow NewAccionesCambioEmisorRow() => (AccionesCambioEmisorRow)NewRow();
            public void AddAccionesCambioEmisorRow(AccionesCambioEmisorRow row) => Rows.Add(row);
        }

        public class AccionesSilenciarCanalDataTable : ZenteToDataTable<AccionesSilenciarCanalRow>
        {
            /// <summary>
            /// A mute action holds nothing but its schedule; the devices it applies to come from
            /// DispositivosAccionesSilenciarCanal.
            /// </summary>
            public AccionesSilenciarCanalDataTable() : base("AccionesSilenciarCanal", b => new AccionesSilenciarCanalRow(b), "ID", typeof(long), "IDProgramacion", typeof(long)) { }
            public AccionesSilenciarCanalRow NewAccionesSilenciarCanalRow() => (AccionesSilenciarCanalRow)NewRow();
            public void AddAccionesSilenciarCanalRow(AccionesSilenciarCanalRow row) => Rows.Add(row);
        }

        public class DispositivosAccionesCambioCanalDataTable : ZenteToDataTable<DispositivosAccionesCambioCanalRow>
        {
            /// <summary>
            /// IDAccion points at AccionesCambioCanal's ID through the relation made in the
            /// constructor's loop; each of the four link tables uses the same column name for its
            /// own action table.
            /// </summary>
            public DispositivosAccionesCambioCanalDataTable() : base("DispositivosAccionesCambioCanal", b => new DispositivosAccionesCambioCanalRow(b), "ID", typeof(long), "IDAccion", typeof(long), "IDDispositivo", typeof(long)) { }
            public DispositivosAccionesCambioCanalRow NewDispositivosAccionesCambioCanalRow() => (DispositivosAccionesCambioCanalRow)NewRow();
            public void AddDispositivosAccionesCambioCanalRow(DispositivosAccionesCambioCanalRow row) => Rows.Add(row);
        }

        public class DispositivosAccionesCambioVolumenDataTable : ZenteToDataTable<DispositivosAccionesCambioVolumenRow>
        {
            public DispositivosAccionesCambioVolumenDataTable() : base("DispositivosAccionesCambioVolumen", b => new DispositivosAccionesCambioVolumenRow(b), "ID", typeof(long), "IDAccion", typeof(long), "IDDispositivo", typeof(long)) { }
            public DispositivosAccionesCambioVolumenRow NewDispositivosAccionesCambioVolumenRow() => (DispositivosAccionesCambioVolumenRow)NewRow();
            public void AddDispositivosAccionesCambioVolumenRow(DispositivosAccionesCambioVolumenRow row) => Rows.Add(row);
        }

        public class DispositivosAccionesCambioEmisorDataTable : ZenteToDataTable<DispositivosAccionesCambioEmisorRow>
        {
            public DispositivosAccionesCambioEmisorDataTable() : base("DispositivosAccionesCambioEmisor", b => new DispositivosAccionesCambioEmisorRow(b), "ID", typeof(long), "IDAccion", typeof(long), "IDDispositivo", typeof(long)) { }
            public DispositivosAccionesCambioEmisorRow NewDispositivosAccionesCambioEmisorRow() => (DispositivosAccionesCambioEmisorRow)NewRow();
            public void AddDispositivosAccionesCambioEmisorRow(DispositivosAccionesCambioEmisorRow row) => Rows.Add(row);
        }

        public class DispositivosAccionesSilenciarCanalDataTable : ZenteToDataTable<DispositivosAccionesSilenciarCanalRow>
        {
            public DispositivosAccionesSilenciarCanalDataTable() : base("DispositivosAccionesSilenciarCanal", b => new DispositivosAccionesSilenciarCanalRow(b), "ID", typeof(long), "IDAccion", typeof(long), "IDDispositivo", typeof(long)) { }
            public DispositivosAccionesSilenciarCanalRow NewDispositivosAccionesSilenciarCanalRow() => (DispositivosAccionesSilenciarCanalRow)NewRow();
            public void AddDispositivosAccionesSilenciarCanalRow(DispositivosAccionesSilenciarCanalRow row) => Rows.Add(row);
        }

        #endregion

        #region Rows

        /// <summary>
        /// Row constructors are internal, so code outside this assembly gets rows only from the
        /// table's NewDispositivosRow or by loading.
        /// </summary>
        public class DispositivosRow : ZenteToRow
        {
            internal DispositivosRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Rows made by the table get their ID from the counter, so it reads 0 only for a row
            /// whose ID was set to DBNull.
            /// </summary>
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public string MAC { get => Get<string>("MAC"); set => Set("MAC", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public int Tipo { get => Get<int>("Tipo"); set => Set("Tipo", value); }
            /// <summary>
            /// A DBNull UltimaConexion reads as DateTime.MinValue, the same as a stored MinValue.
            /// </summary>
            public DateTime UltimaConexion { get => Get<DateTime>("UltimaConexion"); set => Set("UltimaConexion", value); }
            public double PosX { get => Get<double>("PosX"); set => Set("PosX", value); }
            public double PosY { get => Get<double>("PosY"); set => Set("PosY", value); }
            public bool VerOffline { get => Get<bool>("VerOffline"); set => Set("VerOffline", value); }
            public int RelesInfo { get => Get<int>("RelesInfo"); set => Set("RelesInfo", value); }
            public int SensoresInfo { get => Get<int>("SensoresInfo"); set => Set("SensoresInfo", value); }
            /// <summary>
            /// Each child getter returns the rows of one relation from the constructor, here
            /// Dispositivos_DispositivosAreas.
            /// </summary>
            public DispositivosAreasRow[] GetDispositivosAreasRows() => Children<DispositivosAreasRow>("DispositivosAreas");
            public DispositivosGruposRow[] GetDispositivosGruposRows() => Children<DispositivosGruposRow>("DispositivosGrupos");
            public DispositivosMensajeRow[] GetDispositivosMensajeRows() => Children<DispositivosMensajeRow>("DispositivosMensaje");
            public RelesMensajesRow[] GetRelesMensajesRows() => Children<RelesMensajesRow>("RelesMensajes");
            /// <summary>
            /// Returns the events tied to this device by their own IDDispositivo; the link rows of
            /// DispositivosEventos come from the next getter.
            /// </summary>
            public EventosRow[] GetEventosRows() => Children<EventosRow>("Eventos");
            public DispositivosEventosRow[] GetDispositivosEventosRows() => Children<DispositivosEventosRow>("DispositivosEventos");
            public RelesEventosRow[] GetRelesEventosRows() => Children<RelesEventosRow>("RelesEventos");
            public DispositivosCanalesRow[] GetDispositivosCanalesRows() => Children<DispositivosCanalesRow>("DispositivosCanales");
            /// <summary>
            /// Returns the emisor actions that name this device directly, not those that only list
            /// it in DispositivosAccionesCambioEmisor.
            /// </summary>
            public AccionesCambioEmisorRow[] GetAccionesCambioEmisorRows() => Children<AccionesCambioEmisorRow>("AccionesCambioEmisor");
            public DispositivosAccionesCambioCanalRow[] GetDispositivosAccionesCambioCanalRows() => Children<DispositivosAccionesCambioCanalRow>("DispositivosAccionesCambioCanal");
            public DispositivosAccionesCambioVolumenRow[] GetDispositivosAccionesCambioVolumenRows() => Children<DispositivosAccionesCambioVolumenRow>("DispositivosAccionesCambioVolumen");
            public DispositivosAccionesCambioEmisorRow[] GetDispositivosAccionesCambioEmisorRows() => Children<DispositivosAccionesCambioEmisorRow>("DispositivosAccionesCambioEmisor");
            public DispositivosAccionesSilenciarCanalRow[] GetDispositivosAccionesSilenciarCanalRows() => Children<DispositivosAccionesSilenciarCanalRow>("DispositivosAccionesSilenciarCanal");
        }

        public class AreasRow : ZenteToRow
        {
            internal AreasRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public DispositivosAreasRow[] GetDispositivosAreasRows() => Children<DispositivosAreasRow>("DispositivosAreas");
        }

        public class DispositivosAreasRow : ZenteToRow
        {
            internal DispositivosAreasRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDArea { get => Get<long>("IDArea"); set => Set("IDArea", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            /// <summary>
            /// Reading finds the area through Areas_DispositivosAreas; assigning copies the area's
            /// ID into IDArea.
            /// </summary>
            public AreasRow AreasRow { get => Parent<AreasRow>("Areas"); set => SetParent("Areas", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class GruposRow : ZenteToRow
        {
            internal GruposRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public string Descripcion { get => Get<string>("Descripcion"); set => Set("Descripcion", value); }
            public int Orden { get => Get<int>("Orden"); set => Set("Orden", value); }
            public DispositivosGruposRow[] GetDispositivosGruposRows() => Children<DispositivosGruposRow>("DispositivosGrupos");
        }

        public class DispositivosGruposRow : ZenteToRow
        {
            internal DispositivosGruposRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public long IDGrupo { get => Get<long>("IDGrupo"); set => Set("IDGrupo", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
            public GruposRow GruposRow { get => Parent<GruposRow>("Grupos"); set => SetParent("Grupos", value); }
        }

        public class MensajesRow : ZenteToRow
        {
            internal MensajesRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            /// <summary>
            /// A DBNull UID reads as Guid.Empty.
            /// </summary>
            public Guid UID { get => Get<Guid>("UID"); set => Set("UID", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public DateTime Inicio { get => Get<DateTime>("Inicio"); set => Set("Inicio", value); }
            public DateTime FinPeriodo { get => Get<DateTime>("FinPeriodo"); set => Set("FinPeriodo", value); }
            public bool EsCiclo { get => Get<bool>("EsCiclo"); set => Set("EsCiclo", value); }
            public int SegundosPeriodo { get => Get<int>("SegundosPeriodo"); set => Set("SegundosPeriodo", value); }
            public bool EsLimitadoFecha { get => Get<bool>("EsLimitadoFecha"); set => Set("EsLimitadoFecha", value); }
            public DateTime FechaInicio { get => Get<DateTime>("FechaInicio"); set => Set("FechaInicio", value); }
            public DateTime FechaFin { get => Get<DateTime>("FechaFin"); set => Set("FechaFin", value); }
            public string DiasSemana { get => Get<string>("DiasSemana"); set => Set("DiasSemana", value); }
            public string Path { get => Get<string>("Path"); set => Set("Path", value); }
            public int TipoFuente { get => Get<int>("TipoFuente"); set => Set("TipoFuente", value); }
            public string AudioPrevio { get => Get<string>("AudioPrevio"); set => Set("AudioPrevio", value); }
            public string AudioCierre { get => Get<string>("AudioCierre"); set => Set("AudioCierre", value); }
            public int Calidad { get => Get<int>("Calidad"); set => Set("Calidad", value); }
            public bool TieneVolumenGeneral { get => Get<bool>("TieneVolumenGeneral"); set => Set("TieneVolumenGeneral", value); }
            public int ValorVolumenGeneral { get => Get<int>("ValorVolumenGeneral"); set => Set("ValorVolumenGeneral", value); }
            public int LimiteDuracion { get => Get<int>("LimiteDuracion"); set => Set("LimiteDuracion", value); }
            public bool Activado { get => Get<bool>("Activado"); set => Set("Activado", value); }
            public DispositivosMensajeRow[] GetDispositivosMensajeRows() => Children<DispositivosMensajeRow>("DispositivosMensaje");
            public RelesMensajesRow[] GetRelesMensajesRows() => Children<RelesMensajesRow>("RelesMensajes");
        }

        public class DispositivosMensajeRow : ZenteToRow
        {
            internal DispositivosMensajeRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDMensaje { get => Get<long>("IDMensaje"); set => Set("IDMensaje", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public MensajesRow MensajesRow { get => Parent<MensajesRow>("Mensajes"); set => SetParent("Mensajes", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class RelesMensajesRow : ZenteToRow
        {
            internal RelesMensajesRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDMensaje { get => Get<long>("IDMensaje"); set => Set("IDMensaje", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public int Rele { get => Get<int>("Rele"); set => Set("Rele", value); }
            public string NombreRele { get => Get<string>("NombreRele"); set => Set("NombreRele", value); }
            public MensajesRow MensajesRow { get => Parent<MensajesRow>("Mensajes"); set => SetParent("Mensajes", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class EventosRow : ZenteToRow
        {
            internal EventosRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public Guid UID { get => Get<Guid>("UID"); set => Set("UID", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public string Descripcion { get => Get<string>("Descripcion"); set => Set("Descripcion", value); }
            public bool Activo { get => Get<bool>("Activo"); set => Set("Activo", value); }
            public int TipoFuente { get => Get<int>("TipoFuente"); set => Set("TipoFuente", value); }
            public string Pista { get => Get<string>("Pista"); set => Set("Pista", value); }
            public int Calidad { get => Get<int>("Calidad"); set => Set("Calidad", value); }
            public bool EsPulso { get => Get<bool>("EsPulso"); set => Set("EsPulso", value); }
            public bool EsDuracionAudio { get => Get<bool>("EsDuracionAudio"); set => Set("EsDuracionAudio", value); }
            public int Duracion { get => Get<int>("Duracion"); set => Set("Duracion", value); }
            public bool TieneVolumenGeneral { get => Get<bool>("TieneVolumenGeneral"); set => Set("TieneVolumenGeneral", value); }
            public int ValorVolumenGeneral { get => Get<int>("ValorVolumenGeneral"); set => Set("ValorVolumenGeneral", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public int Sensor { get => Get<int>("Sensor"); set => Set("Sensor", value); }
            public string NombreSensor { get => Get<string>("NombreSensor"); set => Set("NombreSensor", value); }
            /// <summary>
            /// Follows the event's own IDDispositivo through Dispositivos_Eventos.
            /// </summary>
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
            public DispositivosEventosRow[] GetDispositivosEventosRows() => Children<DispositivosEventosRow>("DispositivosEventos");
            public RelesEventosRow[] GetRelesEventosRows() => Children<RelesEventosRow>("RelesEventos");
        }

        public class DispositivosEventosRow : ZenteToRow
        {
            internal DispositivosEventosRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public long IDEvento { get => Get<long>("IDEvento"); set => Set("IDEvento", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
            public EventosRow EventosRow { get => Parent<EventosRow>("Eventos"); set => SetParent("Eventos", value); }
        }

        public class RelesEventosRow : ZenteToRow
        {
            internal RelesEventosRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDEvento { get => Get<long>("IDEvento"); set => Set("IDEvento", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public int Rele { get => Get<int>("Rele"); set => Set("Rele", value); }
            public string NombreRele { get => Get<string>("NombreRele"); set => Set("NombreRele", value); }
            public EventosRow EventosRow { get => Parent<EventosRow>("Eventos"); set => SetParent("Eventos", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class CanalesRow : ZenteToRow
        {
            internal CanalesRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            /// <summary>
            /// UID is text; FindCanalByUID compares it with Guid.ToString(), the lowercase
            /// hyphenated form, ignoring case, so a UID stored with braces or without hyphens is
            /// never found. That search checks RowState before reading UID because reading a
            /// deleted row throws.
            /// </summary>
            public string UID { get => Get<string>("UID"); set => Set("UID", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public bool Aleatorio { get => Get<bool>("Aleatorio"); set => Set("Aleatorio", value); }
            public bool Autoinicio { get => Get<bool>("Autoinicio"); set => Set("Autoinicio", value); }
            public bool EsEstereo { get => Get<bool>("EsEstereo"); set => Set("EsEstereo", value); }
            public bool Loop { get => Get<bool>("Loop"); set => Set("Loop", value); }
            /// <summary>
            /// PistaActual is a plain int; nothing here checks it against the channel's
            /// PistasCanales rows.
            /// </summary>
            public int PistaActual { get => Get<int>("PistaActual"); set => Set("PistaActual", value); }
            public int Calidad { get => Get<int>("Calidad"); set => Set("Calidad", value); }
            public int PosX { get => Get<int>("PosX"); set => Set("PosX", value); }
            public int PosY { get => Get<int>("PosY"); set => Set("PosY", value); }
            public bool RestaurarDispositivos { get => Get<bool>("RestaurarDispositivos"); set => Set("RestaurarDispositivos", value); }
            public bool RestaurarReproduccion { get => Get<bool>("RestaurarReproduccion"); set => Set("RestaurarReproduccion", value); }
            public int TipoFuente { get => Get<int>("TipoFuente"); set => Set("TipoFuente", value); }
            public DispositivosCanalesRow[] GetDispositivosCanalesRows() => Children<DispositivosCanalesRow>("DispositivosCanales");
            /// <summary>
            /// Nothing here sorts the result by Posicion; callers that need track order sort it
            /// themselves.
            /// </summary>
            public PistasCanalesRow[] GetPistasCanalesRows() => Children<PistasCanalesRow>("PistasCanales");
            public AccionesCambioCanalRow[] GetAccionesCambioCanalRows() => Children<AccionesCambioCanalRow>("AccionesCambioCanal");
        }

        public class DispositivosCanalesRow : ZenteToRow
        {
            internal DispositivosCanalesRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDCanal { get => Get<long>("IDCanal"); set => Set("IDCanal", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public CanalesRow CanalesRow { get => Parent<CanalesRow>("Canales"); set => SetParent("Canales", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class PistasCanalesRow : ZenteToRow
        {
            internal PistasCanalesRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDCanal { get => Get<long>("IDCanal"); set => Set("IDCanal", value); }
            public string Path { get => Get<string>("Path"); set => Set("Path", value); }
            public int Posicion { get => Get<int>("Posicion"); set => Set("Posicion", value); }
            /// <summary>
            /// Path reads null both for DBNull and for a null assigned through its setter, since
            /// that stores DBNull; this reports that case, while a stored empty string gives false.
            /// </summary>
            public bool IsPathNull() => IsNull("Path");
            public CanalesRow CanalesRow { get => Parent<CanalesRow>("Canales"); set => SetParent("Canales", value); }
        }

        public class ListasReproduccionRow : ZenteToRow
        {
            internal ListasReproduccionRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public string Descripcion { get => Get<string>("Descripcion"); set => Set("Descripcion", value); }
            public PistasListasReproduccionRow[] GetPistasListasReproduccionRows() => Children<PistasListasReproduccionRow>("PistasListasReproduccion");
        }

        public class PistasListasReproduccionRow : ZenteToRow
        {
            internal PistasListasReproduccionRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDListaReproduccion { get => Get<long>("IDListaReproduccion"); set => Set("IDListaReproduccion", value); }
            public string Path { get => Get<string>("Path"); set => Set("Path", value); }
            /// <summary>
            /// Duracion is a plain int; its unit is not fixed by this row.
            /// </summary>
            public int Duracion { get => Get<int>("Duracion"); set => Set("Duracion", value); }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            public ListasReproduccionRow ListasReproduccionRow { get => Parent<ListasReproduccionRow>("ListasReproduccion"); set => SetParent("ListasReproduccion", value); }
        }

        public class HistorialInstantaneosRow : ZenteToRow
        {
            internal HistorialInstantaneosRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public string Path { get => Get<string>("Path"); set => Set("Path", value); }
            public DateTime Fecha { get => Get<DateTime>("Fecha"); set => Set("Fecha", value); }
        }

        public class ObjetosSerializadosRow : ZenteToRow
        {
            internal ObjetosSerializadosRow(DataRowBuilder builder) : base(builder) { }
            public string Nombre { get => Get<string>("Nombre"); set => Set("Nombre", value); }
            /// <summary>
            /// A DBNull Datos reads as null.
            /// </summary>
            public byte[] Datos { get => Get<byte[]>("Datos"); set => Set("Datos", value); }
        }

        public class ProgramacionesRow : ZenteToRow
        {
            internal ProgramacionesRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            /// <summary>
            /// Inicio is an int here, while Mensajes.Inicio is a DateTime.
            /// </summary>
            public int Inicio { get => Get<int>("Inicio"); set => Set("Inicio", value); }
            public string Uid { get => Get<string>("Uid"); set => Set("Uid", value); }
            public string Descripcion { get => Get<string>("Descripcion"); set => Set("Descripcion", value); }
            public DateTime FechaInicio { get => Get<DateTime>("FechaInicio"); set => Set("FechaInicio", value); }
            public DateTime FechaFin { get => Get<DateTime>("FechaFin"); set => Set("FechaFin", value); }
            public string DiasSemana { get => Get<string>("DiasSemana"); set => Set("DiasSemana", value); }
            public bool Activado { get => Get<bool>("Activado"); set => Set("Activado", value); }
            /// <summary>
            /// Needed because a DBNull FechaInicio reads as DateTime.MinValue and can't otherwise
            /// be told from a stored value.
            /// </summary>
            public bool IsFechaInicioNull() => IsNull("FechaInicio");
            public bool IsFechaFinNull() => IsNull("FechaFin");
            public AccionesCambioCanalRow[] GetAccionesCambioCanalRows() => Children<AccionesCambioCanalRow>("AccionesCambioCanal");
            public AccionesCambioVolumenRow[] GetAccionesCambioVolumenRows() => Children<AccionesCambioVolumenRow>("AccionesCambioVolumen");
            public AccionesCambioEmisorRow[] GetAccionesCambioEmisorRows() => Children<AccionesCambioEmisorRow>("AccionesCambioEmisor");
            public AccionesSilenciarCanalRow[] GetAccionesSilenciarCanalRows() => Children<AccionesSilenciarCanalRow>("AccionesSilenciarCanal");
        }

        public class AccionesCambioCanalRow : ZenteToRow
        {
            internal AccionesCambioCanalRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDProgramacion { get => Get<long>("IDProgramacion"); set => Set("IDProgramacion", value); }
            public long IDCanal { get => Get<long>("IDCanal"); set => Set("IDCanal", value); }
            public ProgramacionesRow ProgramacionesRow { get => Parent<ProgramacionesRow>("Programaciones"); set => SetParent("Programaciones", value); }
            /// <summary>
            /// Reading follows Canales_AccionesCambioCanal and gives null while IDCanal is DBNull.
            /// </summary>
            public CanalesRow CanalesRow { get => Parent<CanalesRow>("Canales"); set => SetParent("Canales", value); }
            public DispositivosAccionesCambioCanalRow[] GetDispositivosAccionesCambioCanalRows() => Children<DispositivosAccionesCambioCanalRow>("DispositivosAccionesCambioCanal");
        }

        public class AccionesCambioVolumenRow : ZenteToRow
        {
            internal AccionesCambioVolumenRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDProgramacion { get => Get<long>("IDProgramacion"); set => Set("IDProgramacion", value); }
            public int Modo { get => Get<int>("Modo"); set => Set("Modo", value); }
            public int Valor { get => Get<int>("Valor"); set => Set("Valor", value); }
            public ProgramacionesRow ProgramacionesRow { get => Parent<ProgramacionesRow>("Programaciones"); set => SetParent("Programaciones", value); }
            public DispositivosAccionesCambioVolumenRow[] GetDispositivosAccionesCambioVolumenRows() => Children<DispositivosAccionesCambioVolumenRow>("DispositivosAccionesCambioVolumen");
        }

        public class AccionesCambioEmisorRow : ZenteToRow
        {
            internal AccionesCambioEmisorRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDProgramacion { get => Get<long>("IDProgramacion"); set => Set("IDProgramacion", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public ProgramacionesRow ProgramacionesRow { get => Parent<ProgramacionesRow>("Programaciones"); set => SetParent("Programaciones", value); }
            /// <summary>
            /// Follows the action's own IDDispositivo through Dispositivos_AccionesCambioEmisor,
            /// not the link rows the next getter returns.
            /// </summary>
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
            public DispositivosAccionesCambioEmisorRow[] GetDispositivosAccionesCambioEmisorRows() => Children<DispositivosAccionesCambioEmisorRow>("DispositivosAccionesCambioEmisor");
        }

        public class AccionesSilenciarCanalRow : ZenteToRow
        {
            internal AccionesSilenciarCanalRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDProgramacion { get => Get<long>("IDProgramacion"); set => Set("IDProgramacion", value); }
            public ProgramacionesRow ProgramacionesRow { get => Parent<ProgramacionesRow>("Programaciones"); set => SetParent("Programaciones", value); }
            public DispositivosAccionesSilenciarCanalRow[] GetDispositivosAccionesSilenciarCanalRows() => Children<DispositivosAccionesSilenciarCanalRow>("DispositivosAccionesSilenciarCanal");
        }

        public class DispositivosAccionesCambioCanalRow : ZenteToRow
        {
            internal DispositivosAccionesCambioCanalRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDAccion { get => Get<long>("IDAccion"); set => Set("IDAccion", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            /// <summary>
            /// Reading follows the loop's AccionesCambioCanal_DispositivosAccionesCambioCanal
            /// relation; assigning copies the action's ID into IDAccion.
            /// </summary>
            public AccionesCambioCanalRow AccionesCambioCanalRow { get => Parent<AccionesCambioCanalRow>("AccionesCambioCanal"); set => SetParent("AccionesCambioCanal", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class DispositivosAccionesCambioVolumenRow : ZenteToRow
        {
            internal DispositivosAccionesCambioVolumenRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDAccion { get => Get<long>("IDAccion"); set => Set("IDAccion", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public AccionesCambioVolumenRow AccionesCambioVolumenRow { get => Parent<AccionesCambioVolumenRow>("AccionesCambioVolumen"); set => SetParent("AccionesCambioVolumen", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class DispositivosAccionesCambioEmisorRow : ZenteToRow
        {
            internal DispositivosAccionesCambioEmisorRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDAccion { get => Get<long>("IDAccion"); set => Set("IDAccion", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            public AccionesCambioEmisorRow AccionesCambioEmisorRow { get => Parent<AccionesCambioEmisorRow>("AccionesCambioEmisor"); set => SetParent("AccionesCambioEmisor", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        public class DispositivosAccionesSilenciarCanalRow : ZenteToRow
        {
            internal DispositivosAccionesSilenciarCanalRow(DataRowBuilder builder) : base(builder) { }
            public long ID { get => Get<long>("ID"); set => Set("ID", value); }
            public long IDAccion { get => Get<long>("IDAccion"); set => Set("IDAccion", value); }
            public long IDDispositivo { get => Get<long>("IDDispositivo"); set => Set("IDDispositivo", value); }
            /// <summary>
            /// Reading follows Dispositivos_DispositivosAccionesSilenciarCanal; assigning copies
            /// the device's ID into IDDispositivo.
            /// </summary>
            public AccionesSilenciarCanalRow AccionesSilenciarCanalRow { get => Parent<AccionesSilenciarCanalRow>("AccionesSilenciarCanal"); set => SetParent("AccionesSilenciarCanal", value); }
            public DispositivosRow DispositivosRow { get => Parent<DispositivosRow>("Dispositivos"); set => SetParent("Dispositivos", value); }
        }

        #endregion
    }
}
