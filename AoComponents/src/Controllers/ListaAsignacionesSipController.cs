/*
 * Shows one SIP assignment item for each device with SIP support. Items are created on the first
 * view load and reused on later loads. An item raising Disconnected is dropped from the list and
 * the view is refreshed. On finalizing, remaining items are unsubscribed and disposed.
 */
namespace AoComponents.Controllers {
    using AoComponents.Controllers.ListaAsignacionesSip;
    using AoComponents.Views;
    using TelveRel;
    using Evbeto.AIP;
    using Evbeto.AIP.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ListaAsignacionesSipController : BaseViewController<IListaAsignacionesSipView>, IListaAsignacionesSipController {
        private readonly IDeviceControl _deviceControl;
        private AsignacionSipListItem[] _asignaciones;

        public ListaAsignacionesSipController(IDeviceControl deviceControl) {
            _deviceControl = deviceControl;
        }

        protected override void OnFinalizing() {
            base.OnFinalizing();

            // Assumes OnViewLoaded has already built the list.
            foreach (var asignacion in _asignaciones) {
                asignacion.Disconnected -= Asignacion_Disconnected;
                asignacion.Dispose();
            }

            _asignaciones = null;
        }

        protected override void OnViewLoaded() {
            base.OnViewLoaded();

            if (_asignaciones == null) _asignaciones = EnumerateAsignaciones().ToArray();

            View.Asignaciones = _asignaciones;
        }

        private void Asignacion_Disconnected(object sender, EventArgs e) {
            var asignacion = (AsignacionSipListItem)sender;

            asignacion.Disconnected -= Asignacion_Disconnected;
            // Builds a new array without the item and pushes it to the view.
            _asignaciones = _asignaciones.Where(it => it != asignacion).ToArray();

            View.Asignaciones = _asignaciones;
        }

        /// <summary>
        /// Items subscribe to Disconnected as they are enumerated; the ToArray in OnViewLoaded
        /// forces this for every device.
        /// </summary>
        private IEnumerable<AsignacionSipListItem> EnumerateAsignaciones() {
            foreach (IDevice d in _deviceControl.Devices.Where(d => ((IDevice)d).HasSipSupport())) {
                var asig = new AsignacionSipListItem(_deviceControl, d.MAC);
                asig.Disconnected += Asignacion_Disconnected;

                yield return asig;
            }
        }
    }
}
