/*
 * Drives a device configuration window. Setting Dispositivo looks up the device's configurator by
 * MAC. When a view is attached, the controller builds the page controllers that apply to that
 * configurator and fills them with the device's data. It then tracks changes from the device name
 * and from each page, and validates before saving. A save applies every page inside one
 * configurator transaction and may offer a reboot. Pages are built only when both the view and the
 * configurator exist, so Dispositivo must be set before the view for any page to appear.
 */
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Services;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System;
using System.Linq;

namespace AoComponents.Controllers
{
    public class ConfiguracionDispositivoController : BaseViewController<IConfiguracionDispositivoView>, IConfiguracionDispositivoController
    {
        private readonly IDeviceControl _deviceControl;
        private readonly ISPLDeviceRepository _splRepository;
        private readonly IDeviceUpdateService _deviceUpdateService;
        /// <summary>
        /// Set while device data is pushed into the pages, so that HasChanges notifications raised
        /// during loading do not update HayCambios.
        /// </summary>
        private bool _cargandoDatos;
        private IDevice _dispositivo;
        /// <summary>
        /// The device name as last loaded from the device; RefrescarCambios compares the view's
        /// name with it to detect a rename.
        /// </summary>
        private string _nombreDispositivo;
        /// <summary>
        /// Configurator of the current device, fetched when Dispositivo is set. While it is null,
        /// no pages are built.
        /// </summary>
        private IConfigurator _deviceConfigurator;

        public ConfiguracionDispositivoController(IDeviceControl deviceControl, IDeviceUpdateService updateControl, ISPLDeviceRepository splRepository)
        {
            _splRepository = splRepository;
            _deviceUpdateService = updateControl;
            _deviceControl = deviceControl;
            // The subscription lasts until OnViewClosed, so a disconnect of this device closes the
            // window at any time.
            _deviceControl.DeviceDisconnected += Control_DispositivoDesconectado;
        }

        public IDevice Dispositivo
        {
            get
            {
                return _dispositivo;
            }
            set
            {
                // Detaching from the old pages has to happen before the field changes, because
                // OnDispositivoChaning checks the previous device.
                OnDispositivoChaning();
                _dispositivo = value;
                OnDispositivoChanged();
            }
        }

        /// <summary>
        /// True only when a view exists and it holds at least one page. A null view or a null page
        /// list gives false.
        /// </summary>
        private bool EstanSeccionesCargardas => View?.ControladoresPagina?.Any() == true;

        /// <summary>
        /// Closes at once when nothing changed. If validation fails, the window stays open with the
        /// invalid page selected.
        /// </summary>
        public void Aceptar()
        {
            if (!View.HayCambios)
            {
                View.Close();
                return;
            }

            if (ValidarControladoresPaginas())
            {
                GuardarDatosEnDispositivo();

                View.Close();
            }
        }

        /// <summary>
        /// Saves without closing the window, then reloads the pages once the device has reported
        /// its new state.
        /// </summary>
        public void Aplicar()
        {
            if (ValidarControladoresPaginas())
            {
                ActionDelayer delayer = null;
                DeviceEventHandler deviceChangeHandler = null;
                EventHandler changeHandler = null;
                {
                    // The lambdas capture delayer, which is assigned before either handler is
                    // subscribed, so it is set when an event arrives. State changes of other
                    // devices are ignored by comparing MACs.
                    deviceChangeHandler = (s, e) =>
                    {
                        if (e.Device.MAC != _dispositivo.MAC)
                        {
                            return;
                        }

                        delayer.Refrescar();
                    };
                    changeHandler = (s, e) =>
                    {
                        delayer.Refrescar();
                    };

                    // Only SPL devices get a generic player configurator, whose SIP parameter
                    // changes also feed the delayer.
                    IGenericPlayerConfigurator _playerConfigurator = null;
                    if (_dispositivo.Type == DeviceType.SPL)
                    {
                        _playerConfigurator = _deviceControl.GetGenericPlayerConfigurator(_dispositivo.MAC);
                    }

                    // The delayed action reloads the pages and unsubscribes both handlers, so
                    // these handlers serve this one apply only.
                    delayer = new ActionDelayer(500, () =>
                    {
                        CargarDatosDispositivoEnSecciones();
                        _deviceControl.DeviceStateChanged -= deviceChangeHandler;
                        if (_playerConfigurator != null)
                        {
                            _playerConfigurator.SipParametersChanged -= changeHandler;
                        }

                    });
                    _deviceControl.DeviceStateChanged += deviceChangeHandler;
                    if (_playerConfigurator != null)
                    {
                        _playerConfigurator.SipParametersChanged += changeHandler;
                    }

                    // Saving comes after the subscriptions so that state changes caused by the
                    // save itself reach the delayer.
                    GuardarDatosEnDispositivo();
                }
            }
        }

        public void Cancelar()
        {
            View.Close();
        }

        /// <summary>
        /// Recomputes HayCambios. It is true when the name in the view differs from the loaded one
        /// or when any page reports changes.
        /// </summary>
        public void RefrescarCambios()
        {
            if (_cargandoDatos)
            {
                return;
            }

            if (View == null)
            {
                return;
            }

            View.HayCambios = View.NombreDispositivo != _nombreDispositivo
                || View.ControladoresPagina.Any(p => p.HasChanges);
        }

        /// <summary>
        /// An empty name asks a yes/no question. Only an explicit yes lets validation pass with an
        /// empty name.
        /// </summary>
        public bool Validar()
        {
            bool valido = true;

            if (string.IsNullOrEmpty(View.NombreDispositivo))
            {
                IUserDialogService dialog = ServiceLocator.Instancia().Resolve<IUserDialogService>();

                using (IModalWindow win = dialog.GetAskYesNoDialog(
                    ResourceManager.GetString("configuradoremisorfrm._chkcambiarnombre.text"),
                    ResourceManager.GetString("configuraciondispositivofrm.messagebox.avisonombrevacio.text")))
                {
                    win.Show();
                    valido = win.DialogResult == true;
                }
            }

            return valido;
        }

        public bool ValidarControladoresPaginas()
        {
            // Only pages implementing IErrorsAware are checked, and the first with errors is
            // taken. Validar runs regardless, so the empty-name dialog can still appear when a
            // page is invalid.
            IErrorsAware controladorInvalido = View.ControladoresPagina.OfType<IErrorsAware>().FirstOrDefault(p => p.HasErrors);
            bool valido = Validar() && controladorInvalido == null;

            if (controladorInvalido != null)
            {
                // Selecting the failing page shows the user where the error is.
                View.ControladorSeleccionado = (IConfiguracionPage)controladorInvalido;
            }

            return valido;
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();

            CargarControladoresSecciones();
            CargarDatosDispositivoEnSecciones();
        }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            _deviceControl.DeviceDisconnected -= Control_DispositivoDesconectado;
        }

        /// <summary>
        /// Only GW_Clase_M counts here. For that type the Apply button is hidden in
        /// CargarDatosDispositivoEnSecciones.
        /// </summary>
        private static bool EsDispositivoConReinicioRapido(DeviceType tipo)
        {
            return tipo == DeviceType.GW_Clase_M;
        }

        private void CargarControladoresSecciones()
        {
            if (View == null || _deviceConfigurator == null)
            {
                return;
            }

            // Every candidate page is created, and each one decides from the configurator whether
            // it applies. Where keeps the list order, so the pages appear in this order.
            IConfiguracionPage[] paginas = (new[]
            {
                new GeneralController() as IConfiguracionPage,
                new SonoraGeneralController(),
                new AudioReceptorController(_deviceControl, _splRepository),
                new AudioEmisorController(),
                new AudioMicrofonoController(),
                new AudioSplController(),
                new SonoraAudioController(_deviceControl, _splRepository),
                new RedDatosController(),
                new EntradasSalidasController(),
                new SipController(),
                new FechaHoraController(),
                new WebserverController(),
                new OperacionesController(_deviceUpdateService)
            })
            .Where(pagina => pagina.EsAplicableADispositivo(_deviceConfigurator))
            .ToArray();

            View.ControladoresPagina = paginas;
            foreach (IConfiguracionPage pagina in View.ControladoresPagina)
            {
                // These subscriptions are removed in OnDispositivoChaning before the page list is
                // replaced for another device.
                pagina.HasChangesChanged += Pagina_HayCambiosChanged;
            }
        }

        private void CargarDatosDispositivoEnSecciones()
        {
            if (!EstanSeccionesCargardas)
            {
                return;
            }

            // While the flag is set, RefrescarCambios returns early. After loading, a single call
            // at the end computes the initial HayCambios, normally false.
            _cargandoDatos = true;
            IConfiguracionPage[] controladoresPagina = View.ControladoresPagina;

            _nombreDispositivo = _deviceConfigurator.Device.Name;
            View.NombreDispositivo = _nombreDispositivo;
            View.AplicarVisible = !EsDispositivoConReinicioRapido(_deviceConfigurator.Device.Type);

            foreach (IConfiguracionPage controlador in controladoresPagina)
            {
                // Assigning the configurator is how each page loads its values from the device.
                controlador.Configurator = _deviceConfigurator;
            }

            _cargandoDatos = false;
            RefrescarCambios();
        }

        private void Control_DispositivoDesconectado(object sender, DeviceEventArgs e)
        {
            // Disconnects of other devices are ignored. For this device, a message is shown and
            // the window closes, which also removes this subscription.
            if (e.Device.MAC != _dispositivo.MAC)
            {
                return;
            }

            ServiceLocator.Instancia().Resolve<IUserDialogService>().ShowAsteriskMessage(
                View.NombreDispositivo,
                ResourceManager.GetString("ConfiguracionDispositivoFrm.messagebox.dispositivoDesconectado.text"));
            View.Close();
        }

        private void GuardarDatosEnDispositivo()
        {
            // The name is set before the transaction begins.
            _deviceConfigurator.SetName(View.NombreDispositivo);
            bool reiniciar = false;

            Transaction transaccion = _deviceConfigurator.BeginTransaction();

            foreach (IConfiguracionPage pagina in View.ControladoresPagina)
            {
                CambioConfiguracionResult resultado = pagina.AplicarCambios();
                // The |= keeps the flag true once any page needs a restart. For example, results
                // other, AplicadosAlReiniciar, other give true.
                reiniciar |= resultado == CambioConfiguracionResult.AplicadosAlReiniciar;
            }

            // The commit happens once, after all pages have applied their changes.
            transaccion.Commit();

            if (reiniciar)
            {
                IUserDialogService dialog = ServiceLocator.Instancia().Resolve<IUserDialogService>();

                using (IModalWindow win = dialog.GetAskYesNoDialog(
                    ResourceManager.GetString("configuraciondispositivo.reiniciar.title"),
                    ResourceManager.GetString("configuraciondispositivo.reiniciar.text")))
                {
                    win.Show();
                    // Only an explicit "yes" goes on to reboot the device.
                    if (win.DialogResult != true)
                    {
                        return;
                    }

                    _deviceControl.RebootDevice(_dispositivo.MAC);
                }
            }
        }

        private void OnDispositivoChanged()
        {
            // The configurator is looked up again for the new device. If the pages already exist
            // they are rebuilt for it and filled at once; otherwise OnViewChanged fills them later.
            _deviceConfigurator = _deviceControl.GetConfiguratorForDevice(_dispositivo.MAC);
            if (EstanSeccionesCargardas)
            {
                CargarControladoresSecciones();
                CargarDatosDispositivoEnSecciones();
            }
        }

        /// <summary>
        /// Detaches from the current pages only when pages exist and a previous device was set.
        /// </summary>
        private void OnDispositivoChaning()
        {
            if (!EstanSeccionesCargardas)
            {
                return;
            }

            if (View == null || _dispositivo == null)
            {
                return;
            }

            foreach (IConfiguracionPage pagina in View.ControladoresPagina)
            {
                pagina.HasChangesChanged -= Pagina_HayCambiosChanged;
            }
        }

        private void Pagina_HayCambiosChanged(object sender, EventArgs e)
        {
            RefrescarCambios();
        }
    }
}
