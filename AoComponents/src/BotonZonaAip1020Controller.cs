/*
 * Keeps two lists of target devices for one button: the originals read from the module and the
 * current ones edited on the page. The constructor resolves each stored MAC to a device, copies
 * the originals into the current list and subscribes to module changes. When the view reports a
 * new device set, the current list is replaced, the configured flag is recomputed, a SetZone
 * button with those MACs is written to the module and the view is listed again. Module changes
 * update only the originals and the flag.
 */
using AoComponents.Data;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Views.Pages;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AoComponents
{
    namespace Controllers
    {
        /// <summary>
        /// Page that chooses the devices a button sends audio to. The button is written as a bridge
        /// that targets their MACs.
        /// </summary>
        public class BotonZonaAip1020Controller : BaseViewController<IBotonZonaAip1020View>, IBotonZonaAip1020Controller
        {
            private IButtonsModule _moduloBotones;
            private int _numeroBoton;

            /// <summary>
            /// A button counts as configured when it has at least one target device.
            /// </summary>
            private bool _estaConfigurado;
            private bool _cargandoEnVista;

            public int Numero => _numeroBoton;

            public bool EstaConfigurado
            {
                get
                {
                    return _estaConfigurado;
                }
                private set
                {
                    if (_estaConfigurado == value)
                    {
                        return;
                    }
                    _estaConfigurado = value;
                    // Raised only on a real change, so recomputing the flag after each save or
                    // module change notifies listeners only when the value flips.
                    EstaConfiguradoChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public event EventHandler EstaConfiguradoChanged;

            /// <summary>
            /// The field initializer runs before the constructor body, so the repository is ready
            /// when CargarAsignacionesOriginales resolves the MACs.
            /// </summary>
            private IRepositorioDispositivos _repoDispositivos
                = IocContainer.Current.Resolve<IRepositorioDispositivos>();

            /// <summary>
            /// The two lists are separate instances, so editing the current selection never alters
            /// the originals.
            /// </summary>
            private List<Dispositivo> _asignacionesOriginales = new List<Dispositivo>();
            private List<Dispositivo> _asignacionesActuales = new List<Dispositivo>();

            public BotonZonaAip1020Controller(
                IButtonsModule moduloBotones,
                int numeroBoton)
            {
                _moduloBotones = moduloBotones;
                _numeroBoton = numeroBoton;

                CargarAsignacionesOriginales();

                // Keeps the configured flag in step with changes made to the module elsewhere. It
                // is unsubscribed in OnFinalizing.
                _moduloBotones.ButtonsChanged += _moduloBotones_BotonesChanged;
            }

            private void _moduloBotones_BotonesChanged(object sender, EventArgs e)
            {
                // Single throws if the module has no button with this number, or has more than
                // one.
                var button = _moduloBotones.Buttons.Single(b => b.Number == _numeroBoton);

                // Only the original list is refreshed, so the current selection on the page is not
                // overwritten.
                ActualizarAsignaconesOriginales(button);
                EstaConfigurado = _asignacionesOriginales.Count > 0;
            }

            protected override void OnViewActivated()
            {
                base.OnViewActivated();

                // The title shows the button number plus one, so button 0 is titled as 1.
                View.TituloDeZona(
                    ResourceManager.GetString("boton_zona_titulo_para_boton", _numeroBoton + 1));

                ActualizarVistaConDispositivos();
            }

            private void CargarAsignacionesOriginales()
            {
                var button = _moduloBotones.Buttons.Single(b => b.Number == _numeroBoton);

                ActualizarAsignaconesOriginales(button);

                _asignacionesActuales.Clear();
                // The current selection starts as a copy of the originals.
                _asignacionesActuales.AddRange(_asignacionesOriginales);
                EstaConfigurado = _asignacionesActuales.Count > 0;
            }

            private void ActualizarAsignaconesOriginales(ConfigurableButton boton)
            {
                _asignacionesOriginales.Clear();
                // The factory given with each MAC builds an unknown device named with the
                // localized unknown text and that same MAC.
                _asignacionesOriginales.AddRange(
                    boton.TargetDevices.Select(mac => _repoDispositivos.DispositivoByMac(mac, 
                        () => Dispositivo.CrearDesconocido(ResourceManager.GetString("common.desconocido"), mac))));
            }

            private void ActualizarVistaConDispositivos()
            {
                _cargandoEnVista = true;
                View.ListarDispositivos(_asignacionesActuales);
                _cargandoEnVista = false;
            }

            private void OnAsignacionesChanged()
            {
                // An empty list is still saved, as a SetZone button with no targets, and it marks
                // the button as not configured.
                EstaConfigurado = _asignacionesActuales.Count > 0;
                Aceptar();
            }

            public void CambiarDispositivos(IEnumerable<Dispositivo> dispositivos)
            {
                // Listing devices in the view raises this callback; without the flag the view
                // would feed its own load back and save again.
                if (_cargandoEnVista)
                {
                    // Evitar ciclos de notificación
                    return;
                }

                _asignacionesActuales.Clear();
                _asignacionesActuales.AddRange(dispositivos);

                // Saved before the view is refreshed, so the flag set during the refresh is what
                // suppresses the echo.
                OnAsignacionesChanged();
                ActualizarVistaConDispositivos();
            }

            private void Aceptar()
            {
                // The whole target list is sent on every change rather than only the added or
                // removed devices, in the order of the current list.
                var buttonConfigForBridge = new ConfigurableButton(_numeroBoton)
                {
                    Type = ConfigurableButtonType.SetZone
                };
                buttonConfigForBridge.TargetDevices.AddRange(
                    _asignacionesActuales.Select(d => d.MAC));

                _moduloBotones.ConfigureButton(buttonConfigForBridge);
            }

            protected override void OnFinalizing()
            {
                base.OnFinalizing();

                // Detaches the module handler so a finalized page stops reacting to later button
                // changes.
                _moduloBotones.ButtonsChanged -= _moduloBotones_BotonesChanged;
            }
        }
    }
}
