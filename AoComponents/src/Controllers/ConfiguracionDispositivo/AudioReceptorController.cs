/*
 * Edits a player device's audio settings in a modal page. These cover fixed volumes, VoIP latency,
 * an optional sound-level-meter link that drives the volume automatically, and, for speaker
 * configurators, the auxiliary input and meter gain. When a configurator is assigned, the device's
 * link and volumes become the baseline, and a working copy of the link is kept that only the meter
 * dialog replaces. The view is filled from these. RefrescarCambios compares the view and the
 * working link with the baseline to set HasChanges, and validates to set HasErrors. AplicarCambios
 * then writes the link or the volumes, the latency and the speaker settings.
 */
using System;
using AoComponents.Services;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Implementations;
using Device = AoComponents.Model.Dispositivo;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    [ViewResolverTip(TelveRel.ViewResolverTip.Modal)]
    public class AudioReceptorController 
        : AudioController
        , IAudioController
        , IErrorsAware
    {
        private bool _hasErrors;
        /// <summary>
        /// Baseline volumes read from the configurator. The page never modifies them; they fill the
        /// view and are the reference for change detection.
        /// </summary>
        private IVolumeConfiguration _volumenes;
        /// <summary>
        /// Link as read from the device when the configurator was assigned; null means the device
        /// has no meter link.
        /// </summary>
        private IAutoVolumeParameters _relacionSonometroOriginal;
        /// <summary>
        /// Working link. It starts as the same reference as the baseline and is replaced only when
        /// the meter dialog is accepted.
        /// </summary>
        private IAutoVolumeParameters _relacionSonometroMod;
        private readonly IDeviceControl _deviceControl;
        private readonly ISPLDeviceRepository _splRepository;
        private IRepositorioDispositivos RepositorioDispositivos => ServiceLocator
                                                                    .Instancia()
                                                                    .RepositorioDispositivos;
        /// <summary>
        /// The cast is unchecked, so any configurator given to this page must implement
        /// IGenericPlayerConfigurator or every use throws.
        /// </summary>
        private IGenericPlayerConfigurator PlayerConfigurator => (IGenericPlayerConfigurator) Configurator;
        public bool HasErrors
        {
            get => _hasErrors;
            private set
            {
                // The event fires only on real transitions, so repeated refreshes with the same
                // validation result do not re-notify listeners.
                if (_hasErrors == value) return;

                _hasErrors = value;
                HasErrorsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #region Events
        public event EventHandler HasErrorsChanged;
        #endregion

        public AudioReceptorController(IDeviceControl deviceControl , ISPLDeviceRepository splRepository)
        {
            _splRepository = splRepository;
            _deviceControl = deviceControl;
        }

        public override void EditarRelacionSonometro()
        {
            // The dialog is seeded with the working link, or with a fresh default one when none
            // exists, and may switch to another meter device.
            var controller = new ConfigurarReceptorSonometroController(Configurator.Device,_splRepository , _deviceControl)
            {
                PlayerSplLink = _relacionSonometroMod ?? CreateDefaultSplRelationship(),
                CanChangeSplDevice = true
            };
            using (var dialog = ServiceLocator.Instancia().Resolve<IDialogNavigator>().InflateModal(controller))
            {
                dialog.Show();
                // A cancelled dialog leaves the working link, view and change state untouched.
                if (dialog.DialogResult == false) return;

                // Accepting replaces the working link, redraws the volume section for it, then
                // recomputes HasChanges and HasErrors.
                _relacionSonometroMod = controller.PlayerSplLink;
                OnRelacionSonometroChanged();
                RefrescarCambios();
            }
        }

        private AutoVolumeParameters CreateDefaultSplRelationship()
        {
            // Default link for this device's MAC: action volumes on and all four channels at
            // factor 1.
            return new AutoVolumeParameters(Configurator.Device.MAC)
            {
                Volumes = new VolumeConfiguration()
                {
                    ActionVolumesEnabled = true,
                    Main = AudioVolume.FromFactor(1f),
                    Messages = AudioVolume.FromFactor(1f),
                    Events = AudioVolume.FromFactor(1f),
                    Voip = AudioVolume.FromFactor(1f),
                }
            };
        }

        protected override void OnConfiguratorChanged()
        {
            // Base handling runs first so Configurator is current before the baseline is read from
            // it.
            base.OnConfiguratorChanged();
            _relacionSonometroOriginal = PlayerConfigurator.AutoVolumeParameters;
            _relacionSonometroMod = _relacionSonometroOriginal;
            _volumenes = PlayerConfigurator.Volumes;
            CargarDatosEnVista();
            // Cleared after the view is filled so the freshly loaded values count as unchanged.
            HasChanges = false;
        }

        protected override void OnViewLoaded()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        private void CargarDatosEnVista()
        {
            // Called both when the configurator changes and when the view loads, so whichever
            // arrives second fills the view.
            if (View == null || Configurator == null)
                return;

            View.VolumenAutomaticoPorSplVisible = PlayerConfigurator.HasSupport(PlayerFeatures.AutoVolumeWithSPL);
            View.LatenciaVoIPVisible = true;
            View.VolumenesVisibles = true;
            // Gain and capture volume start hidden; the speaker branch below may show the gain.
            View.GananciaSonometroVisible = false;
            View.HayVolumenCaptura = false;

            // The automatic checkbox starts checked exactly when a working link exists.
            View.EsVolumenAutomaticoPorSpl = _relacionSonometroMod != null;
            OnRelacionSonometroChanged();
            View.LatenciaVoIP = PlayerConfigurator.Latency;

            if (Configurator is ISpeakerConfigurator speaker)
            {
                View.EntradaAuxiliarVisible = speaker.HasSupport(SpeakerFeatures.HasAuxInput);
                View.EntradaAuxiliarActivada = speaker.AuxInputEnabled;

                // Gain is offered only while the auxiliary input is off.
                View.GananciaSonometroVisible = !speaker.AuxInputEnabled;
                View.GananciaSonometro = speaker.Gain;
            }
            else
            {
                View.EntradaAuxiliarVisible = false;
                View.GananciaSonometroVisible = false;
            }
        }

        private void OnRelacionSonometroChanged()
        {
            // Without a link, the baseline fixed volumes are shown. For example,
            // ActionVolumesEnabled true selects by-actions mode with all four channel values,
            // false selects general only.
            if (_relacionSonometroMod == null)
            {
                View.EsVolumenAutomaticoPorSpl = false;
                View.HayVolumenCaptura = false;
                View.VolumenesVisibles = true;
                View.VolumenGeneral = _volumenes.Main.FixedValue;

                if (_volumenes.ActionVolumesEnabled)
                {
                    View.ModoVolumen = ModoVolumenReceptor.PorAcciones;
                }
                else
                {
                    View.ModoVolumen = ModoVolumenReceptor.SoloGeneral;
                }
                View.VolumenMensajes = _volumenes.Messages.FixedValue;
                View.VolumenEventos = _volumenes.Events.FixedValue;
                View.VolumenVoIP = _volumenes.Voip.FixedValue;
            }
            else
            {
                View.HayVolumenCaptura = false;
                View.ModoVolumen = ModoVolumenReceptor.AutomaticoPorSpl;
                // The meter's name is looked up by the link's MAC, falling back to the localized
                // "unknown" text when the repository has no such device.
                Device dispositivoSonometro = RepositorioDispositivos
                                              .DispositivoByMac(_relacionSonometroMod.SPLDeviceMAC);
                View.NombreSplAsociado = dispositivoSonometro?.Name ?? ResourceManager.GetString("common.desconocido");
            }
        }

        private bool ValidarYLanzarErrores()
        {
            var result = true;
            // The flag is reset first so an error that has been resolved disappears from the view.
            View.ErrorRelacionNoDefinida = false;

            // Validation fails only when automatic mode is checked but no link has been defined.
            if (View.EsVolumenAutomaticoPorSpl && _relacionSonometroMod == null)
            {
                result = false;
                View.ErrorRelacionNoDefinida = true;
            }
            return result;
        }

        private bool EsIgualRelacionSPL()
        {
            // Example: no baseline link and the checkbox unchecked gives true and
            // ReferenceEquals(null, null), so equal. A baseline link replaced by a copy that
            // compares 0 is also equal.
            bool relacionVolumenOriginal = _relacionSonometroOriginal != null;

            // Equal only if the automatic checkbox matches whether a link originally existed and
            // the links are the same or compare equal (no link at all, as the Sonora page has it).
            return View.EsVolumenAutomaticoPorSpl == relacionVolumenOriginal
                   && (ReferenceEquals(_relacionSonometroOriginal, _relacionSonometroMod) || _relacionSonometroOriginal?.CompareTo(_relacionSonometroMod) == 0);
        }

        private bool EsIgualVolumenes()
        {
            // Hidden volume fields cannot have been edited, so they count as unchanged.
            if (!View.VolumenesVisibles) return true;

            // Equal only when the general volume matches and the mode is the device's: by actions
            // when its action volumes are on, general only when they are off.
            bool igual = View.VolumenGeneral == _volumenes.Main.FixedValue
                         &&
                         View.ModoVolumen.Equals(_volumenes.ActionVolumesEnabled ? ModoVolumenReceptor.PorAcciones : ModoVolumenReceptor.SoloGeneral);

            // Per-channel values matter only in by-actions mode; in general-only mode their edits
            // are ignored.
            if (View.ModoVolumen.Equals(ModoVolumenReceptor.PorAcciones))
            {
                igual &= View.VolumenMensajes == _volumenes.Messages.FixedValue
                         && View.VolumenEventos == _volumenes.Events.FixedValue
                         && View.VolumenVoIP == _volumenes.Voip.FixedValue;
            }
            return igual;
        }

        #region IConfiguracionPage implementation

        public bool EsAplicableADispositivo(IConfigurator configurator)
        {
            return configurator is IPlayerConfigurator;
        }

        public CambioConfiguracionResult AplicarCambios()
        {
            // Nothing is written when the last refresh found no differences.
            if (!HasChanges)
                return CambioConfiguracionResult.SinCambios;

            if (View.EsVolumenAutomaticoPorSpl)
            {
                // The link is sent only when it differs from the baseline, avoiding a redundant
                // device write.
                if (_relacionSonometroMod.CompareTo(_relacionSonometroOriginal) != 0)
                {
                    PlayerConfigurator.SetAutoVolumeParameters(_relacionSonometroMod);
                }
            }
            else
            {
                // Manual mode removes any link, then replaces the volumes with a new configuration
                // built from the view.
                PlayerConfigurator.SetAutoVolumeParameters(null);
                var volumes = new VolumeConfiguration()
                {
                    Main = AudioVolume.FromFixed(View.VolumenGeneral),
                };

                // Channel volumes and ActionVolumesEnabled are set only in by-actions mode;
                // general-only mode sends the main volume alone.
                if (View.ModoVolumen.Equals(ModoVolumenReceptor.PorAcciones))
                {
                    volumes.ActionVolumesEnabled = true;
                    volumes.Messages = AudioVolume.FromFixed(View.VolumenMensajes);
                    volumes.Events = AudioVolume.FromFixed(View.VolumenEventos);
                    volumes.Voip = AudioVolume.FromFixed(View.VolumenVoIP);
                }
                PlayerConfigurator.SetVolumes(volumes);
            }

            // Latency and the speaker settings are written in both modes, whether or not they
            // changed.
            PlayerConfigurator.SetLatency(View.LatenciaVoIP);

            var speaker = Configurator as ISpeakerConfigurator;
            if (speaker != null)
            {
                speaker.AuxInputEnabled = View.EntradaAuxiliarActivada;
                // Gain is written only while its field is visible, which load ties to the
                // auxiliary input being off.
                if (View.GananciaSonometroVisible)
                {
                    speaker.SetGain(View.GananciaSonometro);
                }
            }
            return CambioConfiguracionResult.Aplicados;
        }

        public override void RefrescarCambios()
        {
            // Any one difference marks the page as changed; later checks are skipped once one
            // differs.
            HasChanges = !EsIgualVolumenes()
                         || !EsIgualRelacionSPL()
                         || PlayerConfigurator.Latency != View.LatenciaVoIP
                         || !EsModoEntradaAuxiliarIgual();

            HasErrors = !ValidarYLanzarErrores();
        }

        #endregion IConfiguracionPage implementation

        private bool EsModoEntradaAuxiliarIgual()
        {
            // A page being loaded may still show the auxiliary input (the view's default) for a
            // configurator that is no speaker.
            if (!View.EntradaAuxiliarVisible || !(Configurator is ISpeakerConfigurator speaker)) return true;

            // The change counts only when the checkbox differs from the device's current auxiliary
            // input state.
            return View.EntradaAuxiliarActivada == speaker.AuxInputEnabled;
        }
    }
}
