/*
 * Drives a view that lists stored events and marks the ones whose audio file cannot be found. Each
 * store operation (the initial load when a view is attached, a save, a batch delete) is passed to
 * ActualizarVistaDespuesTarea, which marks the view busy while it waits for the task. It then
 * reloads both caches and rewrites input/output trigger sensors, and afterwards either pushes the
 * caches to the view or reports a store error and closes the view. New and edited events go
 * through a modal EditorEventosController dialog and are saved only when it is accepted.
 */
using TelveRel;
using TelveRel.Localization;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Events;
using AoComponents.Services;
using AoComponents.Views;
using Evbeto.AIP;
using Evbeto.AIP.Services;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents.Controllers
{
    public class ListaEventosController : BaseViewController<IListaEventosView>, IListaEventosController
    {
        private readonly IArchivosAudioProvider _audioProvider;
        private readonly IEventosStore _eventosStore;
        /// <summary>
        /// The caches start as empty arrays, so SetServicioHabilitado and ActualizarActivado can
        /// read them before the first load finishes.
        /// </summary>
        private Evento[] _cacheEventos = new Evento[0];
        private string[] _cacheErroresPistas = new string[0];


        private IStringResources _stringResources = ServiceLocator.Instancia().Resolve<IStringResources>();
        private IDialogNavigator _dialogNavigator = ServiceLocator.Instancia().Resolve<IDialogNavigator>();
        private IUserDialogService _userDialogService = ServiceLocator.Instancia().Resolve<IUserDialogService>();
        private IRepositorioDispositivos _repositorioDispositivos = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
        public ListaEventosController(IArchivosAudioProvider audioProvider, IEventosStore eventosStore, DeviceOperationInfo deviceInfo)
        {
            _audioProvider = audioProvider;
            _eventosStore = eventosStore;
            DeviceInfo = deviceInfo;
        }

        public DeviceOperationInfo DeviceInfo { get; }

        /// <summary>
        /// A null View means the view was detached, so nothing is pushed; otherwise a completed
        /// task starts the first cache load.
        /// </summary>
        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            if (View == null)
            {
                return;
            }

            View.SoportaDeshabilitarServicio = _eventosStore.SoportaDeshabilitarServicio;
            View.ServicioEventosHabilitado = _eventosStore.ServicioHabilitado;
            ActualizarVistaDespuesTarea(Task.CompletedTask);
        }

        private void CargarCachesEnVista()
        {
            CargarEventosEnVista();
            CargarErroresArchivosEnVista();
        }

        /// <summary>
        /// Events must be loaded first, because GetFileErrorsAsync reads _cacheEventos rather than
        /// taking the events as an argument.
        /// </summary>
        private async Task CargarCachesAsync()
        {
            _cacheEventos = await _eventosStore.GetEventosAsync();
            _cacheErroresPistas = await GetFileErrorsAsync();
        }

        private void CargarErroresArchivosEnVista()
        {
            View.EventosConErrorArchivo = _cacheErroresPistas;
        }

        private void CargarEventosEnVista()
        {
            // ToArray hands the view its own array, so later cache reloads do not change the array
            // the view holds.
            View.Eventos = _cacheEventos.ToArray();
        }

        public void NuevoEvento()
        {
            EditorEventosController controller = new EditorEventosController(_audioProvider, _eventosStore);
            controller.CargarEventoParaNuevo(new Evento() { });

            if (InflarVistaYDevolverSiOk(controller))
            {
                GuardarEventoYRefrescar(controller.Evento);
            }
        }

        public void ModificarEvento(Evento evento)
        {
            var controller = new EditorEventosController(_audioProvider, _eventosStore);
            controller.CargarEventoParaEditar(evento);

            if (InflarVistaYDevolverSiOk(controller))
            {
                GuardarEventoYRefrescar(controller.Evento);
            }
        }

        private void GuardarEventoYRefrescar(Evento evento)
        {
            ActualizarVistaDespuesTarea(_eventosStore.GuardarAsync(evento));
        }

        /// <summary>
        /// Every refresh goes through here. The first continuation returns false when the task
        /// faulted. Otherwise it blocks on the cache reload, and if the reload throws, that
        /// continuation faults. The second continuation clears Ocupado in all cases, then shows the
        /// error and closes the view for either failure, or loads the caches into the view. A
        /// cancelled task is not faulted, so it still reloads.
        /// </summary>
        private void ActualizarVistaDespuesTarea(Task task)
        {
            View.Ocupado = true;

            task
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        return false;
                    }

                    CargarCachesAsync().Wait();
                    AdaptarSensorParaIO();


                    return true;
                })
                .ContinueOnUI(t =>
                {
                    View.Ocupado = false;
                    if (t.IsFaulted || !t.Result)
                    {
                        OnErrorConexionStore();
                        return;
                    }
                    CargarCachesEnVista();
                });
        }

        /// <summary>
        /// Adapta los datos cargados a los nuevos sensores IO. Patch provisional
        /// Por ello no se ha localizado
        /// </summary>
        private void AdaptarSensorParaIO()
        {
            foreach (Evento evento in _cacheEventos)
            {
                //Pasar el puerto de la ESSIO8
                // A trigger device that is no longer in the repository is left as it is.
                if (_repositorioDispositivos.DispositivoByMac(evento.Disparo.MacDispositivo)?.Type == DeviceType.InputOutput && !evento.Disparo.Sensor.Contains("board"))
                {
                    // Example: sensor "a/b/5" on a device with RelayCount 4 gives puerto 5 % 4 = 1
                    // and multiplos (5 + 4) / 4 - 1 = 1, so it becomes "a/b/board-1/1". Rewritten
                    // sensors contain "board", so they are skipped on later reloads. A last
                    // segment that is not an integer makes int.Parse throw, which sends the
                    // refresh to the error path.
                    int puerto = int.Parse(evento.Disparo.Sensor.Split('/').Last()) % 4;
                    int multiplos = ((int.Parse(evento.Disparo.Sensor.Split('/').Last()) + _repositorioDispositivos.DispositivoByMac(evento.Disparo.MacDispositivo).RelayCount)/ 4) - 1;

                    int ultimaPosicion = evento.Disparo.Sensor.LastIndexOf("/");
                    evento.Disparo.Sensor = evento.Disparo.Sensor.Substring(0, ultimaPosicion + 1) + "board-" + multiplos.ToString() + "/" + puerto.ToString();
                }
            }
        }

        /// <summary>
        /// The message is shown before the view closes with a false result.
        /// </summary>
        private void OnErrorConexionStore()
        {
            MostrarMensajeConexionStore();
            View.Close(false);
        }

        private void MostrarMensajeConexionStore()
        {
            _userDialogService.ShowAsteriskMessage(ResourceManager.GetString("listaeventosdlg.text"),
                ResourceManager.GetString("listaeventoscontroller.conexionstore.conexiongate.error"));
        }

        /// <summary>
        /// Show blocks until the modal closes. A null DialogResult counts as cancelled, and the
        /// window is disposed on return.
        /// </summary>
        private bool InflarVistaYDevolverSiOk(EditorEventosController controller)
        {
            using (var window = _dialogNavigator.InflateModal(controller))
            {
                window.Show();
                return window.DialogResult == true;

            }
        }

        /// <summary>
        /// Returns the IDs of audio-file events whose file is not reported as usable, with one
        /// provider request per event, awaited in sequence.
        /// </summary>
        private async Task<string[]> GetFileErrorsAsync()
        {
            var eventosConArchivo = _cacheEventos.Where(ev => ev.TipoFuente == TipoFuenteEvento.ArchivoAudio);
            var output = new System.Collections.Generic.List<string>();

            foreach (var evento in eventosConArchivo)
            {
                if (!await FileExistsAndAccesibleAsync(evento.Archivo))
                {
                    output.Add(evento.ID);
                }
            }

            return output.ToArray();
        }

        /// <summary>
        /// True only if the provider returns an entry whose Id equals the path exactly and whose
        /// Usos include Eventos. A faulted provider task makes Result throw, so the whole cache
        /// reload fails.
        /// </summary>
        private Task<bool> FileExistsAndAccesibleAsync(string path)
        {
            return _audioProvider.GetArchivosAudioAsync(new[] { path })
                .ContinueWith(t => t.Result.Where(archivo => archivo.Usos.HasFlag(UsoArchivoAudio.Eventos))
                                           .Any(file => file.Id == path));
        }

        /// <summary>
        /// Each event gets its own confirmation dialog, and a confirmed deletion starts at once
        /// while later dialogs are still showing. With nothing confirmed, WhenAll over the empty
        /// list completes immediately and the view just reloads. If any deletion faults, the
        /// refresh takes the error path and closes the view.
        /// </summary>
        public void BorrarEventos(System.Collections.Generic.IEnumerable<Evento> eventosParaBorrar)
        {
            var tareas = new System.Collections.Generic.List<Task>();
            foreach (var evento in eventosParaBorrar)
            {
                var mensaje = _stringResources.GetString("listaeventosdlg.messagebox.borrarevento.text", evento.Nombre);
                using (var dialogo = _userDialogService.GetAskDelete(evento.Nombre, mensaje))
                {
                    dialogo.Show();
                    if (dialogo.DialogResult == true)
                    {
                        tareas.Add(_eventosStore.BorrarAsync(evento.ID));
                    }
                }
            }

            ActualizarVistaDespuesTarea(Task.WhenAll(tareas));
        }

        /// <summary>
        /// Asking for the current state does nothing. Enabling never asks. Disabling asks only when
        /// events are cached, and declining leaves it true, which also resets the view's toggle.
        /// </summary>
        public void SetServicioHabilitado(bool activado)
        {
            bool setServicioHabilitado = activado;
            if (setServicioHabilitado == _eventosStore.ServicioHabilitado) return;

            if (!activado && _cacheEventos.Length != 0)
            {
                setServicioHabilitado = !AskUserForDisableEventService();
            }

            _eventosStore.ServicioHabilitado = setServicioHabilitado;
            View.ServicioEventosHabilitado = setServicioHabilitado;
        }

        private bool AskUserForDisableEventService()
        {
            IUserDialogService userDialogs = ServiceLocator.Instancia().Resolve<IUserDialogService>();
            var text = _stringResources.GetString("userdialog_parar_servicio_eventos_text");
            var title = _stringResources.GetString("userdialog_parar_servicio_eventos_title");
            using (var asking = userDialogs.GetAskYesNoDialog(title, text))
            {
                asking.Show();
                return asking.DialogResult == true;
            }
        }

        /// <summary>
        /// Only events found in the cache by Evento's equality are saved and refreshed; any other
        /// event is ignored.
        /// </summary>
        public void ActualizarActivado(Evento evento)
        {
            var encontrado = _cacheEventos.Contains(evento);

            if (!encontrado) return;

            GuardarEventoYRefrescar(evento);
        }

        /// <summary>
        /// Returns null when no device in the repository has that MAC.
        /// </summary>
        public string GetNombreDispositivoByMac(string mac)
        {
            var dispositivo = _repositorioDispositivos.DispositivoByMac(mac);
            return dispositivo?.Name;
        }
    }
}
