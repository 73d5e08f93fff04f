/*
 * Builds the application's service registry on top of the shared IocContainer.Current, binding
 * hub, data-provider, device, channel, message, event, auth and gate services to interfaces.
 * Inicializar creates the single instance, and the constructor registers everything in one pass.
 * Eager instances and resolvers resolve their dependencies during construction, so those
 * dependencies must be registered first. Factory lambdas read the _aipHub and _dataProvider fields
 * only when resolved. InitializeServices is called once, later, to run Initialize on every
 * registered IHasInitialization.
 */
using AoComponents.Async;
using AoComponents.Logging.Logio;
using AoComponents.Services;
using AoComponents.Services.ArchivosAudio;
using AoComponents.Services.Auth;
using AoComponents.Services.Eventos;
using AoComponents.Services.Gate;
using AoComponents.Services.Mensajes;
using AoComponents.Services.OS;
using AoComponents.Services.Programaciones;
using AoComponents.Services.Timing;
using AoComponents.UI.Dialogs;
using ZenteTo;
using ZenteTo.Providers;
using TelveRel;
using TelveRel.Ioc;
using TelveRel.Localization;
using TelveRel.Winforms;
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Events;
using System;
using System.Collections.Generic;

namespace AoComponents {
    public class ServiceLocator : IIocContainer {
        /// <summary>
        /// Set once by Inicializar; Instance and Instancia return null until then.
        /// </summary>
        private static ServiceLocator s_instancia;

        private AipServiceHub _aipHub;

        private AuthService _authService;
        private ZenteToProvider _dataProvider;

        /// <summary>
        /// Becomes true only after every IHasInitialization item has been initialized without
        /// throwing.
        /// </summary>
        private bool _initializeCalled = false;

        private AipGateClientProvider _gateApiClientProvider;

        /// <summary>
        /// The hub and data provider are stored first because later factories and eager
        /// constructions read _aipHub and _dataProvider.
        /// </summary>
        private ServiceLocator(ZenteToProvider dataProvider, AipServiceHub aipHub) {
            RegisterHubAndServices(aipHub);
            RegisterDataProvider(dataProvider);

            // The data provider object itself is handed out as the connection factory.
            Register<IDbConnectionFactory>(() => dataProvider);
            Register<IDispositivosProvider>(() => new DispositivosProvider(dataProvider));
            Register<IDispositivoSensoresProvider>(() => new DispositivoSensoresProvider(dataProvider));

            Register<IStringResources>(new StringResourceManager("DortaLix.Resources", "Evbeto.AIP"));

            // The lambda runs at resolve time, so it may reference fields and services that are
            // registered after this line.
            Register<IRepositorioDispositivos>(() =>
                new RepositorioDispositivos(
                        _dataProvider.DataSet,
                        _aipHub.DeviceControl,
                        _aipHub.AudioStreamControl,
                        Resolve<IDispositivoSensoresProvider>()
                    )
                );

            // GestorCanalesPermanentes, used in the next factory, resolves this registration.
            Register<IGestorCanalesPermanentes>(() => new GestorCanales(_aipHub));
            // Resolve<IUserDialogService> here works even though that service is registered below,
            // because the lambda runs only when a channel repository is requested.
            Register<IRepositorioCanales>(() => new RepositorioCanales(
                                                    _aipHub.AudioStreamControl,
                                                    _aipHub.DeviceControl,
                                                    GestorCanalesPermanentes,
                                                    Resolve<IUserDialogService>(),
                                                    _aipHub.Server.LocalMAC
                                                )
                                            );
            Register<IAsignadorCanales>(() => new AsignadorCanalesAip(_aipHub.AudioStreamControl, _aipHub.DeviceControl));
            Register<IUserDialogService>(() => new UserDialogService());
            Register<IAsignadorVolumenes>(() => new AsignadorVolumenes(_aipHub.DeviceControl));
            // One manager instance serves both the scheduled and the instant message interfaces.
            AoMensajeManager mensajesManager = new AoMensajeManager(_aipHub.MessageStreamControl);
            Register<IProgramadosManager>(mensajesManager);
            Register<IInstantaneosManager>(mensajesManager);

            Register<IMensajeTimer>(new AoMensajeTimer());

            // The three triggers share one interface and are told apart by their tags, which
            // AoEventosManager resolves just below.
            Register<ISensorEventTrigger>(new LevelEventTrigger(_aipHub.EventStreamControl, _aipHub.AudioStreamControl), "level");
            Register<ISensorEventTrigger>(new PulseAudioDurationTrigger(_aipHub.EventStreamControl, _aipHub.AudioStreamControl), "pulse-audio");
            // IMensajeTimer must already be registered because this instance is built eagerly.
            Register<ISensorEventTrigger>(new PulseTimeDurationTrigger(_aipHub.EventStreamControl, _aipHub.AudioStreamControl, Resolve<IMensajeTimer>()), "pulse-time");            

            // Every trigger tag must already be registered because this manager is built
            // immediately.
            Register<IEventosManager>(new AoEventosManager(
                new SensorServicesObserver(_aipHub.DeviceControl), 
                Resolve<ISensorEventTrigger>("level"),
                Resolve<ISensorEventTrigger>("pulse-audio"),
                Resolve<ISensorEventTrigger>("pulse-time")
            ));

            Register<IViewLocator>(new ViewLocator(GetType().Assembly));

            Register<IRepositorioAreas>(() => new RepositorioAreas(_dataProvider.DataSet));
            Register<IRepositorioGrupos>(() => new RepositorioGrupos(_dataProvider.DataSet));
            Register<ISensorNameProvider>(() => new SensorNameProvider(_dataProvider.DataSet));

            Register<IEventAggregator>(new EventAggregator());

            Register<IMonitorizadorSonometros>(new MonitorizadorSonometro(_aipHub.SPLDeviceRepository));

            Register<IHistoryStore>(() => new HistoryStore(_dataProvider.DataSet));

            // The virtual file system is rooted at the Directorio of the provider returned by
            // ZenteToProvider.GetInstance(), not at the constructor argument.
            Register<IDeviceUpdateService>(() => new DeviceUpdateService(_aipHub.DeviceUpdater, new VirtualFileSystem(ZenteToProvider.GetInstance().Directorio, true)));
            // Both auth interfaces go through GetAuthInstance, so they resolve to the same
            // AuthService object.
            Register<IAuthService>(GetAuthInstance);
            Register<IAuthConfiguration>(GetAuthInstance);
            Register<ITickSource>(() => new WinformsTickSource());
            Register<IAuthMethod>(() => new WinformsAuthService(Resolve<IStringResources>()));

            Register<ILogioHarvesterFactory>(() => LogioHarvesterFactory.Factory);

            Register<CoreAsyncFactory>(new CoreAsyncFactory(_aipHub.AudioStreamControl));

            // Kept in a field because the same provider is also passed to
            // GateDeviceFeaturesProviderSelector below.
            _gateApiClientProvider = new AipGateClientProvider(Resolve<IRepositorioDispositivos>(), _aipHub.DeviceControl);
            // A resolver object is registered here instead of a fixed instance or factory.
            RegisterResolver<IAipGateClient>(_gateApiClientProvider);
            RegisterResolver<IAipGateServerEventsHub>(new AipGateServerEventsHubProvider(Resolve<IRepositorioDispositivos>(), this));
            // The selector gets the device repository, data set and scheduled-message manager now,
            // so those registrations must precede it.
            RegisterResolver<IMensajesProgramadosStore>(
                new MensajesProgramadosServiceSelector(
                    Resolve<IRepositorioDispositivos>(),
                    _dataProvider.DataSet,
                    Resolve<IProgramadosManager>()
                )
            );
            RegisterResolver<IArchivosAudioProvider>(new ArchivosAudioServiceSelector(Resolve<IRepositorioDispositivos>()));
            RegisterResolver<IEventosStore>(
                new EventosServiceSelector(
                    _dataProvider.DataSet,
                    Resolve<IEventosManager>(),
                    Resolve<IRepositorioDispositivos>()
                )
            );
            // CreateProgramacionesLocalService runs here, during construction, and its timer
            // starts at this point.
            RegisterResolver<IProgramacionesService>(
                new ProgramacionesServiceSelector(
                    Resolve<IRepositorioDispositivos>(),
                    Resolve<IRepositorioCanales>(),
                    CreateProgramacionesLocalService()
                )
            );
            // The Lazy defers resolving IDialogNavigator until its Value is first read, so that
            // service need not exist while the locator is being built.
            RegisterResolver<IAipServerDialogProvider>(
                new AipServerDialogProviderSelector(
                    Resolve<IRepositorioDispositivos>(),
                    Resolve<IRepositorioCanales>(),
                    new Lazy<IAipServerDialogProvider>(() => Resolve<IDialogNavigator>()))
            );
            RegisterResolver<IGateFeaturesProvider>(
                new GateDeviceFeaturesProviderSelector(
                    _gateApiClientProvider,
                    Resolve<IRepositorioDispositivos>()
                    )
                );

            Register<ICommonDialogs>(() => new CommonDialogs());
        }

        public static ServiceLocator Instance {
            get { return s_instancia; }
        }

        public IAsignadorCanales AsignadorCanales { get => Resolve<IAsignadorCanales>(); }
        public IGestorCanalesPermanentes GestorCanalesPermanentes { get => Resolve<IGestorCanalesPermanentes>(); }
        public IRepositorioCanales RepositorioCanales { get => Resolve<IRepositorioCanales>(); }
        public IRepositorioDispositivos RepositorioDispositivos { get => Resolve<IRepositorioDispositivos>(); }

        /// <summary>
        /// Only the first call builds the locator; later calls are ignored along with their
        /// arguments.
        /// </summary>
        public static void Inicializar(ZenteToProvider dataProvider, AipServiceHub aipHub) {
            if (s_instancia == null) {
                s_instancia = new ServiceLocator(dataProvider, aipHub);
            }
        }

        public static ServiceLocator Instancia() {
            return s_instancia;
        }

        /// <summary>
        /// Must be called after construction and only once; a second call throws.
        /// </summary>
        public void InitializeServices() {
            if (_initializeCalled) {
                throw new InvalidOperationException("Service initialization has been already invoked");
            }

            // If an item's Initialize throws, the flag stays false, so a retry runs Initialize
            // again on items that already succeeded.
            foreach (var item in ResolveMany<IHasInitialization>()) {
                item.Initialize();
            }

            _initializeCalled = true;
        }

        /// <summary>
        /// The empty tag is the default key used by the untagged overloads.
        /// </summary>
        public void Register<T>(object instance, string tag) {
            IocContainer.Current.Register<T>(instance, tag);
        }

        public void Register<T>(object instance) {
            Register<T>(instance, "");
        }

        /// <summary>
        /// A factory is stored instead of an instance, so the object is produced when it is
        /// resolved.
        /// </summary>
        public void Register<T>(Func<object> valueFactory, string tag = "") {
            IocContainer.Current.Register<T>(valueFactory, tag);
        }

        public void Register<T>(Func<object> valueFactory) {
            Register<T>(valueFactory, "");
        }

        public void RegisterResolver<T>(IIocResolver resolver) {
            IocContainer.Current.RegisterResolver<T>(resolver);
        }

        /// <summary>
        /// Looks up the registration for T under the given tag in the shared container.
        /// </summary>
        public T Resolve<T>(string tag) {
            return IocContainer.Current.Resolve<T>(tag);
        }

        public T Resolve<T>() {
            return Resolve<T>("");
        }

        /// <summary>
        /// Returns every registration for T under the tag. InitializeServices uses this to reach
        /// all IHasInitialization services.
        /// </summary>
        public IEnumerable<T> ResolveMany<T>(string tag = "") {
            return IocContainer.Current.ResolveMany<T>(tag);
        }

        /// <summary>
        /// Lazily builds a single AuthService on first call and returns that same object on every
        /// later call. The first call resolves ITickSource and IAuthMethod, so both must be
        /// registered by then.
        /// </summary>
        private AuthService GetAuthInstance() {
            if (_authService == null) {
                _authService = new AuthService(Resolve<ITickSource>(), Resolve<IAuthMethod>());
            }

            return _authService;
        }

        /// <summary>
        /// The field is still null during construction, so this guard only fires if the method is
        /// called a second time.
        /// </summary>
        private void RegisterDataProvider(ZenteToProvider dataProvider) {
            if (_dataProvider != null) {
                throw new ArgumentException("Data provider is already registered");
            }

            _dataProvider = dataProvider;
        }

        /// <summary>
        /// Rejects a second hub, then records it and exposes each hub component under its
        /// interface.
        /// </summary>
        private void RegisterHubAndServices(AipServiceHub aipHub) {
            if (_aipHub != null) {
                throw new ArgumentException("AIP service hub is already registered");
            }

            _aipHub = aipHub;

            // These lambdas capture the aipHub parameter rather than the field.
            Register<IUpdateControl>(() => aipHub.DeviceUpdater);
            Register<IVoIPStreamControl>(() => aipHub.VoIPStreamControl);
            Register<IMessageStreamControl>(() => aipHub.MessageStreamControl);
            Register<IServer>(() => aipHub.Server);
            Register<ITransferRepository>(() => aipHub.TransferRepository);
            Register<ISPLDeviceRepository>(() => aipHub.SPLDeviceRepository);
            Register<IEventStreamControl>(() => aipHub.EventStreamControl);
            Register<IConfigurableButtonsControl>(() => aipHub.ConfigurableButtonsControl);
            Register<IDeviceControl>(() => aipHub.DeviceControl);
            Register<IAudioStreamControl>(() => aipHub.AudioStreamControl);
        }

        /// <summary>
        /// Builds the local scheduling service around a one-second TimerPreciso and a runner that
        /// applies channel and volume actions. IAsignadorCanales, IAsignadorVolumenes,
        /// IRepositorioCanales and IUserDialogService must already be registered.
        /// </summary>
        private ProgramacionesLocalesService CreateProgramacionesLocalService() {
            TimerPreciso timer = new TimerPreciso(TimeSpan.FromSeconds(1));

            AccionesMultiTipoRunner accionesRunner = new AccionesMultiTipoRunner(
                Resolve<IAsignadorCanales>(),
                Resolve<IAsignadorVolumenes>()
            );

            ProgramacionesLocalesService localService = new ProgramacionesLocalesService(
                timer,
                Resolve<IRepositorioCanales>(),
                Resolve<IUserDialogService>(),
                accionesRunner
            );

            // The timer is started before the service is returned, so it is already running when
            // the selector receives the service.
            timer.Start();

            return localService;
        }
    }
}
