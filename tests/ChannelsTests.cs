/*
 * Exercises channel creation, the player windows, permanent channels and the playlist library end
 * to end, driving real forms and the service hub and asserting on both the windows and the data
 * behind them. Each test first switches to a queue-based synchronization context, then creates
 * channels through MusicStreamCreator and waits for them with EsperarHasta, which drains that
 * queue and pumps WinForms messages until a condition holds or ten seconds pass. Modal dialogs are
 * answered by WinForms timers armed beforehand with AlAbrirse, because the click that opens a
 * dialog blocks until it closes. The constructor swaps the service container's private registries
 * and the ServiceLocator singleton for fresh ones, and Dispose puts the previous ones back.
 * Rearrancar releases the hub and reloads the same database to check what permanent channels keep
 * across a restart.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Data.Settings;
using AoComponents.Services;
using AoComponents.Views;
using AoComponents.Views.ListaDispositivos;
using DorteVik;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;
using TelveRel;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// Channels, their players and the playlists, with the services joined as the
    /// program joins them (ZenteToProvider on a temporary database, the hub with the device
    /// stand-in, ServiceLocator); the windows are shown under Xvfb and the test thread pumps them.
    /// </summary>
    [Collection("Device network")]
    public class ChannelsTests : IDisposable
    {
        /// <summary>
        /// MAC of the device that the tests join to channels, drag onto players and look up with
        /// DeviceByMac.
        /// </summary>
        private const string Player = "00A1B2C30001";

        /// <summary>
        /// The test thread's UI context, as in AoViewsTests: what the hub posts runs while the test waits.
        /// </summary>
        private class ContextoPrueba : SynchronizationContext
        {
            /// <summary>
            /// Callbacks posted from any thread, kept until the test thread drains them.
            /// </summary>
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Only Post is overridden, so hub work posted here waits in the queue until Ejecutar
            /// runs on the test thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _cola.Enqueue(Tuple.Create(d, state));

            /// <summary>
            /// Drains until the queue is empty, so callbacks posted by a callback during the drain
            /// also run in the same call.
            /// </summary>
            public void Ejecutar()
            {
                while (_cola.TryDequeue(out var llamada))
                    llamada.Item1(llamada.Item2);
            }
        }

        /// <summary>
        /// Records every AipStream published through the event aggregator, so a test can check
        /// which channel a view asked to open.
        /// </summary>
        private class Receptor : IHandle<AipStream>
        {
            public readonly List<AipStream> Recibidos = new List<AipStream>();

            public void Handle(AipStream message) => Recibidos.Add(message);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this captures the context that
        /// was current before the queue context replaces it.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        /// <summary>
        /// Captured so Dispose can restore it after the constructor turns automatic installation
        /// off.
        /// </summary>
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly ContextoPrueba _contexto = new ContextoPrueba();
        /// <summary>
        /// Each test instance gets its own temporary folder, holding the database and the WAV
        /// files, under a random 32-hex-digit GUID name.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "jobs14-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Windows opened through Mostrar, or added inside AlAbrirse handlers; Dispose disposes
        /// each of them.
        /// </summary>
        private readonly List<Form> _ventanas = new List<Form>();
        /// <summary>
        /// The two private fields holding the container's registrations, read by reflection on the
        /// runtime type of IocContainer.Current.
        /// </summary>
        private static readonly FieldInfo[] Registros = new[] { "_container", "_resolvers" }.Select(c => IocContainer.Current.GetType().GetField(c, BindingFlags.Instance | BindingFlags.NonPublic)).ToArray();
        /// <summary>
        /// The static singleton behind ServiceLocator.Instancia(); setting it to null makes the
        /// next call build a new locator.
        /// </summary>
        private static readonly FieldInfo Locator = typeof(ServiceLocator).GetField("s_instancia", BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// Snapshot of the registries from before this test, taken at construction so Dispose can
        /// put them back in order.
        /// </summary>
        private readonly object[] _registrosPrevios = Registros.Select(r => r.GetValue(IocContainer.Current)).ToArray();
        private readonly object _locatorPrevio = Locator.GetValue(null);

        /// <summary>
        /// Turns off WindowsFormsSynchronizationContext.AutoInstall before setting the queue
        /// context; with it on, creating a form could install a WinForms context over the queue
        /// one.
        /// </summary>
        public ChannelsTests()
        {
            // Must run before the services start, ahead of any form or hub call.
            EntryAssembly.Ensure();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_contexto);
            Directory.CreateDirectory(_carpeta);
            // The database lives under the per-test folder, so Rearrancar can reopen the same data
            // path later.
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            Iniciar();
        }

        /// <summary>
        /// The hub and the services, as the program's start makes them. The service container and
        /// ServiceLocator are built once per process, with the hub and the database of that time,
        /// so a start here gives them empty registries (the other tests' are put back at the end).
        /// </summary>
        private void Iniciar()
        {
            // The hub is created only when none exists; after a Release, as in Rearrancar, this
            // builds it again.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            // Replaces each registry field with a new, empty instance of its declared type, so the
            // registrations made below are the only ones present.
            foreach (var registro in Registros)
                registro.SetValue(IocContainer.Current, Activator.CreateInstance(registro.FieldType));
            // Without clearing the singleton, ServiceLocator.Instancia() would keep the locator
            // built against the previous hub and database.
            Locator.SetValue(null, null);
            // Joins the data provider and the hub as the program's start does; this runs after the
            // registries are emptied so its registrations land in the new ones.
            Programa.Unir(ZenteToProvider.GetInstance(), AipServiceHub.Instance);
            // Registered after Unir, on the emptied container.
            IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
        }

        /// <summary>
        /// Order matters: windows go first while the hub still runs, then the hub is released and
        /// its state written, and only then are the context, the registries and the locator
        /// restored.
        /// </summary>
        public void Dispose()
        {
            foreach (var ventana in _ventanas)
                ventana.Dispose();
            AipServiceHub.Instance?.Release();
            // The permanent channels' state is written on the thread pool when the hub is released.
            Thread.Sleep(500);
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            for (var i = 0; i < Registros.Length; i++)
                Registros[i].SetValue(IocContainer.Current, _registrosPrevios[i]);
            Locator.SetValue(null, _locatorPrevio);
            // The folder may still be held open; an IOException here is ignored so cleanup doesn't
            // fail the test.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        /// <summary>
        /// xunit runs the test body under its own context, which waits at the end for everything
        /// posted through it; the body runs under the queue context instead, as in AoViewsTests.
        /// </summary>
        private void UsarContextoPrueba() => SynchronizationContext.SetSynchronizationContext(_contexto);

        /// <summary>
        /// Read on each use, so after Rearrancar it returns the new hub's stream control.
        /// </summary>
        private IAudioStreamControl Streams => AipServiceHub.Instance.AudioStreamControl;

        /// <summary>
        /// Shows the form, records it for Dispose, and processes pending messages once so it is
        /// laid out before the test reads its controls.
        /// </summary>
        private T Mostrar<T>(T ventana) where T : Form
        {
            _ventanas.Add(ventana);
            ventana.Show();
            Application.DoEvents();
            return ventana;
        }

        /// <summary>
        /// Polls the condition every 10 ms for up to ten seconds; each pass runs queued hub
        /// callbacks and WinForms messages, which is what lets asynchronous work finish on the test
        /// thread. CallerLineNumber fills in where in the test the wait sits, so a timeout shows
        /// which wait failed.
        /// </summary>
        private void EsperarHasta(Func<bool> condicion, [System.Runtime.CompilerServices.CallerLineNumber] int linea = 0)
        {
            var reloj = Stopwatch.StartNew();
            while (!condicion())
            {
                Assert.True(reloj.ElapsedMilliseconds < 10000, "timed out at line " + linea);
                _contexto.Ejecutar();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Searches the whole control tree by name; Single throws when no control or more than one
        /// control matches.
        /// </summary>
        private static T Control<T>(Control padre, string nombre) where T : Control
        {
            return (T)padre.Controls.Find(nombre, true).Single();
        }

        /// <summary>
        /// Calls a non-public instance method, walking up base types until one declares it, since
        /// GetMethod with these flags does not return private methods inherited from a base.
        /// </summary>
        private static object Llamar(object objeto, string metodo, params object[] argumentos)
        {
            var tipo = objeto.GetType();
            while (tipo.GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic) == null)
                tipo = tipo.BaseType;
            return tipo.GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objeto, argumentos);
        }

        /// <summary>
        /// Runs accion on the next window of type T shown while the test is inside a modal loop
        /// (a WinForms timer ticks in that loop).
        /// </summary>
        private static void AlAbrirse<T>(Action<T> accion, Func<Form, bool> filtro = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread's message loop, including the loop a modal
            // dialog runs, so the handler can reach a dialog while the test is blocked in
            // ShowDialog.
            var reloj = new System.Windows.Forms.Timer { Interval = 100 };
            reloj.Tick += (s, e) =>
            {
                // Takes the most recently opened visible form of type T that passes the filter;
                // until one appears each tick returns and the timer keeps going.
                var ventana = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (filtro == null || filtro(f)));
                if (ventana == null) return;
                // Stopped and disposed before the action, so it acts once and a dialog the action
                // opens isn't picked up by this same timer.
                reloj.Stop();
                reloj.Dispose();
                accion(ventana);
            };
            reloj.Start();
        }

        /// <summary>
        /// Message boxes are found by their runtime type name; setting DialogResult on a modal form
        /// closes it, and here it answers Yes.
        /// </summary>
        private static void ResponderSi() => AlAbrirse<Form>(f => f.DialogResult = DialogResult.Yes, f => f.GetType().Name == "MessageBoxForm");

        /// <summary>
        /// The player factory the main window registers (PlayerFactory is the program's own, internal).
        /// </summary>
        private IPlayerFactory Fabrica(Form mdi)
        {
            // The type is looked up by name in the program's assembly and built by reflection, and
            // its three properties are set as the main window sets them before GetPlayer is
            // called.
            var tipo = typeof(PlayerFrm).Assembly.GetType("DortaLix.PlayerFactory");
            var fabrica = Activator.CreateInstance(tipo);
            tipo.GetProperty("AudioStreamControl").SetValue(fabrica, Streams);
            tipo.GetProperty("DeviceControl").SetValue(fabrica, AipServiceHub.Instance.DeviceControl);
            tipo.GetProperty("MdiParent").SetValue(fabrica, mdi);
            return (IPlayerFactory)fabrica;
        }

        private T Reproductor<T>(Guid canal) where T : Form
        {
            // Each player gets a new MDI container form, also recorded in _ventanas so Dispose
            // closes it.
            var reproductor = (T)Fabrica(Mostrar(new Form { IsMdiContainer = true })).GetPlayer(canal);
            return Mostrar(reproductor);
        }

        /// <summary>
        /// Writes a mono 8-bit PCM WAV at 8000 Hz with all-zero samples, so the data size is 8000
        /// bytes per second: for 2 seconds it is 16000 bytes and the RIFF size 36 + 16000 = 16036.
        /// The name may contain a subfolder, which is created first.
        /// </summary>
        private string Wav(string nombre, int segundos)
        {
            var path = Path.Combine(_carpeta, nombre);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var datos = 8000 * segundos;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // Char arrays are written as their four ASCII bytes, giving the chunk tags.
                w.Write("RIFF".ToCharArray()); w.Write(36 + datos); w.Write("WAVEfmt ".ToCharArray());
                // fmt chunk: size 16, format 1, 1 channel, 8000 samples per second, 8000 bytes per
                // second, block align 1, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(datos); w.Write(new byte[datos]);
            }
            return path;
        }

        /// <summary>
        /// Waits with EsperarHasta rather than blocking on Result, because creation needs callbacks
        /// that only run when the queue is drained.
        /// </summary>
        private AipStream Crear(IStreamAsyncCreationOptions creacion)
        {
            EsperarHasta(() => creacion.Task.IsCompleted);
            return creacion.Task.Result;
        }

        /// <summary>
        /// The program ends (the hub saves the channels' state) and starts again on the same database.
        /// </summary>
        private IGestorCanalesPermanentes Rearrancar()
        {
            // Releasing the hub is what writes the permanent channels' state.
            AipServiceHub.Instance.Release();
            // As in Dispose: the channels' state is written on the thread pool, on the one connection.
            Thread.Sleep(500);
            // Reloads the dataset from the same data path, so anything written before the release
            // is read back as a new program start would read it.
            ZenteToProvider.Inicializar(new ZenteToSet(), Path.Combine(_carpeta, "data")).CargarDataSet();
            // Builds a new hub and new registries, so the returned manager is the one created from
            // the reloaded data.
            Iniciar();
            return ServiceLocator.Instancia().GestorCanalesPermanentes;
        }

        private ILocalFilesStreamPlayer CanalLocal(string nombre, params string[] pistas)
        {
            // Creates a local-files channel with the given tracks in order and returns its player,
            // matched by the created stream's ID.
            var stream = Crear(new MusicStreamCreator(Streams).CreateForLocalFilesAsync(new LocalFilesStreamCreationParameters { Name = nombre, InitialTracks = pistas }));
            return Streams.PlayerRepository.LocalFilesStreamPlayers.Single(p => p.Stream.ID == stream.ID);
        }

        private IOnlineStreamPlayer CanalOnline(string nombre, params string[] urls)
        {
            // Each URL becomes a resource with its index as position and the name "radio " plus
            // that index; the first URL is also the stream's location.
            var recursos = urls.Select((url, i) => new OnlineResource { Position = i, Location = url, Name = "radio " + i }).ToArray();
            var stream = Crear(new MusicStreamCreator(Streams).CreateForOnlineEndpointAsync(new OnlineStreamCreationParameters { Name = nombre, Resources = recursos, Location = urls[0] }));
            return Streams.PlayerRepository.OnlineStreamPlayers.Single(p => p.Stream.ID == stream.ID);
        }

        [Fact]
        public void J33_CrearCanal_DeLaSalidaDeSonido_AbreSuReproductor()
        {
            // Every test body starts this way, because xunit installs its own context before
            // running it.
            UsarContextoPrueba();
            var dialog = Mostrar(new NuevoCanalDialog(Streams));
            // The name the dialog proposes is read back and must become the channel's name.
            var nombre = Control<TextBox>(dialog, "_txNombre").Text;
            Control<RadioButton>(dialog, "_opCaptura").Checked = true;
            // The capture option is picked before Crear, so the channel is made from a sound
            // output rather than from files.
            Control<Button>(dialog, "_btCrear").PerformClick();

            EsperarHasta(() => dialog.CreationTask.IsCompleted);
            var canal = dialog.CreationTask.Result;
            Assert.Equal(nombre, canal.Name);
            // The factory picks the player type by channel kind; a capture channel gets
            // PlayerCapturaFrm.
            Assert.IsType<PlayerCapturaFrm>(Fabrica(Mostrar(new Form { IsMdiContainer = true })).GetPlayer(canal.ID));
        }

        [Fact]
        public void CrearCanal_DeArchivosSinElegirNinguno_NoCreaNadaYElDialogoSigueAbierto()
        {
            UsarContextoPrueba();
            var dialog = Mostrar(new NuevoCanalDialog(Streams));
            // Counted before the click so the assertion can show no local channel was added.
            var canales = Streams.LocalStreams.Count();
            // The user cancels the file picker.
            AlAbrirse<Form>(f => f.DialogResult = DialogResult.Cancel, f => f != dialog && f.Modal);
            Control<Button>(dialog, "_btCrear").PerformClick();

            Assert.True(dialog.Visible);
            // A cancelled picker leaves the creation task cancelled and the dialog still open.
            Assert.True(dialog.CreationTask.IsCanceled);
            Assert.Equal(canales, Streams.LocalStreams.Count());
        }

        [Fact]
        public void J34_VistaCanales_MuestraElCanalLocal_YAlAbrirloPideSuReproductor()
        {
            UsarContextoPrueba();
            var canal = CanalLocal("Hall", Wav("a.wav", 2));
            var receptor = new Receptor();
            // Subscribed before the view opens, so the request published when a row is activated
            // reaches the receptor.
            ServiceLocator.Instancia().Resolve<IEventAggregator>().Subscribe(receptor);
            var vista = Mostrar(new ListaCanalesView(Streams, AipServiceHub.Instance.DeviceControl, AipServiceHub.Instance.Server));
            var lista = vista.Controls.OfType<ListView>().Single();

            var fila = lista.Items.Cast<ListViewItem>().Single(i => i.Text == "Hall");
            // The second column shows the server the channel belongs to; a channel made here shows
            // this text.
            Assert.Equal("Este servidor", fila.SubItems[1].Text);
            fila.Selected = true;
            // OnItemActivate is called by reflection on the list view, with the row selected
            // first, in place of a double click.
            Llamar(lista, "OnItemActivate", EventArgs.Empty);
            EsperarHasta(() => receptor.Recibidos.Count > 0);
            // The activation publishes the channel's AipStream and does not open a window itself;
            // Single also proves only one request was sent.
            Assert.Equal(canal.Stream.ID, receptor.Recibidos.Single().ID);
        }

        [Fact]
        public void J35_CadaCanalAbreSuReproductor_YElAbiertoSeReutiliza()
        {
            UsarContextoPrueba();
            var local = CanalLocal("Sala", Wav("a.wav", 2));
            var online = CanalOnline("Radio", "http://127.0.0.1:9/radio.mp3");
            var fabrica = Fabrica(Mostrar(new Form { IsMdiContainer = true }));

            var reproductor = fabrica.GetPlayer(local.Stream.ID);
            Assert.IsType<PlayerFrm>(reproductor);
            // Asking again for the same channel returns the same window instead of opening a
            // second one.
            Assert.Same(reproductor, fabrica.GetPlayer(local.Stream.ID));
            Assert.IsType<PlayerOnlineFrm>(fabrica.GetPlayer(online.Stream.ID));
            // A GUID no channel has gets null.
            Assert.Null(fabrica.GetPlayer(Guid.NewGuid()));
        }

        [Fact]
        public void J36_ReproductorLocal_ControlaLaReproduccion_YAnadeYQuitaPistas()
        {
            UsarContextoPrueba();
            var canal = CanalLocal("Sala", Wav("a.wav", 5), Wav("b.wav", 5));
            var player = Reproductor<PlayerFrm>(canal.Stream.ID);
            // Clicks a player button by its control name.
            Action<string> pulsar = boton => Control<Button>(player, boton).PerformClick();

            // The new channel plays its first track.
            EsperarHasta(() => canal.State == PlaybackState.Playing && Control<Label>(player, "_lbInfoTitulo").Text == "a");
            pulsar("_btSiguiente");
            // Next moves to position 1, the second track, whose title comes from its file name
            // b.wav.
            EsperarHasta(() => canal.Current?.Position == 1 && Control<Label>(player, "_lbInfoTitulo").Text == "b");
            pulsar("_btPlayPausa");
            EsperarHasta(() => canal.State == PlaybackState.Paused);
            // Setting the seek bar's value moves the channel's progress straight away, without
            // waiting.
            Control<AoTimeSeeker>(player, "_tbarSeek").Valor = TimeSpan.FromSeconds(3);
            Assert.Equal(TimeSpan.FromSeconds(3), canal.Progress);
            pulsar("_btStop");
            // After stop the title label is cleared.
            EsperarHasta(() => canal.State == PlaybackState.Stopped && Control<Label>(player, "_lbInfoTitulo").Text == "");
            pulsar("_btPlayPausa");
            EsperarHasta(() => canal.State == PlaybackState.Playing);
            pulsar("_btAleatorio");
            pulsar("_btRepetir");
            // Random and repeat toggle on with one click each.
            Assert.True(canal.Random && canal.Repeat);

            // A folder with a track, an M3U list naming another, and a file that isn't audio.
            var c = Wav("carpeta/c.wav", 1);
            File.WriteAllText(Path.Combine(_carpeta, "carpeta", "nota.txt"), "no es audio");
            // The list holds an #EXTM3U header, an #EXTINF line and the path of a.wav, already in
            // the channel.
            File.WriteAllLines(Path.Combine(_carpeta, "carpeta", "lista.m3u"), new[] { "#EXTM3U", "#EXTINF:3,a", Path.Combine(_carpeta, "a.wav") });
            player.InsertarDirectorioPistas(Path.Combine(_carpeta, "carpeta"));
            var lista = Control<AudioList>(player, "_listaReproduccion");
            // The two initial tracks plus c.wav and the a.wav named by the list make four; the
            // text file adds nothing. The two added tracks, sorted by name, are checked below.
            EsperarHasta(() => lista.Tracks.Count == 4);
            Assert.Equal(new[] { "a", "c" }, canal.Tracks.Skip(2).Select(t => t.Name).OrderBy(n => n));

            // Rows carry an AudioListTrack whose Name holds the track's ID as text, so the row for
            // c.wav is found by that ID.
            var idC = canal.Tracks.Single(t => t.Filepath == c).ID.ToString();
            lista.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => ((AudioListTrack)i.Tag).Name == idC).Selected = true;
            // Removing the selected row removes the track from the channel too, bringing the list
            // back to three.
            Llamar(player, "BorrarPistasSeleccionadas");
            EsperarHasta(() => lista.Tracks.Count == 3);
            Assert.DoesNotContain(canal.Tracks, t => t.Filepath == c);

            pulsar("_btLock");
            // Lock and unlock change the player's height between these two fixed values.
            Assert.Equal(105, player.Height);
            pulsar("_btUnlock");
            Assert.Equal(292, player.Height);
        }

        [Fact]
        public void J37_ReproductorOnline_PasaDeUnRecursoAlSiguiente_Para_YListaSusDispositivos()
        {
            UsarContextoPrueba();
            var canal = CanalOnline("Radio", "http://127.0.0.1:9/uno.mp3", "http://127.0.0.1:9/dos.mp3");
            var player = Reproductor<PlayerOnlineFrm>(canal.Stream.ID);

            Control<Button>(player, "_btPlayPausa").PerformClick();
            // The title label shows the current resource's name, built as "radio " plus its index
            // by CanalOnline.
            EsperarHasta(() => canal.Enabled && Control<Label>(player, "_lbInfoTitulo").Text == "radio 0");
            Control<Button>(player, "_btSiguiente").PerformClick();
            EsperarHasta(() => Control<Label>(player, "_lbInfoTitulo").Text == "radio 1");
            Control<Button>(player, "_btStop").PerformClick();
            // Stop disables the online channel.
            EsperarHasta(() => !canal.Enabled);

            // A device joined to the channel is listed, and goes when released.
            Streams.JoinToAudioStream(Player, canal.Stream.ID);
            var lista = Control<ListView>(player, "_listaDispositivos");
            // The list follows joins and releases through the hub's events, which only show up
            // once EsperarHasta has drained the queue.
            EsperarHasta(() => lista.Items.Count == 1);
            Streams.ReleaseFromAudioStream(Player);
            EsperarHasta(() => lista.Items.Count == 0);
        }

        [Fact]
        public void J38_ReproductorDeCaptura_MuestraLaSalidaYLosDispositivosQueLoOyen()
        {
            UsarContextoPrueba();
            // Only an output device that has no stream yet can be captured into a new channel.
            var salida = Streams.SoundOutputDevices.First(d => d.Stream == null);
            var stream = Crear(new MusicStreamCreator(Streams).CreateFromSoundDeviceAsync(new OutputDeviceStreamCreationParameters { Name = "PC", Device = salida }));
            var player = Reproductor<PlayerCapturaFrm>(stream.ID);
            // The capture player's title is the name of the output device.
            Assert.Equal(salida.Name, Control<Label>(player, "_lbInfoTitulo").Text);

            Streams.JoinToAudioStream(Player, stream.ID);
            var lista = Control<ListView>(player, "_listaDispositivos");
            EsperarHasta(() => lista.Items.Count == 1);
            // The row shows the joined device's name rather than its MAC.
            Assert.Equal("Recepcion", lista.Items[0].Text);
        }

        [Fact]
        public void J39_UnDispositivoArrastradoDesdeLaListaAlReproductor_OyeElCanal_YSeLibera()
        {
            UsarContextoPrueba();
            var canal = CanalLocal("Sala", Wav("a.wav", 2));
            var player = Reproductor<PlayerFrm>(canal.Stream.ID);
            // Moves the MDI parent to the right of the device view, which is placed at the screen
            // origin below, so both are visible for the drag.
            player.MdiParent.SetBounds(660, 0, 560, 900);
            var panel = typeof(PlayerFrm).GetField("_acDispositivos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
            // The devices panel is expanded through its private field and property, so the
            // player's device list has an area to drop on.
            panel.GetType().GetProperty("Desplegado").SetValue(panel, true);
            var lista = Control<ListView>(player, "_listaDispositivos");
            var hub = AipServiceHub.Instance;
            var vista = Mostrar(new ListaDispositivosView(hub.DeviceControl, Streams, hub.SPLDeviceRepository, hub.Server) { StartPosition = FormStartPosition.Manual, Location = Point.Empty });
            var filas = vista.Controls.OfType<ListView>().Single();
            // Waits until the device view has a row for Player, whose bounds the drag script
            // needs.
            EsperarHasta(() => filas.Items.OfType<DispositivoListViewItem>().Any(i => i.MAC == Player));

            // The rows' names dragged with the mouse (xdotool) onto the player's device list: first
            // Puertas, the I/O module, which plays no audio and starts no drag, then the player.
            const string Puertas = "00A1B2C30007";
            // Drop target: the centre of the player's device list, in screen coordinates.
            var hasta = lista.PointToScreen(new Point(lista.Width / 2, lista.Height / 2));
            string Arrastre(string mac)
            {
                // Row bounds are read when the script is built, so the rows must already be laid
                // out.
                var fila = filas.Items.OfType<DispositivoListViewItem>().Single(i => i.MAC == mac).Bounds;
                var desde = filas.PointToScreen(new Point(fila.X + 14, fila.Y + fila.Height / 2));
                // Presses 14 pixels into the row, moves 20 pixels right and 4 down to begin a
                // drag, approaches the target from 20 pixels left of it and releases there, with
                // pauses between steps.
                return $"mousemove {desde.X} {desde.Y} sleep 0.3 mousedown 1 sleep 0.3 mousemove {desde.X + 20} {desde.Y + 4} sleep 0.3 " +
                       $"mousemove {hasta.X - 20} {hasta.Y} sleep 0.3 mousemove {hasta.X} {hasta.Y} sleep 0.5 mouseup 1 sleep 0.5 ";
            }
            // Both drags go in one xdotool run, Puertas first; xdotool runs as a separate process
            // while EsperarHasta keeps pumping messages here, so the drops are handled.
            Process.Start("xdotool", Arrastre(Puertas) + Arrastre(Player));
            EsperarHasta(() => hub.DeviceControl.DeviceByMac(Player).CurrentStream != null && lista.Items.Count > 0);
            Assert.Equal(canal.Stream.ID, hub.DeviceControl.DeviceByMac(Player).CurrentStream.ID);
            // Only Player is listed; the drag from Puertas leaves it not playing.
            Assert.Equal(1, lista.Items.Count);
            Assert.False(hub.DeviceControl.DeviceByMac(Puertas).IsPlayingStream);

            lista.Items[0].Selected = true;
            // Releasing the selected device empties the list and stops the device.
            Llamar(player, "LiberarDispositivosSeleccionados");
            EsperarHasta(() => lista.Items.Count == 0);
            Assert.False(hub.DeviceControl.DeviceByMac(Player).IsPlayingStream);
        }

        [Fact]
        public void J40_CanalPermanente_SeGuarda_YAlArrancarDeNuevoVuelveConSusPistasYDispositivos()
        {
            UsarContextoPrueba();
            var canal = CanalLocal("Fijo", Wav("a.wav", 2), Wav("b.wav", 2));
            // A device is joined before the channel is made permanent, and the join must show up
            // first so the saved state includes it.
            Streams.JoinToAudioStream(Player, canal.Stream.ID);
            EsperarHasta(() => Streams.GetDevicesJoinedToStream(canal.Stream.ID).Any());
            ServiceLocator.Instancia().GestorCanalesPermanentes.AddCanalPermanente(canal, new Point(40, 50), true, true);

            var gestor = Rearrancar();
            // After the restart the single saved permanent is launched by its UID.
            gestor.LanzarCanalPorUID(gestor.Permanentes.Single());

            // The relaunched channel keeps the ID it had before the restart, so the same ID finds
            // its devices and its player.
            EsperarHasta(() => Streams.GetDevicesJoinedToStream(canal.Stream.ID).Any());
            var relanzado = Streams.PlayerRepository.LocalFilesStreamPlayers.Single(p => p.Stream.ID == canal.Stream.ID);
            Assert.Equal(new[] { "a", "b" }, relanzado.Tracks.Select(t => t.Name));
            // The form position passed to AddCanalPermanente comes back after the restart.
            Assert.Equal(new Point(40, 50), gestor[canal.Stream.ID].PosicionFormulario);
        }

        [Fact]
        public void J40_DosCanalesPermanentes_VuelvenCadaUnoConSusDispositivos_YUnoAsignadoDespuesVaAlSuyo()
        {
            UsarContextoPrueba();
            // Two more device MACs, one joined to each channel.
            const string Terraza = "00A1B2C30002", Comedor = "00A1B2C30003";
            var local = CanalLocal("Local", Wav("a.wav", 2));
            var radio = CanalOnline("Radio", "http://127.0.0.1:9/directo.mp3");
            Streams.JoinToAudioStream(Terraza, local.Stream.ID);
            Streams.JoinToAudioStream(Comedor, radio.Stream.ID);
            EsperarHasta(() => Streams.GetDevicesJoinedToStream(local.Stream.ID).Any() && Streams.GetDevicesJoinedToStream(radio.Stream.ID).Any());
            ServiceLocator.Instancia().GestorCanalesPermanentes.AddCanalPermanente(local, Point.Empty, false, true);
            ServiceLocator.Instancia().GestorCanalesPermanentes.AddCanalPermanente(radio, Point.Empty, false, true);

            // Launched one after the other, as the program's start does; each is created on the thread pool.
            var gestor = Rearrancar();
            // ToArray copies the permanents before launching, as the loop must not read the
            // collection while launches may change it.
            foreach (var permanente in gestor.Permanentes.ToArray())
                gestor.LanzarCanalPorUID(permanente);
            var dispositivos = AipServiceHub.Instance.DeviceControl;
            // Waits until both devices are playing again, then checks each went back to its own
            // channel and not the other's.
            EsperarHasta(() => dispositivos.DeviceByMac(Terraza).CurrentStream != null && dispositivos.DeviceByMac(Comedor).CurrentStream != null);
            Assert.Equal(local.Stream.ID, dispositivos.DeviceByMac(Terraza).CurrentStream.ID);
            Assert.Equal(radio.Stream.ID, dispositivos.DeviceByMac(Comedor).CurrentStream.ID);

            // A device joined after the relaunch goes to the channel it is joined to.
            Streams.JoinToAudioStream(Player, local.Stream.ID);
            EsperarHasta(() => dispositivos.DeviceByMac(Player).CurrentStream != null);
            Assert.Equal(local.Stream.ID, dispositivos.DeviceByMac(Player).CurrentStream.ID);
        }

        [Fact]
        public void J40_ElPermanenteDeUnCanalSinAccionesSeQuita_YElDeUnCanalDeUnCambioDeCanalNo()
        {
            UsarContextoPrueba();
            var canal = CanalLocal("Fijo", Wav("a.wav", 2));
            var gestor = ServiceLocator.Instancia().GestorCanalesPermanentes;
            gestor.AddCanalPermanente(canal, Point.Empty, true, true);
            var player = Reproductor<PlayerFrm>(canal.Stream.ID);
            // Reads a private field of the player by name.
            T Campo<T>(string nombre) => (T)typeof(PlayerFrm).GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
            var opciones = Campo<OpcionesPermanente>("_opcionesPermanenteComponent");
            var avisos = 0;
            // Counts each visible message box and closes it with OK; it runs as long as the test,
            // so warnings are caught whenever they open.
            var reloj = new System.Windows.Forms.Timer { Interval = 100 };
            reloj.Tick += (s, e) =>
            {
                foreach (var aviso in Application.OpenForms.OfType<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    avisos++;
                    aviso.DialogResult = DialogResult.OK;
                }
            };
            reloj.Start();
            try
            {
                // The options button opens the popup with the channel's state; closing it with Escape, as a user
                // does (which also ends Mono's keyboard capture), stores the change.
                void Quitar()
                {
                    // Opening the popup must show the channel as permanent, since it was added
                    // just before.
                    Control<Button>(player, "_btOpciones").PerformClick();
                    Assert.True(opciones.Permanente);
                    opciones.Permanente = false;
                    var popup = Campo<ToolStripDropDown>("_popupOpcionesPermanate");
                    // The key message carries Keys.Escape and is fed through PreProcessMessage,
                    // which closes the popup and stores the unchecked state.
                    var escape = Message.Create(popup.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
                    popup.PreProcessMessage(ref escape);
                    Assert.False(popup.Visible);
                    Application.DoEvents();
                }
                Quitar();
                Assert.False(opciones.Permanente);
                // With no scheduled action using the channel, unchecking removes its permanent and
                // shows no warning.
                Assert.Null(gestor[canal.Stream.ID]);
                Assert.Equal(0, avisos);

                gestor.AddCanalPermanente(canal, Point.Empty, true, true);
                // An enabled schedule with a channel-change action on this channel and the Player
                // device; once it is saved the channel's permanent must stay.
                var programacion = new AoComponents.Model.ProgramacionAcciones { Descripcion = "Noche", Inicio = new TimeSpan(22, 0, 0), DiasSemana = new[] { DayOfWeek.Friday }, Activado = true };
                programacion.Acciones.Add(new AoComponents.Model.Programaciones.AccionCambioCanal(ServiceLocator.Instancia().Resolve<IRepositorioCanales>().CanalPorGuid(canal.Stream.ID),
                    new[] { ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>().DispositivoByMac(Player) }));
                var guardada = ServiceLocator.Instancia().Resolve<IProgramacionesService>().CrearNuevaAsync(programacion);
                // Awaited by polling, since saving completes through the queue context.
                EsperarHasta(() => guardada.IsCompleted);
                Quitar();
                // This time the uncheck is refused: the option stays on, the permanent stays, and
                // exactly one warning was shown.
                Assert.True(opciones.Permanente);
                Assert.NotNull(gestor[canal.Stream.ID]);
                Assert.Equal(1, avisos);
            }
            finally
            {
                // Disposed in finally so a failed assertion doesn't leave the timer closing
                // message boxes in later tests.
                reloj.Dispose();
            }
        }

        /// <summary>
        /// J2: each player's options popup goes with it, so Mono doesn't finalise it at exit.
        /// </summary>
        [Fact]
        public void J2_CadaReproductorSeLlevaSuPopupDeOpciones()
        {
            UsarContextoPrueba();
            var local = CanalLocal("Sala", Wav("a.wav", 2)).Stream.ID;
            var radio = CanalOnline("Radio", "http://127.0.0.1:9/uno.mp3").Stream.ID;
            var salida = Streams.SoundOutputDevices.First(d => d.Stream == null);
            // The capture channel is given an explicit new UID.
            var captura = Crear(new MusicStreamCreator(Streams).CreateFromSoundDeviceAsync(new OutputDeviceStreamCreationParameters { Name = "PC", Device = salida, UID = Guid.NewGuid() })).ID;
            foreach (var player in new Form[] { Reproductor<PlayerFrm>(local), Reproductor<PlayerOnlineFrm>(radio), Reproductor<PlayerCapturaFrm>(captura) })
            {
                // The popup is read before disposing the player, because the player's field may no
                // longer hold it after Dispose.
                var popup = (ToolStripDropDown)player.GetType().GetField("_popupOpcionesPermanate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(player);
                player.Dispose();
                // The message names the player type, so a failure shows which of the three players
                // kept its popup.
                Assert.True(popup.IsDisposed, player.GetType().Name);
            }
        }

        [Fact]
        public void J40_UnCanalPermanenteEnLineaQueNoResponde_NoSeCrea()
        {
            UsarContextoPrueba();
            var canal = CanalOnline("Radio", "http://127.0.0.1:9/lista.m3u");
            ServiceLocator.Instancia().GestorCanalesPermanentes.AddCanalPermanente(canal, Point.Empty, true, true);

            var gestor = Rearrancar();
            // A permanent online channel whose list can't be read isn't created at launch; the
            // manager throws instead.
            Assert.Throws<PermanenteNoCreadoException>(() => gestor.LanzarCanalPorUID(gestor.Permanentes.Single()));
        }

        [Fact]
        public void J40_UnCanalPermanenteDeUnaListaLocalConEspaciosYAcentos_VuelveConSusEmisoras()
        {
            UsarContextoPrueba();
            var lista = Path.Combine(_carpeta, "mis listas", "radio mañana.m3u");
            Directory.CreateDirectory(Path.GetDirectoryName(lista));
            // A local M3U list with two entries, named Uno and Dos on their #EXTINF lines.
            File.WriteAllText(lista, "#EXTM3U\n#EXTINF:-1,Uno\nhttp://127.0.0.1:9/uno.mp3\n#EXTINF:-1,Dos\nhttp://127.0.0.1:9/dos.mp3\n");
            // AbsoluteUri gives a file URI with the space and the ñ percent-encoded, such as %20
            // for the space, so the saved location must survive that encoding across the restart.
            var canal = CanalOnline("Radio", new Uri(lista).AbsoluteUri);
            ServiceLocator.Instancia().GestorCanalesPermanentes.AddCanalPermanente(canal, Point.Empty, false, true);

            var gestor = Rearrancar();
            gestor.LanzarCanalPorUID(gestor.Permanentes.Single());
            EsperarHasta(() => Streams.PlayerRepository.OnlineStreamPlayers.Any(p => p.Stream.ID == canal.Stream.ID));
            var relanzado = Streams.PlayerRepository.OnlineStreamPlayers.Single(p => p.Stream.ID == canal.Stream.ID);
            // The relaunched channel reads the list again and gets both entries by their names.
            Assert.Equal(new[] { "Uno", "Dos" }, relanzado.Resources.Select(r => r.Name));
        }

        [Fact]
        public void J41_DescartarUnCanal_LoBorra_YCierraSuReproductor()
        {
            UsarContextoPrueba();
            var canal = CanalLocal("Sala", Wav("a.wav", 2));
            var player = Reproductor<PlayerFrm>(canal.Stream.ID);

            // The program asks before discarding it.
            ResponderSi();
            Control<Button>(player, "_btDescartarCanal").PerformClick();
            // Once confirmed, the channel is removed from the local streams and its player window
            // is disposed.
            EsperarHasta(() => !Streams.LocalStreams.Any() && player.IsDisposed);
        }

        [Fact]
        public void J42_BibliotecaDeListas_CreaYBorraUnaLista()
        {
            UsarContextoPrueba();
            // The devices found at the start are stored first, as in the program before the user acts.
            EsperarHasta(() => ZenteToProvider.GetInstance().DataSet.Dispositivos.Count == 8);
            var biblioteca = Mostrar(new ListaPlaylistFrm());
            var tabla = ZenteToProvider.GetInstance().DataSet.ListasReproduccion;
            AlAbrirse<EdicionPlaylistFrm>(editor =>
            {
                // Opened by the library, not through Mostrar, so it is added here to be disposed
                // at the end.
                _ventanas.Add(editor);
                Control<TextBox>(editor, "_txNombre").Text = "Mañana";
                // It has no tracks yet: the editor asks whether to create it empty.
                ResponderSi();
                Control<Button>(editor, "_btAceptar").PerformClick();
            });
            // New opens the editor modally; the handler above fills it and accepts, and only then
            // does this click return.
            Control<Button>(biblioteca, "_btNueva").PerformClick();
            var lista = Control<ListView>(biblioteca, "_lista");
            // The row must be Unchanged, meaning its insert was saved and accepted, not only added
            // to the table.
            EsperarHasta(() => lista.Items.Count == 1 && tabla.Single().RowState == System.Data.DataRowState.Unchanged);
            Assert.Equal("Mañana", tabla.Single().Nombre);

            lista.Items[0].Selected = true;
            // Deleting asks for confirmation as well, answered Yes in the same way.
            ResponderSi();
            Control<Button>(biblioteca, "_btBorrar").PerformClick();
            // Both the list view and the table must be empty after the delete.
            EsperarHasta(() => lista.Items.Count == 0 && tabla.Count == 0);
        }

        [Fact]
        public void J43_EditorDeListas_LeeLaCarpeta_EscuchaUnaPista_YOrdena()
        {
            UsarContextoPrueba();
            var carpeta = Path.GetDirectoryName(Wav("musica/a.wav", 2));
            Wav("musica/b.wav", 3);
            var editor = Mostrar(new EdicionPlaylistFrm());
            var explorador = Control<ExplorerTreeView>(editor, "_explorer");
            // The folder is opened from the root node, whose full path is "/".
            Assert.True(explorador.AbrirNodo(explorador.Nodes.OfType<DirTreeNode>().Single(n => n.GetPathCompleto() == "/"), carpeta));
            Llamar(editor, "CargarDirectorio");
            var archivos = Control<ListView>(editor, "_archivos");
            EsperarHasta(() => archivos.Items.Count == 2);
            // b.wav lasts 3 seconds, so one file row's duration column ends with 00:03.
            Assert.Contains(archivos.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text.EndsWith("00:03"));

            Control<Button>(editor, "_btIncluirTodo").PerformClick();
            var playlist = Control<ListView>(editor, "_playlist");
            // The playlist row's text is the track's file name, read before the order changes.
            var primera = playlist.Items[0].Text;
            playlist.Items[0].Selected = true;
            Control<Button>(editor, "_btPlay").PerformClick();
            // Preview of the selected track shows its name in the preview title.
            EsperarHasta(() => Control<Label>(editor, "_lbPreviewTitulo").Text == primera);
            Control<Button>(editor, "_btStop").PerformClick();
            Control<Button>(editor, "_btBottom").PerformClick();
            // Bottom moves the selected first track to the end, so the editor's last track path
            // ends with that name.
            Assert.Equal(primera, Path.GetFileName(editor.Pistas.Last().Ruta));
        }

        [Fact]
        public void J43_EditarUnaListaGuardadaConUnaPistaQueYaNoExiste_AbreElEditorConLaPistaYSuDuracion()
        {
            UsarContextoPrueba();
            var datos = ZenteToProvider.GetInstance().DataSet;
            var guardada = datos.ListasReproduccion.NewListasReproduccionRow();
            guardada.Nombre = "Tarde";
            guardada.Descripcion = "";
            datos.ListasReproduccion.AddListasReproduccionRow(guardada);
            // A saved list whose only track points at a file that doesn't exist, with a stored
            // duration of 65 seconds.
            datos.PistasListasReproduccion.AddPistasListasReproduccionRow(guardada, Path.Combine(_carpeta, "borrada.wav"), 65, "borrada");
            var biblioteca = Mostrar(new ListaPlaylistFrm());
            string[] pistas = null;
            string duracion = null;
            AlAbrirse<EdicionPlaylistFrm>(editor =>
            {
                _ventanas.Add(editor);
                // Read inside the modal editor and then cancelled, since the editor's controls are
                // only reachable while it is open.
                pistas = Control<ListView>(editor, "_playlist").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                duracion = Control<Label>(editor, "_lbDuracion").Text;
                Control<Button>(editor, "_btCancelar").PerformClick();
            });
            // A double click on the list opens it for editing.
            var lista = Control<ListView>(biblioteca, "_lista");
            lista.Items[0].Selected = true;
            // Calling OnDoubleClick opens the editor modally; this call returns after the handler
            // cancels it.
            Llamar(lista, "OnDoubleClick", EventArgs.Empty);

            Assert.Equal(new[] { "borrada" }, pistas);
            // The stored 65 seconds shown as 1 minute 5 seconds; the track is listed from the
            // saved row even though its file is gone.
            Assert.EndsWith("00:01:05", duracion);
        }
    }
}
