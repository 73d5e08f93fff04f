/*
 * Keeps scheduled messages in a typed DataSet, writes them to the database through table adapters,
 * and mirrors each one into a programados manager that runs the schedule. A save checks the stored
 * IDs to either insert a row or update the matching one, rebuilds its device and relay link rows,
 * writes pending changes, and then passes the manager an AoMensajeProgramado built from the row. A
 * delete removes the message from the manager before deleting and persisting the row. Initialize
 * must be called to load the enabled flag from settings, follow its later changes and register
 * every stored message with the manager.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Evbeto.AIP;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using ZenteTo;
using AoComponents.Data.Settings;

namespace AoComponents.Services.Mensajes
{
    public class MensajesProgramadosLocales : IMensajesProgramadosStore, IHasInitialization
    {
        private readonly ZenteToSet _dataSet;
        private readonly IProgramadosManager _programadosManager;

        public bool SoportaDeshabilitarServicio => true;

        public bool ServicioHabilitado
        {
            get { return _programadosManager.Habilitado ; }
            set { _programadosManager.Habilitado = value; }
        }

        /// <summary>
        /// A new info object is built on each access; it only reports that duration limits are
        /// supported.
        /// </summary>
        public IMensajesProgramadosInfo Informacion => new ProgramadosLocalesInfo();

        public MensajesProgramadosLocales(ZenteToSet dataSet, IProgramadosManager programadosManager)
        {
            _dataSet = dataSet;
            _programadosManager = programadosManager;
        }

        public System.Threading.Tasks.Task BorrarAsync(string uid)
        {
            // The UID is compared as a string; an unknown uid finishes without changes, while more
            // than one match makes SingleOrDefault throw inside the task.
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var mensaje = _dataSet.Mensajes.SingleOrDefault(row => row.UID.ToString() == uid);
                if (mensaje == null)
                    return;

                // The UID is read before Delete because a deleted DataRow no longer allows its
                // values to be read.
                _programadosManager.BorrarMensaje(mensaje.UID);

                mensaje.Delete();
                ActualizarTodoDb();
            });
        }

        public System.Threading.Tasks.Task GuardarAsync(Model.Messages.MensajeProgramado mensaje)
        {
            // GetMensajesAsync finishes at once, so the continuation decides insert or update by
            // ID; any exception there faults the returned task.
            return GetMensajesAsync().ContinueWith((t) =>
            {
                if (t.Result.Any(m => m.ID == mensaje.ID))
                    ActualizarMensaje(mensaje);
                else
                    GuardarNuevoMensaje(mensaje);
            });
        }

        private void GuardarNuevoMensaje(Model.Messages.MensajeProgramado mensaje)
        {
            var mensajeRow = Model.Messages.MensajesRowHelper.CreateNewFromModel(mensaje, _dataSet);
            // Newly created messages always start activated.
            mensajeRow.Activado = true;
            // The row is added to its table before the link rows are built, so they can refer to
            // it.
            _dataSet.Mensajes.Rows.Add(mensajeRow);

            this.AsociarDispositivosMensaje(mensajeRow, this.GetDispositivosRowFromMensajeModel(mensaje).ToArray());
            this.AsociarRelesMensajes(mensajeRow, mensaje.Dispositivos);

            // Changes are written before the manager is notified, and ToAoMensajeProgramado reads
            // the link rows just rebuilt.
            this.ActualizarTodoDb(); // Guarda el anterior rowData

            AoMensajeProgramado msg = ToAoMensajeProgramado(mensajeRow);
            this._programadosManager.NuevoMensaje(msg);
        }

        private void ActualizarMensaje(Model.Messages.MensajeProgramado mensaje)
        {
            // Single throws if no row, or more than one row, has this UID.
            var mensajeRow = _dataSet.Mensajes.Single(row => row.UID.ToString() == mensaje.ID);

            Model.Messages.MensajesRowHelper.Update(mensajeRow, mensaje);

            /*actualiza relaciones anteriores*/
            this.AsociarDispositivosMensaje(mensajeRow, this.GetDispositivosRowFromMensajeModel(mensaje).ToArray());
            this.AsociarRelesMensajes(mensajeRow, mensaje.Dispositivos);
            this.ActualizarTodoDb(); // Guarda el anterior rowData
            
            var msg = ToAoMensajeProgramado(mensajeRow);
            // The manager entry is replaced under the row's UID, which is the same ID used when
            // the message was added.
            _programadosManager.EditarMensaje(msg.ID, msg);
        }

        public System.Threading.Tasks.Task<Model.Messages.MensajeProgramado[]> GetMensajesAsync()
        {
            // Every row currently in the table is converted, so rows removed by AcceptChanges
            // after a delete no longer appear.
            var mensajesRow = _dataSet.Mensajes;
            List<Model.Messages.MensajeProgramado> mensajes = new List<Model.Messages.MensajeProgramado>();
            foreach (var mensajeRow in mensajesRow)
            {
                var mensaje = Model.Messages.MensajesRowHelper.ConvertToModel(mensajeRow);
                mensajes.Add(mensaje);
            }
            return System.Threading.Tasks.Task.FromResult(mensajes.ToArray());
        }

        /// <summary>
        /// Only pending changes are sent: device links first, then relay links, then messages. All
        /// three tables then accept their changes, so the same edits are not sent again and deleted
        /// rows leave the tables.
        /// </summary>
        void ActualizarTodoDb()
        {
            var adapter = ZenteToProvider.GetInstance().Adaptadores.MensajesTableAdapter;
            var dispositivosMensajeAdapter = ZenteToProvider.GetInstance().Adaptadores.DispositivosMensajeTableAdapter;
            var relesMensajeAdapter = ZenteToProvider.GetInstance().Adaptadores.RelesMensajesAdapter;

            // GetChanges returns null when a table has nothing pending, which is why each update
            // below is guarded.
            var dataDispositivos = (ZenteToSet.DispositivosMensajeDataTable)_dataSet.DispositivosMensaje.GetChanges();
            var dataReles = (ZenteToSet.RelesMensajesDataTable)_dataSet.RelesMensajes.GetChanges();

            var data = (ZenteToSet.MensajesDataTable)_dataSet.Mensajes.GetChanges();

            if (dataDispositivos != null)
                dispositivosMensajeAdapter.Update(dataDispositivos);

            if (dataReles != null)
                relesMensajeAdapter.Update(dataReles);

            if (data != null)
                adapter.Update(data);

            _dataSet.Mensajes.AcceptChanges();
            _dataSet.DispositivosMensaje.AcceptChanges();
            _dataSet.RelesMensajes.AcceptChanges();
        }

        /// <summary>
        /// Marks every existing relay link of the message as deleted, then adds one link for each
        /// selected action whose name passes the extractor's validity check. The MAC and relay
        /// index are parsed from that name. The relay and device tables are taken from the
        /// provider's DataSet instance, not from _dataSet.
        /// </summary>
        private void AsociarRelesMensajes(ZenteToSet.MensajesRow drmensaje, IEnumerable<Model.Devices.DeviceWithActions> devices)
        {
            var relesDataTable = ZenteToProvider.GetInstance().DataSet.RelesMensajes;
            var dispositivosDataTable = ZenteToProvider.GetInstance().DataSet.Dispositivos;

            foreach (ZenteToSet.RelesMensajesRow relesRow in drmensaje.GetRelesMensajesRows())
                relesRow.Delete();

            var relayCodes = devices.SelectMany((d) => d.Actions)
                       .Where((a) => a.Selected && Evbeto.AIP.IO.Sensors.SensorNameFieldsExtractor.IsValid(a.Name))
                       .Select((a) => a.Name)
                       .ToArray();

            foreach(string relay in relayCodes)
            {
                string mac = Evbeto.AIP.IO.Sensors.SensorNameFieldsExtractor.GetDomain(relay);
                int relayIndex = Evbeto.AIP.IO.Sensors.SensorNameFieldsExtractor.GetSensorIndex(relay);
                // FindByMAC gives null for an unknown MAC; such a link keeps a null device parent
                // and is skipped when actions are built.
                var disRow = dispositivosDataTable.FindByMAC(mac);

                var relesRow = relesDataTable.NewRelesMensajesRow();
                relesRow.DispositivosRow = disRow;
                relesRow.MensajesRow = drmensaje;
                relesRow.Rele = relayIndex;
                relesRow.NombreRele = relay;

                relesDataTable.AddRelesMensajesRow(relesRow);
            }
        }

        /// <summary>
        /// Non-cyclic messages get FinPeriodo MaxValue and zero repetition, and messages without a
        /// date limit get the MinValue to MaxValue window. Seconds become TimeSpans, so
        /// SegundosPeriodo 3600 gives a one-hour repetition.
        /// </summary>
        private static AoMensajeProgramado ToAoMensajeProgramado(ZenteToSet.MensajesRow mensajeRow)
        {
            var mensajeProg = new AoMensajeProgramado()
            {
                ID = mensajeRow.UID,
                Nombre = mensajeRow.Nombre,
                Calidad = (AudioQuality)mensajeRow.Calidad,
                Inicio = mensajeRow.Inicio,
                FinPeriodo = mensajeRow.EsCiclo ? mensajeRow.FinPeriodo : DateTime.MaxValue,
                Repeticion = mensajeRow.EsCiclo ? TimeSpan.FromSeconds(mensajeRow.SegundosPeriodo) : TimeSpan.Zero,
                LimitadoPorFechas = mensajeRow.EsLimitadoFecha,
                FechaInicio = mensajeRow.EsLimitadoFecha ? mensajeRow.FechaInicio : DateTime.MinValue,
                FechaFin = mensajeRow.EsLimitadoFecha ? mensajeRow.FechaFin : DateTime.MaxValue,
                Fuente = mensajeRow.Path,
                TipoFuente = (EventSourceType)mensajeRow.TipoFuente,
                AudioPrevio = mensajeRow.AudioPrevio,
                AudioCierre = mensajeRow.AudioCierre,
                TieneVolumenGeneral = mensajeRow.TieneVolumenGeneral,
                VolumenGeneral = mensajeRow.ValorVolumenGeneral,
                DuracionLimite = TimeSpan.FromSeconds(mensajeRow.LimiteDuracion)
            };

            mensajeProg.SetDias(mensajeRow.DiasSemana);
            
            var dictActions = new Dictionary<string, DeviceActions>();
            // Creates one audio action per distinct MAC from both the device links and the relay
            // links, so every relay with a device parent below has an entry to join.
            foreach (string macDsipositivo in mensajeRow.GetDispositivosMensajeRows().Select(row => row.DispositivosRow.MAC).Concat(
                                              mensajeRow.GetRelesMensajesRows().Where(row => row.DispositivosRow != null).Select(row => row.DispositivosRow.MAC)).Distinct())
                dictActions[macDsipositivo] = new DeviceActions(macDsipositivo) { PlayAudio = true };
          
            // asociar reles a sus dispositivos
            foreach (var reledRow in mensajeRow.GetRelesMensajesRows().Where(row => row.DispositivosRow != null))
                dictActions[reledRow.DispositivosRow.MAC].Relays.Add(reledRow.NombreRele);

            // Example: a device link to A plus two relay links on B give two actions that both
            // play audio, A with no relays and B with both relay names.
            mensajeProg.Acciones.AddRange(dictActions.Values);

            return mensajeProg;
        }

        /// <summary>
        /// Syncs the message's device links with the given devices by ID. Links to devices not in
        /// the list are deleted, devices without a link get a new row, and matching links are left
        /// as they are. Example: links {1,2} with devices {2,3} delete 1 and add 3.
        /// </summary>
        private void AsociarDispositivosMensaje(ZenteToSet.MensajesRow drMensaje, ZenteToSet.DispositivosRow[] dispositivos)
        {
            var deleted = new List<System.Data.DataRow>();
            var added = new List<System.Data.DataRow>();

            var dispositivosMensajeDR = drMensaje.GetChildRows("Mensajes_DispositivosMensaje");

            for (int i = 0; i < dispositivosMensajeDR.Length; i++)
            {
                bool encontrado = false;
                var dr = (ZenteToSet.DispositivosMensajeRow)dispositivosMensajeDR[i];
                for (int i2 = 0; i2 < dispositivos.Length; i2++)
                {
                    if (dispositivos[i2].ID == dr.IDDispositivo)
                    {
                        encontrado = true;
                        break;
                    }
                }
                if (!encontrado)
                    deleted.Add(dispositivosMensajeDR[i]);
            }

            for (int i = 0; i < dispositivos.Length; i++)
            {
                bool encontrado = false;
                for (int i2 = 0; i2 < dispositivosMensajeDR.Length; i2++)
                {
                    var dr = (ZenteToSet.DispositivosMensajeRow)dispositivosMensajeDR[i2];
                    if (dispositivos[i].ID == dr.IDDispositivo)
                    {
                        encontrado = true;
                        break;
                    }
                }
                if (!encontrado)
                    added.Add(dispositivos[i]);
            }

            // Deletions wait until both scans end, because the second scan reads IDDispositivo
            // from every existing link and a deleted row would throw on that read.
            for (int i = 0; i < deleted.Count; i++)
            {
                deleted[i].Delete();
            }
            for (int i = 0; i < added.Count; i++)
            {
                var nueva = _dataSet.DispositivosMensaje.NewDispositivosMensajeRow();
                nueva.IDDispositivo = ((ZenteToSet.DispositivosRow)added[i]).ID;
                nueva.IDMensaje = drMensaje.ID;
                _dataSet.DispositivosMensaje.AddDispositivosMensajeRow(nueva);
            }
        }

        private static IEnumerable<string> CrearCodigosReles(IEnumerable<Model.Devices.DeviceWithActions> dispositivos)
        {
            return dispositivos.SelectMany(d => d.Actions.Select(a => a.Name));
        }

        /// <summary>
        /// Matches the model's devices to stored device rows by MAC; devices with no stored row are
        /// dropped.
        /// </summary>
        private IEnumerable<ZenteToSet.DispositivosRow> GetDispositivosRowFromMensajeModel(Model.Messages.MensajeProgramado mensaje)
        {
            return from dev in mensaje.Dispositivos
                   join row in _dataSet.Dispositivos
                   on dev.MAC equals row.MAC
                   select row;
        }

        /// <summary>
        /// The flag is set before subscribing, so this first assignment does not trigger the
        /// settings save in the handler.
        /// </summary>
        void InicializarMensajesEnManager()
        {
            var configuracion = AppSettingManager.Cargar();
            _programadosManager.Habilitado = configuracion.MensajesProgramadosHabilitados;
            _programadosManager.HabilitadoChanged += _programadosManager_HabilitadoChanged;

            // Stored messages reach the manager in ascending start-time order.
            var mensajesEntities = _dataSet.Mensajes.OrderBy(m => m.Inicio).Select(ToAoMensajeProgramado);
            foreach (AoMensajeProgramado msg in mensajesEntities)
                _programadosManager.NuevoMensaje(msg);
        }

        /// <summary>
        /// Settings are written only when the stored flag differs from the manager's current value.
        /// </summary>
        private void _programadosManager_HabilitadoChanged(object sender, EventArgs e)
        {
            var settingsManager = new AppSettingManager();
            var configuracion = settingsManager.CargarDatos();
            if (configuracion.MensajesProgramadosHabilitados == _programadosManager.Habilitado)
                return;

            configuracion.MensajesProgramadosHabilitados = _programadosManager.Habilitado;
            settingsManager.GuardarDatos(configuracion);
        }


        #region IHasInitialization
        public void Initialize()
        {
            InicializarMensajesEnManager();
        }
        #endregion
        class ProgramadosLocalesInfo : IMensajesProgramadosInfo
        {
            public bool SoportaDuracionLimite => true;
        }
    }
}
