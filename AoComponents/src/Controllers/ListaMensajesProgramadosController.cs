/*
 * Controller for the scheduled-message list that caches the stored messages and the audio files
 * they use. Save, delete and the first load all go through ActualizarVistaDespuesTarea. It marks
 * the view busy and reloads both caches off the UI thread. Back on the UI thread it either fills
 * the view or shows the connection error and closes the view. New and edited messages come from a
 * modal EditorMensajeController. DescribirMensaje reads the file cache, so its text depends on the
 * last successful reload.
 */
namespace AoComponents.Controllers
{
    using TelveRel;
    using AoComponents.Helpers;
    using AoComponents.Model;
    using AoComponents.Model.Messages;
    using AoComponents.Services;
    using AoComponents.Services.Mensajes;
    using AoComponents.Views;
    using Evbeto.AIP.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    public partial class ListaMensajesProgramadosController : BaseViewController<IListaMensajesProgramadosView>, IListaMensajesProgramadosController
    {
        /// <summary>
        /// Resolved once when the controller is created; HabitarServicio writes the enabled flag
        /// here, while OnViewChanged reads the initial state from the store.
        /// </summary>
        private readonly IProgramadosManager _mensajesProgramadosManager = ServiceLocator.Instancia().Resolve<IProgramadosManager>();
        private readonly IArchivosAudioProvider _archivosAudioProvider;
        private readonly IMensajesProgramadosStore _mensajesStore;
        /// <summary>
        /// Holds only files flagged for message use; it is emptied when the store throws during a
        /// reload.
        /// </summary>
        private ArchivoAudio[] _cacheArchivos = new ArchivoAudio[0];
        private MensajeProgramado[] _cacheMensajes = new MensajeProgramado[0];

        public ListaMensajesProgramadosController(IMensajesProgramadosStore mensajesStore, IArchivosAudioProvider archivosAudioProvider, DeviceOperationInfo deviceInfo)
        {
            _mensajesStore = mensajesStore;
            _archivosAudioProvider = archivosAudioProvider;
            DeviceInfo = deviceInfo;
        }

        /// <summary>
        /// Resolved again from the service locator on every access.
        /// </summary>
        private IUserDialogService UserDialogs
        {
            get
            {
                return ServiceLocator.Instancia().Resolve<IUserDialogService>();
            }
        }

        public DeviceOperationInfo DeviceInfo { get; private set; }

        /// <summary>
        /// An empty id list gives Task.WhenAll over no tasks, which completes at once, so the
        /// caches are still reloaded.
        /// </summary>
        public void BorrarMensajes(IEnumerable<string> mensajesId)
        {
            // Deferred query: the deletions start only when ToArray runs below, all at once.
            var borrados = mensajesId.Select(id => _mensajesStore.BorrarAsync(id));
            ActualizarVistaDespuesTarea(
                Task.WhenAll(borrados.ToArray()));
        }

        public void CrearNuevoMensaje()
        {
            var controller = new EditorMensajeController(_mensajesStore, _archivosAudioProvider);
            controller.CargarMensajeParaCrearNuevo(new MensajeProgramado());

            if (InflaVistaYDevuelveSiOk(controller))
            {
                GuardarMensaje(controller.Mensaje);
            }
        }

        /// <summary>
        /// Builds one line each for the name, the audio name or error text, and the start time,
        /// then optional cycle and date-range lines, then the weekdays. The "c" format gives
        /// invariant TimeSpan text, so a start of 8 h 30 min prints as "08:30:00". Before the first
        /// reload, every audio shows the error text.
        /// </summary>
        public string DescribirMensaje(MensajeProgramado mensaje)
        {
            var sb = new StringBuilder();
            sb.AppendLine(mensaje.Nombre)
              .AppendLine(BuscarNombreAudioMensajeOError(mensaje.Audio))
              .AppendFormat("{0} {1}", ResourceManager.GetString("ListaMensajesLannetor._txInfomensaje_inicio.text"), mensaje.Inicio.ToString("c")).AppendLine();

            if (mensaje.EsCiclo)
            {
                sb.AppendFormat(ResourceManager.GetString("ListaMensajesLannetor._txInfoMensaje_ciclos.text"), mensaje.IntervaloPeriodo.ToString("c"), mensaje.FinPeriodo.ToString("c"))
                  .AppendLine();
            }

            if (mensaje.EsLimitadoEnFechas)
            {
                sb.AppendLine(ResourceManager.GetString("ListaMensajesLannetor._txInfoMensaje_fecha.text"))
                  .AppendFormat("{0} - {1}", mensaje.FechaInicio.ToShortDateString(), mensaje.FechaFin.ToShortDateString())
                  .AppendLine();
            }

            // Days are joined with ", ", so Lunes and Martes become their two localized names
            // separated by a comma, formatted into the weekday resource string.
            var infoDiasSemana = ResourceManager.GetString("ListaMensajesLannetor._txInfoMensaje_diassemana.text", DescripcionesDiasSemana(mensaje.Dias)); ;
            sb.AppendLine(infoDiasSemana);

            return sb.ToString();
        }

        public void EditarMensaje(MensajeProgramado editado)
        {

            var controller = new EditorMensajeController(_mensajesStore, _archivosAudioProvider);
            controller.CargarMensajeParaEditar(editado);

            if (InflaVistaYDevuelveSiOk(controller))
            {
                GuardarMensaje(controller.Mensaje);

            }
        }

        /// <summary>
        /// Applies the value without confirmation and without comparing it to the current state.
        /// </summary>
        public void HabitarServicio(bool value)
        {
            _mensajesProgramadosManager.Habilitado = value;
            View.ServicioHabilitado = value;
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();

            if (View == null) return;

            View.SoportaHabilitarServicio = _mensajesStore.SoportaDeshabilitarServicio;
            View.ServicioHabilitado = _mensajesStore.ServicioHabilitado;
            // The short delay only makes the first load go through the same busy/refresh path as a
            // save.
            ActualizarVistaDespuesTarea(Task.Delay(200));
        }

        private string BuscarNombreAudioMensajeOError(string audioMensaje)
        {
            // SingleOrDefault throws if two cached files share an Id; a missing file gives the
            // error text instead of a name.
            return _cacheArchivos.SingleOrDefault(a => a.Id == audioMensaje)?.Nombre
                ?? "Error: " + ResourceManager.GetString("edicionplaylistfrm._playlist.item.tooltip_error");
        }

        private void CargarDatosCacheEnVista()
        {
            View.CargarArchivosUsados(_cacheArchivos);
            View.CargarMensajes(_cacheMensajes);
        }

        private string GetStringParaDia(DiasSemana dia)
        {
            // Builds a resource key such as "enum.DiasSemana.Lunes" from the enum member name.
            return string.Format("enum.DiasSemana.{0}", Enum.GetName(typeof(DiasSemana), dia));
        }

        private string DescripcionesDiasSemana(DiasSemana[] dias)
        {
            return string.Join(", ", dias.Select(dia => ResourceManager.GetString(GetStringParaDia(dia))));
        }

        private void GuardarMensaje(MensajeProgramado mensaje)
        {
            ActualizarVistaDespuesTarea(_mensajesStore.GuardarAsync(mensaje));
        }

        /// <summary>
        /// The returned task is not awaited by any caller shown here.
        /// </summary>
        private Task ActualizarVistaDespuesTarea(Task tarea)
        {
            View.Ocupado = true;
            return tarea
                .ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        return false;
                    }

                    // A MensajesStoreException during the reload gives false and the connection
                    // error; other reload exceptions fault this continuation.
                    try
                    {
                        RecargarCacheMensajesYArchivos().Wait();
                    }
                    catch (AggregateException ex) when (ex.InnerException is MensajesStoreException)
                    {
                        return false;
                    }
                    return true;
                })
                .ContinueOnUI(t =>
                 {
                     View.Ocupado = false;
                     // Reading Result rethrows if the reload continuation itself faulted, so that
                     // case does not reach the error dialog.
                     if (t.Result == true)
                     {
                         CargarDatosCacheEnVista();
                         return;
                     }
                     OnErrorDeConexionStore();
                 });

        }

        /// <summary>
        /// DialogResult is nullable, so a closed or cancelled dialog counts as not accepted.
        /// </summary>
        private bool InflaVistaYDevuelveSiOk(object controller)
        {
            using (var modal = ServiceLocator.Instancia().Resolve<IDialogNavigator>().InflateModal(controller))
            {
                modal.Show();
                return modal.DialogResult == true;
            }
        }

        private void MostrarErrorDeConexionConStore()
        {
            UserDialogs.ShowAsteriskMessage(this.ResourceManager.GetString("listamensajesdlg.text"), this.ResourceManager.GetString("ListaMensajesProgramadosController.conexiongate.error"));
        }

        private void OnErrorDeConexionStore()
        {
            MostrarErrorDeConexionConStore();
            View.Close();
        }

        /// <summary>
        /// Messages are loaded first because their Audio ids select which files are fetched.
        /// </summary>
        private async Task RecargarCacheMensajesYArchivos()
        {
            try
            {
                _cacheMensajes = await _mensajesStore.GetMensajesAsync();
                var ids = _cacheMensajes.Select(m => m.Audio).ToArray();
                var archivos = await _archivosAudioProvider.GetArchivosAudioAsync(ids);
                // Only files flagged for message use are kept; messages whose audio is missing
                // then show the error text.
                _cacheArchivos = archivos.Where(a => a.Usos.HasFlag(UsoArchivoAudio.Mensajes)).Distinct().ToArray();
            }
            catch (MensajesStoreException)
            {
                // Cleared so no file list from an earlier load stays paired with the failed one;
                // the rethrow lets ActualizarVistaDespuesTarea report the error.
                _cacheArchivos = new ArchivoAudio[0];
                throw;
            }
        }
    }
}
