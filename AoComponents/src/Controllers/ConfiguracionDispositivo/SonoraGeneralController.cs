/*
 * Drives the general page for speaker devices: passive speaker, LED indicator, power source and
 * recovery of the last audio stream. A ViewBackend snapshot of those four values is taken from the
 * configurator when it is set or the view loads, and is copied into the view. HasChanges is
 * computed live by comparing the view with that snapshot, so RefrescarCambios only has to raise
 * HasChangesChanged. After a successful apply, the snapshot is refreshed from the view so the page
 * reads as unchanged again.
 */
using System;
using TelveRel;
using AoComponents.Views;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using AoComponents.Views.Pages.ConfiguracionDispositivo;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    public class SonoraGeneralController : BaseViewController<ISonoraGeneralView>, IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        /// <summary>
        /// The baseline used by HasChanges; it is rebuilt from the device on load and overwritten
        /// from the view after an apply.
        /// </summary>
        ViewBackend _backend;    // backend de la vista
        ISpeakerConfigurator _speakerConfigurator;    // contiene la configuración original del dispositivo

        #region IConfigurationPage

        public IConfigurator Configurator
        {
            get => _speakerConfigurator;
            set
            {
                // This is a direct cast, so any configurator that is not an ISpeakerConfigurator
                // throws here.
                _speakerConfigurator = (ISpeakerConfigurator)value;
                OnConfiguratorChanged();
            }
        }

        public string DisplayName => ResourceManager.GetString("ConfiguracionDispositivoFrm._tabGeneral.text");

        /// <summary>
        /// Computed on each read from the view and the snapshot, so there is no stored flag to keep
        /// in sync.
        /// </summary>
        public bool HasChanges =>
            !(View.AltavozPasivoActivado == _backend.AltavozPasivoActivado &&
            View.IndicadorLedActivo == _backend.IndicadorLedActivo &&
            View.AlimentacionSeleccionada == _backend.AlimentacionSeleccionada &&
             View.RecuperacionUltimoCanal == _backend.RecuperarUltimoCanal);

        public CambioConfiguracionResult AplicarCambios()
        {
            if (!HasChanges)
            {
                return CambioConfiguracionResult.SinCambios;
            }

            // All four settings are written inside one transaction scope.
            using (_speakerConfigurator.BeginTransaction())
            {
                _speakerConfigurator.PowerIndicatorEnabled = View.IndicadorLedActivo;
                _speakerConfigurator.PowerSourceKind = View.AlimentacionSeleccionada;
                _speakerConfigurator.PassiveSpeakerEnabled = View.AltavozPasivoActivado;
                _speakerConfigurator.SetRecoverLastAudioStream(View.RecuperacionUltimoCanal);
            }
            // cargamos el resultado en el backend
            CargarVistaEnBackend();

            // The snapshot now equals the view, so HasChanges reads false and listeners are told
            // through the event.
            RefrescarCambios();

            return CambioConfiguracionResult.Aplicados;
        }

        public bool EsAplicableADispositivo(IConfigurator configurator)
            => configurator is ISpeakerConfigurator;

        /// <summary>
        /// Only raises the event; the computed HasChanges supplies the actual value.
        /// </summary>
        public void RefrescarCambios()
        {
            HasChangesChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DisplayNameChanged;
        public event EventHandler HasChangesChanged;
        public event EventHandler HasErrorsChanged;

        #endregion

        #region Métodos

        protected override void OnViewLoaded()
        {
            base.OnViewActivated();
            CargarDatosEnBackendYVista();
        }
        /// <summary>
        /// The support flags are read from the configurator, not from the snapshot.
        /// </summary>
        void CargarBackendEnVista()
        {
            View.TieneAltavozPasivo = _speakerConfigurator.HasSupport(SpeakerFeatures.CanUsePassiveSpeaker);
            View.TieneAlimentacionPoe = _speakerConfigurator.HasSupport(SpeakerFeatures.CanUsePoe);
            View.AltavozPasivoActivado = _backend.AltavozPasivoActivado;
            View.IndicadorLedActivo = _backend.IndicadorLedActivo;
            View.AlimentacionSeleccionada = _backend.AlimentacionSeleccionada;
            View.RecuperacionUltimoCanal = _backend.RecuperarUltimoCanal;
        }

        void CargarDatosEnBackendYVista()
        {
            // Reads the device values into a new snapshot before pushing it to the view, so the
            // view and the baseline start out equal.
            _backend = new ViewBackend
            {
                AltavozPasivoActivado = _speakerConfigurator.PassiveSpeakerEnabled,
                IndicadorLedActivo = _speakerConfigurator.PowerIndicatorEnabled,
                AlimentacionSeleccionada = _speakerConfigurator.PowerSourceKind,
                RecuperarUltimoCanal = _speakerConfigurator.RecoverLastAudioStream,
            };

            CargarBackendEnVista();
           
        }

        /// <summary>
        /// Lleva de la vista al backend
        /// </summary>
        void CargarVistaEnBackend()
        {
            // Copying the view into the snapshot makes the just-applied values the new baseline
            // for HasChanges.
            _backend.AltavozPasivoActivado = View.AltavozPasivoActivado;
            _backend.IndicadorLedActivo = View.IndicadorLedActivo;
            _backend.AlimentacionSeleccionada = View.AlimentacionSeleccionada;
            _backend.RecuperarUltimoCanal = View.RecuperacionUltimoCanal;
        }

        void OnConfiguratorChanged()
        {
            CargarDatosEnBackendYVista();
        }

        #endregion

        #region ViewBackend class

        class ViewBackend
        {
            public bool AltavozPasivoActivado;
            public bool IndicadorLedActivo;
            public PowerSourceKind AlimentacionSeleccionada;
            public bool RecuperarUltimoCanal;
        }

        #endregion
    }
}
