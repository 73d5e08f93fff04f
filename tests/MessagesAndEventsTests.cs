/*
 * Runs scheduled messages, instant messages, VoIP talks, sensor events and scheduled actions
 * against the service hub and its simulated device link, with every store on a database built in a
 * fresh temporary folder. The constructor creates and loads that database, starts the hub, and
 * adds four devices to the device list once the hub has seen each of them; Dispose releases the
 * hub, puts back the earlier synchronization context and deletes the folder. Each test builds its
 * own managers and stores over the shared hub and dataset. Time comes either from the wall clock,
 * with messages set two seconds ahead, or from the fake timers Reloj and RelojMensajes, which tick
 * at moments the test chooses.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Data.Settings;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using AoComponents.Model.Messages;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using AoComponents.Services.Eventos;
using AoComponents.Services.Mensajes;
using AoComponents.Services.Programaciones;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Events;
using Evbeto.AIP.Services.Models;
using Stubs.AipDevices;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// Jobs J44-J48: scheduled messages, instants, VoIP, sensor events and scheduled actions, with the
    /// hub on the device stand-in and the stores on a temporary database, joined as the program joins
    /// them. Events are raised inline, on the thread that reports them.
    /// </summary>
    [Collection("Device network")]
    public class MessagesAndEventsTests : IDisposable
    {
        /// <summary>
        /// Comedor is not in the array the constructor registers, so it is on the network but
        /// missing from the device list; the third J44 test relies on that.
        /// </summary>
        private const string Player = "00A1B2C30001";
        private const string Sonora = "00A1B2C30002";
        private const string Comedor = "00A1B2C30003";
        private const string Emitter = "00A1B2C30004";
        private const string InputOutput = "00A1B2C30007";

        /// <summary>
        /// Read as a field initializer, before the constructor installs the inline context, so
        /// Dispose can restore whatever context the test runner had.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        /// <summary>
        /// The Guid in "N" format has no dashes, so each test instance gets its own folder for the
        /// database and the generated WAV files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "jobs15-" + Guid.NewGuid().ToString("N"));
        private readonly AipServiceHub _hub;
        private readonly SimulatedDeviceLink _link;
        private readonly ZenteToSet _datos;

        public MessagesAndEventsTests()
        {
            EntryAssembly.Ensure();
            SynchronizationContext.SetSynchronizationContext(new AipHubTests.InlineContext());
            var ruta = Path.Combine(_folder, "data");
            // The provider needs an empty dataset and the folder first; the upgrade then has to
            // create the database file before CargarDataSet can load it, so these three steps run
            // in this order.
            var provider = ZenteToProvider.Inicializar(new ZenteToSet(), ruta);
            Assert.True(new DbUpgradeManager().AseguraArchivoDB(ruta));
            provider.CargarDataSet();
            _datos = provider.DataSet;
            AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            _hub = AipServiceHub.Instance;
            _link = SimulatedDeviceLink.Current;
            // The device list stores the devices it sees; the stores look them up there.
            foreach (var mac in new[] { Player, Sonora, Emitter, InputOutput })
            {
                // Devices show up in the hub only after discovery, so DeviceByMac stays null for a
                // while; the row needs the name the hub reports, hence the wait of up to the
                // default 6 s.
                WaitFor(() => _hub.DeviceControl.DeviceByMac(mac) != null);
                var fila = _datos.Dispositivos.NewDispositivosRow();
                fila.MAC = mac;
                fila.Nombre = _hub.DeviceControl.DeviceByMac(mac).Name;
                fila.UltimaConexion = DateTime.Now;
                _datos.Dispositivos.AddDispositivosRow(fila);
            }
            // UpdateAll writes the new rows to the database; AcceptChanges then marks them
            // unchanged so later saves by the stores do not count them as pending additions.
            provider.Adaptadores.Manager.UpdateAll(_datos);
            _datos.AcceptChanges();
        }

        public void Dispose()
        {
            // The null check lets teardown run even when the constructor failed before the hub was
            // started.
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            // An IOException, such as a file still in use, is swallowed so teardown cannot fail
            // the test; any other exception still propagates.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Checks the condition first, so one that already holds returns at once; otherwise it
        /// polls every 20 ms, calling DoEvents so queued Windows Forms work such as BeginInvoke
        /// callbacks can run. It fails with "timed out" once the elapsed time reaches the limit
        /// (6000 ms by default).
        /// </summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 6000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Writes a mono 8-bit PCM WAV at 8000 Hz with zero-valued samples and returns its path.
        /// The sample count is truncated to an int: seconds 1 gives 8000 data bytes, 0.5 gives
        /// 4000, and 30 gives 240000.
        /// </summary>
        private string Wav(string name, double seconds)
        {
            var path = Path.Combine(_folder, name);
            var data = (int)(8000 * seconds);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // BinaryWriter writes these ASCII chars one byte each; 36 + data is the RIFF size,
                // the file length minus 8, so 1 s gives 8036.
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
                // The fmt chunk: size 16, format 1 (PCM), 1 channel, 8000 samples per second, byte
                // rate 8000 (8000 × 1 channel × 1 byte), block align 1, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        /// <summary>
        /// Reads the relay state straight from the simulated device; Single throws unless exactly
        /// one simulated device has that MAC.
        /// </summary>
        private bool Rele(string mac, int unit) => _link.SimulatedDevices.Single(d => d.Mac == mac).Relays[unit];

        /// <summary>
        /// The relays the editors offer: the device's sensors of class digital/output.
        /// </summary>
        private string[] Reles(string mac) => _hub.DeviceControl.GetSensorServiceForDevice(mac).Sensors.Select(s => s.Name)
            .Where(n => SensorNameFieldsExtractor.GetClassName(n) == SensorClassNames.DigitalOutput).ToArray();

        /// <summary>
        /// The start is the current time of day floored to whole seconds plus 2 s, so a call at
        /// 10:15:07.6 gives 10:15:09. The message has every weekday, one second of audio, and
        /// Player with audio on and the one given relay.
        /// </summary>
        private MensajeProgramado Mensaje(string nombre, string rele) => new MensajeProgramado
        {
            Nombre = nombre,
            Audio = Wav(nombre + ".wav", 1),
            Inicio = TimeSpan.FromSeconds(Math.Floor(DateTime.Now.TimeOfDay.TotalSeconds) + 2),
            Dias = (DiasSemana[])Enum.GetValues(typeof(DiasSemana)),
            Dispositivos = new[] { DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(true).WithRelays(new[] { rele }, true).Create() }
        };

        [Fact]
        public void J44_ScheduledMessage_PlaysAtItsTimeWithItsRelay_AndNotOnceTheServiceIsSwitchedOff()
        {
            // The manager plays messages on the hub's message stream; the store keeps them in the
            // dataset and passes them to the manager. Initialize has to run before anything is
            // saved.
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var store = new MensajesProgramadosLocales(_datos, manager);
            store.Initialize();
            // BlockingCollection lets TryTake wait with a timeout for names added by event
            // handlers.
            var iniciados = new BlockingCollection<string>();
            var terminados = new BlockingCollection<string>();
            manager.MensajeIniciado += (s, e) => iniciados.Add(e.Mensaje.Nombre);
            manager.MensajeTerminado += (s, e) => terminados.Add(e.Mensaje.Nombre);
            // Player offers exactly two digital outputs; the message uses relay 1, so the check on
            // relay 0 shows that only the chosen relay closes.
            Assert.Equal(2, Reles(Player).Length);

            store.GuardarAsync(Mensaje("Apertura", Reles(Player)[1])).Wait();
            // The message starts about 2 s after saving, well inside the 6 s wait.
            Assert.True(iniciados.TryTake(out var nombre, 6000));
            Assert.Equal("Apertura", nombre);
            WaitFor(() => Rele(Player, 1));
            Assert.False(Rele(Player, 0));
            Assert.True(terminados.TryTake(out nombre, 6000));
            // The relay opens again only after playback has ended.
            WaitFor(() => !Rele(Player, 1));

            // Switched off from the list: the settings keep it and the next message stays silent.
            store.ServicioHabilitado = false;
            // The flag is read back through a fresh Cargar, which shows it was written to the
            // settings and not only held in memory.
            Assert.False(AppSettingManager.Cargar().MensajesProgramadosHabilitados);
            store.GuardarAsync(Mensaje("Cierre", Reles(Player)[1])).Wait();
            // Four seconds covers the two-second start offset of the new message, so a start would
            // have shown up by then.
            Assert.False(iniciados.TryTake(out nombre, 4000));
        }

        [Fact]
        public void J44_ScheduledMessage_NotStoppedBeforeItPlays_AndDeletedAfterItWhileAnInstantTakesItsNumber()
        {
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var store = new MensajesProgramadosLocales(_datos, manager);
            store.Initialize();
            var terminado = new ManualResetEventSlim();
            manager.MensajeTerminado += (s, e) => terminado.Set();
            store.GuardarAsync(Mensaje("Apertura", Reles(Player)[1])).Wait();
            // Single also proves that saving added exactly one message to the manager.
            var id = manager.ListarMensajes().Single().ID;

            // Not played yet: there is nothing to stop.
            Assert.False(manager.PararMensajeProgramado(id));
            // Waits for the one-second message to play through, so its stream number is free for
            // the instant that follows.
            Assert.True(terminado.Wait(6000));
            // Over, and an instant now plays under the stream number it had: deleting it takes it off at once.
            Assert.Equal(1, manager.EnviarInstantaneo(new[] { new DeviceActions(Player, true) }, "aviso", Wav("aviso.wav", 30), AudioQuality.Normal, false, 0));
            store.BorrarAsync(id.ToString()).Wait();
            Assert.Empty(manager.ListarMensajes());
            // The instant outlives the deletion of the scheduled message, so there is still one
            // playing to stop, and stopping it returns true.
            Assert.True(manager.PararInstantaneo(manager.InstantaneosSonando().Single().ID));
        }

        [Fact]
        public void J44_ScheduledMessage_WithTheRelayOfADeviceNotInTheList_IsStillScheduledAndPlays()
        {
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var store = new MensajesProgramadosLocales(_datos, manager);
            store.Initialize();
            var iniciado = new ManualResetEventSlim();
            manager.MensajeIniciado += (s, e) => iniciado.Set();
            // Comedor is never registered by the constructor, so the test has to wait for the hub
            // itself to discover it.
            WaitFor(() => _hub.DeviceControl.DeviceByMac(Comedor) != null);

            // Comedor is on the network but not in the device list: its relay is left out.
            store.GuardarAsync(Mensaje("Apertura", Reles(Comedor)[0])).Wait();
            Assert.True(iniciado.Wait(6000));
            // Comedor's relay 0 stays open even while the message plays.
            Assert.False(Rele(Comedor, 0));
        }

        [Fact]
        public void J44_GestorMensajes_FollowsTheDeviceAndTheRelaysOfAStoredMessage()
        {
            // The store below has its own manager; whatever seguido lists can reach it only
            // through GestorMensajes following the stored data.
            var seguido = new AoMensajeManager(_hub.MessageStreamControl);
            using (new DortaLix.GestorMensajes(seguido))
            {
                var store = new MensajesProgramadosLocales(_datos, new AoMensajeManager(_hub.MessageStreamControl));
                store.Initialize();
                store.GuardarAsync(Mensaje("Apertura", Reles(Player)[1])).Wait();

                // A single device action for the single device in the stored message.
                var accion = seguido.ListarMensajes().Single().Acciones.Single();
                Assert.Equal(Player, accion.MAC);
                Assert.True(accion.PlayAudio);
                Assert.Equal(new[] { Reles(Player)[1] }, accion.Relays);
                // The relay row is deleted from the dataset only, without saving; the next
                // assertion shows the followed action drops the relay at once.
                _datos.RelesMensajes.Single().Delete();
                Assert.Empty(accion.Relays);
            }
        }

        [Fact]
        public void J45_Instant_PlaysOnTheChosenDeviceWithItsRelay_AndItsFileJoinsTheHistory()
        {
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var terminado = new ManualResetEventSlim();
            manager.InstantaneoTerminado += (s, e) => terminado.Set();
            var archivo = Wav("aviso.wav", 1);

            // Audio on Player together with its relay 0.
            var acciones = new[] { new DeviceActions(Player, true, Reles(Player)[0]) };
            Assert.Equal(1, manager.EnviarInstantaneo(acciones, "aviso", archivo, AudioQuality.Normal, true, 70));
            WaitFor(() => Rele(Player, 0));
            Assert.True(terminado.Wait(6000));
            // The relay opens again after the instant has ended.
            WaitFor(() => !Rele(Player, 0));

            // The entry is read back through a second HistoryStore, so it lives in the dataset and
            // not in the store instance; Single shows that only this file is recorded.
            new HistoryStore(_datos).Update(null, archivo);
            Assert.Equal(archivo, new HistoryStore(_datos).GetEntries(null).Single().Data);
        }

        [Fact]
        public void J46_Voip_TalksToTheListedDevicesAtTheGeneralVolume_UntilStopped()
        {
            // Tests share the process, so the program may already have been joined by an earlier
            // test; joining is done only once.
            if (ServiceLocator.Instancia() == null)
                Programa.Unir(ZenteToProvider.GetInstance(), _hub);
            var iniciados = new List<IDevice>();
            var parado = false;
            // The handlers collect the devices from each start and record the stop.
            _hub.VoIPStreamControl.VoIPStreamStarted += (s, e) => iniciados.AddRange(e.Devices);
            _hub.VoIPStreamControl.VoIPStreamStopped += (s, e) => parado = true;
            // The component gets a form to attach to; both are disposed when the block ends.
            using (var shell = new Form())
            using (var voip = new VoIPComponent(_hub.VoIPStreamControl, _hub.DeviceControl, new List<string> { Player, Sonora }, shell))
            {
                shell.Show();
                voip.Show();
                ((CheckBox)voip.Controls.Find("_chkVolumenGeneral", true).Single()).Checked = true;
                ((DorteVik.AoVolumenControl)voip.Controls.Find("_volumenGeneral", true).Single()).Valor = 80;
                // The same button both starts and stops a talk: the first click starts, the second
                // stops.
                var hablar = (Button)voip.Controls.Find("_btHablarParar", true).Single();

                hablar.PerformClick();
                // Two devices, Player and Sonora, are expected from the start event.
                WaitFor(() => iniciados.Count == 2);
                // Devices are sorted before the comparison because the event gives no fixed order;
                // Player's MAC sorts before Sonora's.
                Assert.Equal(new[] { Player, Sonora }, iniciados.Select(d => d.MAC).OrderBy(m => m));
                hablar.PerformClick();
                WaitFor(() => parado);
            }
            // The general volume of a finished talk is kept for the next one.
            Assert.Equal(80f, AppStorageManager.GetInstance().GetFloat("voipcomponent_valor_vol_general", 0));
        }

        [Fact]
        public void J47_TimePulseEvent_FiresOnTheFlippedSensor_ClosesItsRelay_AndEndsAfterItsTime()
        {
            // Each of the three triggers gets the event and audio stream controls; only the
            // time-pulse trigger also gets a timer.
            var manager = new AoEventosManager(new SensorServicesObserver(_hub.DeviceControl),
                new LevelEventTrigger(_hub.EventStreamControl, _hub.AudioStreamControl),
                new PulseAudioDurationTrigger(_hub.EventStreamControl, _hub.AudioStreamControl),
                new PulseTimeDurationTrigger(_hub.EventStreamControl, _hub.AudioStreamControl, new AoMensajeTimer()));
            var store = new EventosLocales(_datos, manager);
            store.Initialize();
            var iniciado = new ManualResetEventSlim();
            var terminado = new ManualResetEventSlim();
            manager.EventoIniciado += (s, e) => iniciado.Set();
            manager.EventoTerminado += (s, e) => terminado.Set();
            // The audio lasts 30 s, so the end seen below comes from the 2 s duration and not from
            // the end of the file.
            store.GuardarAsync(new Evento
            {
                Nombre = "Puerta",
                Activo = true,
                Archivo = Wav("timbre.wav", 30),
                Disparo = new DisparoEvento { MacDispositivo = InputOutput, Tipo = TipoDisparoEvento.PulsoDuracionTiempo, Duracion = TimeSpan.FromSeconds(2),
                                              Sensor = SensorNameBuilder.CreateName(InputOutput, SensorClassNames.DigitalInput + "/board-0", 0) },
                Dispositivos = new[] { DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(true).WithRelays(new[] { Reles(Player)[1] }, true).Create() }
            }).Wait();

            // The first flip activates input 0 of the input/output device, the sensor named in the
            // trigger.
            _link.FlipSensor(InputOutput, 0);
            Assert.True(iniciado.Wait(5000));
            WaitFor(() => Rele(Player, 1));
            // A pulse: it goes on after the sensor is back, for its time only.
            _link.FlipSensor(InputOutput, 0);
            // One second after the sensor is released the event is still running, since the 2 s
            // have not passed.
            Assert.False(terminado.Wait(1000));
            // It then ends within the next 5 s, about 2 s after it began.
            Assert.True(terminado.Wait(5000));
            WaitFor(() => !Rele(Player, 1));
        }

        [Fact]
        public void J47_AnEventWhoseTriggerDeviceIsNoLongerKnown_StillLoadsWithTheOthers()
        {
            var manager = new AoEventosManager(new SensorServicesObserver(_hub.DeviceControl),
                new LevelEventTrigger(_hub.EventStreamControl, _hub.AudioStreamControl),
                new PulseAudioDurationTrigger(_hub.EventStreamControl, _hub.AudioStreamControl),
                new PulseTimeDurationTrigger(_hub.EventStreamControl, _hub.AudioStreamControl, new AoMensajeTimer()));
            var store = new EventosLocales(_datos, manager);
            store.Initialize();
            // A level-triggered event on input 0 of the given device, playing one second of audio
            // on Player.
            Evento Evento(string nombre, string disparador) => new Evento
            {
                Nombre = nombre,
                Activo = true,
                Archivo = Wav(nombre + ".wav", 1),
                Disparo = new DisparoEvento { MacDispositivo = disparador, Tipo = TipoDisparoEvento.Nivel,
                                              Sensor = SensorNameBuilder.CreateName(disparador, SensorClassNames.DigitalInput + "/board-0", 0) },
                Dispositivos = new[] { DeviceWithActionsBuilder.ForDevice(Player, "Recepcion").UseAudio(true).Create() }
            };
            store.GuardarAsync(Evento("Puerta", InputOutput)).Wait();
            // A trigger device the device list no longer holds: the row is stored without it.
            store.GuardarAsync(Evento("Garaje", "00A1B2C300FF")).Wait();

            // Reads both events back from the store, including the one whose trigger device is
            // unknown.
            var eventos = store.GetEventosAsync().Result;
            // Names are sorted because the load order is not fixed.
            Assert.Equal(new[] { "Garaje", "Puerta" }, eventos.Select(e => e.Nombre).OrderBy(n => n));
            Assert.Equal("", eventos.Single(e => e.Nombre == "Garaje").Disparo.MacDispositivo);
        }

        /// <summary>
        /// A fake clock for the scheduled-actions service: Dar sets the current time and raises
        /// Tick at once on the calling thread, so a test picks the exact moment each check runs.
        /// </summary>
        private class Reloj : ITimer
        {
            public event EventHandler Tick;
            public DateTime Ahora { get; private set; }
            public void Dar(DateTime hora) { Ahora = hora; Tick?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// An empty channel repository: lookups find nothing, and its events accept and drop
        /// handlers, so they never fire.
        /// </summary>
        private class SinCanales : IRepositorioCanales
        {
            public Canal CanalPorGuid(Guid uid) => null;
            public void Borrar(Guid uid) { }
            public IEnumerable<Canal> Canales => new Canal[0];
            public event CanalAudioEventHandler CanalNuevo { add { } remove { } }
            public event CanalAudioDestruidoEventHandler CanalDestruido { add { } remove { } }
            public event BorrandoCanalAudioEventHandler BorrandoCanal { add { } remove { } }
        }

        [Fact]
        public void J48_ScheduledActions_PlayAnEmitterSetTheVolumeAndSilenceTheDevice_OnTheirDayAndTime()
        {
            var reloj = new Reloj();
            // Actions run through a runner that can assign the emitter's stream to devices and set
            // their volume on the hub.
            var servicio = new ProgramacionesLocalesService(reloj, new SinCanales(), null, new AccionesMultiTipoRunner(
                new AsignadorCanalesAip(_hub.AudioStreamControl, _hub.DeviceControl), new AsignadorVolumenes(_hub.DeviceControl)));
            // The devices are built from the rows the constructor saved, so they carry the names
            // the hub reported.
            var sonora = new[] { Dispositivo.FromDispositivosRow(_datos.Dispositivos.FindByMAC(Sonora)) };
            var emisor = Dispositivo.FromDispositivosRow(_datos.Dispositivos.FindByMAC(Emitter));
            // A schedule active on Fridays only, starting on the hour given.
            ProgramacionAcciones Programacion(string nombre, int hora, params AccionProgramacion[] acciones)
            {
                var p = new ProgramacionAcciones { Descripcion = nombre, DiasSemana = new[] { DayOfWeek.Friday }, Inicio = new TimeSpan(hora, 0, 0), Activado = true };
                foreach (var accion in acciones) p.Acciones.Add(accion);
                return p;
            }
            // Apertura at 9:00 starts the emitter on Sonora and sets its volume to 40; Cierre at
            // 21:00 silences it.
            servicio.CrearNuevaAsync(Programacion("Apertura", 9, new AccionReproducirEmisor(emisor, sonora), new AccionCambioVolumen(40, sonora))).Wait();
            servicio.CrearNuevaAsync(Programacion("Cierre", 21, new AccionSilenciarCanal(sonora))).Wait();
            var equipo = _link.SimulatedDevices.Single(d => d.Mac == Sonora);

            reloj.Dar(new DateTime(2024, 5, 9, 9, 0, 0));     // a Thursday
            // A Thursday is not among the schedule's days; the pause gives any wrongly started
            // action time to show before checking that no stream was assigned.
            Thread.Sleep(300);
            Assert.Null(equipo.StreamSource);
            reloj.Dar(new DateTime(2024, 5, 10, 9, 0, 0));    // Friday
            // Both Friday actions have to land: the emitter's stream and volume 40.
            WaitFor(() => equipo.StreamSource == Emitter && equipo.Volume == 40);
            reloj.Dar(new DateTime(2024, 5, 10, 21, 0, 0));
            // Silencing clears the stream source at 21:00.
            WaitFor(() => equipo.StreamSource == null);
        }

        [Fact]
        public void J48_PlayAnEmitterThatSendsNothing_IsSkipped_AndTheTicksOtherActionsStillRun()
        {
            var reloj = new Reloj();
            var servicio = new ProgramacionesLocalesService(reloj, new SinCanales(), null, new AccionesMultiTipoRunner(
                new AsignadorCanalesAip(_hub.AudioStreamControl, _hub.DeviceControl), new AsignadorVolumenes(_hub.DeviceControl)));
            var sonora = new[] { Dispositivo.FromDispositivosRow(_datos.Dispositivos.FindByMAC(Sonora)) };
            var emisor = Dispositivo.FromDispositivosRow(_datos.Dispositivos.FindByMAC(Emitter));
            var programacion = new ProgramacionAcciones { Descripcion = "Apertura", DiasSemana = new[] { DayOfWeek.Friday }, Inicio = new TimeSpan(9, 0, 0), Activado = true };
            programacion.Acciones.Add(new AccionReproducirEmisor(emisor, sonora));
            programacion.Acciones.Add(new AccionCambioVolumen(40, sonora));
            servicio.CrearNuevaAsync(programacion).Wait();
            // The emitter restarts set to send no stream: it is back on the network without one.
            _link.SimulatedDevices.Single(d => d.Mac == Emitter).OutStreamNumber = 0;
            // The emitter comes back from the reboot with OutStreamNumber set to 0.
            _link.Reboot(Emitter);
            // First its external stream has to disappear, then the device has to be known again;
            // only then does the emitter exist without a stream.
            WaitFor(() => !_hub.AudioStreamControl.ExternalStreams.Any(s => s.SourceMAC == Emitter));
            WaitFor(() => _hub.DeviceControl.DeviceByMac(Emitter) != null);
            var equipo = _link.SimulatedDevices.Single(d => d.Mac == Sonora);

            reloj.Dar(new DateTime(2024, 5, 10, 9, 0, 0));    // Friday
            // The volume action still reaches 40 even though the play action before it could not
            // run.
            WaitFor(() => equipo.Volume == 40);
            // No stream was assigned because the emitter sends none.
            Assert.Null(equipo.StreamSource);
        }

        /// <summary>
        /// The schedule editor as the list opens it, modally; the button is clicked once it shows.
        /// </summary>
        private DialogResult EditarProgramacion(IProgramacionesService servicio, string boton)
        {
            // The device repository comes from ServiceLocator, so the program must have been
            // joined first; the test below makes sure of that.
            var controller = new AoComponents.Controllers.EdicionProgramacionController(servicio, ServiceLocator.Instancia().RepositorioDispositivos);
            controller.NuevaProgramacion();
            // BuildForm finds the view for the view interface and joins it to the controller; the
            // using block disposes the dialog after ShowDialog returns.
            using (var dialog = (Form)TelveRel.MvcAssembler.BuildForm<AoComponents.Views.IEdicionProgramacionView>(controller))
            {
                // Shown fires inside ShowDialog. The handler sets the description to "Cierre" and
                // adds a volume-change action aimed at this PC, then validates it, so the schedule
                // can be saved.
                dialog.Shown += (s, e) =>
                {
                    dialog.Controls.Find("_txDescripcion", true).Single().Text = "Cierre";
                    controller.CrearAccionCambioVolumen();
                    var accion = (AccionCambioVolumen)controller.Acciones.Single().Accion;
                    accion.Dispositivos.Add(Dispositivo.EstePc);
                    controller.ValidarAccion(accion);
                    // The click is queued with BeginInvoke so it runs from the dialog's own modal
                    // loop after Shown returns, and the button's result is what ShowDialog
                    // returns.
                    dialog.BeginInvoke(new Action(() => ((Button)dialog.Controls.Find(boton, true).Single()).PerformClick()));
                };
                return dialog.ShowDialog();
            }
        }

        [Fact]
        public void J48_ScheduleEditor_ShownModally_SavesOnAccept_AndCancelSavesNothing()
        {
            if (ServiceLocator.Instancia() == null)
                Programa.Unir(ZenteToProvider.GetInstance(), _hub);
            // With AutoInstall off, creating the dialog does not replace the inline context the
            // constructor installed; the finally block restores the setting.
            var autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            try
            {
                // A null runner and a clock that never ticks are enough here, because only saving
                // is tested.
                var servicio = new ProgramacionesLocalesService(new Reloj(), new SinCanales(), null, null);
                // After Cancel the service still holds no schedule.
                Assert.Equal(DialogResult.Cancel, EditarProgramacion(servicio, "_btCancelar"));
                Assert.Empty(servicio.GetProgramaciones().Result);
                Assert.Equal(DialogResult.OK, EditarProgramacion(servicio, "_btAceptar"));
                // Accept saved exactly one schedule, with the description typed in Shown.
                Assert.Equal("Cierre", servicio.GetProgramaciones().Result.Single().Descripcion);
            }
            finally
            {
                WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
            }
        }

        /// <summary>
        /// A fake message timer: Init only keeps the tick callback, and Start and Stop do nothing.
        /// Dar sets Now and calls the callback at once, so Init must have run before Dar is called.
        /// Now starts at 08:00 on the test's Thursday.
        /// </summary>
        private class RelojMensajes : IMensajeTimer
        {
            private Action<object> _tick;
            public DateTime Now { get; private set; } = new DateTime(2024, 5, 9, 8, 0, 0);
            public bool IsInitialized => _tick != null;
            public void Init(TimeSpan tickTime, Action<object> cbTimerTick) => _tick = cbTimerTick;
            public void Start() { }
            public bool Stop() => true;
            public void Dar(DateTime hora) { Now = hora; _tick(null); }
        }

        [Fact]
        public void ScheduledMessages_PlayOnTheirWeekdaysInsideTheirDates_AndACycleStopsBeforeItsEnd()
        {
            var reloj = new RelojMensajes();
            var manager = new AoMensajeManager(_hub.MessageStreamControl, reloj);
            var iniciados = new BlockingCollection<string>();
            // Each start is recorded as the name plus the day of month and the time of the tick,
            // e.g. "Ciclo 09 10:01".
            manager.MensajeIniciado += (s, e) => iniciados.Add(e.Mensaje.Nombre + reloj.Now.ToString(" dd HH:mm"));
            AoMensajeProgramado Mensaje(string nombre, string dias)
            {
                // Only the time of Inicio (10:00) matters here; each message plays half a second
                // of audio on Player.
                var m = new AoMensajeProgramado { Nombre = nombre, Inicio = new DateTime(1, 1, 1, 10, 0, 0), Fuente = Wav(nombre + ".wav", 0.5) };
                m.SetDias(dias);
                m.Acciones.Add(new DeviceActions(Player, true));
                return m;
            }
            var ciclo = Mensaje("Ciclo", "j");
            // A one-minute cycle from 10:00 that ends at 10:02. The expected starts are 10:00 and
            // 10:01 but not 10:02, so a cycle does not play at its end time.
            ciclo.Repeticion = TimeSpan.FromMinutes(1);
            ciclo.FinPeriodo = new DateTime(1, 1, 1, 10, 2, 0);
            var fechas = Mensaje("Fechas", "lmxjvsd");
            // Fechas begins at 18:00 on the Friday, yet it is expected to play at 10:00 that day,
            // so the limit is applied by date; on the Monday after FechaFin it does not play.
            fechas.LimitadoPorFechas = true;
            fechas.FechaInicio = new DateTime(2024, 5, 10, 18, 0, 0);
            fechas.FechaFin = new DateTime(2024, 5, 12);
            manager.NuevoMensaje(ciclo);
            manager.NuevoMensaje(fechas);

            // Thursday 9 May before the dates, Friday 10 inside them, Monday 13 after them.
            foreach (var hora in new[] { "2024-05-09 10:00:00", "2024-05-09 10:01:00", "2024-05-09 10:02:00", "2024-05-10 10:00:00", "2024-05-10 10:01:00", "2024-05-13 10:00:00" })
            {
                reloj.Dar(DateTime.Parse(hora));
                // The 700 ms pause outlasts the half-second file, so each start finishes before
                // the next tick.
                Thread.Sleep(700);
            }
            // BlockingCollection keeps insertion order here, so the array lists the starts in the
            // order they fired.
            Assert.Equal(new[] { "Ciclo 09 10:00", "Ciclo 09 10:01", "Fechas 10 10:00" }, iniciados.ToArray());
        }

        [Fact]
        public void Instant_WithoutDevicesSendsNothing_AndAMissingOrUnnamedFileIsRefused()
        {
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var acciones = new[] { new DeviceActions(Player, true) };
            // With no device actions nothing is sent and the count is 0.
            Assert.Equal(0, manager.EnviarInstantaneo(new DeviceActions[0], "aviso", Wav("aviso.wav", 1), AudioQuality.Normal, false, 0));
            // A path to a file that does not exist throws FileNotFoundException, and an empty path
            // throws FormatFileException.
            Assert.Throws<FileNotFoundException>(() => manager.EnviarInstantaneo(acciones, "aviso", Path.Combine(_folder, "no.wav"), AudioQuality.Normal, false, 0));
            Assert.Throws<FormatFileException>(() => manager.EnviarInstantaneo(acciones, "aviso", "", AudioQuality.Normal, false, 0));
        }
    }
}
