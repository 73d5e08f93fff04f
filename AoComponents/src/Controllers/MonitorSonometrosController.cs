/*
 * Mirrors the repository's sound level meters into a BindingList of Sonometro models matched by
 * MAC. Models are added when a device connects and removed when it disconnects. At most one model
 * is selected at a time. Selecting a model moves the MeasureChanged subscription from the previous
 * device to the new one. A measure change fetches statistics for that device and pushes them to
 * the view. When the selected model is removed, the selection moves to the first remaining model,
 * or to null.
 */
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using System;
using System.ComponentModel;
using System.Linq;

namespace AoComponents.Controllers
{
    public class MonitorSonometrosController : BaseViewController<IMonitorSonometrosView>, IMonitorSonometrosController
    {
        private readonly ISPLDeviceRepository _repositorio;

        /// <summary>
        /// Holds the statistics last fetched. Changing the selection does not clear them, so
        /// OnSeleccionadoChanged shows these until a new measure arrives.
        /// </summary>
        private EstadisticasSonometro _estadisticas;
        /// <summary>
        /// The last measure seen, compared against each new one so that statistics are fetched only
        /// when the value differs.
        /// </summary>
        private SoundValue _valorActual;
        private Sonometro _seleccionado;

        private BindingList<Sonometro> _sonometros = new BindingList<Sonometro>();

        public MonitorSonometrosController(ISPLDeviceRepository repositorio)
        {
            _repositorio = repositorio;

            foreach (var sonometro in repositorio.Devices)
                InsertarNuevoSonometro(sonometro);

            _repositorio.SPLDeviceConnected += _repositorio_SonometroConectado;
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            View.SetSonometros(_sonometros);
            if (_sonometros.Count > 0)
                Seleccionar(_sonometros.First());
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            _repositorio.SPLDeviceConnected -= _repositorio_SonometroConectado;
            // The list is still the DataSource of the disposed view's grid, which Mono's grid follows.
            _sonometros.RaiseListChangedEvents = false;
            // BorrarSonometro uses Single, so each repository device must still have exactly one
            // matching model at this point.
            foreach (var sonometro in _repositorio.Devices)
                BorrarSonometro(sonometro);
        }

        #region Sonometros
        private void _repositorio_SonometroConectado(object sender, DeviceEventArgs e)
        {
            // The device is read back from the repository by MAC, so the handlers are attached to
            // the repository's instance.
            InsertarNuevoSonometro(_repositorio.DeviceByMac(e.Device.MAC));
        }

        private void InsertarNuevoSonometro(ISPLDevice sonometro)
        {
            Sonometro sonometroModelo = new Sonometro
            {
                Nombre = sonometro.Name,
                Mac = sonometro.MAC
            };
            _sonometros.Add(sonometroModelo);
            sonometro.Disconnected += Sonometro_Desconectado;

            if (_seleccionado == null)
                Seleccionar(sonometroModelo);
        }

        private void Sonometro_Desconectado(object sender, EventArgs e)
        {
            BorrarSonometro((ISPLDevice)sender);
        }

        private void BorrarSonometro(ISPLDevice sonometro)
        {
            sonometro.Disconnected -= Sonometro_Desconectado;

            // Single throws when no model, or more than one model, has this MAC.
            Sonometro sonometroModelo = _sonometros.Single(s => s.Mac == sonometro.MAC);
            _sonometros.Remove(sonometroModelo);
            if(ReferenceEquals(_seleccionado, sonometroModelo))
                Seleccionar(_sonometros.FirstOrDefault());
        }

        public void Seleccionar(Sonometro sonometro)
        {
            // Comparison is by reference, so passing the already selected model object does
            // nothing.
            if (ReferenceEquals(_seleccionado, sonometro))
                return;
            OnSeleccionadoChanging();
            _seleccionado = sonometro;
            OnSeleccionadoChanged();
        }

        private void OnSeleccionadoChanging()
        {
            if (_seleccionado == null)
                return;
            // SingleOrDefault is used because the previous device may already be gone from the
            // repository; in that case there is nothing to unhook.
            ISPLDevice sonometroAnterior = _repositorio.Devices.SingleOrDefault(s => s.MAC == _seleccionado.Mac);
            if (sonometroAnterior != null)
                sonometroAnterior.MeasureChanged -= Sonometro_ValorChanged;
        }

        private void Sonometro_ValorChanged(object sender, EventArgs e)
        {
            ISPLDevice sonometro = (ISPLDevice)sender;
            if (_valorActual != sonometro.Measure)
            {
                _valorActual = sonometro.Measure;
                IMonitorizadorSonometros monitorizador = IocContainer.Current.Resolve<IMonitorizadorSonometros>();
                _estadisticas = monitorizador.EstadisticasPorMac(sonometro.MAC);
                OnEstadisticasChanged();
            }
        }

        private void OnEstadisticasChanged()
        {
            // The view may not be attached yet, because selection also happens from the
            // constructor.
            View?.SetEstadisticas(_estadisticas);
        }

        private void OnSeleccionadoChanged()
        {
            if (_seleccionado == null)
                return;
            // Single requires the selected MAC to still be present in the repository when the
            // subscription is made.
            _repositorio.Devices.Single(s => s.MAC == _seleccionado.Mac).MeasureChanged += Sonometro_ValorChanged;
            View?.SetEstadisticas(_estadisticas);
        }
        #endregion
    }
}
