/*
 * Keeps the list of running events ("sucesos") that the view shows, fed by the local event,
 * instant-message and scheduled-message managers and by every web-server gate that connects
 * through the device control. Each new item becomes an ISucesoRedController that goes into a full
 * list and, if it passes the current state filter, into the bound view list. Changes to Filtro or
 * to an item's properties resync the view list against the full list. For each gate, once its web
 * server is ready, its active scheduled messages are loaded and its events hub is watched for new
 * ones. Subscriptions for a gate are disposed when it disconnects, and all of them when the
 * controller is finalized.
 */
using AoComponents.Helpers;
using AoComponents.Model.Sucesos;
using AoComponents.Reactive;
using AoComponents.Reactive.AIP;
using AoComponents.Services.Auth;
using AoComponents.Services.Gate;
using AoComponents.Views.ListaSucesos;
using ZenteTo;
using TelveRel;
using TelveRel.Bindings;
using TelveRel.Disposables;
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static AoComponents.Reactive.ObserverExtensions;
using TelveRel.Localization;

namespace AoComponents.Controllers.ListaSucesos
{
    public class ListaSucesosRedController : BaseViewController<IListaSucesosRedView>, IListaSucesosRedController
    {
        /// <summary>
        /// Services come from the service locator. The local start handlers are hooked before the
        /// gate subscription, so local items are captured from construction on.
        /// </summary>
        public ListaSucesosRedController(IDeviceControl deviceControl)
        {
            _programadosManager = ServiceLocator.Instancia().Resolve<IProgramadosManager>();
            _instantaneosManager = ServiceLocator.Instancia().Resolve<IInstantaneosManager>();
            _eventosManager = ServiceLocator.Instancia().Resolve<IEventosManager>();
            _auth = ServiceLocator.Instancia().Resolve<IAuthService>();
            _deviceControl = deviceControl;

            EngancharEventosDeInicioSucesos();

            // Observar mensajes en todos los WebserverConfigurator disponibles en el DeviceControl
            var aipGateConnected = AipGateConnectedObserver;
            // Runs once for each web-server device reported as connected, and builds that gate's
            // own subscriptions.
            aipGateConnected.Subscribe(device =>
            {
                // Para cada gate nueva que aparezca, observaremos todos sus mensajes hasta que
                // se desconecte
                Evbeto.AIP.Configurators.IWebserverConfigurator configurator = _deviceControl.GetWebserverConfigurator(device.MAC);
                // Holds every subscription tied to this gate, including the hub subscription that
                // ObserveServerEventsHub adds, so one Dispose ends them all.
                var gateDisposables = new DisposableCollection();
                
                // Observar mensajes sólo cuando la gate esté lista
                WebserverConfiguratorObservable
                    .WebserverReadyObservable(configurator)
                    .Where(ready => ready)
                    .First()
                    .Subscribe(_ => 
                    {
                        // Observar mensajes
                        ObserveServerEventsHub(device.MAC, gateDisposables);
                    });
                
                // Cargar mensajes activos actuales
                // Puede que haya que esperar a que la gate esté lista primero
                WebserverConfiguratorObservable
                    .WebserverReadyObservable(configurator)
                    .Where(ready => ready)
                    .First()
                    .SubscribeOnUI(_ =>
                    {
                        // Runs only on the first transition to ready, so active messages are
                        // loaded once per connected gate.
                        AddActiveMessagesIfAPIisAvailable(configurator);
                    })
                    .DisposeWith(gateDisposables);

                // Destruir observadores de la gate cuando se desconecte
                configurator.DeviceDisconnectedObservable()
                    .Subscribe(_ =>
                    {
                        // Disposing here also ends this disconnect subscription, since it is in
                        // the same collection.
                        gateDisposables.Dispose();
                    }).DisposeWith(gateDisposables);
                // Also registered controller-wide so gates still connected are torn down in
                // OnFinalizing.
                _disposables.Add(gateDisposables);

            }).DisposeWith(_disposables);
        }

        /// <summary>
        /// Each read builds a new observable over the device control's connections and keeps only
        /// devices whose Type is WebServer.
        /// </summary>
        public IObservable<IDevice> AipGateConnectedObserver
        {
            get
            {
                var deviceObservable = AoComponents.Reactive.AIP.DeviceObservable.DeviceConnectedObserver(_deviceControl);
                var aipGateConnected = deviceObservable.Where(d => d.Type == DeviceType.WebServer);
                return aipGateConnected;
            }
        }

        /// <summary>
        /// Setting the same value returns early, so no resync and no "Filtro" notification happen.
        /// </summary>
        public Model.Sucesos.FiltroEstadoSucesos Filtro { 
            get { 
                return _filtro; 
            } 
            set { 
                if (value == _filtro)
                {
                    return;
                }
                _filtro = value;
                OnFiltroChanged();
            } 
        }

        /// <summary>
        /// Only the filtered subset is exposed; the full list stays private.
        /// </summary>
        public BindingList<ISucesoRedController> SucesosControllers
        {
            get
            {
                return _sucesosViewList;
            }
        }

        /// <summary>
        /// Requires elevation from the auth service; if it is refused, nothing is removed.
        /// </summary>
        public void LimpiarSucesosCompletados()
        {
            if (!_auth.Elevate())
            {
                return;
            }

            // Keeps only Activo items, so both Completado and Error items are dropped, and the
            // result replaces the full list.
            _sucesosFullList = _sucesosFullList.Where(it => it.Estado == EstadoSuceso.Activo).ToList();

            RefrescarListaFiltrada();
        }

        /// <summary>
        /// Rebuilds the view list from the full list, keeping only items that pass the current
        /// filter.
        /// </summary>
        private void RefrescarListaFiltrada()
        {
            _sucesosViewList.Clear();
            _sucesosFullList.Where(FiltrarPorEstado).AddTo(_sucesosViewList);
            _sucesosViewList.AddAndRemoveItems(_sucesosFullList.Where(FiltrarPorEstado));
        }

        /// <summary>
        /// Wraps the started event in a controller that follows its end or error through the same
        /// manager, then inserts it.
        /// </summary>
        void _eventosManager_EventoIniciado(object sender, AoEventoEventArgs e)
        {
            var sucesoEvento = new SucesoEventoLocalController(e.Evento, _eventosManager, _auth);

            InsertarNuevoSuceso(sucesoEvento);
        }

        /// <summary>
        /// Same pattern for an instant message started by the local manager.
        /// </summary>
        private void _instantaneosManager_InstantaneoIniciado(object sender, Evbeto.AIP.Services.AoInstantaneoEventArgs e)
        {
            var sucesoInstantaneo = new SucesoInstantaneoLocalController(e.Mensaje, _instantaneosManager, _auth);

            InsertarNuevoSuceso(sucesoInstantaneo);
        }

        /// <summary>
        /// Same pattern for a scheduled message started by the local manager.
        /// </summary>
        private void _programadosManager_MensajeIniciado(object sender, Evbeto.AIP.Services.AoMensajeProgramadoEventArgs e)
        {

            var sucesoProgramado = new SucesoProgramadoLocalController(e.Mensaje, _programadosManager, _auth);

            InsertarNuevoSuceso(sucesoProgramado);
        }

        /// <summary>
        /// Called once from the constructor; the three start events are the only source of local
        /// items.
        /// </summary>
        private void EngancharEventosDeInicioSucesos()
        {
            _instantaneosManager.InstantaneoIniciado += _instantaneosManager_InstantaneoIniciado;
            _programadosManager.MensajeIniciado += _programadosManager_MensajeIniciado;
            _eventosManager.EventoIniciado += _eventosManager_EventoIniciado;
        }

        /// <summary>
        /// Every item goes into the full list, but it is shown only if it passes the filter. For
        /// example, with Filtro set to Activos, a gate item that starts as Activo is shown at once.
        /// </summary>
        private void InsertarNuevoSuceso(ISucesoRedController sucesoRedController)
        {
            _sucesosFullList.Add(sucesoRedController);

            // Mostrar evento en el listado en caso de encajar con el filtro actual.
            if (FiltrarPorEstado(sucesoRedController))
            {
                _sucesosViewList.Add(sucesoRedController);
            }

            // Hay que engancharse aquí, una única vez, porque no se puede desenganchar
            // el listview del BindingList
            AttachEventsToSucesoRed(sucesoRedController);
        }

        /// <summary>
        /// Activos keeps only Activo, NoActivos keeps every other state (such as Completado or
        /// Error), and any other filter value keeps everything.
        /// </summary>
        private bool FiltrarPorEstado(ISucesoRedController controller)
        {
            switch (Filtro)
            {
                case FiltroEstadoSucesos.Activos:
                    return controller.Estado == EstadoSuceso.Activo;
                case FiltroEstadoSucesos.NoActivos:
                    return controller.Estado != EstadoSuceso.Activo;
                default:
                    return true;
            }
        }

        private void AttachEventsToSucesoRed(ISucesoRedController sucesoRedController)
        {
            sucesoRedController.PropertyChanged += SucesoRedController_PropertyChanged;
        }

        private void DeattachEventsFromSucesoRed(ISucesoRedController sucesoRedController)
        {
            sucesoRedController.PropertyChanged -= SucesoRedController_PropertyChanged;
        }

        /// <summary>
        /// Any property change rechecks the filter. The item can only be removed here, never
        /// re-added: with Filtro at Activos, an item turning Completado leaves the view.
        /// </summary>
        void SucesoRedController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ISucesoRedController suceso = (ISucesoRedController)sender;

            // Cada vez que trigee un cambio, refiltraremos si corresponde.
            if (!FiltrarPorEstado(suceso))
            {
                _sucesosViewList.Remove(suceso);
            }

            // Desengancharse de los eventos si ha sido completado
            if (e.PropertyName == "Estado" && suceso.Estado != EstadoSuceso.Activo)
            {
                DeattachEventsFromSucesoRed(suceso);
            }
        }

        /// <summary>
        /// Adds and removes view items to match the full list under the new filter, then notifies
        /// bindings of "Filtro".
        /// </summary>
        private void OnFiltroChanged()
        {
            _sucesosViewList.AddAndRemoveItems(_sucesosFullList.Where(FiltrarPorEstado));

            RaisePropertyChanged("Filtro");
        }

        /// <summary>
        /// The events hub is resolved per gate by MAC. Only ScheduledMessages/Created events are
        /// handled, on the UI thread, and the subscription goes into the gate's collection.
        /// </summary>
        private void ObserveServerEventsHub(string mac, DisposableCollection disposition)
        {
            var eventsHub = ServiceLocator.Instancia().Resolve<IAipGateServerEventsHub>(mac);

            eventsHub.MessagesObservable
                .Where(m => ((m.Topic == ServerEventTopic.ScheduledMessages) && (m.Name == ServerEventName.Created)))
                .SubscribeOnUI(m =>
                {
                    // The event's Data is passed on as the message id.
                    CreateScheduledMessageGateController(mac, m.Data);
                })
                .DisposeWith(disposition);
        }

        /// <summary>
        /// Rechecks readiness, then asks the gate API for all active scheduled messages and inserts
        /// one gate controller for each, named after the gate device.
        /// </summary>
        private void AddActiveMessagesIfAPIisAvailable(Evbeto.AIP.Configurators.IWebserverConfigurator configurator)
        {
            if (!configurator.WebserverReady)
            {
                return;
            }
            
            var mac = configurator.Device.MAC;
            var apiClient = ServiceLocator.Instancia().Resolve<IAipGateClient>(mac);
            var eventsHub = ServiceLocator.Instancia().Resolve<IAipGateServerEventsHub>(mac);
            var gateDevice = _deviceControl.DeviceByMac(mac);

            apiClient.ScheduledMessages.GetAllActive()
                .ContinueOnUI(t =>
                {
                    // A failed request adds nothing and is not retried.
                    if (t.IsFaulted)
                    {
                        return;
                    }
                    var messages = t.Result;
                    
                    foreach (var message in messages)
                    {
                        var controller = new SucesoInstantaneoGateController(gateDevice.Name, eventsHub, apiClient.ScheduledMessages, message, _auth);
                        InsertarNuevoSuceso(controller);
                    }

                });
        }

        /// <summary>
        /// Fetches every scheduled message on the gate, then picks the one whose Id matches the id
        /// from the Created event.
        /// </summary>
        private void CreateScheduledMessageGateController(string mac, string messageId)
        {
            var apiClient = ServiceLocator.Instancia().Resolve<IAipGateClient>(mac);
            var eventsHub = ServiceLocator.Instancia().Resolve<IAipGateServerEventsHub>(mac);
            var gateDevice = _deviceControl.DeviceByMac(mac);

            apiClient.ScheduledMessages.GetAll()
                .ContinueOnUI(t =>
                {
                    if (t.IsFaulted)
                    {
                        return;
                    }
                    var message = t.Result.SingleOrDefault(m => m.Id == messageId);
                    var controller = new SucesoInstantaneoGateController(gateDevice.Name, eventsHub, apiClient.ScheduledMessages, message, _auth);
                    InsertarNuevoSuceso(controller);
                });
        }

        /// <summary>
        /// Disposing _disposables ends the gate-connection subscription and every per-gate
        /// collection added to it.
        /// </summary>
        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            _disposables.Dispose();
        }

        private readonly IAuthService _auth;
        private readonly IDeviceControl _deviceControl;
        private readonly IEventosManager _eventosManager;
        private readonly IInstantaneosManager _instantaneosManager;
        private readonly IProgramadosManager _programadosManager;
        private FiltroEstadoSucesos _filtro;
        private readonly ObservableBindingList<ISucesoRedController> _sucesosViewList = new ObservableBindingList<ISucesoRedController>();
        /// <summary>
        /// Not readonly, because LimpiarSucesosCompletados replaces it with a filtered copy.
        /// </summary>
        private List<ISucesoRedController> _sucesosFullList = new List<ISucesoRedController>();
        private readonly DisposableCollection _disposables = new DisposableCollection();
    }
}
