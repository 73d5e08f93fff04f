using TelveRel;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using Evbeto.AIP.Configurators;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using AoComponents.Views;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    [ViewResolverTip(ViewResolverTip.ImplementsView)]
    public class AudioEmisorController : AudioController, IAudioController, IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        IEmitterConfigurator EmitterConfigurator => (IEmitterConfigurator)Configurator;

        #region IControladorConfiguracionDispositivo

        /// <summary>
        /// This matches on device type, not on the configurator interface, and assumes configurator
        /// and its Device are non-null.
        /// </summary>
        public bool EsAplicableADispositivo(IConfigurator configurator) => configurator.Device.Type == DeviceType.Emitter;

        #endregion

        protected override void OnConfiguratorChanged()
        {
            base.OnConfiguratorChanged();
            CargarDatosEnVista();
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        /// <summary>
        /// Carga en la vista (IAudioView) los datos del dispositivo
        /// </summary>
        void CargarDatosEnVista()
        {
            // Can be reached before a view or configurator exists; it does nothing then and runs
            // again when the other one arrives.
            if (View == null || Configurator == null)
            {
                return;
            }

            // desactivamos las cosas que no soporta el emisor
            View.GananciaSonometroVisible = false;
            View.VolumenAutomaticoPorSplVisible = false;
            View.VolumenesVisibles = false;
            View.LatenciaVoIPVisible = true;
            View.EntradaAuxiliarVisible = false;
            View.ModoVolumenVisible = false;
            View.VolumenGeneralVisible = false;

            View.LatenciaVoIP = EmitterConfigurator.Latency;
            View.VolumenCaptura = EmitterConfigurator.CaptureVolume;

            // The capture volume spinner step comes from the emitter's volume step over a 0-100
            // range.
            View.IncrementosVolumenCaptura = Skills.VolumeStep(DeviceType.Emitter, 100);
        }

        /// <summary>
        /// Se encarga de escribir en la vista si la configuracion ha cambiado
        /// </summary>

        public override void RefrescarCambios()
        {
            // mira si ha cambiado algo, da cambios true sino false llamado cada vez que se mueve un control en la vista
            HasChanges = EmitterConfigurator.Latency != View.LatenciaVoIP || EmitterConfigurator.CaptureVolume != View.VolumenCaptura;
        }

        /// <summary>
        /// Escribe los resultados en el dispositivo
        /// </summary>

        #region IConfigurationPage

        public CambioConfiguracionResult AplicarCambios()
        {
            if (!HasChanges)
            {
                return CambioConfiguracionResult.SinCambios;
            }

            // Both values are written on every apply, even if only one of them changed.
            EmitterConfigurator.SetLatency(View.LatenciaVoIP);
            EmitterConfigurator.SetCaptureVolume(View.VolumenCaptura);
            return CambioConfiguracionResult.Aplicados;
        }

        #endregion
    }
}
