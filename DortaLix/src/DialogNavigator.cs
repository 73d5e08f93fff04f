/*
 * Builds the Windows Forms dialogs for device schedules, scheduled messages, events, remote files,
 * button editing and sound-level monitoring. One instance is created through Inicializar, which
 * keeps the data provider and service hub, registers the instance in the IoC container as
 * IDialogNavigator and maps view interfaces to dialog classes in MvcAssembler. Each factory method
 * gets its dependencies from the hub or from ServiceLocator, often keyed by the device MAC, builds
 * a controller and lets MvcAssembler produce the view joined to it. Methods returning a Form leave
 * showing and disposing to the caller, while EnviarVoip, EnviarInstantaneo, CrearNuevoCanal and
 * ActivarGatePlayer show a modal dialog and dispose it themselves.
 */
namespace DortaLix {
   using AoComponents;
   using AoComponents.Controllers;
   using AoComponents.Model;
   using AoComponents.Model.Builders;
   using AoComponents.Services;
   using AoComponents.UI;
   using AoComponents.Views;
   using TelveRel;
   using TelveRel.Winforms;
   using System.Collections.Generic;
   using System.Threading.Tasks;

   /// <summary>
   /// Acceso a todas las pantallas de la capa 3
   /// </summary>
   public class DialogNavigator : IDialogNavigator {

      /// <summary>
      /// Set once by Inicializar; Instancia returns null until Inicializar has run.
      /// </summary>
      private static DialogNavigator s_instancia;


      #region Construcción y acceso
      /// <summary>
      /// Inicializa el navegador y registra las vistas
      /// </summary>
      public DialogNavigator(ZenteTo.ZenteToProvider dataProvider, Evbeto.AIP.AipServiceHub aipHub) {
         _dataProvider = dataProvider;
         _aipHub = aipHub;

         // Registration happens in the constructor, so the navigator can be resolved as
         // IDialogNavigator as soon as it is built.
         IocContainer.Current.Register<IDialogNavigator>(this);

         // Each call tells MvcAssembler which dialog class to create when a view of that interface
         // is built for a controller.
         MvcAssembler.RegisterView<IListaProgramacionesView, ListaProgramacionesDialog>();
         MvcAssembler.RegisterView<IEdicionProgramacionView, EdicionProgramacionDialog>();
         MvcAssembler.RegisterView<IEditorAip1020View, EditorAip1020Dialog>();
         MvcAssembler.RegisterView<IGestorArchivosRemotosView, GestorArchivosRemotosDialog>();
         MvcAssembler.RegisterView<IConfigurarReceptorSonometroView, ConfigurarReceptorSonometroDialog>();
      }


      /// <summary>
      /// Acceso a la instancia del sistema
      /// </summary>
      public static DialogNavigator Instancia() {
         return s_instancia;
      }


      /// <summary>
      /// Inicializa la capa de forms.
      /// </summary>
      public static void Inicializar(ZenteTo.ZenteToProvider dataProvider, Evbeto.AIP.AipServiceHub core) {
         // Later calls are ignored, so the provider and hub passed on the first call stay in use.
         if (s_instancia == null) {
            s_instancia = new DialogNavigator(dataProvider, core);
         }
      }
      #endregion

      #region Miembros de lIDialogProvider

      private ZenteTo.ZenteToProvider _dataProvider;
      private Evbeto.AIP.AipServiceHub _aipHub;


      /// <summary>
      /// Crea un dialogo para ver las programaciones de acciones de un dispositivo.
      /// </summary>
      public virtual System.Windows.Forms.Form ListaProgramaciones(string mac) {
         // The operation info is built from the hub's server and device control for this MAC and
         // handed to the controller.
         var operationInfo = new DeviceOperationInfoBuilder(_aipHub.Server, _aipHub.DeviceControl).TryCreate(mac);

         // The schedule service is resolved with the MAC as key, so the list works on that
         // device's schedules.
         return MvcAssembler.BuildForm<IListaProgramacionesView>(
            new ListaProgramacionesController(
                  ServiceLocator.Instancia().Resolve<IProgramacionesService>(mac),
                  operationInfo)
            );
      }


      public virtual System.Windows.Forms.Form EditarProgramacionAcciones(string mac, ProgramacionAcciones programacion) {
         // The schedule service is resolved here without a device key and is paired with the
         // device repository.
         var controlador = new EdicionProgramacionController(ServiceLocator.Instancia().Resolve<IProgramacionesService>(),
                                                             ServiceLocator.Instancia().RepositorioDispositivos);
         var form = MvcAssembler.BuildForm<IEdicionProgramacionView>(controlador);
         // Runs after BuildForm, once the controller has been joined to its view, and loads the
         // given programación into it.
         controlador.EditarProgramacion(programacion);

         return form;
      }


      /// <summary>
      /// Same controller and view as EditarProgramacionAcciones, but the controller starts on a new
      /// programación.
      /// </summary>
      public virtual System.Windows.Forms.Form CrearProgramacionAcciones() {
         var controlador = new EdicionProgramacionController(ServiceLocator.Instancia().Resolve<IProgramacionesService>(),
                                                             ServiceLocator.Instancia().RepositorioDispositivos);
         var form = MvcAssembler.BuildForm<IEdicionProgramacionView>(controlador);
         controlador.NuevaProgramacion();

         return form;
      }


      public virtual System.Windows.Forms.Form EditarBotonesAip1020(Evbeto.AIP.IDevice dispositivo) {
         // Both handles come from the same MAC: the configurable-button device and that device's
         // file system, each given to the editor controller.
         var equipoBotones = _aipHub.ConfigurableButtonsControl.DeviceByMac(dispositivo.MAC);
         var equipoFicheros = _aipHub.DeviceControl.DeviceFileSystem(dispositivo.MAC);

         return MvcAssembler.BuildForm<IEditorAip1020View>(new EditorAip1020Controller(equipoBotones, equipoFicheros));
      }


      public virtual System.Windows.Forms.Form GestorArchivosRemotos(Evbeto.AIP.IDevice dispositivo) {
         return MvcAssembler.BuildForm<IGestorArchivosRemotosView>(
            new GestorArchivosRemotosController(_aipHub.DeviceControl.DeviceFileSystem(dispositivo.MAC)));
      }

      /// <summary>
      /// The device is looked up by MAC and set on the controller through the initializer, after
      /// construction.
      /// </summary>
      public virtual System.Windows.Forms.Form EditarConfiguracionDispositivo(string mac) {
         var dispositivo = _aipHub.DeviceControl.DeviceByMac(mac);

         var updateService = ServiceLocator.Instance.Resolve<IDeviceUpdateService>();
         var ctrl = new ConfiguracionDispositivoController(_aipHub.DeviceControl, updateService, _aipHub.SPLDeviceRepository) {
            Dispositivo = dispositivo
         };

         return MvcAssembler.BuildForm<IConfiguracionDispositivoView>(ctrl);
      }


      public virtual System.Windows.Forms.Form ListaMensajesProgramados(string mac) {
         var operationInfo = new DeviceOperationInfoBuilder(_aipHub.Server, _aipHub.DeviceControl).TryCreate(mac);

         // Both the schedule store and the audio provider are resolved per MAC, so the list and
         // its audio files belong to one device.
         var scheduleStore = ServiceLocator.Instancia().Resolve<IMensajesProgramadosStore>(mac);
         IArchivosAudioProvider audioProvider = ServiceLocator.Instancia().Resolve<IArchivosAudioProvider>(mac);

         var controller = new ListaMensajesProgramadosController(scheduleStore, audioProvider, operationInfo);

         return MvcAssembler.BuildForm<IListaMensajesProgramadosView>(controller);
      }        


      public virtual System.Windows.Forms.Form ListaEventos(string mac) {
         var operationInfo = new DeviceOperationInfoBuilder(_aipHub.Server, _aipHub.DeviceControl).TryCreate(mac);

         IArchivosAudioProvider audioProvider = ServiceLocator.Instancia().Resolve<IArchivosAudioProvider>(mac);
         // Event store and audio provider are both keyed by the same MAC.
         var eventStore = ServiceLocator.Instancia().Resolve<IEventosStore>(mac);

         var controller = new ListaEventosController(audioProvider, eventStore, operationInfo);

         return MvcAssembler.BuildForm<IListaEventosView>(controller);
      }


      public virtual void EnviarVoip(IEnumerable<string> iniciales) {
         // The list constructor copies the device ids, enumerating iniciales once; the dialog is
         // parented to the shell and disposed when ShowDialog returns.
         using (var vc = new VoIPComponent(_aipHub.VoIPStreamControl, _aipHub.DeviceControl, new List<string>(iniciales), WindowManager.Current.Shell)) {
            vc.ShowDialog();
         }
      }


      public virtual void EnviarInstantaneo(IEnumerable<string> iniciales) {
         var instMngr = ServiceLocator.Instancia().Resolve<Evbeto.AIP.Services.IInstantaneosManager>();
         var repoDisp = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
         using (var vc = new EnvioInstantaneoDialog(instMngr, repoDisp)) {
            // Devices are loaded before the modal dialog opens.
            vc.PrepararDispositivos(iniciales);
            vc.ShowDialog();
         }
      }


      public virtual Task<Evbeto.AIP.AipStream> CrearNuevoCanal() {
         using (var vc = new NuevoCanalDialog(_aipHub.AudioStreamControl)) {
            vc.ShowDialog();
            // CreationTask is read after the dialog closes but before the using block disposes it;
            // the caller gets the task that yields the new stream.
            return vc.CreationTask;
         }
      }


      public virtual void MostrarMonitorSonometros() {
         // Repeated calls show or hide the one MDI monitor instead of opening another.
         if (WindowManager.Current.IsMdiChild<IMonitorSonometrosView>()) {
            WindowManager.Current.ToggleVisible<IMonitorSonometrosView>();
         }
         else {
            var form = MvcAssembler.BuildForm<IMonitorSonometrosView>(new MonitorSonometrosController(_aipHub.SPLDeviceRepository));
            WindowManager.Current.AddMdi(form, true);
         }
      }


      public virtual IEditorDispositivosDestinoView EditorDispositivosDestino() {
         // Built directly, without MvcAssembler or a controller.
         return new EditorDispositivosDestino();
      }


      /// <summary>
      /// Crea un dialogo para la selección de un canal
      /// </summary> 
      public virtual ISelectorCanalesView SelectorCanales() {
         return new SelectorCanalesDialog(ServiceLocator.Instancia().RepositorioCanales);
      }


      /// <summary>
      /// Crea un dialogo para la selección de una lista de destinos.
      /// </summary>
      public virtual ISelectorDispositivosView SelectorDispositivos() {
         return new SelectorDispositivosDialog(ServiceLocator.Instancia().RepositorioDispositivos);
      }


      public virtual IConfigurarReceptorSonometroView ConfigurarReceptorSonometro(Evbeto.AIP.IDevice dispositivo) {
         // Build, unlike BuildForm, returns the view interface; the caller shows and disposes it.
         return MvcAssembler.Build<IConfigurarReceptorSonometroView>(
            new ConfigurarReceptorSonometroController(dispositivo, _aipHub.SPLDeviceRepository,_aipHub.DeviceControl));
      }


      public virtual void ActivarGatePlayer(Evbeto.AIP.IDevice dispositivo) {
         // Only devices of type WebServer get the gate player; for any other type nothing happens.
         if (dispositivo.Type == Evbeto.AIP.DeviceType.WebServer) {
            var operationInfo = new DeviceOperationInfoBuilder(_aipHub.Server, _aipHub.DeviceControl).TryCreate(dispositivo.MAC);

            var gateCli = ServiceLocator.Instancia().Resolve<Evbeto.AIP.GateApiClient.IAipGateClient>(dispositivo.MAC);

            var view = MvcAssembler.Build<IGateChannelPlayersView>(new GateChannelPlayersController(gateCli, dispositivo, operationInfo));

            view.ShowDialog();
            // The empty using block disposes the view once the dialog closes, and does nothing if
            // the view is not IDisposable.
            using (view as System.IDisposable) {
            }
         }
      }

      /// <summary>
      /// The view the view locator finds for the controller, joined to it and wrapped as a modal
      /// window: Show shows it as a dialog, DialogResult is true for OK or Yes.
      /// </summary>
      public virtual IModalWindow InflateModal(object controller) {
         var view = ServiceLocator.Instancia().Resolve<IViewLocator>().ResolveViewAndCreate(controller.GetType());
         MvcAssembler.Assemble(view, controller);
         // The cast throws InvalidCastException if the located view is not a Form.
         return new VentanaModal((System.Windows.Forms.Form)view);
      }

      /// <summary>
      /// Wraps a Form so callers see a nullable bool result and dispose the form through
      /// IModalWindow.
      /// </summary>
      private class VentanaModal : IModalWindow {
         private readonly System.Windows.Forms.Form _form;

         public VentanaModal(System.Windows.Forms.Form form) {
            _form = form;
         }

         /// <summary>
         /// Stays null until Show has returned.
         /// </summary>
         public bool? DialogResult { get; private set; }

         public void Show() {
            var result = _form.ShowDialog();
            // None gives null; OK or Yes give true; Cancel, No, Abort, Retry or Ignore give false.
            DialogResult = result == System.Windows.Forms.DialogResult.None
               ? (bool?)null
               : result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes;
         }

         public void Dispose() {
            // Disposing the wrapper disposes the wrapped form.
            _form.Dispose();
         }
      }
      #endregion
   }
}
