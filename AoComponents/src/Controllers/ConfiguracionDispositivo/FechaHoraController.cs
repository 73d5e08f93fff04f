/*
 * Shows and sets the clock of a device whose configurator is a web-server configurator. Loading
 * puts the device time into the view and into a baseline, and clears the sync option. HasChanges
 * is computed from the view on each read: it is true when sync is requested or the shown time
 * differs from the baseline. Applying sends either the host's current time or the edited time,
 * then reloads so the new device time becomes the baseline.
 */
using System;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using TelveRel;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public class FechaHoraController 
        : BaseViewController<IFechaHoraView>
        , IFechaHoraController
    {
        /// <summary>
        /// Device time captured at the last load; edits are compared against it.
        /// </summary>
        private DateTime _fechaHoraInicial;

        private IWebserverConfigurator _webConfigurator;

        #region IConfiguracionPage implementation

        public event EventHandler DisplayNameChanged;
        public event EventHandler HasChangesChanged;

        public string DisplayName
        {
            get { return ResourceManager.GetString("FechaHoraPage.text"); }
        }

        public IConfigurator Configurator
        {
            get => _webConfigurator; 
            set
            {
                // The cast is unchecked and the view is filled at once, so the view must already
                // be attached before a configurator is assigned.
                _webConfigurator = (IWebserverConfigurator)value;
                CargarDatosEnVista();
            }
        }

        public bool HasChanges
        {
            // Requesting sync counts as a change even when the shown time is untouched.
            get { return View.SincronizarAlAplicar || View.FechaHora != _fechaHoraInicial; }
        }

        public bool EsAplicableADispositivo(IConfigurator dispositivo)
            => dispositivo is IWebserverConfigurator;
        
        public CambioConfiguracionResult AplicarCambios()
        {
            if (!HasChanges)
                return CambioConfiguracionResult.SinCambios;

            if (View.SincronizarAlAplicar)
            {
                // Sync takes precedence over any edited time, and the host clock is read at apply
                // time.
                _webConfigurator.SetDateTime(DateTime.Now);
            }
            else if (_fechaHoraInicial != View.FechaHora)
            {
                _webConfigurator.SetDateTime(View.FechaHora);
            }
            // Reloading resets the baseline to the device's new time and clears the sync option,
            // so HasChanges turns false.
            CargarDatosEnVista();
            return CambioConfiguracionResult.Aplicados;
        }

        #endregion

        public DateTime GetAhora()
        {
            // Reads the device clock live rather than the baseline captured at load.
            return _webConfigurator.DateTime;
        }
        
        public void RefrescarCambios()
        {
            // HasChanges is derived on each read, so refreshing only tells listeners to read it
            // again.
            HasChangesChanged?.Invoke(this, EventArgs.Empty);
        }
        
        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        private void CargarDatosEnVista()
        {
            _fechaHoraInicial = _webConfigurator.DateTime;
            View.FechaHora = _fechaHoraInicial;
            View.SincronizarAlAplicar = false;
        }
    }
}
