/*
 * Each test builds the program's real dialogs and controllers on top of the services the
 * constructor joins: the data provider on a database in a per-test temporary folder, the shared
 * AipServiceHub and ServiceLocator. A queue-based synchronization context replaces the UI context,
 * so work that views and controllers post runs only while EsperarHasta polls a condition, draining
 * that queue and pumping WinForms messages between checks. Helpers show and track windows, find
 * controls by name, write small WAV files and pick free TCP ports. Dispose closes the windows,
 * releases the hub, restores the previous context and AutoInstall setting and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Controllers;
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Data.Settings;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using AoComponents.Model.Messages;
using AoComponents.Model.Playlists;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using AoComponents.Services.ArchivosAudio;
using AoComponents.Services.Mensajes;
using AoComponents.Services.OS;
using AoComponents.Views;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using DorteVik;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using TelveRel;
using Xunit;
using ZenteTo;

// The hub's device stand-in listens on fixed loopback addresses and ZenteToProvider and
// ServiceLocator are process-wide, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DortaLix.Tests
{
    /// <summary>
    /// The 004 controllers driven through their real views, with the services joined as the program
    /// joins them: ZenteToProvider on a temporary database, the hub with the device stand-in and
    /// ServiceLocator. Windows are shown (under Xvfb) and the test thread pumps their messages.
    /// </summary>
    public class AoViewsTests : IDisposable
    {
        /// <summary>
        /// MAC addresses of the devices the tests expect the hub to report; the device
        /// configuration test waits until DeviceByMac finds each of these seven.
        /// </summary>
        private const string Player = "00A1B2C30001";
        private const string Sonora = "00A1B2C30002";
        private const string Emitter = "00A1B2C30004";
        private const string Microphone = "00A1B2C30005";
        private const string Spl = "00A1B2C30006";
        private const string InputOutput = "00A1B2C30007";
        private const string Gate = "00A1B2C30008";

        /// <summary>
        /// The test thread's UI context: what the views and controllers post to it runs while the
        /// test waits. Mono's WindowsFormsSynchronizationContext posts to the thread of the first
        /// window of the process, which may be another test's, and Mono's controls install it over
        /// any other context unless AutoInstall is off, so the fixture turns it off.
        /// </summary>
        private class ContextoPrueba : SynchronizationContext
        {
            /// <summary>
            /// Callbacks with their state, kept in post order; concurrent because Post may be
            /// called from any thread while Ejecutar drains the queue on the test thread.
            /// </summary>
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Post only enqueues, so nothing posted runs until Ejecutar is called on the test
            /// thread. Send is not overridden and keeps the base behaviour of running the callback
            /// at once on the caller's thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _cola.Enqueue(Tuple.Create(d, state));

            /// <summary>
            /// Runs until the queue is empty, including callbacks that the callbacks themselves
            /// post during the drain.
            /// </summary>
            public void Ejecutar()
            {
                while (_cola.TryDequeue(out var llamada))
                    llamada.Item1(llamada.Item2);
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these capture the context and the
        /// AutoInstall setting from before the constructor changes them, for Dispose to restore.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly ContextoPrueba _contexto = new ContextoPrueba();
        /// <summary>
        /// A unique folder per test instance: it holds the database under "data" and the WAV files
        /// from Wav, and is removed in Dispose.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "aoviews-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> _ventanas = new List<Form>();

        public AoViewsTests()
        {
            EntryAssembly.Ensure();
            // Turned off before any control is created, so creating a control cannot install
            // Mono's context over the queue context set on the next line.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_contexto);
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            // The hub is initialized only when no instance exists yet; otherwise the existing
            // instance is reused and joined to this test's provider.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            Programa.Unir(provider, AipServiceHub.Instance);
            // The main window registers the application settings; only the first test does it here.
            if (!IocContainer.Current.ResolveMany<IApplicationSettings>().Any())
                IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
        }

        public void Dispose()
        {
            // Windows are disposed before the hub is released, while the services their
            // controllers use still exist.
            foreach (var ventana in _ventanas)
                ventana.Dispose();
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            // Deletion is best effort: an IOException leaves the folder in place instead of
            // failing the test; other exceptions still propagate.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        private AipServiceHub Hub => AipServiceHub.Instance;

        /// <summary>
        /// xunit runs the test body under its own context, which waits at the end for everything
        /// posted through it; the windows the test builds post to the queue context instead, whose
        /// calls run while the test waits.
        /// </summary>
        private void UsarContextoPrueba() => SynchronizationContext.SetSynchronizationContext(_contexto);

        /// <summary>
        /// Registers the window for disposal, shows it, and processes the messages that Show queued
        /// once, so the window is on screen before the test touches its controls.
        /// </summary>
        private T Mostrar<T>(T ventana) where T : Form
        {
            _ventanas.Add(ventana);
            ventana.Show();
            Application.DoEvents();
            return ventana;
        }

        /// <summary>
        /// Polls every 10 ms or so; each round runs the queued context callbacks and then the
        /// window messages, so asynchronous work started by views and controllers can finish. A
        /// condition that is already true returns at once without pumping; past the limit (10000 ms
        /// by default) the Assert fails the test.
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
        /// Searches all descendants by name; Single throws when the name is missing or appears more
        /// than once, and the cast throws when the control is of another type.
        /// </summary>
        private static T Control<T>(Control padre, string nombre) where T : Control
        {
            return (T)padre.Controls.Find(nombre, true).Single();
        }

        /// <summary>
        /// Writes a 44-byte RIFF/WAVE header and 800 zero bytes of mono 8-bit PCM at 8000 Hz. Read
        /// as data size over byte rate, as AudioLibrary.WavSeconds does, that is 800 / 8000 = 0.1
        /// seconds. The char arrays are ASCII, so each tag takes four bytes, and integers are
        /// written little-endian.
        /// </summary>
        private string Wav(string nombre)
        {
            var path = Path.Combine(_carpeta, nombre);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size, 836, counts everything after its own field: 4 bytes of "WAVE", 24
                // of fmt chunk, 8 of data header and 800 of data.
                w.Write("RIFF".ToCharArray()); w.Write(36 + 800); w.Write("WAVEfmt ".ToCharArray());
                // fmt chunk: size 16, format 1 (PCM), 1 channel, 8000 samples per second, byte
                // rate 8000, block align 1, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(800); w.Write(new byte[800]);
            }
            return path;
        }

        /// <summary>
        /// Stores an event with a level trigger on a digital input of a device the hub does not
        /// report, then opens the events list and checks that it shows the event without raising a
        /// message box.
        /// </summary>
        [Fact]
        public void J47_TheEventsList_ShowsAnEventWhoseTriggerDeviceIsNoLongerKnown()
        {
            UsarContextoPrueba();
            // A MAC not among the device constants above.
            var desconocido = "00A1B2C300FF";
            // Wait blocks until the event is saved, so the list reads it when it loads.
            ServiceLocator.Instancia().Resolve<IEventosStore>("").GuardarAsync(new Evento
            {
                Nombre = "Garaje",
                Activo = true,
                Archivo = Wav("garaje.wav"),
                Disparo = new DisparoEvento { MacDispositivo = desconocido, Tipo = TipoDisparoEvento.Nivel,
                                              Sensor = SensorNameBuilder.CreateName(desconocido, SensorClassNames.DigitalInput + "/board-0", 0) },
                Dispositivos = new[] { DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(true).Create() }
            }).Wait();
            // Number of message boxes the timer found and closed.
            var avisos = 0;
            using (var reloj = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // The WinForms timer ticks on the test thread while EsperarHasta pumps messages,
                // so boxes are seen even if they come up during the wait.
                reloj.Tick += (s, e) =>
                {
                    // Boxes are matched by the form's type name; ToArray copies the forms first
                    // because Close changes OpenForms during the loop.
                    foreach (var aviso in Application.OpenForms.OfType<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        avisos++;
                        aviso.Close();
                    }
                };
                reloj.Start();
                var lista = Mostrar(ServiceLocator.Instancia().Resolve<IDialogNavigator>().ListaEventos(""));
                // Stops at either outcome: a message box or the form's single ListView holding the
                // one stored event.
                EsperarHasta(() => avisos > 0 || lista.Controls.OfType<ListView>().Single().Items.Count == 1);
            }
            Assert.Equal(0, avisos);
        }

        [Fact]
        public void EditorMensaje_RefusesAMessageWithoutDevicesOrAudio_AndSavesAValidOne()
        {
            UsarContextoPrueba();
            // The player is a known device of the database, as the device list leaves it.
            var dataSet = ZenteToProvider.GetInstance().DataSet;
            // The player is added as a known device row and written to the database; AcceptChanges
            // then marks the row unchanged.
            var fila = dataSet.Dispositivos.NewDispositivosRow();
            fila.MAC = Player;
            fila.Nombre = "Recepcion";
            fila.UltimaConexion = DateTime.Now;
            dataSet.Dispositivos.AddDispositivosRow(fila);
            ZenteToProvider.GetInstance().Adaptadores.Manager.UpdateAll(dataSet);
            dataSet.AcceptChanges();
            // The store works on the same data set that now holds the player row.
            var store = new MensajesProgramadosLocales(dataSet, ServiceLocator.Instancia().Resolve<IProgramadosManager>());
            var controller = new EditorMensajeController(store, new ArchivosAudioLocales());
            // The controller holds a new message before it is joined to the view.
            controller.CargarMensajeParaCrearNuevo(new MensajeProgramado());
            var dialog = Mostrar(new EditorMensajeDialog());
            MvcAssembler.Assemble<IEditorMensajeView, EditorMensajeController>(dialog, controller);
            var aceptar = Control<Button>(dialog, "_btAceptar");

            // The user names the message: the devices and the audio are still missing.
            EsperarHasta(() => dialog.Errores.Count > 0);
            // With the name set, only the devices and the audio are missing; keys are ordered so
            // the comparison does not depend on dictionary order.
            Control<TextBox>(dialog, "_txNombre").Text = "Apertura";
            Assert.Equal(new[] { "Acciones", "Audio" }, dialog.Errores.Keys.OrderBy(k => k));
            Assert.False(aceptar.Enabled);

            // With a device but no audio it is still refused.
            dialog.Acciones = new[] { DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(true).Create() };
            // Called after setting the view's property so the controller re-reads the view before
            // its errors are checked.
            controller.RefrescarCambios();
            Assert.Equal(new[] { "Audio" }, dialog.Errores.Keys);
            Assert.False(aceptar.Enabled);

            var audio = Wav("apertura.wav");
            // The WAV path serves as both Id and Path of the audio file.
            dialog.Audio = new ArchivoAudio { Id = audio, Path = audio, Nombre = "apertura.wav", Usos = UsoArchivoAudio.Mensajes };
            controller.RefrescarCambios();
            Assert.Empty(dialog.Errores);
            Assert.True(aceptar.Enabled);

            // The click closes the dialog with OK; the test then saves the controller's message
            // itself and reads it back, and Single requires exactly one stored message.
            aceptar.PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            store.GuardarAsync(controller.Mensaje).Wait();
            var guardado = store.GetMensajesAsync().Result.Single();
            Assert.Equal("Apertura", guardado.Nombre);
            Assert.Equal(audio, guardado.Audio);
            Assert.Equal(Player, guardado.Dispositivos.Single().MAC);
        }

        [Fact]
        public void EdicionProgramacion_ChecksTheWeekdaysAndTheDateOrder()
        {
            UsarContextoPrueba();
            var controller = new EdicionProgramacionController(
                ServiceLocator.Instancia().Resolve<IProgramacionesService>(), ServiceLocator.Instancia().RepositorioDispositivos);
            var dialog = Mostrar((Form)MvcAssembler.BuildForm<IEdicionProgramacionView>(controller));
            // Reads the dialog's private ErrorProvider by reflection to check the message on each
            // control; GetError gives "" for a control without error.
            var errores = (ErrorProvider)typeof(EdicionProgramacionDialog)
                .GetField("_errorProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
            var aceptar = Control<Button>(dialog, "_btAceptar");
            var dias = Control<DayOfWeekPicker>(dialog, "_diasSemanaPicker");
            var fechaInicio = Control<Label>(dialog, "_lbFechaInicioCaption");

            // A valid schedule: a name, every weekday and one action with its devices.
            Control<TextBox>(dialog, "_txDescripcion").Text = "Cierre";
            // One volume change action with this PC as its device, then validated, is enough for
            // the schedule to be accepted.
            controller.CrearAccionCambioVolumen();
            var accion = (AccionCambioVolumen)controller.Acciones.Single().Accion;
            accion.Dispositivos.Add(Dispositivo.EstePc);
            controller.ValidarAccion(accion);
            Assert.True(controller.PuedeAceptar);
            Assert.True(aceptar.Enabled);
            Assert.Equal("", errores.GetError(dias));

            // No weekday.
            controller.DiasSemana = new DayOfWeek[0];
            // An empty weekday set blocks acceptance and puts an error on the picker.
            Assert.False(controller.PuedeAceptar);
            Assert.False(aceptar.Enabled);
            Assert.NotEqual("", errores.GetError(dias));
            controller.DiasSemana = new[] { DayOfWeek.Monday, DayOfWeek.Friday };
            Assert.True(controller.PuedeAceptar);

            // Date limits that end before they start; the order is checked only while limits are on.
            controller.FechaInicio = DateTime.Today.AddDays(5);
            // The end is five days before the start, yet the schedule stays acceptable while
            // HayFechaLimite is off; turning it on then refuses it.
            controller.FechaFin = DateTime.Today;
            Assert.True(controller.PuedeAceptar);
            controller.HayFechaLimite = true;
            Assert.False(controller.PuedeAceptar);
            Assert.NotEqual("", errores.GetError(fechaInicio));
            // An end ten days out is after the start five days out, so acceptance returns and the
            // start label's error is cleared.
            controller.FechaFin = DateTime.Today.AddDays(10);
            Assert.True(controller.PuedeAceptar);
            Assert.Equal("", errores.GetError(fechaInicio));
        }

        [Fact]
        public void J48_EdicionProgramacion_ShowsTheWeekdaysFromMondayToSunday()
        {
            UsarContextoPrueba();
            var anterior = Thread.CurrentThread.CurrentUICulture;
            // The Spanish culture gives one-letter day names; the previous culture is restored in
            // finally so later tests keep their culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es");
            try
            {
                var controller = new EdicionProgramacionController(
                    ServiceLocator.Instancia().Resolve<IProgramacionesService>(), ServiceLocator.Instancia().RepositorioDispositivos);
                var dialog = Mostrar((Form)MvcAssembler.BuildForm<IEdicionProgramacionView>(controller));
                // The day checkboxes of the picker's inner table; ordering them by Left reads them
                // as they appear, expected from Monday to Sunday.
                var dias = Control<TableLayoutPanel>(Control<DayOfWeekPicker>(dialog, "_diasSemanaPicker"), "tableLayoutPanel1").Controls.OfType<CheckBox>();
                Assert.Equal("L M X J V S D", string.Join(" ", dias.OrderBy(c => c.Left).Select(c => c.Text)));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = anterior;
            }
        }

        private ConfiguracionDispositivoDialog AbrirConfiguracion(string mac)
        {
            // The update service works on a virtual file system over this test's temporary folder.
            var actualizaciones = new DeviceUpdateService(Hub.DeviceUpdater, new VirtualFileSystem(_carpeta, true));
            // Dispositivo is set in the initializer, so the controller holds the device before
            // BuildForm creates the dialog.
            var controller = new ConfiguracionDispositivoController(Hub.DeviceControl, actualizaciones, Hub.SPLDeviceRepository)
            {
                Dispositivo = Hub.DeviceControl.DeviceByMac(mac)
            };
            return Mostrar((ConfiguracionDispositivoDialog)MvcAssembler.BuildForm<IConfiguracionDispositivoView>(controller));
        }

        [Fact]
        public void ConfiguracionDispositivo_OffersThePagesOfEachDeviceFamily()
        {
            UsarContextoPrueba();
            // The hub reports devices asynchronously, so the test waits until all seven are known
            // before opening any dialog.
            EsperarHasta(() => new[] { Player, Sonora, Emitter, Microphone, Spl, InputOutput, Gate }.All(m => Hub.DeviceControl.DeviceByMac(m) != null));
            var paginas = new Dictionary<string, Type[]>();
            foreach (var mac in new[] { Player, Sonora, Emitter, Microphone, Spl, InputOutput, Gate })
            {
                var dialog = AbrirConfiguracion(mac);
                var tabs = dialog.Controls.OfType<TelveRel.Winforms.TabControl>().Single();
                // One tab per page controller, each tab's single panel holding that controller's
                // view.
                Assert.Equal(dialog.ControladoresPagina.Length, tabs.TabPages.Count);
                // Each page shows its controller's view.
                foreach (TabPage tab in tabs.TabPages)
                    Assert.NotNull(tab.Controls.OfType<TelveRel.Winforms.Panel>().Single().View);
                Assert.Equal(Hub.DeviceControl.DeviceByMac(mac).Name, dialog.NombreDispositivo);
                // The controller types per MAC, checked against each family below.
                paginas[mac] = dialog.ControladoresPagina.Select(p => p.GetType()).ToArray();
            }

            Assert.Contains(typeof(AudioReceptorController), paginas[Player]);
            Assert.Contains(typeof(SipController), paginas[Player]);
            Assert.Contains(typeof(GeneralController), paginas[Player]);
            Assert.Contains(typeof(EntradasSalidasController), paginas[Player]);
            Assert.Contains(typeof(SonoraGeneralController), paginas[Sonora]);
            Assert.Contains(typeof(SonoraAudioController), paginas[Sonora]);
            Assert.DoesNotContain(typeof(GeneralController), paginas[Sonora]);
            Assert.Contains(typeof(AudioEmisorController), paginas[Emitter]);
            Assert.Contains(typeof(AudioMicrofonoController), paginas[Microphone]);
            Assert.Contains(typeof(AudioSplController), paginas[Spl]);
            Assert.Contains(typeof(EntradasSalidasController), paginas[InputOutput]);
            Assert.Contains(typeof(WebserverController), paginas[Gate]);
            Assert.Contains(typeof(FechaHoraController), paginas[Gate]);
            // Every family has the network and operations pages; only players have the player pages.
            foreach (var tipos in paginas.Values)
            {
                Assert.Contains(typeof(RedDatosController), tipos);
                Assert.Contains(typeof(OperacionesController), tipos);
            }
            foreach (var mac in new[] { Emitter, Microphone, Spl, InputOutput, Gate })
            {
                Assert.DoesNotContain(typeof(AudioReceptorController), paginas[mac]);
                Assert.DoesNotContain(typeof(SipController), paginas[mac]);
            }
        }

        [Fact]
        public void RedDatos_RejectsAnInvalidIp_AndTheDialogShowsItsPage()
        {
            UsarContextoPrueba();
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Player) != null);
            var dialog = AbrirConfiguracion(Player);
            var red = dialog.ControladoresPagina.OfType<RedDatosController>().Single();
            var tabs = dialog.Controls.OfType<TelveRel.Winforms.TabControl>().Single();
            // The first tab is selected before its page is used.
            tabs.SelectedIndex = 0;
            var pagina = (RedDatosPage)red.View;

            pagina.EsDhcp = false;
            // 300 is beyond the 0–255 range of an IPv4 octet, so the page reports an error on Ip.
            pagina.Ip = "192.168.1.300";
            Assert.True(red.HasErrors);
            Assert.NotEmpty(pagina.Errors["Ip"]);

            // Accepting stops on the page with errors and leaves the device as it was.
            var ipAnterior = Hub.DeviceControl.DeviceByMac(Player).Network.IP;
            // Accepting with errors leaves the network page selected, the dialog open and the
            // device's IP unchanged.
            Control<Button>(dialog, "_btAceptar").PerformClick();
            Assert.Same(red, dialog.ControladorSeleccionado);
            Assert.True(dialog.Visible);
            Assert.Equal(ipAnterior, Hub.DeviceControl.DeviceByMac(Player).Network.IP);

            pagina.Ip = "192.168.1.30";
            pagina.MascaraRed = "255.255.255.0";
            pagina.PuertaEnlace = "192.168.1.1";
            Assert.False(red.HasErrors);
            // Errors may keep keys with empty lists, so only entries that still hold messages are
            // counted.
            Assert.Empty(pagina.Errors.Where(e => e.Value.Any()));
        }

        private static int PuertoLibre()
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // caller can bind to it, and at 782 the port serves as an address where nothing
            // listens.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var puerto = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return puerto;
        }

        [Fact]
        public void SeleccionUrl_ChecksAReachableStreamAndPlaylist_AndAnUnreachableAddress()
        {
            UsarContextoPrueba();
            var puerto = PuertoLibre();
            var servidor = new HttpListener();
            servidor.Prefixes.Add($"http://127.0.0.1:{puerto}/");
            servidor.Start();
            // Serves any path ending in ".m3u" as an M3U playlist of two tracks on this same
            // server, and anything else as 1024 zero bytes of audio/mpeg.
            var hilo = new Thread(() =>
            {
                while (servidor.IsListening)
                {
                    HttpListenerContext contexto;
                    // Stopping the listener makes GetContext throw, which ends the thread.
                    try { contexto = servidor.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    var lista = contexto.Request.Url.AbsolutePath.EndsWith(".m3u");
                    var cuerpo = lista
                        ? Encoding.UTF8.GetBytes($"#EXTM3U\nhttp://127.0.0.1:{puerto}/uno.mp3\nhttp://127.0.0.1:{puerto}/dos.mp3\n")
                        : new byte[1024];
                    contexto.Response.ContentType = lista ? "audio/x-mpegurl" : "audio/mpeg";
                    // Write errors are ignored so a client that hangs up does not end the serving
                    // loop.
                    try { contexto.Response.OutputStream.Write(cuerpo, 0, cuerpo.Length); contexto.Response.Close(); } catch (Exception) { }
                }
            }) { IsBackground = true };
            hilo.Start();
            try
            {
                var controller = new SeleccionUrlController();
                var dialog = Mostrar((SeleccionUrlDialog)MvcAssembler.BuildForm<ISeleccionUrlView>(controller));
                var url = Control<TextBox>(dialog, "_txUrl");
                var aceptar = Control<Button>(dialog, "_btAceptar");

                // Sets the address and waits until the result refers to that exact address and the
                // dialog is no longer busy, so a result left from the previous address is not
                // taken for the new one.
                Func<string, IPlaylistInfo> comprobar = direccion =>
                {
                    url.Text = direccion;
                    EsperarHasta(() => controller.Result != null && controller.Result.Url.AbsoluteUri == direccion && !dialog.Ocupado);
                    return controller.Result;
                };

                var radio = comprobar($"http://127.0.0.1:{puerto}/radio");
                Assert.True(radio.EsValido);
                Assert.Equal(UrlContentType.RemoteStream, radio.ContentType);
                Assert.True(dialog.UrlValida);
                Assert.True(aceptar.Enabled);

                var lista = comprobar($"http://127.0.0.1:{puerto}/lista.m3u");
                Assert.True(lista.EsValido);
                Assert.Equal(UrlContentType.RemotePlaylist, lista.ContentType);
                Assert.Equal(2, lista.Pistas.Length);

                // A freshly chosen port with no listener, so the check finds the address
                // unreachable and the dialog refuses it.
                var nadie = comprobar($"http://127.0.0.1:{PuertoLibre()}/radio");
                Assert.False(nadie.EsValido);
                Assert.False(dialog.UrlValida);
                Assert.False(aceptar.Enabled);
            }
            finally
            {
                // Stopping the listener ends the background thread even when an assertion above
                // has failed.
                servidor.Stop();
            }
        }
    }
}
