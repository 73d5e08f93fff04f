/*
 * Runs the notification panel with two lists: update progress items, and action notifications.
 * When a device connects and can be updated, an action notification is added; accepting it asks
 * for confirmation and starts the update with the first available file. When an update starts, a
 * progress item is created for the device's MAC, replacing any earlier one. The item's state and
 * transfer-progress events are routed back to it by MAC. When a device disconnects, every action
 * notification tagged with its MAC is removed. The view identifies each row by an id drawn from
 * Random.
 */
using AoComponents.Services;
using AoComponents.Views.Panels;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Controllers
{
    public class NotificacionesController : BaseViewController<INotificacionesView>, INotificacionesController
    {
        private readonly IDeviceUpdateService _updateService;
        private readonly IDeviceControl _deviceControl;

        /// <summary>
        /// Holds at most one item per MAC, because a new start replaces the earlier item; the
        /// SingleOrDefault lookups throw if two ever share a MAC.
        /// </summary>
        private List<ActualizacionItem> _actualizaciones = new List<ActualizacionItem>();
        /// <summary>
        /// Tag holds the device MAC, which the disconnect handler matches against.
        /// </summary>
        private List<AccionNotificacion> _notificaciones = new List<AccionNotificacion>();
        private Random _random = new Random(DateTime.Now.Millisecond);

        public NotificacionesController(IDeviceControl deviceControl, IDeviceUpdateService updateService)
        {
            _updateService = updateService;
            _deviceControl = deviceControl;
            _deviceControl.DeviceConnected += ControlAip_DispositivoConectado;
            _deviceControl.DeviceDisconnected += ControlAip_DispositivoDesconectado;
            _updateService.UpdateStarted += _repositorioActualizaciones_ActualizacionIniciada;
        }

        #region Actualizaciones
        private void _repositorioActualizaciones_ActualizacionIniciada(object sender, DeviceEventArgs e)
        {
            // Next returns a non-negative int, and that number becomes both the item Id and the
            // view row id.
            int notificacionId = _random.Next();
            IUpdate actualizacion = _updateService.GetDeviceUpdate(e.Device.MAC);
            var itemEnCurso = _actualizaciones.SingleOrDefault(a => a.Dispositivo.MAC == e.Device.MAC);
            // The earlier item for the same MAC is removed from the view and its events are
            // unhooked, so only the new update reports for this device.
            if(itemEnCurso != null)
                DescartarProgresoActualizacion(itemEnCurso.Id);
            // Events are hooked before the item is added; any event raised in between finds no
            // item and is ignored by EjecutarSiExisteTransferencia.
            EngancharEventosActualizacion(actualizacion);

            ActualizacionItem actualizacionItem = new ActualizacionItem()
            {
                Id = notificacionId,
                Dispositivo = e.Device,
                Actualizacion = actualizacion
            };
            _actualizaciones.Add(actualizacionItem);

            View.InsertarProgresoActualizacion(notificacionId, ResourceManager.GetString("notificacion_actualizacion_iniciada"));
        }

        private void EngancharEventosActualizacion(IUpdate actualizacion)
        {
            actualizacion.StateChanged += Actualizacion_EstadoChanged;
            actualizacion.Transfer.ProgressChanged += TransferenciaActualizacion_ProgresoChanged;
        }

        private void DesengancharEventosActualizacion(IUpdate actualizacion)
        {
            actualizacion.StateChanged -= Actualizacion_EstadoChanged;
            actualizacion.Transfer.ProgressChanged -= TransferenciaActualizacion_ProgresoChanged;
        }

        private void TransferenciaActualizacion_ProgresoChanged(object sender, EventArgs e)
        {
            ITransfer transferencia = (ITransfer)sender;
            EjecutarSiExisteTransferencia(transferencia.Mac, item =>
            {
                // The row is found through the transfer's MAC, and true is passed together with
                // the transfer's Progress.
                View.ActualizarValorProgresoActualizacion(item.Id, true, transferencia.Progress);
            });
        }

        private void Actualizacion_EstadoChanged(object sender, EventArgs e)
        {
            IUpdate actualizacion = (IUpdate)sender;
            EjecutarSiExisteTransferencia(actualizacion.Mac, item =>
            {
                // Uploading changes only the text, leaving the value to the transfer progress
                // events. Every other listed state sets its text and passes false and 0, and
                // states not listed leave the row unchanged.
                switch (actualizacion.State)
                {
                    case UpdateState.Uploading:
                        View.ActualizarTextoProgresoActualizacion(item.Id, ResourceManager.GetString("notificacion_actualizacion_enviando"));
                        break;
                    case UpdateState.Updating:
                        View.ActualizarTextoProgresoActualizacion(item.Id, ResourceManager.GetString("notificacion_actualizacion_actualizando"));
                        View.ActualizarValorProgresoActualizacion(item.Id, false, 0);
                        break;
                    case UpdateState.CheckingFile:
                        View.ActualizarTextoProgresoActualizacion(item.Id, ResourceManager.GetString("notificacion_actualizacion_comprobando"));
                        View.ActualizarValorProgresoActualizacion(item.Id, false, 0);
                        break;
                    case UpdateState.Rebooting:
                        View.ActualizarTextoProgresoActualizacion(item.Id, ResourceManager.GetString("notificacion_actualizacion_reiniciando"));
                        View.ActualizarValorProgresoActualizacion(item.Id, false, 0);
                        break;
                    case UpdateState.Error:
                        View.ActualizarTextoProgresoActualizacion(item.Id, ResourceManager.GetString("notificacion_actualizacion_error"));
                        View.ActualizarValorProgresoActualizacion(item.Id, false, 0);
                        break;
                    case UpdateState.UpdateCompleted:
                        View.ActualizarTextoProgresoActualizacion(item.Id, ResourceManager.GetString("notificacion_actualizacion_aplicada"));
                        View.ActualizarValorProgresoActualizacion(item.Id, false, 0);
                        break;
                }
            });
        }
        #endregion

        #region Control dispositivos
        public void AceptarNotificacion(int id)
        {
            // Single throws for an unknown id. Do runs to the end, including its modal dialog,
            // before the notification is removed.
            _notificaciones.Single(n => n.Id == id).Do?.Invoke();
            DescartarNotificacion(id);
        }

        public void DescartarNotificacion(int id)
        {
            // The list is searched from the end, and only the first match is removed; an unknown
            // id changes nothing.
            for (int i = _notificaciones.Count - 1; i >= 0; i--)
            {
                if (_notificaciones[i].Id == id)
                {
                    View.BorrarNotificacion(id);
                    _notificaciones.RemoveAt(i);
                    break;
                }
            }
        }

        public void DescartarProgresoActualizacion(int id)
        {
            for (int i = _actualizaciones.Count - 1; i >= 0; i--)
            {
                if (_actualizaciones[i].Id == id)
                {
                    View.BorrarProgresoActualizacion(id);
                    // Unhooking happens before removal, so the update's events stop reaching
                    // handlers that can no longer find the item.
                    DesengancharEventosActualizacion(_actualizaciones[i].Actualizacion);
                    _actualizaciones.RemoveAt(i);
                    break;
                }
            }
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            var view = View;
        }

        private void ControlAip_DispositivoConectado(object sender, DeviceEventArgs e)
        {
            IDeviceStatus dispositivo = e.Device;
            // Devices that cannot be updated get no notification at all.
            if (!_updateService.CanBeUpdated(dispositivo))
                return;
            int notificacionId = _random.Next();
            AccionNotificacion accion = new AccionNotificacion()
            {
                Id = notificacionId,
                Tag = dispositivo.MAC,
                Do = () => ActualizarDispositivo(dispositivo)
            };
            _notificaciones.Add(accion);
            View.InsertarNotificacion(notificacionId, ResourceManager.GetString("notificacion_actualizacion_disponible_para_x", e.Device.Name));
        }

        private void ActualizarDispositivo(IDevice dispositivo)
        {
            // First throws when no update is returned. ToString(2) keeps two version fields, so
            // version 2.5.3 appears as "2.5".
            UpdateFileInfo ultimaVersion = _updateService.GetAvailableUpdates(dispositivo).First();
            IUserDialogService dialogos = IocContainer.Current.Resolve<IUserDialogService>();
            string texto = ResourceManager.GetString("dispositivoActualizable.text", ultimaVersion.Version.ToString(2), dispositivo.Version.ToString(2));
            string titulo = ResourceManager.GetString("dispositivoActualizable.title", dispositivo.Name);
            using (var ventana = dialogos.GetAskYesNoDialog(titulo, texto))
            {
                ventana.Show();
                // The update starts only when DialogResult is exactly true; both false and null
                // return without updating.
                if (ventana.DialogResult != true)
                    return;
                _updateService.UpdateDevice(dispositivo.MAC, ultimaVersion);
            }
        }

        private void ControlAip_DispositivoDesconectado(object sender, DeviceEventArgs e)
        {
            // ToArray copies the matches first, so removing them from _notificaciones does not
            // disturb the loop. Convert.ToString turns the MAC stored in Tag back into a string
            // for the comparison.
            var accionesDelDispositivo = _notificaciones.Where(n => Convert.ToString(n.Tag) == e.Device.MAC).ToArray();
            foreach (var accion in accionesDelDispositivo)
            {
                View.BorrarNotificacion(accion.Id);
                _notificaciones.Remove(accion);
            }
        }
        #endregion

        #region Utilidades
        private void EjecutarSiExisteTransferencia(string mac, Action<ActualizacionItem> onSuccess)
        {
            // Returns without calling onSuccess when no item has this MAC, for example after the
            // item was discarded.
            var item = _actualizaciones.SingleOrDefault(a => a.Dispositivo.MAC == mac);
            if (item == null)
                return;
            onSuccess(item);
        }

        /// <summary>
        /// Do may be null; AceptarNotificacion checks for that before invoking it.
        /// </summary>
        private class AccionNotificacion
        {
            public Action Do;
            public int Id;
            public object Tag;
        }

        private class ActualizacionItem
        {
            public IDevice Dispositivo;
            public IUpdate Actualizacion;
            public int Id;
        }
        #endregion
    }
}
