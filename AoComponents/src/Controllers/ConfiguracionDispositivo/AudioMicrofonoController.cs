using System.Linq;
using TelveRel;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using AoComponents.Views;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    [ViewResolverTip(ViewResolverTip.ImplementsView)]
    public class AudioMicrofonoController : AudioController, IAudioController, IConfiguracionPage, IHaveDisplayName, IChangesAware
    {
        IDeviceFileSystem _fs; // catalogo del dispositivo
        /// <summary>
        /// Snapshot of the chimes read when the configurator was set. Change detection compares
        /// against it rather than re-reading the device.
        /// </summary>
        MicrophoneChimes _chimesOrig;   // chimes original en esa plataforma

        IMicrophoneConfigurator MicConfigurator => (IMicrophoneConfigurator)Configurator;
        /// <summary>
        /// Chime controls are shown, compared and written only when the microphone supports
        /// DingDong.
        /// </summary>
        bool SoportaDingDong => MicConfigurator.HasSupport(MicrophoneFeatures.Chimes);

        /// <summary>
        ///     Cargamos los datos de la configuración del dispositivo en la vista 
        /// </summary>
        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        #region IConfigurationPage

        public bool EsAplicableADispositivo(IConfigurator configurator)
        {
            var device = configurator.Device;
            return device.Type == DeviceType.Microphone || device.Type == DeviceType.Beam;
        }

        /// <summary>
        /// aplica los ultimos datos de la vista al configurador
        /// </summary>
        public CambioConfiguracionResult AplicarCambios()
        {
            if (!HasChanges)
            {
                return CambioConfiguracionResult.SinCambios;
            }
            // establecemos los cambios
            MicConfigurator.SetCaptureVolume(View.VolumenCaptura);
            MicConfigurator.SetLatency(View.LatenciaVoIP);

            if (SoportaDingDong)
            {
                var chimes = ChimesFromView();
                // Chimes are written only when they differ from the snapshot; latency and capture
                // volume are always written.
                if (chimes.CompareTo(_chimesOrig) != 0)
                {
                    MicConfigurator.SetChimes(chimes);
                }
            }

            return CambioConfiguracionResult.Aplicados;
        }
        #endregion
        /// <summary>
        /// Actualizamos todos los campos cuando cambia el configurator
        /// </summary>
        protected override void OnConfiguratorChanged()
        {
            base.OnConfiguratorChanged();

            // preparamos la información de los chimes originales
            IMicrophoneChimes chimesTmp = MicConfigurator.Chimes;
            _chimesOrig = CreateChimes(
                chimesTmp.MessagePreviousAudio, chimesTmp.MessagePostAudio,
                chimesTmp.VoIPPreviousAudio, chimesTmp.VoIPPostAudio);

            // The device file system provides the chime file names offered in the view.
            _fs = AipServiceHub.Instance.DeviceControl.DeviceFileSystem(Configurator.Device.MAC);
            CargarDatosEnVista();
        }

        /// <summary>
        /// Carga en la vista (IAudioView) los datos del dispositivo
        /// </summary>
        void CargarDatosEnVista()
        {
            if (View == null || Configurator == null)
            {
                return;
            }
            // desactivamos las cosas que a continuacion no soporta
            View.GananciaSonometroVisible = false;
            View.LatenciaVoIPVisible = true;
            View.VolumenAutomaticoPorSplVisible = false;
            View.VolumenesVisibles = false;
            View.EntradaAuxiliarVisible = false;
            View.ModoVolumenVisible = false;
            View.VolumenGeneralVisible = false;//que no se visualice el volumen para nada poque solo tenemos el volumen de captura
            View.LatenciaVoIPVisible = true;

            // asociamos el valor de volumen captura con el de la config del micro
            View.VolumenCaptura = MicConfigurator.CaptureVolume;

            // tambien el de latencia que en este caso siempre va a estar activado
            View.LatenciaVoIP = MicConfigurator.Latency;

            // establecemos el incremento de los spin controls de captura
            View.IncrementosVolumenCaptura = Skills.VolumeStep(DeviceType.Microphone, 100);

            // asociamos los chimes si el dispositivo soporta el dingdong
            if (SoportaDingDong)
            {
                View.DingDongVisible = true;

                // pasamos los ficheros disponibles en la plataforma
                View.ArchivosMicrofono = _fs.Files
                    .Select(a => a.Name)
                    .ToArray();

                //pasamos los resultados del microfono en este orden
                View.PrevMensajeChime = _chimesOrig.MessagePreviousAudio;
                View.PostMensajeChime = _chimesOrig.MessagePostAudio;
                View.PrevVozChime = _chimesOrig.VoIPPreviousAudio;
                View.PostVozChime = _chimesOrig.VoIPPostAudio;
            }
        }
        /// <summary>
        ///     Mira si ha cambiado la configuracion en la vista
        /// </summary>
        public override void RefrescarCambios()
        {
            IMicrophoneChimes chimesTmp = ChimesFromView();
            // The chime comparison runs even when DingDong is not supported; in that case the
            // view's chime fields are never loaded.
            HasChanges =
                View.LatenciaVoIP != MicConfigurator.Latency ||
                View.VolumenCaptura != MicConfigurator.CaptureVolume ||
                _chimesOrig.MessagePreviousAudio != View.PrevMensajeChime ||
                _chimesOrig.CompareTo(chimesTmp) != 0
                ;
        }

        /// <summary>
        ///     Creamos y metemos los chimes en la clase de config para esta plataforma
        /// </summary>

        MicrophoneChimes CreateChimes(string prev, string post, string vozPre, string vozPost)
        {
            return new MicrophoneChimes
            {
                MessagePreviousAudio = prev,
                MessagePostAudio = post,
                VoIPPreviousAudio = vozPre,
                VoIPPostAudio = vozPost
            };

        }

        /// <summary>
        ///     Proporciona los datos de la vista en chimes
        /// </summary>
        MicrophoneChimes ChimesFromView()
        {
            return CreateChimes(View.PrevMensajeChime, View.PostMensajeChime, View.PrevVozChime, View.PostVozChime);
            
        }
    }
}
