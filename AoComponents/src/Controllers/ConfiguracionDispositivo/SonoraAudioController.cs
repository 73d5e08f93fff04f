/*
 * Drives the speaker audio page. It reads volumes, latency, auxiliary input, gain and the SPL
 * relationship (auto-volume parameters) from an ISpeakerConfigurator into an ISonoraAudioView,
 * then tracks edits, validates them and writes them back. Setting Configurator snapshots the
 * original relationship, uses that same object as the working relationship and reloads the view. A
 * ViewBackend records the mode and volumes shown at load so later edits can be compared with it.
 * The view calls RefrescarCambios after edits to recompute HasChanges and HasErrors, and
 * AplicarCambios writes to the device only when HasChanges is true.
 */
using System;
using System.Linq;
using AoComponents.Data;
using AoComponents.Services;
using AoComponents.Views;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Implementations;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
    /// <summary>
    ///  Ayuda a controlar la pagina de Audio
    /// </summary>
    public class SonoraAudioController : BaseViewController<ISonoraAudioView>, IConfiguracionPage, IHaveDisplayName, IChangesAware, IErrorsAware
    {
        #region Campos
        // representan la relacion segun la BBDD y la relacion segun las modificaciones en el formulario (pueden ser distintas)
        IAutoVolumeParameters _relacionSonometroOriginal;
        /// <summary>
        /// The working relationship is replaced only when the edit dialog is accepted, so while it
        /// is the same reference as the original nothing has been edited.
        /// </summary>
        IAutoVolumeParameters _relacionSonometroMod;
        // contiene la configuracion original del dispositivo en curso y lo que hay en la vista
        IConfigurator _configurator;
        /// <summary>
        /// Rebuilt on every CargarDatosEnVista, so it always reflects the configurator at the last
        /// load, not the user's edits.
        /// </summary>
        ViewBackend _viewBackend;   // backend de la vista
        readonly IDeviceControl _deviceControl;
        readonly ISPLDeviceRepository _splRepository;
        bool _hasChanges;
        bool _hasErrors;
        #endregion


        #region Propiedades
        AoComponents.Services.IRepositorioDispositivos RepositorioDispositivos => ServiceLocator.Instancia().RepositorioDispositivos;
        /// <summary>
        /// This is a direct cast, so a configurator that is not an ISpeakerConfigurator throws
        /// InvalidCastException here; EsAplicableADispositivo tests the same type.
        /// </summary>
        ISpeakerConfigurator SpeakerConfigurator => (ISpeakerConfigurator)Configurator;

        public bool HasErrors
        {
            get => _hasErrors;
            private set
            {
                // Same guard as HasChanges: HasErrorsChanged is raised only when the value
                // actually flips.
                if (_hasErrors == value) return;

                _hasErrors = value;
                HasErrorsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        // IConfigurationPage
        public IConfigurator Configurator
        {
            get => _configurator;
            set
            {
                _configurator = value;
                // The setter immediately reads AutoVolumeParameters through SpeakerConfigurator,
                // so the value must be a speaker configurator.
                OnConfiguratorChanged();
            }
        }

        public string DisplayName => "Audio";

        public event EventHandler HasErrorsChanged;

        public bool HasChanges
        {
            get => _hasChanges;
            set
            {
                if (_hasChanges == value)
                {
                    return;
                }

                _hasChanges = value;
                HasChangesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DisplayNameChanged;
        public event EventHandler HasChangesChanged;

        #endregion

        #region Constructores
        /// <summary>
        ///     Creamos una instancia de la clase SonoraAudioController 
        /// </summary>
        public SonoraAudioController(IDeviceControl deviceControl, ISPLDeviceRepository splRepository)
        {
            // variables de instancia
            _deviceControl = deviceControl;
            _splRepository = splRepository;
        }
        #endregion

        /// <summary>
        ///     Manejador de evento del botón para Editar la relación sonómetro
        /// </summary>
        public void EditarRelacionSonometro()
        {
            // The dialog starts from the working relationship. If there is none, it starts from a
            // default with all four volumes at factor 1.0 and action volumes enabled, and the SPL
            // device is locked.
            var controller = new ConfigurarReceptorSonometroController(Configurator.Device, _splRepository, _deviceControl)
            {
                // Usamos la relacion modificada o cogemos la por defecto si no hay ninguna

                PlayerSplLink = _relacionSonometroMod ?? CreateDefaultSplRelationship(),

                CanChangeSplDevice = false
            };

            using (var dialog = ServiceLocator.Instancia().Resolve<IDialogNavigator>().InflateModal(controller))
            {
                dialog.Show();
                // A cancelled dialog returns here, leaving the working relationship and HasChanges
                // untouched.
                if (dialog.DialogResult == false)
                {
                    return;
                }

                // The order matters: store the accepted relationship, redraw the SPL values from
                // it, then recompute HasChanges and the validation errors.
                _relacionSonometroMod = controller.PlayerSplLink;
                OnRelacionSonometroChanged();
                RefrescarCambios();
            }
        }

        AutoVolumeParameters CreateDefaultSplRelationship()
            => new AutoVolumeParameters(Configurator.Device.MAC)
            {
                Volumes = new VolumeConfiguration
                {
                    ActionVolumesEnabled = true,
                    Main = AudioVolume.FromFactor(1.0f),
                    Messages = AudioVolume.FromFactor(1.0f),
                    Events = AudioVolume.FromFactor(1.0f),
                    Voip = AudioVolume.FromFactor(1.0f),
                }
            };

        protected void OnConfiguratorChanged()
        {
            //Contiene los datos de  la config original del dispositivo
            _relacionSonometroOriginal = SpeakerConfigurator.AutoVolumeParameters;

            // Both fields point to the same object, so EsIgualRelacionSPL reports no change until
            // the dialog supplies a new one.
            _relacionSonometroMod = _relacionSonometroOriginal;
            CargarDatosEnVista();
            // Cleared after loading because the view now mirrors the device.
            HasChanges = false;
        }
        protected override void OnViewLoaded()
        {
            base.OnViewChanged();
            CargarDatosEnVista();
        }

        /// <summary>
        ///     Carga los datos que se muestran en la vista
        /// </summary>
        void CargarDatosEnVista()
        {
            if (View == null || Configurator == null)
            {
                return;
            }

            // The mode is derived from the data. A relationship means AutomaticoPorSpl; otherwise
            // ActionVolumesEnabled picks PorAcciones, and its absence picks SoloGeneral. For
            // example, no relationship and ActionVolumesEnabled false gives SoloGeneral.
            _viewBackend = new ViewBackend
            {
                Volumenes = SpeakerConfigurator.Volumes,
                ModoVolumen = _relacionSonometroMod != null
                    ? ModoVolumenReceptor.AutomaticoPorSpl
                    : SpeakerConfigurator.Volumes.ActionVolumesEnabled
                        ? ModoVolumenReceptor.PorAcciones
                        : ModoVolumenReceptor.SoloGeneral,
            };
            View.ModoVolumen = _viewBackend.ModoVolumen;
            if (_viewBackend.ModoVolumen == ModoVolumenReceptor.AutomaticoPorSpl)
            {
                View.GananciaSonometroVisible = true;
                OnRelacionSonometroChanged();
            }
            else
            {
                // Outside SPL mode the fixed value of each of the four volumes is shown directly.
                View.VolumenGeneral = _viewBackend.Volumenes.Main.FixedValue;
                View.VolumenMensajes = _viewBackend.Volumenes.Messages.FixedValue;
                View.VolumenEventos = _viewBackend.Volumenes.Events.FixedValue;
                View.VolumenVoIP = _viewBackend.Volumenes.Voip.FixedValue;
            }

            View.LatenciaVoIP = SpeakerConfigurator.Latency;
            View.EntradaAuxiliarVisible = SpeakerConfigurator.HasSupport(SpeakerFeatures.HasAuxInput);
            View.EntradaAuxiliarActivada = SpeakerConfigurator.AuxInputEnabled;
            // This overrides the visibility set in the SPL branch: the gain is shown only while
            // the auxiliary input is off, and AplicarCambios writes the gain only while it is
            // shown.
            View.GananciaSonometroVisible = !SpeakerConfigurator.AuxInputEnabled;
            View.GananciaSonometro = SpeakerConfigurator.Gain;
        }

        void OnRelacionSonometroChanged()
        {
            // The fixed volumes are pushed to the view when there is no working relationship or
            // the view is not in SPL mode; otherwise only the gain is made visible.
            if (_relacionSonometroMod == null || View.ModoVolumen != ModoVolumenReceptor.AutomaticoPorSpl)
            {
                View.VolumenGeneral = _viewBackend.Volumenes.Main.FixedValue;
                View.VolumenMensajes = _viewBackend.Volumenes.Messages.FixedValue;
                View.VolumenEventos = _viewBackend.Volumenes.Events.FixedValue;
                View.VolumenVoIP = _viewBackend.Volumenes.Voip.FixedValue;
            }
            else
            {
                View.GananciaSonometroVisible = true;
            }

            // Falls back to the original relationship, and clears the list when neither
            // relationship exists.
            var relacion = _relacionSonometroMod ?? _relacionSonometroOriginal;
            if (relacion != null)
            {
                // Only points whose Interpoled flag is false are handed to the view.
                View.ValoresRelacionSpl = relacion.GetValues().Where(value => !value.Interpoled);
            }
            else
            {
                View.ValoresRelacionSpl = null;
            }
        }

        /// <summary>
        ///     Valida que los nuevos campos recibidos en la vista sean correctos
        /// </summary>
        bool ValidarYLanzarErrores()
        {
            ErrorsBuilder errorsBuilder = new ErrorsBuilder();
            // Both checks apply only in SPL mode: the auxiliary input must be off and a working
            // relationship must exist.
            if (View.ModoVolumen == ModoVolumenReceptor.AutomaticoPorSpl)
            {
                errorsBuilder.AddErrorIf(View.EntradaAuxiliarActivada, nameof(View.EntradaAuxiliarActivada),
                    ResourceManager.GetString("sonoraaudiopage.error.auxinput_enabled_when_splvolume"));

                errorsBuilder.AddErrorIf(_relacionSonometroMod == null, nameof(View.ValoresRelacionSpl),
                    ResourceManager.GetString("sonoraaudiopage.error.no_relacion_spl"));
            }

            // The view's error list is replaced on each call, so errors fixed since the last
            // refresh disappear.
            View.Errors = errorsBuilder.Errors;

            return View.Errors.Count == 0;
        }

        /// <summary>
        /// Mira si la relacion SPL no ha cambiado
        /// </summary>
        bool EsIgualRelacionSPL() => ReferenceEquals(_relacionSonometroMod, _relacionSonometroOriginal) ||
            _relacionSonometroOriginal?.CompareTo(_relacionSonometroMod) == 0;

        /// <summary>
        /// Miramos si los volumenes no estan modificados
        /// </summary>
        bool EsIgualVolumenes()
        {
            // Switching mode always counts as a change, whatever the volume values are.
            if (View.ModoVolumen != _viewBackend.ModoVolumen)
            {
                return false;
            }
            switch (View.ModoVolumen)
            {
                case ModoVolumenReceptor.AutomaticoPorSpl:
                    // In SPL mode the volumes are not compared here; the relationship is compared
                    // separately by EsIgualRelacionSPL.
                    return true;
                case ModoVolumenReceptor.SoloGeneral:
                    // SoloGeneral compares only the main volume, so edits to the other three
                    // fields are ignored in this mode.
                    return View.VolumenGeneral == _viewBackend.Volumenes.Main.FixedValue; // solo el general es que no usa acciones
                case ModoVolumenReceptor.PorAcciones:
                    return View.VolumenGeneral == _viewBackend.Volumenes.Main.FixedValue
                        && View.VolumenMensajes == _viewBackend.Volumenes.Messages.FixedValue
                        && View.VolumenEventos == _viewBackend.Volumenes.Events.FixedValue
                        && View.VolumenVoIP == _viewBackend.Volumenes.Voip.FixedValue;
            }

            // Reached only for a mode value not listed above, which is treated as changed.
            return false;
        }
        #region IConfigurationPage

        public bool EsAplicableADispositivo(IConfigurator configurator) => configurator is ISpeakerConfigurator;

        public CambioConfiguracionResult AplicarCambios()
        {
            if (!HasChanges)
            {
                return CambioConfiguracionResult.SinCambios;
            }

            // Modo potencia si valores relacion es distinto del original y tengo los valores a escribir
            if (View.ModoVolumen == ModoVolumenReceptor.AutomaticoPorSpl)
            {
                // Establece un audiovolumeparameters si es distinto
                if(_relacionSonometroMod.CompareTo(_relacionSonometroOriginal) != 0)
                { 
                    // CompareTo is called on the working relationship, so this branch expects one
                    // to exist; ValidarYLanzarErrores flags its absence in this mode. An unchanged
                    // relationship is not rewritten.
                    SpeakerConfigurator.SetAutoVolumeParameters(_relacionSonometroMod);
                }                
            }
            else
            {
                // Establece los volumenes
                SpeakerConfigurator.SetAutoVolumeParameters(null);    // desactivamos la relacion a potencia
                // The main volume is always set. The other three, and ActionVolumesEnabled, are
                // assigned only in PorAcciones mode.
                var volumenes = new VolumeConfiguration
                {
                    Main = AudioVolume.FromFixed(View.VolumenGeneral),    // establecemos el volumen general pasado en la vista
                };
                if (View.ModoVolumen == ModoVolumenReceptor.PorAcciones)
                {
                    volumenes.ActionVolumesEnabled = true;  // si el modo de volumen es por acciones hay que activar sino no
                    
                    volumenes.Messages = AudioVolume.FromFixed(View.VolumenMensajes);
                    volumenes.Events = AudioVolume.FromFixed(View.VolumenEventos);
                    volumenes.Voip = AudioVolume.FromFixed(View.VolumenVoIP);
                }

                SpeakerConfigurator.SetVolumes(volumenes);
            }

            // Latency and the auxiliary input flag are written on every apply that has changes,
            // even if only the volumes changed.
            SpeakerConfigurator.SetLatency(View.LatenciaVoIP);
            SpeakerConfigurator.AuxInputEnabled = View.EntradaAuxiliarActivada;
            // The gain is written only while it is visible, which ties it to the auxiliary input
            // being off.
            if (View.GananciaSonometroVisible)      // si esta visible cambiamos la ganacia
            {
                SpeakerConfigurator.SetGain(View.GananciaSonometro);
            }

            return CambioConfiguracionResult.Aplicados;
        }

        public void RefrescarCambios()
        {
            // Any difference in volumes, relationship, latency or auxiliary input marks the page
            // as changed; the gain value itself is not compared.
            HasChanges = !EsIgualVolumenes() || !EsIgualRelacionSPL() ||
                SpeakerConfigurator.Latency != View.LatenciaVoIP || !EsModoEntradaAuxiliarIgual();

            // Validation runs on every refresh, so the view's errors track each edit.
            HasErrors = !ValidarYLanzarErrores();
        }

        bool EsModoEntradaAuxiliarIgual()
        {
            // si la entrada auxiliar es invisible no hay nada que comparar
            if (!View.EntradaAuxiliarVisible)
            {
                // With the auxiliary input hidden, its checkbox value is never compared.
                return true;
            }

            var spekaerConfigurator = (ISpeakerConfigurator)Configurator;
            return View.EntradaAuxiliarActivada == spekaerConfigurator.AuxInputEnabled;
        }


        #endregion

        #region ViewBackend class
        /// <summary>
        ///     Clase auxiliar para guardar los valores de los controles de la vista, nos ayuda a garantizar los datos originales de la vista
        /// </summary>
        class ViewBackend
        {
            /// <summary>
            /// Holds the mode and volumes read at load time, which EsIgualVolumenes and
            /// OnRelacionSonometroChanged use as the original values.
            /// </summary>
            public IVolumeConfiguration Volumenes { get; set; }
            public ModoVolumenReceptor ModoVolumen { get; set; }
        }
        #endregion
    }
}
