/*
 * Loads a receiver's sound-level-meter auto-volume link into a configuration view, and builds a
 * new link from the view's values when the user accepts. The view is filled again whenever the
 * view is attached or PlayerSplLink is assigned. Aceptar replaces the stored link with one built
 * from the view and closes with true, so PlayerSplLink afterwards returns the edited link, or null
 * if no meter was selected. Cancelar closes with false and keeps the link as it was.
 * NotificarValorSonometro keeps at most one live subscription to a meter's measurements, and that
 * subscription is removed when the view closes.
 */
using AoComponents.Controllers;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Controllers
{
    public class ConfigurarReceptorSonometroController : BaseViewController<IConfigurarReceptorSonometroView>
    {
        private readonly IDeviceControl _deviceControl;
        private readonly ISPLDeviceRepository _repositorioSonometros;
        private readonly IDevice _dispositivo;
        /// <summary>
        /// Resolved from the service locator in the constructor, not injected; it supplies the
        /// candidate meters listed in the view.
        /// </summary>
        private IRepositorioDispositivos _repositorioDispositivos;
        private IAutoVolumeParameters _relacionSonometro;
        /// <summary>
        /// The meter currently watched for live readings and its handler are kept together so the
        /// handler can be detached later by OnViewClosed or by the next NotificarValorSonometro
        /// call.
        /// </summary>
        private ISPLDevice _sonometroActual;
        private EventHandler _sonometroActual_ValorChanged;

        public ConfigurarReceptorSonometroController(
            IDevice dispositivo, ISPLDeviceRepository splRepository, IDeviceControl deviceControl)
        {
            _repositorioDispositivos = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
            _deviceControl = deviceControl;
            _dispositivo = dispositivo;
            _repositorioSonometros = splRepository;
        }

        public IAutoVolumeParameters PlayerSplLink
        {
            get => _relacionSonometro;
            // Assigning the link reloads the view at once, and does nothing to the view if none is
            // attached yet.
            set
            {
                _relacionSonometro = value;
                CargarDatosEnVista();
            }
        }

        /// <summary>
        /// Changing this does not refresh the view by itself; it takes effect on the next load
        /// through PlayerSplLink or OnViewChanged.
        /// </summary>
        public bool CanChangeSplDevice { get; internal set; }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();

            CargarDatosEnVista();
        }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            if (_sonometroActual != null)
            {
                _sonometroActual.MeasureChanged -= _sonometroActual_ValorChanged;
                _sonometroActual_ValorChanged = null;
                _sonometroActual = null;
            }
        }


        private void CargarDatosEnVista()
        {
            if (View == null) return;

            if (CanChangeSplDevice)
            {
                // Lists connected meters, plus the currently linked meter even when it is
                // disconnected (matched by MAC). When the meter can be changed, the SONORA-5AIP
                // and SONORA-5AIPX models are left out.
                View.Sonometros = _repositorioDispositivos.Dispositivos
                    .Where(d => d.IsSplLink())
                    .Where(d => d.IsConnected || d.MAC == _relacionSonometro?.SPLDeviceMAC)
                    .Where(d => d.ModelName != "SONORA-5AIP" && d.ModelName != "SONORA-5AIPX")
                    .ToArray();
            }
            else
            {
                View.Sonometros = _repositorioDispositivos.Dispositivos
                   .Where(d => d.IsSplLink())
                   .Where(d => d.IsConnected || d.MAC == _relacionSonometro?.SPLDeviceMAC)
                   .ToArray();
            }

            View.NombreReceptor = _dispositivo.Name;
            View.CanChangeSplDevice = CanChangeSplDevice;

            if (_relacionSonometro != null)
            {
                // Null when the linked meter is not in the list; SingleOrDefault throws if two
                // listed devices share the MAC.
                View.SonometroSeleccionado = View.Sonometros.SingleOrDefault(d => d.MAC == _relacionSonometro.SPLDeviceMAC);
                View.Valores.Clear();
                // Only measured points are shown. Interpolated points are hidden, and
                // CrearRelacionDesdeVista also saves only non-interpolated points, so they are not
                // written back.
                foreach (var valor in GetValoresModelo(_relacionSonometro).Where(v => !v.Interpolado))
                {
                    View.Valores.Add(valor);
                }
                View.SensibilidadAutoAjuste = _relacionSonometro.SensitivityAutotune;

                // Merges the saved volume factors with the fixed volumes taken from the receiver's
                // current device state.
                IVolumeConfiguration volumenes = IncluyeVolumenesFijos(_relacionSonometro.Volumes);
                View.VolumenGeneral = volumenes.Main;
                View.VolumenMensajes = volumenes.Messages;
                View.VolumenEventos = volumenes.Events;
                View.VolumenVoip = volumenes.Voip;

                View.LimiteBDsMusicaFondo = _relacionSonometro.BackgroundMusicDBsLimit;
                View.LimiteBDsMensajes = _relacionSonometro.MessageDBsLimit;
                View.LimiteBDsEventos = _relacionSonometro.EventDBsLimit;
                View.LimiteBDsVoip = _relacionSonometro.VoipDBsLimit;

                View.SensibilidadLimitador = _relacionSonometro.LimiterSensitivity;

                View.ModoDinamico = _relacionSonometro.DynamicMode;

                View.PuedeAceptar = true;
            }
            else
            {
                // With no link, the view shows the not-found error and neutral defaults: factor
                // 1.0 volumes, autotune 1, and zero dB limits. PuedeAceptar is left unchanged
                // here.
                View.ErrorSonometroNoEncontrado = true;
                View.VolumenGeneral = AudioVolume.FromFactor(1.0f);
                View.VolumenMensajes = AudioVolume.FromFactor(1.0f);
                View.VolumenEventos = AudioVolume.FromFactor(1.0f);
                View.VolumenVoip = AudioVolume.FromFactor(1.0f);
                View.SensibilidadAutoAjuste = 1;
                View.Valores.Clear();
                View.LimiteBDsMusicaFondo = 0;
                View.LimiteBDsMensajes = 0;
                View.LimiteBDsEventos = 0;
                View.LimiteBDsVoip = 0;
            }
        }

        /// <summary>
        /// Incluye los volúmenes fijos del dispositivo.
        /// </summary>
        private IVolumeConfiguration IncluyeVolumenesFijos(IVolumeConfiguration volumenes)
        {
            // The receiver's live state is looked up by its MAC in the device control, not taken
            // from the stored IDevice.
            var estadoDispositivo = _deviceControl.DeviceByMac(_dispositivo.MAC);
            return VolumeConfiguration.FromFactorsAndFixed(volumenes, DeviceHelper.CreateVolumesFrom(estadoDispositivo));
        }

        private IEnumerable<DBVolumenModel> GetValoresModelo(IAutoVolumeParameters relacion)
        {
            return relacion.GetValues()
                .Select(v => new DBVolumenModel(v));
        }

        public void Aceptar()
        {
            // Becomes null when no meter is selected, and PlayerSplLink then reports no link.
            _relacionSonometro = CrearRelacionDesdeVista();
            View.Close(true);
        }

        private IAutoVolumeParameters CrearRelacionDesdeVista()
        {
            // No selected meter means no link is created, whatever else the view holds.
            if (View.SonometroSeleccionado == null) return null;

            var valores = new AutoVolumeParameters(View.SonometroSeleccionado.MAC);
            foreach (var valor in View.Valores)
            {
                if (!valor.Interpolado)
                {
                    // Convert.ToUInt16 throws OverflowException for values outside 0–65535, which
                    // aborts Aceptar before the view closes.
                    valores.Add(Convert.ToUInt16(valor.DBs), Convert.ToUInt16(valor.Volumen));
                }
            }

            // Action volumes are always enabled on the saved link, regardless of the earlier
            // configuration.
            valores.Volumes = new Evbeto.AIP.Implementations.VolumeConfiguration
            {
                Main = View.VolumenGeneral,
                Messages = View.VolumenMensajes,
                Events = View.VolumenEventos,
                Voip = View.VolumenVoip,
                ActionVolumesEnabled = true,
            };

            valores.SensitivityAutotune = View.SensibilidadAutoAjuste;

            valores.BackgroundMusicDBsLimit = View.LimiteBDsMusicaFondo;
            valores.MessageDBsLimit = View.LimiteBDsMensajes;
            valores.EventDBsLimit = View.LimiteBDsEventos;
            valores.VoipDBsLimit = View.LimiteBDsVoip;

            valores.LimiterSensitivity = View.SensibilidadLimitador;

            valores.DynamicMode = View.ModoDinamico;

            return valores;
        }

        public void Cancelar()
        {
            View.Close(false);
        }

        public void NotificarValorSonometro(IDevice sonometro, Action<double> callback)
        {
            // The previous handler is detached first, so switching meters never leaves two
            // subscriptions feeding the callback.
            if (_sonometroActual != null)
            {
                _sonometroActual.MeasureChanged -= _sonometroActual_ValorChanged;
            }

            if (sonometro == null)
            {
                // A null meter stops live readings without starting new ones.
                return;
            }

            // The view's device is mapped to the repository's meter object by MAC; if none
            // matches, no subscription is made.
            _sonometroActual = _repositorioSonometros.DeviceByMac(sonometro.MAC);
            if (_sonometroActual != null)
            {
                // Kept in a field so the exact delegate can be unsubscribed. It reads the level
                // from the field at the moment the event fires.
                _sonometroActual_ValorChanged = (s, e) =>
                {
                    callback.Invoke(_sonometroActual.Measure.Level);
                };

                _sonometroActual.MeasureChanged += _sonometroActual_ValorChanged;
            }
        }

        /// <summary>
        /// Any edit in the view re-enables accepting.
        /// </summary>
        public void RefrescarCambios()
        {
            View.PuedeAceptar = true;
        }
    }
}
