/*
 * Keeps scheduled events in the local dataset tables and keeps the events manager in step with
 * them. A save looks at the current event list to choose between updating a row and adding a new
 * one. Both paths write the event row first, then replace its device-audio and relay link rows,
 * then build an AoEvento from the stored rows and pass it to the manager. A delete cancels the
 * event in the manager before deleting the row and writing all three tables. Initialize loads the
 * enabled flag from app settings, saves later changes to it, and schedules each stored event once.
 */
using AoComponents.Data.Settings;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using ZenteTo;
using Evbeto.AIP;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents.Services.Eventos
{
    /// <summary>
    /// Event store backed by the local ZenteToSet; every change is written to the database and
    /// mirrored into the events manager so the schedule matches the stored rows.
    /// </summary>
    public class EventosLocales : IEventosStore, IHasInitialization
    {
        private readonly ZenteToSet _datos;
        private readonly IEventosManager _eventosManager;

        public EventosLocales(ZenteToSet dataset, IEventosManager eventosManager)
        {
            _datos = dataset;
            _eventosManager = eventosManager;
        }

        public bool ServicioHabilitado
        {
            get { return _eventosManager.Habilitado; }
            set { _eventosManager.Habilitado = value; }
        }

        public bool SoportaDeshabilitarServicio
        {
            get { return true; }
        }

        public Task BorrarAsync(string id)
        {
            return Task.Factory.StartNew(() =>
            {
                // Ids are matched against the string form of UID. An unknown id makes the delete
                // do nothing, and two matching rows make SingleOrDefault throw.
                var rEvento = _datos.Eventos.SingleOrDefault(row => row.UID.ToString() == id);
                if (rEvento == null)
                    return;

                // The manager is called before Delete() because a deleted DataRow no longer lets
                // its current column values, such as UID, be read.
                _eventosManager.BorrarEvento(rEvento.UID);
                rEvento.Delete();
                // Writes the pending changes of the event, device-event and relay-event tables in
                // that order.
                UpdateTodo();
            });
        }

        public Task<Evento[]> GetEventosAsync()
        {
            // The conversion runs synchronously, and the task is returned already completed.
            return Task.FromResult(
                _datos.Eventos.Select(row => EventosRowHelper.ConvertToModel(row, _datos)).ToArray());
        }

        public Task GuardarAsync(Evento evento)
        {
            // Existence is decided by comparing model IDs from a fresh conversion of every row. A
            // match is updated in place; otherwise a new row is added. Exceptions surface through
            // the returned task.
            return GetEventosAsync().ContinueWith(t =>
            {
                if (t.Result.Any(ev => ev.ID == evento.ID))
                    ActualizarEvento(evento);
                else
                    GuardarNuevoEvento(evento);
            });
        }

        public void Initialize()
        {
            // The enabled flag is set before any event is scheduled.
            InitializeHabilitadoAndChanges();
            InitializeFirstLoadOfEventosManager();
        }

        private static void EliminarDispositivosRelacionados(ZenteToSet.EventosRow rEvento)
        {
            foreach (var rDevice in rEvento.GetDispositivosEventosRows())
            {
                rDevice.Delete();
            }
        }

        private static void EliminarRelesRelacionados(ZenteToSet.EventosRow rEvento)
        {
            foreach (var rActions in rEvento.GetRelesEventosRows())
            {
                rActions.Delete();
            }
        }

        private void ActualizarEvento(Evento evento)
        {
            // Single throws when no row matches, so this path relies on GuardarAsync having found
            // the ID.
            var rEvento = _datos.Eventos.Single(ev => ev.UID.ToString() == evento.ID);

            // BeginEdit and EndEdit group the helper's field changes into one edit, which
            // UpdateEventos then writes before the links are rebuilt.
            rEvento.BeginEdit();
            EventosRowHelper.Update(rEvento, evento);
            rEvento.EndEdit();
            UpdateEventos();

            AsociarDispositivosReles(evento.Dispositivos, rEvento);
            // ToAoEvento reads the link rows that were just rewritten, so the manager gets the new
            // device set.
            _eventosManager.ModificarEvento(rEvento.UID, ToAoEvento(rEvento));
        }

        /// <summary>
        /// Replaces every link of the event. It adds one DispositivosEventos row for each known
        /// device that uses audio and one RelesEventos row for each selected relay action, and it
        /// skips MACs not in the device table. For example, a device with audio and two selected
        /// relays adds one device row and two relay rows.
        /// </summary>
        private void AsociarDispositivosReles(IEnumerable<DeviceWithActions> dispositivos, ZenteToSet.EventosRow eventoRow)
        {
            EliminarDispositivosRelacionados(eventoRow);
            EliminarRelesRelacionados(eventoRow);
            foreach (var deviceWithActions in dispositivos)
            {
                var deviceRow = _datos.Dispositivos.FindByMAC(deviceWithActions.MAC);
                if (deviceRow == null)
                    continue;

                if (deviceWithActions.UseAudio())
                {
                    _datos.DispositivosEventos.AddDispositivosEventosRow(deviceRow, eventoRow);
                }

                foreach (var action in deviceWithActions.Actions.OnlyRelays().Where(action => action.Selected))
                {
                    var relayRow = RelesEventosRowHelper.CreateNewRowFromModel(action, _datos);
                    relayRow.DispositivosRow = deviceRow;
                    relayRow.EventosRow = eventoRow;
                    _datos.RelesEventos.AddRelesEventosRow(relayRow);
                }
            }

            // Both link tables are written only after all rows have been added.
            UpdateDispositivosEventos();
            UpdateRelesEventos();
        }

        private void GuardarNuevoEvento(Evento evento)
        {
            var eventosRow = EventosRowHelper.CreateNewRowFromModel(evento, _datos);

            // The event row is added and saved before its links are made, so link rows can refer
            // to it.
            _datos.Eventos.AddEventosRow(eventosRow);
            UpdateEventos();

            AsociarDispositivosReles(evento.Dispositivos, eventosRow);
            // New events are scheduled with ProgramarEvento, while existing ones go through
            // ModificarEvento.
            _eventosManager.ProgramarEvento(ToAoEvento(eventosRow));
        }

        private void InitializeFirstLoadOfEventosManager()
        {
            // The Select is lazy, so each row is converted when the loop reaches it.
            var aoEvents = _datos.Eventos.Select(ToAoEvento);
            foreach (var aoEvent in aoEvents)
            {
                // Each event has its own try, so one rejected event does not stop the rest from
                // being scheduled.
                try
                {
                    _eventosManager.ProgramarEvento(aoEvent);
                }
                catch (ArgumentException)
                {
                    // Descartamos la excepción que lanza el EventosManager cuando el Ppath de la pista del evento
                    // no existe en el dispositivo. Dejaremos que el usuario lo lea y lo edite en la interfaz
                }
            }
        }

        private void InitializeHabilitadoAndChanges()
        {
            var appSettingsStore = new AppSettingManager();
            _eventosManager.Habilitado = appSettingsStore.CargarDatos().EventosHabilitados;
            // The handler is attached after the initial assignment, so loading the flag does not
            // trigger a save. Later changes reload the settings and write them only when the
            // stored flag differs.
            _eventosManager.HabilitadoChanged += (s, e) =>
            {
                var appSettings = appSettingsStore.CargarDatos();
                if (appSettings.EventosHabilitados != _eventosManager.Habilitado)
                {
                    appSettings.EventosHabilitados = _eventosManager.Habilitado;
                    appSettingsStore.GuardarDatos(appSettings);
                }
            };
        }

        /// <summary>
        /// Duracion is stored in seconds, and a missing trigger device becomes an empty MAC string.
        /// Link rows are grouped into one DeviceActions entry per MAC.
        /// </summary>
        private AoEvento ToAoEvento(ZenteToSet.EventosRow eventosRow)
        {
            var aoEvento = new AoEvento
            {
                ID = eventosRow.UID,
                Nombre = eventosRow.Nombre,
                Descripcion = eventosRow.Descripcion,
                Fuente = eventosRow.Pista,
                TipoFuente = (EventSourceType)eventosRow.TipoFuente,
                EsPulso = eventosRow.EsPulso,
                EsDuracionPista = eventosRow.EsDuracionAudio,
                Duracion = TimeSpan.FromSeconds(eventosRow.Duracion),
                Activo = eventosRow.Activo,
                DispositivoDisparador = eventosRow.DispositivosRow != null ? eventosRow.DispositivosRow.MAC : "",
                NombreSensor = eventosRow.NombreSensor,
                TieneVolumenGeneral = eventosRow.TieneVolumenGeneral,
                VolumenGeneral = eventosRow.ValorVolumenGeneral,
                Calidad = (AudioQuality)eventosRow.Calidad
            };

            var deviceActions = new Dictionary<string, DeviceActions>();
            // Distinct MACs from both link tables give each device exactly one entry. For example,
            // relays R1 and R2 on MAC A plus audio on A and B give A Relays [R1, R2] with
            // PlayAudio true, and B empty Relays with PlayAudio true.
            var eachMac = eventosRow.GetRelesEventosRows().Select(row => row.DispositivosRow.MAC)
                .Concat(eventosRow.GetDispositivosEventosRows().Select(row => row.DispositivosRow.MAC)).Distinct();
            foreach (var eachDevice in eachMac)
            {
                deviceActions[eachDevice] = new DeviceActions(eachDevice);
            }

            foreach (var relatedRelayRow in eventosRow.GetRelesEventosRows())
            {
                deviceActions[relatedRelayRow.DispositivosRow.MAC].Relays.Add(relatedRelayRow.NombreRele);
            }

            foreach (var relatedDeviceRow in eventosRow.GetDispositivosEventosRows())
            {
                deviceActions[relatedDeviceRow.DispositivosRow.MAC].PlayAudio = true;
            }

            aoEvento.Acciones.AddRange(deviceActions.Values);
            return aoEvento;
        }

        private void UpdateDispositivosEventos()
        {
            // AcceptChanges after the write clears the row states, so the same changes are not
            // sent again.
            ZenteToProvider.GetInstance().Adaptadores.DispositivosEventosTableAdapter.UpdateWithTransaction(_datos.DispositivosEventos);
            _datos.DispositivosEventos.AcceptChanges();
        }

        private void UpdateEventos()
        {
            var tableAdapter = ZenteToProvider.GetInstance().Adaptadores.EventosTableAdapter;
            // GetChanges returns null when nothing is pending, and then nothing is sent.
            var changes = _datos.Eventos.GetChanges();
            if (changes != null)
            {
                tableAdapter.Update((ZenteToSet.EventosDataTable)changes);
                _datos.Eventos.AcceptChanges();
            }
        }

        private void UpdateRelesEventos()
        {
            ZenteToProvider.GetInstance().Adaptadores.RelesEventosTableAdapter.UpdateWithTransaction(_datos.RelesEventos);
            _datos.RelesEventos.AcceptChanges();
        }

        private void UpdateTodo()
        {
            UpdateEventos();
            UpdateDispositivosEventos();
            UpdateRelesEventos();
        }
    }
}
