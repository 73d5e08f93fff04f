/*
 * Gain-only audio page for sound level meters. When a configurator arrives it caches the meter's
 * gain, fills the shared audio view with every other control hidden, and clears HasChanges. A new
 * view also triggers the fill, which returns early until both view and configurator exist.
 * RefrescarCambios compares the view's gain with the cached value, and AplicarCambios sends the
 * view's gain only when that comparison found a difference.
 */
using System;
using TelveRel;
using Evbeto.AIP.Configurators;
namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    /// Page for sound level meters, where only the gain can be edited.
    /// </summary>
    [ViewResolverTip(ViewResolverTip.Modal)]
    public class AudioSplController 
        : AudioController
        , IAudioController
    {
        private int _ganancia;
        private ISplConfigurator SplConfigurator => (ISplConfigurator) Configurator;

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        #region IConfiguracionPage implementation
        public bool EsAplicableADispositivo(IConfigurator configurator)
            => configurator.Device.Type == Evbeto.AIP.DeviceType.SPL;

        public CambioConfiguracionResult AplicarCambios()
        {
            if (!HasChanges)
                return CambioConfiguracionResult.SinCambios;

            // Sends the view's gain, not _ganancia; _ganancia is not updated here, so it keeps the
            // value read when the configurator arrived.
            SplConfigurator.SetGain(View.GananciaSonometro);
            return CambioConfiguracionResult.Aplicados;
        }
        #endregion

        protected override void OnConfiguratorChanged()
        {
            base.OnConfiguratorChanged();
            // Gain read once per configurator; RefrescarCambios compares the view against this
            // value.
            _ganancia = SplConfigurator.Gain;
            CargarDatosEnVista();
            HasChanges = false;
        }

        /// <summary>
        /// Hides every receiver control so the shared audio view shows only the gain.
        /// </summary>
        private void CargarDatosEnVista()
        {
            if (View==null || Configurator==null) return;

            View.GananciaSonometroVisible = true;
            View.LatenciaVoIPVisible = false;
            View.VolumenAutomaticoPorSplVisible = false;
            View.VolumenesVisibles = false;
            View.HayVolumenCaptura = false;
            View.EntradaAuxiliarVisible = false;
            View.ModoVolumenVisible = false;
            View.VolumenGeneralVisible = false;

            View.GananciaSonometro = _ganancia;
        }

        public override void RefrescarCambios()
        {
            // Example: with 10 read from the device and 12 in the view, HasChanges is true;
            // setting the view back to 10 clears it.
            HasChanges = _ganancia != View.GananciaSonometro;
        }
    }
}
