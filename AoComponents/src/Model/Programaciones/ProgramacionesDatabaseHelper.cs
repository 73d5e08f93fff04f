/*
 * Maps ProgramacionAcciones onto rows of a typed data set. Each schedule gets one Programaciones
 * row. Each storable action gets a row in the table for its kind, plus one link row per known
 * target device. Insertar adds a schedule. Actualizar rewrites an existing schedule's fields and
 * replaces all of its actions. Borrar deletes its row. All three change only the data set in
 * memory, and their changes stay there until ActualizarBasedatos passes the whole set to the
 * adapters' manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenteTo;
using static ZenteTo.ZenteToSet;

namespace AoComponents.Model.Programaciones {

    /// <summary>
    /// Writes schedules and their actions into the data set's Programaciones and Acciones* tables;
    /// ProgramacionesRowHelper reads them back. ActualizarBasedatos saves what was written.
    /// </summary>
    public class ProgramacionesDatabaseHelper {
        /// <summary>
        /// One letter per weekday, starting with Monday at index 0. These are the same letters as
        /// DiasSemanaHelper.DiasCharCodes, so stored strings read back through FromStorableString.
        /// </summary>
        private const string LetrasDias = "lmxjvsd";

        private readonly ZenteToSet _dataSet;
        private readonly Adaptadores _adaptadores;

        public ProgramacionesDatabaseHelper(ZenteToSet dataSet, Adaptadores adaptadores) {
            _dataSet = dataSet;
            _adaptadores = adaptadores;
        }

        public void Insertar(ProgramacionAcciones programacion) {
            var row = _dataSet.Programaciones.NewProgramacionesRow();
            // Uid is set only on insert; Rellenar leaves it alone, so updates keep the row's
            // identity.
            row.Uid = programacion.Uid;
            Rellenar(row, programacion);
            // The schedule row goes into the table before its actions are built, and each action
            // takes row.ID as its IDProgramacion.
            _dataSet.Programaciones.AddProgramacionesRow(row);
            InsertarAcciones(row, programacion.Acciones);
        }

        /// <summary>
        /// The actions are written anew; a schedule not stored yet is inserted.
        /// </summary>
        public void Actualizar(ProgramacionAcciones programacion) {
            // An existing row means an update, and no matching row means an insert.
            var row = Buscar(programacion.Uid);
            if (row == null) {
                Insertar(programacion);
                return;
            }

            Rellenar(row, programacion);
            // Deleting an action deletes its devices with it.
            foreach (var accion in row.GetAccionesCambioCanalRows().Cast<ZenteToRow>()
                         .Concat(row.GetAccionesCambioVolumenRows())
                         .Concat(row.GetAccionesCambioEmisorRows())
                         .Concat(row.GetAccionesSilenciarCanalRows())
                         .ToList()) {
                // Child rows of all four action kinds are removed, whatever kinds the new actions
                // have. Under DataRow.Delete, rows added since the last save vanish at once, while
                // saved rows are marked Deleted until the next ActualizarBasedatos.
                accion.Delete();
            }
            InsertarAcciones(row, programacion.Acciones);
        }

        public void Borrar(string uid) {
            // An unknown or already deleted uid does nothing.
            Buscar(uid)?.Delete();
        }

        public void ActualizarBasedatos() {
            _adaptadores.Manager.UpdateAll(_dataSet);
        }

        /// <summary>
        /// Rows marked Deleted are skipped, because reading Uid from such a row throws. The search
        /// is a linear scan of the table.
        /// </summary>
        private ProgramacionesRow Buscar(string uid) =>
            _dataSet.Programaciones.FirstOrDefault(r => r.RowState != System.Data.DataRowState.Deleted && r.Uid == uid);

        /// <summary>
        /// Uid, description and weekdays are never null: the stored queries compare them with "=".
        /// </summary>
        private static void Rellenar(ProgramacionesRow row, ProgramacionAcciones programacion) {
            // The start is stored as whole seconds of the TimeSpan with the fraction dropped:
            // 08:30:15.9 becomes 30615.
            row.Inicio = (int)programacion.Inicio.TotalSeconds;
            row.Descripcion = programacion.Descripcion ?? "";
            // DayOfWeek numbers Sunday as 0, so (0+6)%7 = 6 picks 'd' and Monday's (1+6)%7 = 0
            // picks 'l'. Distinct drops repeated days, and letters keep the list's order.
            row.DiasSemana = new string(programacion.DiasSemana
                .Select(d => LetrasDias[((int)d + 6) % 7]).Distinct().ToArray());
            row.Activado = programacion.Activado;
            // Without date limits both columns are set to null, so an earlier range does not
            // linger. The typed setters take a DateTime and cannot hold null, hence the indexer
            // with DBNull.
            if (programacion.HayFechasLimite) {
                row.FechaInicio = programacion.FechaInicio;
                row.FechaFin = programacion.FechaFin;
            } else {
                row["FechaInicio"] = DBNull.Value;
                row["FechaFin"] = DBNull.Value;
            }
        }

        private void InsertarAcciones(ProgramacionesRow programacion, IEnumerable<AccionProgramacion> acciones) {
            foreach (var accion in acciones) {
                // Type patterns pick the table for each action, and an action of any other type is
                // not stored.
                switch (accion) {
                    case AccionCambioCanal cambioCanal:
                        var canal = _dataSet.Canales.FindCanalByUID(cambioCanal.Canal.Id);
                        // A channel the data set does not know drops the whole action, devices
                        // included.
                        if (canal == null)
                            break;
                        var rowCanal = _dataSet.AccionesCambioCanal.NewAccionesCambioCanalRow();
                        // IDs link the tables: IDProgramacion points to the schedule, and each
                        // device row's IDAccion points to the action row just added.
                        rowCanal.IDProgramacion = programacion.ID;
                        rowCanal.IDCanal = canal.ID;
                        _dataSet.AccionesCambioCanal.AddAccionesCambioCanalRow(rowCanal);
                        foreach (var id in IdsDispositivos(cambioCanal.Dispositivos)) {
                            var d = _dataSet.DispositivosAccionesCambioCanal.NewDispositivosAccionesCambioCanalRow();
                            d.IDAccion = rowCanal.ID;
                            d.IDDispositivo = id;
                            _dataSet.DispositivosAccionesCambioCanal.AddDispositivosAccionesCambioCanalRow(d);
                        }
                        break;
                    case AccionCambioVolumen cambioVolumen:
                        var rowVolumen = _dataSet.AccionesCambioVolumen.NewAccionesCambioVolumenRow();
                        rowVolumen.IDProgramacion = programacion.ID;
                        // Modo is stored as the enum's integer value.
                        rowVolumen.Modo = (int)cambioVolumen.Modo;
                        rowVolumen.Valor = cambioVolumen.Valor;
                        _dataSet.AccionesCambioVolumen.AddAccionesCambioVolumenRow(rowVolumen);
                        foreach (var id in IdsDispositivos(cambioVolumen.Dispositivos)) {
                            var d = _dataSet.DispositivosAccionesCambioVolumen.NewDispositivosAccionesCambioVolumenRow();
                            d.IDAccion = rowVolumen.ID;
                            d.IDDispositivo = id;
                            _dataSet.DispositivosAccionesCambioVolumen.AddDispositivosAccionesCambioVolumenRow(d);
                        }
                        break;
                    case AccionReproducirEmisor reproducirEmisor:
                        // The emitter goes through the same MAC lookup as the target devices, so a
                        // null or unknown emitter drops the whole action.
                        var emisor = IdsDispositivos(new[] { reproducirEmisor.Emisor }).ToList();
                        if (emisor.Count == 0)
                            break;
                        var rowEmisor = _dataSet.AccionesCambioEmisor.NewAccionesCambioEmisorRow();
                        rowEmisor.IDProgramacion = programacion.ID;
                        rowEmisor.IDDispositivo = emisor[0];
                        _dataSet.AccionesCambioEmisor.AddAccionesCambioEmisorRow(rowEmisor);
                        foreach (var id in IdsDispositivos(reproducirEmisor.Dispositivos)) {
                            var d = _dataSet.DispositivosAccionesCambioEmisor.NewDispositivosAccionesCambioEmisorRow();
                            d.IDAccion = rowEmisor.ID;
                            d.IDDispositivo = id;
                            _dataSet.DispositivosAccionesCambioEmisor.AddDispositivosAccionesCambioEmisorRow(d);
                        }
                        break;
                    case AccionSilenciarCanal silenciarCanal:
                        // Muting has no parameters, only its devices.
                        var rowSilenciar = _dataSet.AccionesSilenciarCanal.NewAccionesSilenciarCanalRow();
                        rowSilenciar.IDProgramacion = programacion.ID;
                        _dataSet.AccionesSilenciarCanal.AddAccionesSilenciarCanalRow(rowSilenciar);
                        foreach (var id in IdsDispositivos(silenciarCanal.Dispositivos)) {
                            var d = _dataSet.DispositivosAccionesSilenciarCanal.NewDispositivosAccionesSilenciarCanalRow();
                            d.IDAccion = rowSilenciar.ID;
                            d.IDDispositivo = id;
                            _dataSet.DispositivosAccionesSilenciarCanal.AddDispositivosAccionesSilenciarCanalRow(d);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Devices the database doesn't know are left out.
        /// </summary>
        private IEnumerable<long> IdsDispositivos(IEnumerable<Dispositivo> dispositivos) =>
            dispositivos.Where(d => d != null)
                .Select(d => _dataSet.Dispositivos.FindByMAC(d.MAC))
                .Where(r => r != null)
                .Select(r => r.ID);
    }
}
