/*
 * Manages groups held in a typed DataSet and raises group events driven by the DataSet's own row
 * events. Every public mutation edits the rows and then calls ActualizarBaseDatos, which pushes
 * pending changes to the database inside a transaction. Events therefore fire as soon as the
 * DataSet changes, before the database write. Group objects handed out are snapshots of the name
 * and MACs, and devices are resolved through the device repository when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AoComponents.Logging.Logio;
using AoComponents.Model;
using ZenteTo;

namespace AoComponents.Services
{
    public class RepositorioGrupos : IRepositorioGrupos
    {
        private readonly ZenteToSet _dataSet;
        public event GrupoEventHandler GrupoChanged;
        public event GrupoEventHandler GrupoAdded;
        public event GrupoEventHandler GrupoDeleted;
        /// <summary>
        /// Both dependencies are resolved from service locators in field initializers, which run
        /// before the constructor body.
        /// </summary>
        private readonly ISimpleLogger _logger = ServiceLocator.Instancia()
                                                               .Resolve<ILogioHarvesterFactory>()
                                                               .GetLogger<RepositorioGrupos>();
        private readonly IRepositorioDispositivos _repoDispositivos =
            TelveRel.IocContainer.Current.Resolve<IRepositorioDispositivos>();

        public RepositorioGrupos(ZenteToSet dataSet)
        {
            _dataSet = dataSet;
            _dataSet.Grupos.RowChanged += Grupos_RowChanged;
            _dataSet.Grupos.RowDeleted += Grupos_RowDeleted;
            // Link rows are watched on RowChanged for additions and on RowDeleting for deletions,
            // because a row can still be read before it is deleted but not after.
            _dataSet.DispositivosGrupos.RowChanged += DispositivosGrupos_RowAddedOrDeleted;
            _dataSet.DispositivosGrupos.RowDeleting += DispositivosGrupos_RowAddedOrDeleted;
        }

        /// <summary>
        /// Each enumeration rebuilds group objects from the current rows, capturing member MACs at
        /// that moment.
        /// </summary>
        public IEnumerable<Grupo> Grupos
        {
            get
            {
                return _dataSet.Grupos.Select(grupoData =>
                                              {
                                                  IEnumerable<string> dispositivos = grupoData.GetDispositivosGruposRows()
                                                                                              .Select(row => row.DispositivosRow.MAC);
                                                  var grupo = new GrupoRepositorio(grupoData.Nombre, dispositivos, _repoDispositivos);;
                                                  return grupo;
                                              });
            }
        }

        public Grupo CrearNuevoGrupo(string nombre)
        {
            // Names are unique: a duplicate name throws before any row is added.
            if (_dataSet.Grupos.Any(g => g.Nombre == nombre))
            {
                throw new ArgumentException("Ya existe un grupo con ese nombre", nombre);
            }
            // Adding the row raises GrupoAdded through Grupos_RowChanged before the database is
            // updated.
            _dataSet.Grupos.AddGruposRow(nombre, "", 0);
            _logger.Debug($"Grupo {nombre} creado");
            ActualizarBaseDatos();
            // The returned group is a new snapshot with no devices.
            return new GrupoRepositorio(nombre, new string[] {}, _repoDispositivos);
        }

        public void BorrarGrupo(string nombre)
        {
            // SingleOrDefault also throws if two rows share the name, and returns null when none
            // match.
            DataRow row = _dataSet.Grupos.SingleOrDefault(g => g.Nombre == nombre);
            if (row == null)
            {
                throw new ArgumentException("No existe el grupo ese nombre", nombre);
            }

            // Deleting the row raises GrupoDeleted through Grupos_RowDeleted, and the row is then
            // removed by the database update.
            row.Delete();
            ActualizarBaseDatos();
        }

        private void ActualizarBaseDatos()
        {
            // Only pending changes are sent; on failure the transaction is rolled back, the
            // exception is passed on to the caller and the DataSet keeps its uncommitted changes.
            var changes = _dataSet.GetChanges() as ZenteToSet;
            if (changes != null)
            {
                var manager = ZenteToProvider.GetInstance().Adaptadores.Manager;
                manager.Connection.Open();
                var transaccion = manager.Connection.BeginTransaction();
                try
                {
                    manager.UpdateAll(changes);
                    transaccion.Commit();
                    // AcceptChanges makes the current values the new originals, and the Commit
                    // actions it raises are ignored by the row handlers.
                    _dataSet.AcceptChanges();
                    _logger.Debug("Actualizada BBDD");
                }
                catch (Exception)
                {
                    transaccion.Rollback();
                    _logger.Debug("Fallo al actualizar la BBDD");
                    throw;
                }
                finally
                {
                    transaccion.Dispose();
                    manager.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Builds a snapshot of the row's group for an event, looking up the previous name when the
        /// row has been edited.
        /// </summary>
        private GrupoEventArgs CrearEventArgsDeGrupo(DataRow row)
        {
            var gruposRow = (ZenteToSet.GruposRow) row;
            string nombre = gruposRow.Nombre;
            if (row.RowState == DataRowState.Modified)
            {
                // For a Modified row the Original version holds the name before the edit: renaming
                // A to B yields NombreOriginal A and Grupo.Nombre B. Added rows have no Original
                // version, so their current name is used.
                nombre = Convert.ToString(gruposRow["nombre", DataRowVersion.Original]);
            }

            IEnumerable<string> dispositivos = gruposRow.GetDispositivosGruposRows()
                                                        .Select(disp => disp.DispositivosRow.MAC);
            var grupo = new GrupoRepositorio(gruposRow.Nombre, dispositivos, _repoDispositivos);
            return new GrupoEventArgs(nombre, grupo);
        }

        private void Grupos_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Only Add and Change raise events here; other actions, such as Commit, are ignored.
            switch (e.Action)
            {
                case DataRowAction.Add:
                    GrupoAdded?.Invoke(this, CrearEventArgsDeGrupo(e.Row));
                    break;
                case DataRowAction.Change:
                    GrupoChanged?.Invoke(this, CrearEventArgsDeGrupo(e.Row));
                    break;
            }
        }

        private void Grupos_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Delete)
            {
                return;
            }
            // A deleted row has only its Original version, so the name is read from it and wrapped
            // in a group with no devices.
            var grupo = new GrupoBorrado(e.Row["nombre", DataRowVersion.Original] as string);
            GrupoDeleted?.Invoke(this, new GrupoEventArgs(grupo));
        }

        /// <summary>
        /// Handles link rows added or about to be deleted, reporting each one as a change to its
        /// parent group, so a single membership update can raise several GrupoChanged events.
        /// </summary>
        private void DispositivosGrupos_RowAddedOrDeleted(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Add && e.Action != DataRowAction.Delete)
            {
                return;
            }
            // This still runs before the deletion completes, so the parent group row can be
            // reached.
            var grupoRow = (ZenteToSet.DispositivosGruposRow) e.Row;
            GrupoChanged?.Invoke(this, CrearEventArgsDeGrupo(grupoRow.GruposRow));
        }

        /// <summary>
        /// Syncs a group's membership with the given devices: links missing from the list are
        /// removed, new ones are added, and everything is saved in one database update.
        /// </summary>
        public void ActualizarDispositivos(string nombre, IEnumerable<Dispositivo> dispositivos)
        {
            ZenteToSet.GruposRow grupoRow = _dataSet.Grupos.SingleOrDefault(g => g.Nombre == nombre);
            if (grupoRow == null)
            {
                _logger.Debug($"Fallo al actualizar dispositivos. Grupo {nombre} no existe");
                throw new ArgumentException("No hay grupo con ese nombre", nombre);
            }

            // Borrar los asociados que no están
            ZenteToSet.DispositivosRow[] dispositivosRows = dispositivos.Select(d => _dataSet.Dispositivos.FindByMAC(d.MAC))
                                                                       .ToArray();

            // ToArray materialises the rows to remove before any Delete runs, so the child rows
            // are not enumerated while they change.
            foreach (
                var row in
                grupoRow.GetDispositivosGruposRows()
                        .Where(row => !dispositivosRows.Contains(row.DispositivosRow))
                        .ToArray())
            {
                row.Delete();
            }

            // Agregar aquellos que están en el parámetro pero todavía no existen en el sistema
            foreach (
                ZenteToSet.DispositivosRow row in
                dispositivosRows.Where(
                                       row =>
                                       !grupoRow.GetDispositivosGruposRows()
                                                .Any(dr => dr.DispositivosRow == row))
                                .ToArray())
            {
                _dataSet.DispositivosGrupos.AddDispositivosGruposRow(row, grupoRow);
            }

            // The logged count is the number of devices passed in, not the number of rows changed.
            _logger.Debug(
                          $"Grupo {nombre} ahora tiene {dispositivosRows.Count()} dispositivos");

            ActualizarBaseDatos();
        }

        public Grupo GrupoPorNombre(string nombre)
        {
            // Returns null when no group has the name, and throws if more than one does.
            return Grupos.SingleOrDefault(g => g.Nombre == nombre);
        }

        /// <summary>
        /// Single throws if nombreActual does not exist.
        /// </summary>
        public void CambiarNombreGrupo(string nombreActual, string nuevoNombre)
        {
            ZenteToSet.GruposRow row = _dataSet.Grupos.Single(r => r.Nombre == nombreActual);
            // BeginEdit/EndEdit makes the rename raise a single RowChanged when EndEdit runs,
            // reported as GrupoChanged with the old name.
            row.BeginEdit();
            row.Nombre = nuevoNombre;
            row.EndEdit();
            ActualizarBaseDatos();
        }

        private class GrupoBorrado : Grupo
        {
            private string _nombre;

            public override IEnumerable<Dispositivo> Dispositivos => new Dispositivo[] {};

            public override string Nombre => _nombre;

            public GrupoBorrado(string nombre)
            {
                _nombre = nombre;
            }
        }

        /// <summary>
        /// Captures name and MACs once; Dispositivos resolves each MAC in the repository on every
        /// enumeration.
        /// </summary>
        private class GrupoRepositorio : Grupo
        {
            private readonly string[] _dispositivos;
            private readonly string _nombre;
            private readonly IRepositorioDispositivos _repo;

            public GrupoRepositorio(string nombre, IEnumerable<string> dispositivos, IRepositorioDispositivos repo)
            {
                _nombre = nombre;
                _dispositivos = dispositivos.ToArray();
                _repo = repo;
            }

            public override IEnumerable<Dispositivo> Dispositivos => _dispositivos.Select(_repo.DispositivoByMac);

            public override string Nombre => _nombre;
        }
    }
}
