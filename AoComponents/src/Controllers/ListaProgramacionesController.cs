/*
 * Shows the scheduled actions of one device and keeps their list in sync with the schedules
 * service. Every item in the list is subscribed to its ActivadoChanged event, so toggling an item
 * saves it through the service. RefrescarAsync drops those subscriptions, empties the list,
 * fetches the schedules again and rewires on the UI thread. Deleting an item, closing the edit or
 * create dialog, and a failed save all go through the service and then update or reload the list.
 * The Habilitado flag passes through to the service, but only when the service allows disabling.
 */
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace AoComponents.Controllers
{
    public class ListaProgramacionesController : BaseViewController<IListaProgramacionesView>
    {
        public IDialogNavigator DialogNavigator => ServiceLocator.Instance.Resolve<IDialogNavigator>();

        private IProgramacionesService _programacionesService;

        /// <summary>
        /// Programaciones returns this same instance, so a view bound to it sees each Add, Remove
        /// and Clear.
        /// </summary>
        private BindingList<ProgramacionAcciones> _programaciones = new BindingList<ProgramacionAcciones>();

        public bool Habilitado
        {
            get
            {
                // Reads false whenever the service cannot be disabled, whatever its own Habilitado
                // value is.
                return _programacionesService.PuedeDeshabilitar && _programacionesService.Habilitado;
            }
            set
            {
                // Writes are ignored when disabling is not allowed, and unchanged values are
                // skipped, so PropertyChanged is raised only on a real change.
                if (!_programacionesService.PuedeDeshabilitar)
                    return;
                if (_programacionesService.Habilitado == value)
                    return;
                _programacionesService.Habilitado = value;
                RaisePropertyChanged(nameof(Habilitado));
            }
        }

        public IList<ProgramacionAcciones> Programaciones
        {
            get
            {
                return _programaciones;
            }
        }

        public DeviceOperationInfo DeviceInfo { get; }

        public ListaProgramacionesController(IProgramacionesService programacionesService, DeviceOperationInfo deviceInfo)
        {
            _programacionesService = programacionesService;
            DeviceInfo = deviceInfo;
        }

        public async Task BorrarAsync(ProgramacionAcciones programacion)
        {
            // The local removal waits for the service; if the service call throws, the item stays
            // in the list.
            await _programacionesService.BorrarAsync(programacion);
            Programaciones.Remove(programacion);  //Borramos del binding list por si no refrescamos
        }

        public Task RefrescarAsync()
        {
            // Unwiring before Clear ensures that items leaving the list no longer reach
            // Programacion_ActivadoChanged. The list is empty while the fetch runs.
            UnwireEventosProgramaciones(_programaciones);
            _programaciones.Clear();
            return _programacionesService.GetProgramaciones().ContinueOnUI(t =>
            {
                // When the task did not complete successfully, nothing is added, and the wiring
                // step below then runs over an empty list.
                if (t.IsCompletedOk())
                    _programaciones.AddRange(t.Result);
                WireEventosProgramaciones(_programaciones);
            });
        }

        protected override void OnViewClosed()
        {
            // Closing drops the handlers so that items left in the list no longer call into this
            // controller.
            UnwireEventosProgramaciones(Programaciones);
            base.OnViewClosed();
        }

        protected override async void OnViewLoaded()
        {
            base.OnViewLoaded();
            // The enable toggle is shown only when the service reports that it can be disabled.
            View.MostrarHabilitar = _programacionesService.PuedeDeshabilitar;
            await RefrescarAsync();
        }

        private async void Programacion_ActivadoChanged(object sender, EventArgs e)
        {
            // The sender is the schedule whose flag changed, and that object is the one passed to
            // EditarAsync.
            var programacion = (ProgramacionAcciones)sender;
            // A failed save reloads the stored schedules and the error is raised on the UI thread.
            try
            {
                await _programacionesService.EditarAsync(programacion);
            }
            catch
            {
                await RefrescarAsync();
                throw;
            }
        }

        private void UnwireEventosProgramaciones(IEnumerable<ProgramacionAcciones> programaciones)
        {
            foreach(var programacion in programaciones)
            {
                programacion.ActivadoChanged -= Programacion_ActivadoChanged;
            }
        }

        private void WireEventosProgramaciones(IEnumerable<ProgramacionAcciones> programaciones)
        {
            foreach (var programacion in programaciones)
            {
                programacion.ActivadoChanged += Programacion_ActivadoChanged;
            }
        }

        public Task EditarProgramacionAcciones(ProgramacionAcciones programacion)
        {
            // The controller is put into edit mode for the given item before the modal window is
            // inflated. The refresh starts after Show returns and before the using block disposes
            // the window, and its task is what the caller awaits.
            EdicionProgramacionController controlador = new EdicionProgramacionController(_programacionesService, ServiceLocator.Instance.Resolve<IRepositorioDispositivos>());
            controlador.EditarProgramacion(programacion);
            using (var window = DialogNavigator.InflateModal(controlador))
            {
                window.Show();
                return RefrescarAsync();
            }
        }

        public Task CrearNuevaProgramacion()
        {
            // This is the same flow as editing, except that the dialog controller is put into
            // new-schedule mode.
            EdicionProgramacionController controlador = new EdicionProgramacionController(_programacionesService, ServiceLocator.Instance.Resolve<IRepositorioDispositivos>());
            controlador.NuevaProgramacion();
            using (var window = DialogNavigator.InflateModal(controlador))
            {
                window.Show();
                return RefrescarAsync();
            }
        }
    }
}
