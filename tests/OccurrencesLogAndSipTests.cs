/*
 * Runs the occurrences list, the log viewer and the SIP dialogs as real forms over the program's
 * own wiring. Each test instance gets a temporary data folder, a queue-based synchronization
 * context on the test thread, and the service hub with a ServiceLocator bound to it. Views post
 * their updates to that queue, and EsperarHasta drains it and pumps window messages until a
 * condition holds, so assertions see what the program's UI thread would. Message boxes are
 * answered by Responder, armed before the click that opens them. Dispose disposes the forms,
 * releases the hub and restores the previous context.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Controllers;
using AoComponents.Controllers.AsistenteGeneradorSip;
using AoComponents.Controllers.ListaSucesos;
using AoComponents.Data.Settings;
using AoComponents.Logging;
using AoComponents.Model.Sucesos;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.Views;
using AoComponents.Views.AsistenteGeneradorSip;
using AoComponents.Views.ListaSucesos;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Models;
using Stubs.AipDevices;
using TelveRel;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// The occurrences window, the activity log viewer and SIP, through the
    /// program's views and controllers joined as the program joins them (ZenteToProvider on a
    /// temporary database, the hub with the device stand-in, ServiceLocator), shown under Xvfb.
    /// </summary>
    public class OccurrencesLogAndSipTests : IDisposable
    {
        /// <summary>
        /// MACs by which the tests find devices. Player shows as Recepcion and Sonora as Terraza in
        /// the SIP lists; the input/output unit's sensor starts an event, and the gate holds the
        /// SIP server.
        /// </summary>
        private const string Player = "00A1B2C30001";
        private const string Sonora = "00A1B2C30002";
        private const string InputOutput = "00A1B2C30007";
        private const string Gate = "00A1B2C30008";

        /// <summary>
        /// The test thread's UI context (as in AoViewsTests): what the views post runs while the
        /// test waits.
        /// </summary>
        private class ContextoPrueba : SynchronizationContext
        {
            /// <summary>
            /// Post only queues the callback, so nothing a view posts runs until the test calls
            /// Ejecutar on its own thread. Send is left to the base class.
            /// </summary>
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) => _cola.Enqueue(Tuple.Create(d, state));
            public void Ejecutar()
            {
                // Callbacks queued while draining are run in the same pass.
                while (_cola.TryDequeue(out var llamada))
                    llamada.Item1(llamada.Item2);
            }
        }

        /// <summary>
        /// Saved so Dispose can restore the thread's earlier context and the AutoInstall setting.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly ContextoPrueba _contexto = new ContextoPrueba();
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder, removed in
        /// Dispose.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "jobs16-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> _ventanas = new List<Form>();

        public OccurrencesLogAndSipTests()
        {
            EntryAssembly.Ensure();
            // With AutoInstall off, creating a form does not install a
            // WindowsFormsSynchronizationContext over the test's, so posts keep landing in the
            // queue.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_contexto);
            // The data provider is opened on a subfolder of the test's folder.
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            // The hub is process-wide and is started only when none exists yet.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            UnirServiceLocator(provider);
            // Application settings are registered once, since the container outlives a single
            // test.
            if (!IocContainer.Current.ResolveMany<IApplicationSettings>().Any())
                IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
            // Set again after setup, so the test's queue is current when views are built.
            SynchronizationContext.SetSynchronizationContext(_contexto);
        }

        /// <summary>
        /// ServiceLocator is process-wide and keeps the hub it was first given, with the message and
        /// event managers made on it; the program has one hub for its life, so a locator left on a
        /// released hub is dropped and made again on the hub this test starts.
        /// </summary>
        private static void UnirServiceLocator(ZenteToProvider provider)
        {
            const BindingFlags privado = BindingFlags.NonPublic | BindingFlags.Instance;
            // Private static field holding the locator singleton; null means none has been made
            // yet.
            var instancia = typeof(ServiceLocator).GetField("s_instancia", BindingFlags.NonPublic | BindingFlags.Static);
            var actual = instancia.GetValue(null);
            var contenedor = IocContainer.Current;
            var registros = (IList)contenedor.GetType().GetField("_container", privado).GetValue(contenedor);
            // With no locator yet, or one already on the current hub, the normal join is all that
            // is needed.
            if (actual == null || typeof(ServiceLocator).GetField("_aipHub", privado).GetValue(actual) == AipServiceHub.Instance)
            {
                Programa.Unir(provider, AipServiceHub.Instance);
                return;
            }
            // What others registered (the dialog navigator, the settings) is kept.
            var anteriores = registros.Cast<object>().ToList();
            // Clearing the singleton, the registrations and the resolvers lets the join build a
            // new locator on the current hub.
            instancia.SetValue(null, null);
            registros.Clear();
            ((IDictionary)contenedor.GetType().GetField("_resolvers", privado).GetValue(contenedor)).Clear();
            Programa.Unir(provider, AipServiceHub.Instance);
            // Registrations are keyed by their Type and Tag fields. An old one is re-added only
            // when the join registered nothing under the same key, so the new registrations win.
            Func<object, Tuple<object, object>> clave = r => Tuple.Create(r.GetType().GetField("Type").GetValue(r), r.GetType().GetField("Tag").GetValue(r));
            var nuevos = new HashSet<Tuple<object, object>>(registros.Cast<object>().Select(clave));
            foreach (var registro in anteriores.Where(r => !nuevos.Contains(clave(r))))
                registros.Add(registro);
        }

        public void Dispose()
        {
            // Forms are disposed before the hub they display is released.
            foreach (var ventana in _ventanas)
                ventana.Dispose();
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            // A folder still held open is left behind instead of failing the test.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        private AipServiceHub Hub => AipServiceHub.Instance;

        /// <summary>
        /// Shows the form non-modally, keeps it for disposal and pumps once so it loads. The
        /// context is set again first so the form's handlers post to the test queue.
        /// </summary>
        private T Mostrar<T>(T ventana) where T : Form
        {
            SynchronizationContext.SetSynchronizationContext(_contexto);
            _ventanas.Add(ventana);
            ventana.Show();
            Application.DoEvents();
            return ventana;
        }

        /// <summary>
        /// Polls every 10 ms, running queued posts and window messages between checks. Fails the
        /// test once the condition stays false past the limit, 10 s by default.
        /// </summary>
        private void EsperarHasta(Func<bool> condicion, int milisegundos = 10000)
        {
            var reloj = Stopwatch.StartNew();
            while (!condicion())
            {
                Assert.True(reloj.ElapsedMilliseconds < milisegundos, "timed out");
                _contexto.Ejecutar();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The next message box shown on this thread is answered with the given result, as the
        /// user would click it.
        /// </summary>
        private void Responder(DialogResult respuesta)
        {
            // A WinForms timer ticks on this thread even inside the message box's modal loop, so
            // it finds the box after the click that opens it. Setting DialogResult closes the
            // modal form with that result, and the timer is disposed at once so only one box is
            // answered. It must be armed before the click, since the click blocks until the box
            // closes.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var caja = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (caja == null)
                    return;
                timer.Dispose();
                caja.DialogResult = respuesta;
            };
            timer.Start();
        }

        private string Wav(string nombre, double segundos)
        {
            Directory.CreateDirectory(_carpeta);
            var path = Path.Combine(_carpeta, nombre);
            // An 8 kHz, mono, 8-bit PCM file has one byte per sample, so the data size is 8000
            // times the seconds. For example, 0.5 s gives 4000 bytes and a RIFF size of 4036.
            var datos = (int)(8000 * segundos);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + datos); w.Write("WAVEfmt ".ToCharArray());
                // Format chunk: size 16, PCM, one channel, 8000 Hz, 8000 bytes per second, block
                // align 1, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(datos); w.Write(new byte[datos]);
            }
            return path;
        }

        private void EnviarInstantaneo(string nombre, double segundos)
        {
            var manager = ServiceLocator.Instancia().Resolve<IInstantaneosManager>();
            // Sends one instant message to the player at normal quality and expects the manager to
            // return 1.
            Assert.Equal(1, manager.EnviarInstantaneo(new[] { new DeviceActions(Player, true) }, nombre, Wav(nombre + ".wav", segundos), AudioQuality.Normal, false, 0));
        }

        private static T Campo<T>(object objeto, string nombre)
        {
            // Reads a private instance field by name. A misspelt name makes GetField return null,
            // and the call then throws.
            return (T)objeto.GetType().GetField(nombre, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(objeto);
        }

        [Fact]
        public void ListaSucesosRed_ShowsARunningInstantUntilItEnds_CancelsOne_AndClearsTheFinished()
        {
            var controller = new ListaSucesosRedController(Hub.DeviceControl);
            var vista = Mostrar(new ListaSucesosRedView());
            MvcAssembler.Assemble(vista, controller);
            var lista = vista.Controls.OfType<ListView>().Single();
            // The buttons are taken by their order in the panel: cancel first, clear second.
            var botones = vista.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().ToArray();
            var cancelar = botones[0];
            var limpiar = botones[1];

            EnviarInstantaneo("Aviso", 0.5);
            EsperarHasta(() => lista.Items.Count == 1);
            Assert.Equal("Aviso", lista.Items[0].Text);
            Assert.Equal(EstadoSuceso.Activo, controller.SucesosControllers[0].Estado);
            // The text of subitem 5 is remembered, so the next wait ends when it changes as the
            // message finishes.
            var enCurso = lista.Items[0].SubItems[5].Text;
            EsperarHasta(() => lista.Items[0].SubItems[5].Text != enCurso);
            Assert.Equal(EstadoSuceso.Completado, controller.SucesosControllers[0].Estado);
            // Once completed, subitem 4 is no longer empty.
            Assert.NotEqual("", lista.Items[0].SubItems[4].Text);

            // A long one, selected and cancelled from the window.
            EnviarInstantaneo("Largo", 30);
            EsperarHasta(() => lista.Items.Count == 2);
            // Timed from the selection, which shows the cancel took effect long before the 30
            // second file would end.
            var reloj = Stopwatch.StartNew();
            lista.Items[1].Selected = true;
            Assert.True(cancelar.Enabled);
            cancelar.PerformClick();
            EsperarHasta(() => controller.SucesosControllers[1].Estado == EstadoSuceso.Completado);
            Assert.True(reloj.ElapsedMilliseconds < 10000);

            limpiar.PerformClick();
            EsperarHasta(() => lista.Items.Count == 0);
        }

        [Fact]
        public void ListaSucesosRed_ShowsASensorEventFromItsStartToItsEnd()
        {
            var controller = new ListaSucesosRedController(Hub.DeviceControl);
            var vista = Mostrar(new ListaSucesosRedView());
            MvcAssembler.Assemble(vista, controller);
            var lista = vista.Controls.OfType<ListView>().Single();
            // The sensor can be used only after the device has been found.
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(InputOutput) != null);
            var evento = new AoEvento { Nombre = "Puerta", Activo = true, DispositivoDisparador = InputOutput,
                                        NombreSensor = SensorNameBuilder.CreateName(InputOutput, SensorClassNames.DigitalInput + "/board-0", 0),
                                        TipoFuente = EventSourceType.AudioFile, Fuente = Wav("timbre.wav", 30) };
            evento.Acciones.Add(new DeviceActions(Player, true));
            ServiceLocator.Instancia().Resolve<IEventosManager>().ProgramarEvento(evento);

            // The first flip starts the event; the second flip ends it.
            SimulatedDeviceLink.Current.FlipSensor(InputOutput, 0);
            EsperarHasta(() => lista.Items.Count == 1);
            Assert.Equal(("Puerta", TipoSuceso.Evento, EstadoSuceso.Activo), (lista.Items[0].Text, controller.SucesosControllers[0].Tipo, controller.SucesosControllers[0].Estado));
            SimulatedDeviceLink.Current.FlipSensor(InputOutput, 0);
            EsperarHasta(() => controller.SucesosControllers[0].Estado == EstadoSuceso.Completado);
        }

        [Fact]
        public void ListaSucesosRed_FilterOfActiveOnes_DropsAnOccurrenceWhenItEnds()
        {
            var controller = new ListaSucesosRedController(Hub.DeviceControl);
            var vista = Mostrar(new ListaSucesosRedView());
            MvcAssembler.Assemble(vista, controller);
            var lista = vista.Controls.OfType<ListView>().Single();
            // With the active-only filter, an occurrence is listed only while it runs.
            controller.Filtro = FiltroEstadoSucesos.Activos;

            EnviarInstantaneo("Aviso", 0.5);
            // The item must appear first; the second wait then sees it leave when it completes.
            EsperarHasta(() => lista.Items.Count == 1);
            EsperarHasta(() => lista.Items.Count == 0);

            // The finished one is kept: the other filters show it.
            controller.Filtro = FiltroEstadoSucesos.NoActivos;
            EsperarHasta(() => lista.Items.Count == 1);
            controller.Filtro = FiltroEstadoSucesos.Todos;
            Assert.Single(controller.SucesosControllers);
        }

        /// <summary>
        /// Builds a logger over the program's three managers and the hub's controls. It writes to
        /// an XML appender in the data folder and to a proxy that a viewer reads from, and is then
        /// handed to UserLoggerController.
        /// </summary>
        private UserLogger Logger(out XmlAppender xml, out ProxyAppender proxy)
        {
            var sucesos = new SucesosInfoService(
                ServiceLocator.Instancia().Resolve<IProgramadosManager>(),
                ServiceLocator.Instancia().Resolve<IInstantaneosManager>(),
                ServiceLocator.Instancia().Resolve<IEventosManager>(),
                Hub.DeviceControl, Hub.AudioStreamControl, Hub.VoIPStreamControl);
            var logger = new UserLogger(sucesos) { Activado = true };
            xml = new XmlAppender(ZenteToProvider.GetInstance().Directorio);
            logger.AddLogAppender(xml);
            proxy = new ProxyAppender();
            logger.AddLogAppender(proxy);
            UserLoggerController.Inicializar(logger);
            return logger;
        }

        [Fact]
        public void VisorLog_ListsTheDaysLog_FiltersItByType_AndIsEmptyAfterTheLogIsCleared()
        {
            Logger(out var xml, out var proxy);
            var auth = ServiceLocator.Instancia().Resolve<IAuthService>();
            var visor = Mostrar(new VisorLog(proxy, "red", auth));
            var lista = visor.Controls.OfType<ListView>().Single();

            EnviarInstantaneo("Aviso", 0.3);
            // The finished message joins the viewer at once, with its devices.
            EsperarHasta(() => lista.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text != ""));
            var fila = lista.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text != "");
            Assert.Equal(("Aviso", "Recepcion"), (fila.SubItems[3].Text, fila.SubItems[4].Text));

            // The day's file holds it once the appender writes; a new viewer reads it back.
            xml.Dispose();
            // Exactly one day file is expected in the data folder.
            var archivo = Assert.Single(Directory.GetFiles(ZenteToProvider.GetInstance().Directorio, "log_*.xml"));
            var otro = Mostrar(new VisorLog(new ProxyAppender(), "red", auth));
            var otraLista = otro.Controls.OfType<ListView>().Single();
            Assert.Contains(otraLista.Items.Cast<ListViewItem>(), i => i.SubItems[3].Text == "Aviso" && i.SubItems[1].Text != "");

            // Only the instant messages' type: the one-off occurrences go.
            var filtro = Campo<OpcionesVisorLog>(otro, "_filtro");
            // Adding the instant-message type narrows the one-off occurrences to it. The third
            // toolbar item reloads the list with the filter.
            filtro.Opciones.SucesosFinitos.Add(TipoSucesoFinito.MensajeInstantaneo);
            otro.Controls.OfType<ToolStrip>().Single().Items[2].PerformClick();
            Assert.Equal("Aviso", Assert.Single(otraLista.Items.Cast<ListViewItem>()).SubItems[3].Text);

            // The log settings clear the files; closing them reloads the viewers, empty.
            var configuracion = Mostrar(new ConfiguracionLogDialog());
            var borrar = Campo<Button>(configuracion, "_btLimpiarDatos");
            // Waits until the dialog is ready. Responder is armed before the click because the
            // confirmation box blocks it.
            EsperarHasta(() => borrar.Enabled);
            Responder(DialogResult.OK);
            borrar.PerformClick();
            // The button is enabled again once clearing has finished.
            EsperarHasta(() => !File.Exists(archivo) && borrar.Enabled);
            Campo<Button>(configuracion, "_btCancelar").PerformClick();
            EsperarHasta(() => lista.Items.Count == 0 && otraLista.Items.Count == 0);
        }

        [Fact]
        public void VisorLog_TimeFilter_LeavesOutWhatHappenedBeforeItsStart()
        {
            Logger(out var xml, out var proxy);
            var visor = Mostrar(new VisorLog(proxy, "red", ServiceLocator.Instancia().Resolve<IAuthService>()));
            var lista = visor.Controls.OfType<ListView>().Single();
            EnviarInstantaneo("Aviso", 0.3);
            EsperarHasta(() => lista.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text != ""));

            var filtro = Campo<OpcionesVisorLog>(visor, "_filtro");
            var refrescar = visor.Controls.OfType<ToolStrip>().Single().Items[2];
            // A start one minute past now leaves out what was just logged.
            filtro.Opciones.SegundosDiaInicio = (int)DateTime.Now.AddMinutes(1).TimeOfDay.TotalSeconds;
            refrescar.PerformClick();
            Assert.Empty(lista.Items);
            // -1 turns the time-of-day limit off, so only the date filters: tomorrow lists
            // nothing, today lists the message.
            filtro.Opciones.SegundosDiaInicio = -1;
            filtro.Opciones.FechaInicio = DateTime.Today.AddDays(1);
            refrescar.PerformClick();
            Assert.Empty(lista.Items);
            filtro.Opciones.FechaInicio = DateTime.Today;
            refrescar.PerformClick();
            Assert.NotEmpty(lista.Items);
        }

        private ListaAsignacionesSipView ListaSip(out ListaAsignacionesSipController controller)
        {
            // The list needs both the gate, whose server is offered, and the second player to be
            // found.
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Gate) != null && Hub.DeviceControl.DeviceByMac(Sonora) != null);
            controller = new ListaAsignacionesSipController(Hub.DeviceControl);
            return Mostrar((ListaAsignacionesSipView)MvcAssembler.BuildForm<IListaAsignacionesSipView>(controller));
        }

        [Fact]
        public void ListaAsignacionesSip_ListsThePlayersWithSip_AndAssignsOneTheGatesServer()
        {
            var lista = ListaSip(out _);
            // Row order is not fixed, so the names are sorted before comparing.
            Assert.Equal(new[] { "Recepcion", "Terraza" }, lista.Asignaciones.Select(a => a.Name).OrderBy(n => n));
            var recepcion = lista.Asignaciones.Single(a => a.Name == "Recepcion");
            // Before any assignment, a player shows "NONE" as server and an empty extension.
            Assert.Equal(("NONE", ""), (recepcion.SipServer, recepcion.ExtensionName));

            // The item's dialog: the gate's server, an extension and its password.
            var controller = new AsignarServidorSipController(Hub.DeviceControl, Hub.DeviceControl.DeviceByMac(Player));
            var dialogo = Mostrar((Form)MvcAssembler.BuildForm<IAsignarServidorSipView>(controller));
            var vista = (IAsignarServidorSipView)dialogo;
            // Picks the first offered server, the gate's.
            vista.SelectedServer = vista.Servers.First();
            vista.User = "101";
            vista.Password = vista.PasswordRepeat = "clave";
            // RefrescarCambios validates the fields and fills Errors.
            controller.RefrescarCambios();
            Assert.Empty(vista.Errors);
            // Accepting asks for confirmation, so the Yes answer is armed first.
            Responder(DialogResult.Yes);
            controller.AceptarCambios();

            var servidor = Hub.DeviceControl.GetWebserverConfigurator(Gate).SipServer;
            Assert.Contains(servidor.Extensions, e => e.User == "101" && e.Password == "clave");
            // The list row updates asynchronously as the player's SIP parameters change.
            EsperarHasta(() => recepcion.ExtensionName == "101");
            // The server column shows the gate's name followed by the server address.
            Assert.Equal("Gate (" + servidor.Address + ")", recepcion.SipServer);
        }

        [Fact]
        public void AsignarServidorSip_RefusesAnExtensionTheServerHas_AndPasswordsThatDiffer()
        {
            Hub.DeviceControl.GetWebserverConfigurator(Gate).SipServer.AddExtension(new Evbeto.AIP.Sip.Extension { User = "101", Password = "x" });
            var controller = new AsignarServidorSipController(Hub.DeviceControl, Hub.DeviceControl.DeviceByMac(Player));
            var vista = (IAsignarServidorSipView)Mostrar((Form)MvcAssembler.BuildForm<IAsignarServidorSipView>(controller));
            vista.SelectedServer = vista.Servers.First();
            vista.User = "101";
            vista.Password = "clave";
            vista.PasswordRepeat = "otra";
            controller.RefrescarCambios();
            // 101 is already on the gate and the two passwords differ, so User and Password get
            // one error each.
            Assert.Equal(2, vista.Errors["User"].Length + vista.Errors["Password"].Length);
            vista.User = "102";
            vista.PasswordRepeat = "clave";
            controller.RefrescarCambios();
            Assert.Empty(vista.Errors);
        }

        [Fact]
        public void ListaAsignacionesSip_APlayerThatDisconnectsLeavesTheList()
        {
            var lista = ListaSip(out _);
            // What the devices' connection posted runs first, as on the program's UI thread.
            Thread.Sleep(300);
            _contexto.Ejecutar();
            SimulatedDeviceLink.Current.SetOnline(Sonora, false);
            // Taking the second player offline removes its row, leaving Recepcion alone.
            EsperarHasta(() => lista.Asignaciones.Length == 1);
            Assert.Equal("Recepcion", lista.Asignaciones.Single().Name);
        }

        [Fact]
        public void AsistenteGeneradorSip_GivesTheSelectedPlayersExtensionsOnTheGate()
        {
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Gate) != null && Hub.DeviceControl.DeviceByMac(Sonora) != null);
            var gate = Hub.DeviceControl.GetWebserverConfigurator(Gate);
            var controller = new AsistenteGeneradorSipController(Hub.DeviceControl, gate);
            var vista = (IAsistenteGeneradorSipView)Mostrar((Form)MvcAssembler.BuildForm<IAsistenteGeneradorSipView>(controller));
            var items = vista.Items.Cast<AsignacionSipItemController>().ToArray();
            Assert.Equal(new[] { "Recepcion", "Terraza" }, items.Select(i => i.Name).OrderBy(n => n));
            // Players without SIP start selected.
            Assert.All(items, i => Assert.True(i.Selected));

            Responder(DialogResult.Yes);
            controller.ApplyChanges();

            foreach (var item in items)
            {
                var sip = Hub.DeviceControl.GetGenericPlayerConfigurator(item.Device.MAC).SipParameters;
                Assert.Equal((true, item.Extension, gate.SipServer.Address), (sip.Enabled, sip.User, sip.IP));
                Assert.Contains(gate.SipServer.Extensions, e => e.User == item.Extension && e.Password == sip.Password);
            }
        }

        [Fact]
        public void AsistenteGeneradorSip_APlayerAlreadyOnTheGateLeavesItsOldExtension()
        {
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Gate) != null && Hub.DeviceControl.DeviceByMac(Sonora) != null);
            var gate = Hub.DeviceControl.GetWebserverConfigurator(Gate);
            // Puts the player on the gate with extension 101 before the wizard opens.
            new Evbeto.AIP.Services.Sip.SipAssignmentHelper(Hub.DeviceControl.GetGenericPlayerConfigurator(Player))
                .LinkExtensionToServer(gate.SipServer, new Evbeto.AIP.Sip.Extension { User = "101", Password = "clave" });
            var controller = new AsistenteGeneradorSipController(Hub.DeviceControl, gate);
            var vista = (IAsistenteGeneradorSipView)Mostrar((Form)MvcAssembler.BuildForm<IAsistenteGeneradorSipView>(controller));
            var recepcion = vista.Items.Cast<AsignacionSipItemController>().Single(i => i.Name == "Recepcion");
            // A player with SIP on is offered unselected; the user selects it.
            Assert.False(recepcion.Selected);
            recepcion.Selected = true;

            Responder(DialogResult.Yes);
            controller.ApplyChanges();

            // Applying removes the old extension from the gate, and the player takes its new one.
            Assert.DoesNotContain(gate.SipServer.Extensions, e => e.User == "101");
            Assert.Contains(gate.SipServer.Extensions, e => e.User == recepcion.Extension);
            Assert.Equal(recepcion.Extension, Hub.DeviceControl.GetGenericPlayerConfigurator(Player).SipParameters.User);
        }

        [Fact]
        public void AsistenteGeneradorSip_ARepeatedOrExistingExtensionStopsApplying()
        {
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Gate) != null && Hub.DeviceControl.DeviceByMac(Sonora) != null);
            var gate = Hub.DeviceControl.GetWebserverConfigurator(Gate);
            gate.SipServer.AddExtension(new Evbeto.AIP.Sip.Extension { User = "ocupada", Password = "x" });
            var controller = new AsistenteGeneradorSipController(Hub.DeviceControl, gate);
            var dialogo = (AsistenteGeneradorSipDialog)Mostrar((Form)MvcAssembler.BuildForm<IAsistenteGeneradorSipView>(controller));
            var items = ((IAsistenteGeneradorSipView)dialogo).Items.Cast<AsignacionSipItemController>().ToArray();
            var aplicar = Campo<Button>(dialogo, "_btOk");
            // OK is enabled while every extension is free on the server and distinct from the
            // others.
            Assert.True(aplicar.Enabled);

            // An extension already on the server, or one equal to another item's, disables OK. A
            // free new name enables it again.
            items[0].Extension = "ocupada";
            Assert.False(aplicar.Enabled);
            items[0].Extension = items[1].Extension;
            Assert.False(aplicar.Enabled);
            items[0].Extension = "libre";
            Assert.True(aplicar.Enabled);
        }

        [Fact]
        public void ConfiguracionServicioSip_CreatesExtensionsAndGroups_ThatTheGateKeeps()
        {
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Gate) != null);
            var servidor = Hub.DeviceControl.GetWebserverConfigurator(Gate).SipServer;
            var controller = new ConfiguracionServicioSipController(servidor, Hub.DeviceControl);
            var dialogo = (ConfiguracionServicioSipDialog)Mostrar((Form)MvcAssembler.BuildForm<IConfiguracionServicioSipView>(controller));
            // Calls go through the controller while the dialog is open. After 201 is removed from
            // the group and from the server, one extension and one group remain.
            controller.AddExtension("200", "pw200");
            controller.AddExtension("201", "pw201");
            controller.AddExtenionGroup("planta1");
            controller.AddExtensionToGroup("planta1", "200");
            controller.AddExtensionToGroup("planta1", "201");
            controller.RemoveExtensionsFromGroup("planta1", new[] { "201" });
            controller.RemoveExtension("201");
            EsperarHasta(() => dialogo.Extensions.Length == 1 && dialogo.Groups.Length == 1);
            dialogo.Close();

            // Read back from the gate by a new editor.
            var otro = new ConfiguracionServicioSipController(servidor, Hub.DeviceControl);
            var vista = (ConfiguracionServicioSipDialog)Mostrar((Form)MvcAssembler.BuildForm<IConfiguracionServicioSipView>(otro));
            // An extension that no client uses shows "-" as its client name.
            Assert.Equal(("200", "-"), (vista.Extensions.Single().User, vista.Extensions.Single().ClientName));
            var grupo = vista.Groups.Single();
            Assert.Equal("planta1", grupo.Name);
            Assert.Equal(new[] { "200" }, grupo.Extensions.Select(e => e.Name));
        }
    }
}
