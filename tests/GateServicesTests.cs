/*
 * Drives the program's gate services end to end inside one test process. The constructor builds a
 * private data file, starts or reuses the AipServiceHub, joins ServiceLocator, writes short WAV
 * files into the gate's files folder and waits until the gate and the player report connected.
 * Tests resolve their services through Servicio and block on tasks with Esperar, which keeps
 * draining the queued SynchronizationContext so callbacks the services post to the UI context
 * still run while the test thread waits. Some tests run their own HttpListener or GateServer on a
 * free loopback port, and WinForms timers answer modal dialogs by setting their DialogResult;
 * Dispose undoes the folders, hub and context.
 */
using System;
using System.Collections.Concurrent;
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
using AoComponents.Controllers.ChannelPlayers;
using AoComponents.Controllers.ListaSucesos;
using AoComponents.Data.Settings;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using AoComponents.Model.Messages;
using AoComponents.Model.Programaciones;
using AoComponents.Model.Sucesos;
using AoComponents.Services;
using AoComponents.Services.ArchivosAudio;
using AoComponents.Services.Auth;
using AoComponents.Services.Eventos;
using AoComponents.Services.Gate;
using AoComponents.Services.Mensajes;
using AoComponents.UI;
using AoComponents.UI.Dialogs;
using AoComponents.Views.Pages.ChannelPlayers;
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;
using Evbeto.AIP.Implementations;
using Stubs.AipDevices;
using Stubs.Gate;
using TelveRel;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// The AIP-GATE jobs (J55-J60) through the program's services as ServiceLocator joins them: the
    /// hub with the device stand-in, whose gate is the Gate stand-in on 127.0.0.1:80 reading the
    /// audio written here into its files folder.
    /// </summary>
    public class GateServicesTests : IDisposable
    {
        /// <summary>
        /// MAC of the gate device: Servicio resolves services for it unless told otherwise, and its
        /// folder under the simulated link's DataFolder receives the test audio.
        /// </summary>
        private const string Gate = "00A1B2C30008";
        /// <summary>
        /// MAC of the player used as the audio destination of stored messages and events; the
        /// constructor also waits for it to connect.
        /// </summary>
        private const string Player = "00A1B2C30001";

        /// <summary>
        /// Only Post is overridden, so posted callbacks pile up in the queue and run only when
        /// Ejecutar drains it, on whichever thread calls it: the test thread inside EsperarHasta,
        /// or a WinForms timer tick.
        /// </summary>
        private class ContextoPrueba : SynchronizationContext
        {
            /// <summary>
            /// A concurrent queue because Post can be called from pool threads while the test
            /// thread is dequeuing.
            /// </summary>
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) => _cola.Enqueue(Tuple.Create(d, state));
            /// <summary>
            /// Loops until the queue is empty, so a callback that posts another callback gets the
            /// second one run in the same call.
            /// </summary>
            public void Ejecutar()
            {
                while (_cola.TryDequeue(out var llamada)) llamada.Item1(llamada.Item2);
            }
        }

        /// <summary>
        /// Kept so Dispose can put back the context that was current on the constructing thread.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        /// <summary>
        /// Kept for Dispose; the constructor turns AutoInstall off so creating WinForms controls
        /// does not replace ContextoPrueba with a WindowsFormsSynchronizationContext.
        /// </summary>
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly ContextoPrueba _contexto = new ContextoPrueba();
        /// <summary>
        /// Each test instance gets its own temp folder (a "N" Guid is 32 hex digits without
        /// dashes), so data files of different runs cannot meet; Dispose deletes it.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "jobs17-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The gate's files folder, set in the constructor once the simulated link exists; the
        /// tests name files relative to it, such as "messages/j17/aviso.wav".
        /// </summary>
        private readonly string _archivosGate;

        public GateServicesTests()
        {
            // Must run before any program code looks up its texts, which needs the entry assembly
            // to be set.
            EntryAssembly.Ensure();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Installed on the constructing thread; EsperarHasta installs it again because the
            // test body may run under another context.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            // The hub is a process-wide instance: it is initialized with the default server
            // configuration only when no earlier construction left one.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            // Needs the hub, so it comes after the hub check; it also makes the dialog navigator
            // when none is registered yet.
            Programa.Unir(provider, AipServiceHub.Instance);
            // Registering only when nothing resolves keeps repeated constructions from adding a
            // second settings instance.
            if (!IocContainer.Current.ResolveMany<IApplicationSettings>().Any())
                IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
            _archivosGate = Path.Combine(SimulatedDeviceLink.Current.DataFolder, Gate);
            // Durations in seconds: 3 s gives 24000 data bytes, 1 s gives 8000, 2 s gives 16000
            // (see Wav).
            Wav(Path.Combine(_archivosGate, "messages", "j17", "aviso.wav"), 3);
            Wav(Path.Combine(_archivosGate, "events", "j17", "timbre.wav"), 1);
            Wav(Path.Combine(_archivosGate, "bgm", "j17", "tema.wav"), 2);
            // The gate has to be connected before any gate service is used; this waits up to the
            // default 15 seconds.
            EsperarHasta(() => AipServiceHub.Instance.DeviceControl.DeviceByMac(Gate)?.IsConnected == true
                               && AipServiceHub.Instance.DeviceControl.DeviceByMac(Player)?.IsConnected == true);
        }

        public void Dispose()
        {
            // Removes only the j17 subfolders written here, leaving the category folders in place.
            foreach (var categoria in new[] { "messages", "events", "bgm" })
            {
                // DirectoryNotFoundException derives from IOException, so a folder already gone
                // does not stop the rest of the cleanup.
                try { Directory.Delete(Path.Combine(_archivosGate, categoria, "j17"), true); } catch (IOException) { }
            }
            // Released before the context is restored, so callbacks it posts while stopping still
            // land in ContextoPrueba.
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            // A folder that cannot be removed is left behind rather than failing the test.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        /// <summary>
        /// Tests pass an empty MAC for the services they need that are not the gate's, such as the
        /// device and channel repositories.
        /// </summary>
        private static T Servicio<T>(string mac = Gate) => ServiceLocator.Instancia().Resolve<T>(mac);

        private void EsperarHasta(Func<bool> condicion, int milisegundos = 15000)
        {
            // xunit runs the test body under its own context, which waits at the end for all that
            // was posted through it; what runs while the test waits posts to the queue instead.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            // Measured from the first check; each round asserts first, so a condition still false
            // after the limit fails with "timed out".
            var reloj = Stopwatch.StartNew();
            // A condition already true returns at once, without draining the queue or pumping
            // messages.
            while (!condicion())
            {
                Assert.True(reloj.ElapsedMilliseconds < milisegundos, "timed out");
                // Runs what the services posted, then lets WinForms handle its messages so timers
                // fire and dialogs respond.
                _contexto.Ejecutar();
                Application.DoEvents();
                // With 20 ms pauses, the 15000 ms default allows at most about 750 rounds.
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits for a task while running what it posts to the test's UI context.
        /// </summary>
        private T Esperar<T>(System.Threading.Tasks.Task<T> tarea)
        {
            // Polls rather than blocking on the task, since its continuation may need the queued
            // context to run before it can finish.
            EsperarHasta(() => tarea.IsCompleted);
            // The task is complete here, so Result does not block; a faulted task throws an
            // AggregateException.
            return tarea.Result;
        }

        private void Esperar(System.Threading.Tasks.Task tarea)
        {
            EsperarHasta(() => tarea.IsCompleted);
            // Wait does not block here but rethrows a failure wrapped in an AggregateException,
            // which callers unwrap with GetBaseException.
            tarea.Wait();
        }

        private static void Wav(string path, int seconds)
        {
            // Creates the category and j17 folders as needed.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size is everything after its own 8 bytes: 36 bytes of header plus the
                // data, e.g. 36 + 24000 = 24036 for 3 seconds.
                w.Write("RIFF".ToCharArray()); w.Write(36 + 8000 * seconds); w.Write("WAVEfmt ".ToCharArray());
                // Format chunk of 16 bytes: PCM (1), one channel, 8000 samples per second, 8000
                // bytes per second, 1-byte blocks, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                // The data chunk holds 8000 one-byte samples per second of length.
                w.Write("data".ToCharArray()); w.Write(8000 * seconds); w.Write(new byte[8000 * seconds]);
            }
        }

        /// <summary>
        /// The player as a destination with audio on, as the stored messages and events are
        /// expected to keep it.
        /// </summary>
        private static DeviceWithActions Destino() => DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(true).Create();

        [Fact]
        public void J55_AGateMessageInTheOccurrences_EndsWhenCancelledThere_AndStopsOnTheGate()
        {
            // The scheduled messages of the gate's own API client.
            var mensajes = Servicio<IAipGateClient>().ScheduledMessages;
            // StartAt is the current time in whole seconds minus 10 and the message repeats every
            // 12 s on all days, so it is already due; e.g. at 10:00:05.7 it starts at 09:59:55.
            var creado = Esperar(mensajes.CreateNew(new NewScheduledMessage
            {
                Name = "Cierre", FileId = "messages/j17/aviso.wav", StartAt = TimeSpan.FromSeconds(Math.Floor(DateTime.Now.TimeOfDay.TotalSeconds) - 10), RepeatEach = TimeSpan.FromSeconds(12),
                DaysOfWeek = (DayOfWeek[])Enum.GetValues(typeof(DayOfWeek)),
                Actions = new[] { new Evbeto.AIP.GateApiClient.DeviceActions { Mac = Player, Relays = new int[0], Audio = true } }
            }));
            // The message is deleted from the gate whatever the assertions do.
            try
            {
                ScheduledMessage activo = null;
                // Polls the gate's active list until the new id appears; the assignment inside the
                // lambda keeps the found message for the occurrence.
                EsperarHasta(() => (activo = Esperar(mensajes.GetAllActive()).SingleOrDefault(m => m.Id == creado.Id)) != null);
                // The occurrence of a gate's playing message, as the occurrences window makes it.
                var suceso = new SucesoInstantaneoGateController("Gate", Servicio<IAipGateServerEventsHub>(), mensajes, activo, ServiceLocator.Instancia().Resolve<IAuthService>());
                Assert.Equal(EstadoSuceso.Activo, suceso.Estado);
                Assert.Equal("Gate", suceso.Fuente);
                // The cancel below is observed through the event stream, so the test waits until
                // the hub is streaming.
                EsperarHasta(() => Servicio<IAipGateServerEventsHub>().IsStreaming);

                // With the protection on, a cancel whose password is not given leaves it playing.
                var proteccion = ServiceLocator.Instancia().Resolve<IAuthConfiguration>();
                // With the protection enabled, Cancelar has to ask for the password.
                proteccion.EnableAuth("clave");
                var reloj = new System.Windows.Forms.Timer { Interval = 100 };
                // Every 100 ms any visible password dialog is cancelled; the timer ticks on the UI
                // thread, also inside a modal dialog's message loop.
                reloj.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<PasswordInputDialog>().Where(f => f.Visible).ToArray()) f.DialogResult = DialogResult.Cancel; };
                reloj.Start();
                try
                {
                    suceso.Cancelar();
                }
                finally
                {
                    // Disposed and the protection disabled whatever happens, so the second
                    // Cancelar runs without a password request.
                    reloj.Dispose();
                    proteccion.DisableAuth();
                }
                // Gives a stop request, had one been sent, time to reach the gate before checking
                // the message is still active.
                Thread.Sleep(1000);
                Assert.Equal(EstadoSuceso.Activo, suceso.Estado);
                Assert.Contains(Esperar(mensajes.GetAllActive()), m => m.Id == creado.Id);

                // With the protection off, this cancel goes through; the state becomes Completado
                // only once the gate's end is seen.
                suceso.Cancelar();
                EsperarHasta(() => suceso.Estado == EstadoSuceso.Completado);
                Assert.Empty(Esperar(mensajes.GetAllActive()));
            }
            finally
            {
                // Deleted even after a failure, so the gate keeps no test message.
                Esperar(mensajes.Delete(creado.Id));
            }
        }

        [Fact]
        public void J55_AGateMessageEnds_WhenItsEndFollowsAnEventOverOneKilobyte()
        {
            // A private listener, so the gate's event stream can be written by hand.
            var puerto = LibrePuerto();
            var gate = new HttpListener();
            gate.Prefixes.Add($"http://127.0.0.1:{puerto}/");
            gate.Start();
            // A gate's api/sse (the Gate stand-in's frames stay under 1 KB): a folder's change listing
            // its many files, one frame over 1 KB, then the end of the message.
            gate.GetContextAsync().ContinueWith(t =>
            {
                // 60 names of 25 characters each, joined by 59 commas: 1559 characters, well over
                // 1 KB in one frame.
                var archivos = string.Join(",", Enumerable.Range(1, 60).Select(i => $"messages/j17/aviso-{i:00}.wav"));
                // Two server-sent-event frames, each ended by a blank line: the oversized folder
                // change, then the completion of message "7".
                var frames = Encoding.UTF8.GetBytes($"id: 1\ndata: {{\"topic\":\"folders\",\"name\":\"changed\",\"data\":\"{archivos}\"}}\n\n"
                                                    + "id: 2\ndata: {\"topic\":\"messages/scheduled\",\"name\":\"completed\",\"data\":\"7\"}\n\n");
                t.Result.Response.ContentType = "text/event-stream";
                // The response is flushed but left open, so the occurrence can only end through
                // the "completed" frame, not through the end of the stream.
                t.Result.Response.SendChunked = true;
                t.Result.Response.OutputStream.Write(frames, 0, frames.Length);
                t.Result.Response.OutputStream.Flush();
            });
            // What the client posts runs on the test's UI context, as on the program's UI thread.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            try
            {
                // The gate's event hub as its provider builds it, on a client of that gate.
                var cliente = new AipGateClient(new ApiConnection(new Uri($"http://127.0.0.1:{puerto}/"), new InMemoryCredentialsProvider(Credentials.Anonymous)));
                // The gate's connected state comes from the program's device control, resolved
                // with an empty MAC.
                var eventos = new AipGateServerEventsHub(cliente.ServerEventsHub, GateConnectedObservable.CreateForWebserverListening(Servicio<IDeviceControl>(""), Gate));
                // Id "7" matches the data of the completion frame; no auth service is given.
                var suceso = new SucesoInstantaneoGateController("Gate", eventos, cliente.ScheduledMessages, new ScheduledMessage { Id = "7", Name = "Cierre" }, null);
                EsperarHasta(() => suceso.Estado == EstadoSuceso.Completado);
            }
            finally
            {
                // Closing the listener also ends the pending response.
                gate.Close();
            }
        }

        [Fact]
        public void J56_TheLoginAsksOncePerGate_RemembersTheUser_AndAsksAgainAfterARefusal()
        {
            var puerto = LibrePuerto();
            // A gate that accepts only user "admin" with password "clave".
            var gate = new GateServer("127.0.0.1", puerto, _carpeta, "admin", "clave");
            gate.Start();
            // Records the user name each login dialog showed when it opened.
            var dialogos = new ConcurrentQueue<string>();
            // The first answer is wrong and the second right; with both used, the responder leaves
            // any further dialog unanswered, which would make the waits time out.
            var claves = new ConcurrentQueue<string>(new[] { "mala", "clave" });
            EventHandler responder = (s, e) =>
            {
                // Only a visible dialog not yet answered, so one dialog is never answered twice.
                var login = Application.OpenForms.OfType<LoginDialog>().FirstOrDefault(f => f.Visible && f.DialogResult == DialogResult.None);
                if (login == null || !claves.TryDequeue(out var clave)) return;
                dialogos.Enqueue(login.UserName);
                login.UserName = "admin";
                login.Password = clave;
                // Asks the dialog to remember the user, which the next dialog is expected to show.
                login.GuardarUsuario = true;
                login.DialogResult = DialogResult.OK;
            };
            // A shown main form is open while the login dialogs come up.
            var principal = new Form();
            principal.Show();
            var reloj = new System.Windows.Forms.Timer { Interval = 100 };
            reloj.Tick += responder;
            reloj.Start();
            try
            {
                var uri = new Uri($"http://127.0.0.1:{puerto}/");
                var device = AipServiceHub.Instance.DeviceControl.DeviceByMac(Gate);
                // The credentials come from the program's provider for that device and address,
                // which shows the login dialog.
                var client = new AipGateClient(new ApiConnection(uri, new GateCredentialsProvider(device, uri)));

                var refused = client.Events.GetAll();
                EsperarHasta(() => refused.IsCompleted);
                // The first call sends "mala", so the gate refuses it and the failure surfaces as
                // AuthorizationException.
                Assert.IsType<AuthorizationException>(refused.Exception.GetBaseException());

                // This call asks again and sends "clave"; the following call must get through
                // without a third dialog.
                var accepted = client.Events.GetAll();
                EsperarHasta(() => accepted.IsCompleted);
                Assert.Empty(accepted.Result);
                var again = client.ScheduledMessages.GetAll();
                EsperarHasta(() => again.IsCompleted);
                Assert.Empty(again.Result);
                // Two dialogs: the second after the 401, with the user name of the first.
                Assert.Equal(new[] { "admin" }, dialogos.Skip(1));
            }
            finally
            {
                // Timer, form and gate go away whatever the assertions do.
                reloj.Dispose();
                principal.Dispose();
                gate.Stop();
            }
        }

        [Fact]
        public void J57_AGateStoresScheduledMessages_WithAudioFromItsFiles()
        {
            var store = Servicio<IMensajesProgramadosStore>();
            // Looks up the file by its path on the gate; Single requires exactly one match.
            var audio = Esperar(Servicio<IArchivosAudioProvider>().GetArchivosAudioAsync("messages/j17/aviso.wav")).Single();
            // A file under messages is offered for messages.
            Assert.True(audio.Usos.HasFlag(UsoArchivoAudio.Mensajes));
            var mensaje = new MensajeProgramado { Nombre = "Apertura", Audio = audio.Id, Inicio = new TimeSpan(9, 0, 0), Dias = new[] { DiasSemana.Lunes }, Dispositivos = new[] { Destino() } };

            Esperar(store.GuardarAsync(mensaje));
            // Found again by name, so this reads what the gate stored rather than the object sent.
            var guardado = Esperar(store.GetMensajesAsync()).Single(m => m.Nombre == "Apertura");
            try
            {
                // The gate keeps the audio as its path relative to its files folder.
                Assert.Equal("messages/j17/aviso.wav", guardado.Audio);
                Assert.Equal(new TimeSpan(9, 0, 0), guardado.Inicio);
                Assert.True(guardado.Dispositivos.Single(d => d.MAC == Player).UseAudio());
            }
            finally
            {
                // Removed whatever the assertions do.
                Esperar(store.BorrarAsync(guardado.ID));
            }
        }

        [Fact]
        public void J58_AGateStoresSensorEvents_OnAPlayersAndAnIoModulesInputs()
        {
            var store = Servicio<IEventosStore>();
            // The event audio written by the constructor under events.
            var audio = Esperar(Servicio<IArchivosAudioProvider>().GetArchivosAudioAsync("events/j17/timbre.wav")).Single();
            var evento = new Evento
            {
                Nombre = "Puerta", Archivo = audio.Id, TipoFuente = TipoFuenteEvento.ArchivoAudio, Calidad = Calidad.Alta,
                Disparo = new DisparoEvento { MacDispositivo = Player, Sensor = "aip/" + Player + "/digital/input/1", Tipo = TipoDisparoEvento.Nivel },
                Dispositivos = new[] { Destino() }
            };

            Esperar(store.GuardarAsync(evento));
            var guardado = Esperar(store.GetEventosAsync()).Single(e => e.Nombre == "Puerta");
            try
            {
                Assert.Equal("events/j17/timbre.wav", guardado.Archivo);
                Assert.Equal("aip/" + Player + "/digital/input/1", guardado.Disparo.Sensor);
                Assert.True(guardado.Dispositivos.Single().UseAudio());
            }
            finally
            {
                Esperar(store.BorrarAsync(guardado.ID));
            }

            // An I/O module's input, by the name the hub gives it (as the event editor offers it):
            // the gate keeps its index, here the third input of the first board.
            const string Puertas = "00A1B2C30007";
            // The I/O module must be connected before its sensor list is read.
            EsperarHasta(() => AipServiceHub.Instance.DeviceControl.DeviceByMac(Puertas)?.IsConnected == true);
            // ElementAt(2) takes the third digital input of the hub's list.
            var entrada = AipServiceHub.Instance.DeviceControl.GetSensorServiceForDevice(Puertas).Sensors
                .Where(s => s.Type == Evbeto.AIP.IO.Sensors.SensorType.DigitalInput).ElementAt(2).Name;
            evento.Nombre = "Portal";
            evento.Disparo = new DisparoEvento { MacDispositivo = Puertas, Sensor = entrada, Tipo = TipoDisparoEvento.Nivel };
            Esperar(store.GuardarAsync(evento));
            var portal = Esperar(store.GetEventosAsync()).Single(e => e.Nombre == "Portal");
            try
            {
                // The third input is stored with index 2, counting from zero.
                Assert.Equal("aip/" + Puertas + "/digital/input/2", portal.Disparo.Sensor);
                // With the stored id the next save changes that event instead of adding one.
                evento.ID = portal.ID;
                evento.Nombre = "Portal norte";
                Esperar(store.GuardarAsync(evento));
                Assert.Equal("Portal norte", Esperar(store.GetEventosAsync()).Single(e => e.ID == portal.ID).Nombre);
            }
            finally
            {
                Esperar(store.BorrarAsync(portal.ID));
            }
            // Checked after the delete in finally, so a failed delete shows up here.
            Assert.DoesNotContain(Esperar(store.GetEventosAsync()), e => e.ID == portal.ID);
        }

        /// <summary>
        /// J58: Space typed in a new gate event before any click reaches Aceptar, which the load has
        /// disabled (Mono leaves the focus on it), and a disabled Aceptar takes nothing.
        /// </summary>
        [Fact]
        public void J58_SpaceInANewGateEventBeforeAnyClick_DoesNotPressTheDisabledAceptar()
        {
            Exception error = null;
            // Records an exception the dialog throws on the UI thread.
            ThreadExceptionEventHandler registrar = (s, e) => error = e.Exception;
            var pulsaciones = 0;
            var ticks = 0;
            // Starts true, so it reads false only if the tick saw Aceptar disabled.
            var habilitado = true;
            var reloj = new System.Windows.Forms.Timer { Interval = 200 };
            reloj.Tick += (s, e) =>
            {
                // Ticks run while NuevoEvento holds the test thread, so the queued callbacks are
                // drained here.
                _contexto.Ejecutar();
                var dialogo = Application.OpenForms.OfType<AoComponents.Views.EdicionEventoDialog>().SingleOrDefault(f => f.Visible);
                if (dialogo == null) return;
                // Found by control name, so renaming _btAceptar breaks this test.
                var aceptar = (Button)dialogo.Controls.Find("_btAceptar", true).Single();
                if (pulsaciones == 0)
                {
                    // Once the load has checked the empty event.
                    if (aceptar.Enabled && ++ticks < 25) return;
                    habilitado = aceptar.Enabled;
                    // Adding 100 per click makes any click visible as a count above 100, apart
                    // from the phase mark set next.
                    aceptar.Click += (o, a) => pulsaciones += 100;
                    // Marks that the key has been sent; later ticks only wait for the click or the
                    // limit.
                    pulsaciones = 1;
                    // Typed on the keyboard (xdotool) with the pointer over the dialog.
                    var centro = dialogo.PointToScreen(new System.Drawing.Point(dialogo.ClientSize.Width / 2, dialogo.ClientSize.Height / 2));
                    // Moves the pointer to the dialog's centre, waits 0.3 s, then types Space.
                    Process.Start("xdotool", $"mousemove {centro.X} {centro.Y} sleep 0.3 key space");
                }
                else if (pulsaciones > 100 || ++ticks > 50)
                {
                    // Stopped before the Cancelar click, so no later tick touches the closing
                    // dialog.
                    reloj.Stop();
                    ((Button)dialogo.Controls.Find("_btCancelar", true).Single()).PerformClick();
                }
            };
            Application.ThreadException += registrar;
            reloj.Start();
            try
            {
                // The timer runs while this call is in progress and ends the dialog through
                // _btCancelar.
                new ListaEventosController(Servicio<IArchivosAudioProvider>(), Servicio<IEventosStore>(), null).NuevoEvento();
            }
            finally
            {
                reloj.Dispose();
                Application.ThreadException -= registrar;
            }
            // Any exception caught from the UI thread fails the test first.
            Assert.Null(error);
            Assert.False(habilitado);
            Assert.True(pulsaciones > 100, "Space did not reach Aceptar");
        }

        [Fact]
        public void J59_AGateStoresScenes_WithItsOwnChannelPicker_AndKnowsTheChannelsTheyUse()
        {
            var servicio = Servicio<IProgramacionesService>();
            // A gate's schedule takes its pickers from the gate: only the channel the gate sends.
            var editor = new EdicionProgramacionController(servicio, Servicio<IRepositorioDispositivos>(""));
            Assert.Equal(Gate, editor.ServerMac);
            // Built from the program-wide service, the editor has no server MAC.
            Assert.Equal("", new EdicionProgramacionController(Servicio<IProgramacionesService>(""), Servicio<IRepositorioDispositivos>("")).ServerMac);
            // Single requires exactly one channel generated by the gate.
            var canal = Servicio<IRepositorioCanales>("").Canales.Single(c => c.MacGeneradora == Gate);

            var programacion = new ProgramacionAcciones { Descripcion = "Noche", Inicio = new TimeSpan(22, 0, 0), DiasSemana = new[] { DayOfWeek.Friday }, Activado = true };
            var receptor = Servicio<IRepositorioDispositivos>("").DispositivoByMac(Player);
            // Switches the player to the gate's channel at 22:00 on Fridays.
            programacion.Acciones.Add(new AccionCambioCanal(canal, new[] { receptor }));
            Esperar(servicio.CrearNuevaAsync(programacion));
            var guardada = Esperar(servicio.GetProgramaciones()).Single(p => p.Descripcion == "Noche");
            try
            {
                Assert.Equal(new TimeSpan(22, 0, 0), guardada.Inicio);
                // The channel used by the action is known as used; a new random Guid is not.
                Assert.True(Esperar(servicio.EsCanalDeAccion(canal.Id)));
                Assert.False(Esperar(servicio.EsCanalDeAccion(Guid.NewGuid())));
            }
            finally
            {
                // Deleted whatever the assertions do.
                Esperar(servicio.BorrarAsync(guardada));
            }
        }

        [Fact]
        public void J60_AGateFolderBecomesAChannelPlayer_FromTheFolderPage()
        {
            var client = Servicio<IAipGateClient>();
            var controller = new FolderPlayersController(client, AipServiceHub.Instance.DeviceControl.DeviceByMac(Gate));
            var pagina = new FolderPlayersPage();
            // An empty folder for the second part; finally deletes it.
            Directory.CreateDirectory(Path.Combine(_archivosGate, "bgm", "j17vacia"));
            var ventana = new Form();
            ventana.Controls.Add(pagina);
            ventana.Show();
            // Assembled after the window is shown, so the page's handles exist when the controller
            // starts filling it.
            MvcAssembler.Assemble<IFolderPlayersView, FolderPlayersController>(pagina, controller);
            var lista = (ListView)pagina.Controls.Find("_listaCarpetas", true).Single();
            var activar = (Button)pagina.Controls.Find("_btActivar", true).Single();
            try
            {
                // Waits for the listing and for the page to finish loading before touching the
                // selection.
                EsperarHasta(() => lista.Items.Cast<ListViewItem>().Any(i => i.Text == "j17") && !pagina.Ocupado);
                // With nothing selected, the activate button is hidden.
                Assert.False(activar.Visible);
                lista.Items.Cast<ListViewItem>().Single(i => i.Text == "j17").Selected = true;
                EsperarHasta(() => activar.Visible && !pagina.Ocupado);

                activar.PerformClick();
                // The page shows the new player once it is listed with the folder's path as
                // source.
                EsperarHasta(() => pagina.Reproductores.Any(p => p.Source == "bgm/j17"));
                // The gate itself reports the player as playing a folder.
                Assert.Equal(ChannelSourceType.Folder, Esperar(client.ChannelPlayers.GetAll()).Single(p => p.Source == "bgm/j17").SourceType);

                // The player of an empty folder plays no track: it is listed by its name.
                EsperarHasta(() => lista.Items.Cast<ListViewItem>().Any(i => i.Text == "j17vacia") && !pagina.Ocupado);
                lista.Items.Cast<ListViewItem>().Single(i => i.Text == "j17vacia").Selected = true;
                EsperarHasta(() => activar.Visible && !pagina.Ocupado);
                activar.PerformClick();
                EsperarHasta(() => lista.Items.Cast<ListViewItem>().Any(i => i.Text == "j17vacia" && i.Tag is ChannelPlayer));
            }
            finally
            {
                // Deactivates every player whose source starts with bgm/j17, which covers the
                // j17vacia one too.
                foreach (var player in Esperar(client.ChannelPlayers.GetAll()).Where(p => p.Source.StartsWith("bgm/j17")))
                    Esperar(client.ChannelPlayers.Deactivate(player.Id));
                ventana.Dispose();
                Directory.Delete(Path.Combine(_archivosGate, "bgm", "j17vacia"), true);
            }
        }

        [Fact]
        public void DevicesPanel_KeepsADevicesAudio_WhenTheSelectionMovesAway()
        {
            var ventana = new Form();
            // The audio checkbox has to be enabled for the test to click it.
            var panel = new AoConfiguradorDispositivos { Dock = DockStyle.Fill, ReproducirAudioCheckBoxEnabled = true };
            ventana.Controls.Add(panel);
            ventana.Show();
            // Starts with audio off, so the checkbox is what turns it on.
            var destino = DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(false).Create();
            panel.Dispositivos.Add(destino);
            var grid = (DataGridView)panel.Controls.Find("_dispositivosGrid", true).Single();
            var audio = (CheckBox)panel.Controls.Find("_chkReproducirAudio", true).Single();
            try
            {
                grid.Rows[0].Selected = true;
                // Changing the checkbox with the row selected sets the device's audio.
                audio.Checked = true;
                Assert.True(destino.UseAudio());

                // Clearing the selection and pumping messages must not write the checkbox back to
                // the device.
                grid.ClearSelection();
                Application.DoEvents();
                Assert.True(destino.UseAudio());
            }
            finally
            {
                ventana.Dispose();
            }
        }

        [Fact]
        public void GateStores_TellARefusedLogin_FromAGateThatStopsAnswering()
        {
            var puerto = LibrePuerto();
            var gate = new GateServer("127.0.0.1", puerto, _carpeta, "admin", "clave");
            gate.Start();
            var repositorio = Servicio<IRepositorioDispositivos>("");
            var uri = new Uri($"http://127.0.0.1:{puerto}/");
            try
            {
                // A wrong password against a running gate.
                var refused = new EventosAipGate(new AipGateClient(new ApiConnection(uri, new InMemoryCredentialsProvider(new Credentials("admin", "mala")))), repositorio);
                // Esperar rethrows an AggregateException; GetBaseException gives the store's own
                // exception.
                var denied = Assert.IsType<EventosStoreException>(Assert.ThrowsAny<Exception>(() => Esperar(refused.GetEventosAsync())).GetBaseException());
                Assert.Equal(EventosStoreError.AccessDenied, denied.Error);
            }
            finally
            {
                // Stopped first, so the second store reaches a port with no one listening.
                gate.Stop();
            }
            var gone = new MensajesProgramadosAipGate(new AipGateClient(new ApiConnection(uri, new InMemoryCredentialsProvider(Credentials.Anonymous))), repositorio);
            var silent = Assert.IsType<MensajesStoreException>(Assert.ThrowsAny<Exception>(() => Esperar(gone.GetMensajesAsync())).GetBaseException());
            // A gate that does not answer is told apart from a refused login by the error kind.
            Assert.Equal(MensajesStoreError.NoResponse, silent.Error);
        }

        private static int LibrePuerto()
        {
            // Port 0 lets the system choose a free port, read back from the bound endpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopped so the port is free for the listener the test starts on it.
            listener.Stop();
            return port;
        }
    }
}
