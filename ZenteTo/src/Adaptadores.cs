/*
 * Creates every table adapter of the database and points them all, and the manager built last, at
 * a single SQLite connection. The property initializers run before the constructor body, so the
 * adapters already exist when the constructor sets their connection. The manager keeps its own
 * adapters for the other tables but is handed the schedules adapter, so whole-set saves and
 * per-table calls share the one connection.
 */
using System.Data.SQLite;
using ZenteTo.ZenteToSetTableAdapters;

namespace ZenteTo
{
    /// <summary>
    /// The table adapters of the database, all on one connection to it: the manager that saves a
    /// whole ZenteToSet and the adapters that callers use one table at a time.
    /// </summary>
    public class Adaptadores
    {
        internal Adaptadores(string connectionString)
        {
            // Not opened here: each adapter opens a closed connection around its own call and
            // closes it again.
            var connection = new SQLiteConnection(connectionString);
            foreach (var adapter in new ZenteToTableAdapter[] { DispositivosTableAdapter, MensajesTableAdapter, DispositivosMensajeTableAdapter,
                RelesMensajesAdapter, EventosTableAdapter, DispositivosEventosTableAdapter, RelesEventosTableAdapter,
                ListasReproduccionTableAdapter, PistasListasReproduccionTableAdapter, HistorialInstantaneosAdapter })
                adapter.Connection = connection;
            // Settings give this adapter no connection string, so it gets the provider's connection.
            ProgramacionesTableAdapter.Connection = connection;
            // The schedules adapter is passed in because the manager skips that table when it
            // builds its adapters; a transaction begun on Manager.Connection runs on this same
            // connection.
            Manager = new TableAdapterManager(connection, ProgramacionesTableAdapter);
        }

        public TableAdapterManager Manager { get; }
        public DispositivosTableAdapter DispositivosTableAdapter { get; } = new DispositivosTableAdapter();
        public MensajesTableAdapter MensajesTableAdapter { get; } = new MensajesTableAdapter();
        public DispositivosMensajeTableAdapter DispositivosMensajeTableAdapter { get; } = new DispositivosMensajeTableAdapter();
        public RelesMensajesTableAdapter RelesMensajesAdapter { get; } = new RelesMensajesTableAdapter();
        public EventosTableAdapter EventosTableAdapter { get; } = new EventosTableAdapter();
        public DispositivosEventosTableAdapter DispositivosEventosTableAdapter { get; } = new DispositivosEventosTableAdapter();
        public RelesEventosTableAdapter RelesEventosTableAdapter { get; } = new RelesEventosTableAdapter();
        public ListasReproduccionTableAdapter ListasReproduccionTableAdapter { get; } = new ListasReproduccionTableAdapter();
        public PistasListasReproduccionTableAdapter PistasListasReproduccionTableAdapter { get; } = new PistasListasReproduccionTableAdapter();
        public HistorialInstantaneosTableAdapter HistorialInstantaneosAdapter { get; } = new HistorialInstantaneosTableAdapter();
        public ProgramacionesTableAdapter ProgramacionesTableAdapter { get; } = new ProgramacionesTableAdapter();
    }
}
