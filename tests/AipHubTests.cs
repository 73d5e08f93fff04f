/*
 * Runs the device-network hub end to end in xUnit, with one fresh hub per test. Each test gets its
 * own temporary folder for generated WAV files and an inline synchronization context. Tests act on
 * the hub or on the simulated link, for example by taking a device offline or flipping a sensor.
 * They then observe the results through hub events, gathered in blocking collections or reset
 * events that wait up to five seconds. Dispose releases the hub, restores the earlier context and
 * deletes the folder. The "Device network" collection makes xUnit run these tests one at a time
 * with the rest of that collection.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Events;
using Evbeto.AIP.Services.Models;
using Stubs.AipDevices;
using Xunit;

namespace DortaLix.Tests
{
    /// <summary>
    /// The hub (001) as the program starts it, with the device stand-in its config file names
    /// (tests/App.config) and the devices of stubs/AipDevices/devices.json. Events are raised inline,
    /// on the thread that reports them, instead of the UI thread.
    /// </summary>
    [Collection("Device network")]
    public class AipHubTests : IDisposable
    {
        /// <summary>
        /// MAC addresses the tests look up through the hub. Each must match a device the simulated
        /// link reports, or DeviceByMac returns nothing and the tests fail.
        /// </summary>
        private const string Player = "00A1B2C30001";
        private const string Amplifier = "00A1B2C30003";
        private const string Microphone = "00A1B2C30005";
        private const string InputOutput = "00A1B2C30007";

        /// <summary>
        /// Post runs the callback at once on the caller's thread, so a handler has already run when
        /// the call that raised the event returns. The first test relies on this: `lost` is checked
        /// right after SetOnline with no waiting.
        /// </summary>
        internal class InlineContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => d(state);
        }

        /// <summary>
        /// Field initializers run before the constructor body installs the inline context, so this
        /// still holds the caller's context for Dispose to restore.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder. The "N"
        /// format gives a GUID with no hyphens.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "hub-" + Guid.NewGuid().ToString("N"));
        private readonly AipServiceHub _hub;
        private readonly SimulatedDeviceLink _link;

        public AipHubTests()
        {
            // Installed before the hub is initialized, so the inline context is already current
            // when the hub starts.
            SynchronizationContext.SetSynchronizationContext(new InlineContext());
            Directory.CreateDirectory(_folder);
            AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            _hub = AipServiceHub.Instance;
            _link = SimulatedDeviceLink.Current;
        }

        public void Dispose()
        {
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            // Recursive delete, because the folder still holds the WAV files the test generated.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// An 8 kHz, 8-bit mono WAV file of the given length.
        /// </summary>
        private string Wav(string name, double seconds)
        {
            var path = Path.Combine(_folder, name);
            // At 8000 one-byte mono samples per second, the data size is 8000 × seconds,
            // truncated. For example, 1.5 s gives 12000 bytes.
            var data = (int)(8000 * seconds);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size counts everything after its own 8-byte header: 4 ("WAVE") + 8 + 16
                // (fmt chunk) + 8 (data header) = 36, plus the data. Each ASCII char is written as
                // a single byte.
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
                // fmt chunk: length 16, PCM format 1, 1 channel, 8000 Hz, byte rate 8000 (8000 × 1
                // channel × 1 byte), block align 1, 8 bits per sample.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        private static void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            // The condition is checked before each sleep, so a condition that is already true
            // returns at once. Otherwise it is polled every 20 ms until the limit is passed, and
            // then the assertion fails the test.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void Devices_AppearWithTheirStatus_AndALostDeviceGoesOffline()
        {
            // Kept from before the disconnect, so Assert.Same can later show that the event
            // carries this same object.
            var player = _hub.DeviceControl.DeviceByMac(Player);
            // The link reports eight devices in all.
            Assert.Equal(8, _hub.DeviceControl.Devices.Count());
            Assert.True(player.IsConnected);
            // A tuple comparison checks five properties in one assertion and shows every
            // mismatched field when it fails.
            Assert.Equal(("Recepcion", DeviceType.Player, "127.0.0.2", 70, new Version(2, 40)),
                         (player.Name, player.Type, player.IP, player.Volume, player.Version));

            IDeviceStatus lost = null;
            _hub.DeviceControl.DeviceDisconnected += (s, e) => lost = e.Device;
            // Because events run inline, `lost` is already set when this returns.
            _link.SetOnline(Player, false);

            Assert.Same(player, lost);
            Assert.False(lost.IsConnected);
            // Once offline, the device drops out of both the lookup and the enumeration, while the
            // object from the event still reads as disconnected.
            Assert.Null(_hub.DeviceControl.DeviceByMac(Player));
            Assert.DoesNotContain(_hub.DeviceControl.Devices, d => d.MAC == Player);
        }

        [Fact]
        public void LocalFilesStream_IsCreatedJoinedReportedAndReleased()
        {
            var control = _hub.AudioStreamControl;
            var parameters = new LocalFilesStreamCreationParameters { Name = "Hall", InitialTracks = new[] { Wav("a.wav", 3), Wav("b.wav", 2) } };
            var stream = new MusicStreamCreator(control).CreateForLocalFilesAsync(parameters).StartTrack(1).Task.Result;

            // The creation parameters' UID becomes the stream's ID, which is how the player is
            // found.
            var player = control.PlayerRepository.LocalFilesStreamPlayers.Single(p => p.Stream.ID == parameters.UID);
            Assert.Equal(PlaybackState.Playing, player.State);
            // The name is the file name without its extension. The 2 s duration matches b.wav's
            // 16000 data bytes at 8000 bytes per second.
            Assert.Equal(("b", TimeSpan.FromSeconds(2)), (player.Current.Name, player.Current.Duration));
            Assert.Equal(_hub.Server.LocalMAC, stream.SourceMAC);

            // Blocking collections let TryTake wait up to 5 s in case join and leave events arrive
            // on another thread.
            var joined = new BlockingCollection<DeviceStreamEventArgs>();
            var left = new BlockingCollection<DeviceStreamEventArgs>();
            control.DeviceJoinedStream += (s, e) => joined.Add(e);
            control.DeviceLeftStream += (s, e) => left.Add(e);
            control.JoinToAudioStream(Player, stream.ID);

            Assert.True(joined.TryTake(out var join, 5000));
            Assert.Equal((Player, stream.ID), (join.Device.MAC, join.Stream.ID));
            Assert.Equal(stream.ID, _hub.DeviceControl.DeviceByMac(Player).CurrentStream.ID);
            Assert.Equal(new[] { Player }, control.GetDevicesJoinedToStream(stream.ID).Select(d => d.MAC));

            control.ReleaseFromAudioStream(Player);
            Assert.True(left.TryTake(out var leave, 5000));
            Assert.Equal(stream.ID, leave.Stream.ID);
            Assert.Null(_hub.DeviceControl.DeviceByMac(Player).CurrentStream);
            Assert.Empty(control.GetDevicesJoinedToStream(stream.ID));
        }

        [Fact]
        public void LocalStreams_CreatedAtOnce_EachGetANumberOfItsOwn()
        {
            var control = _hub.AudioStreamControl;
            var track = Wav("d.wav", 1);
            // The barrier releases all eight threads together, so the CreateStreamFromLocalFiles
            // calls overlap as much as possible.
            var start = new Barrier(8);
            var threads = Enumerable.Range(0, 8).Select(i => new Thread(() =>
            {
                start.SignalAndWait();
                control.CreateStreamFromLocalFiles(new LocalFilesStreamCreationParameters { Name = "Canal " + i, InitialTracks = new[] { track } });
            })).ToArray();
            foreach (var thread in threads) thread.Start();
            foreach (var thread in threads) thread.Join();

            // The "Canal " prefix keeps only this test's streams.
            var numbers = control.LocalStreams.Where(s => s.Name.StartsWith("Canal ")).Select(s => s.StreamNumber).ToArray();
            Assert.Equal(8, numbers.Length);
            // A distinct count equal to the total means no two concurrent creations got the same
            // stream number.
            Assert.Equal(8, numbers.Distinct().Count());
        }

        [Fact]
        public void Message_ToTwoDevices_PlaysForItsFilesLength_ThenEnds()
        {
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var accepted = new ConcurrentBag<string>();
            var started = new ManualResetEventSlim();
            var ended = new BlockingCollection<AoInstantaneoTerminadoEventArgs>();
            var watch = new Stopwatch();
            // The stopwatch runs from the start event to the end event, which measures playback
            // time as reported by the events.
            manager.InstantaneoIniciado += (s, e) => { watch.Start(); started.Set(); };
            manager.InstantaneoAceptado += (s, e) => accepted.Add(e.Dispositivo.MAC);
            manager.InstantaneoTerminado += (s, e) => { watch.Stop(); ended.Add((AoInstantaneoTerminadoEventArgs)e); };

            // The return value is the number of devices the message went to, asserted to be 2
            // below.
            var devices = manager.EnviarInstantaneo(new[] { new DeviceActions(Player, true), new DeviceActions(Amplifier, true) },
                                                    "Aviso", Wav("aviso.wav", 1.5), AudioQuality.Normal, false, 0);

            Assert.Equal(2, devices);
            Assert.True(started.Wait(5000));
            Assert.True(ended.TryTake(out var end, 5000));
            Assert.False(end.Cancelado);
            // The file lasts 1.5 s, and the window of 1400–3000 ms leaves room for scheduling and
            // event delays.
            Assert.InRange(watch.ElapsedMilliseconds, 1400, 3000);
            // ConcurrentBag has no defined order, so the MACs are sorted. Player's MAC sorts
            // before Amplifier's.
            Assert.Equal(new[] { Player, Amplifier }, accepted.OrderBy(m => m));
            Assert.False(_hub.MessageStreamControl.IsMessageActive((int)end.Mensaje.IDCore));
        }

        [Fact]
        public void Message_OneMoreThanTheLimit_RaisesMaxMessagesException()
        {
            var manager = new AoMensajeManager(_hub.MessageStreamControl);
            var file = Wav("largo.wav", 10);
            var actions = new[] { new DeviceActions(Player, true) };
            // The file lasts 10 s, so all 100 messages are still active when the loop ends, and
            // each goes to one device.
            for (var i = 0; i < 100; i++)
                Assert.Equal(1, manager.EnviarInstantaneo(actions, "Aviso " + i, file, AudioQuality.Normal, false, 0));

            // With 100 messages active, the 101st send throws instead of returning a count.
            Assert.Throws<MaxMessagesException>(() => manager.EnviarInstantaneo(actions, "Uno mas", file, AudioQuality.Normal, false, 0));
        }

        [Fact]
        public void FileTransfer_WritesIntoTheDevicesFolder_WithProgressToTheEnd()
        {
            var source = Wav("campana.wav", 2);
            var fileSystem = _hub.DeviceControl.DeviceFileSystem(Microphone);
            var progress = new ConcurrentQueue<int>();

            var transfer = fileSystem.Upload(source, FileCategory.Messages, "avisos");
            // The handler is attached after Upload has started, so early reports may be missed.
            // Only the order of the values seen is checked.
            transfer.ProgressChanged += (s, e) => progress.Enqueue(((ITransfer)s).Progress);
            WaitFor(() => transfer.State == TransferState.Completed);

            // The Messages category maps to a "messages" subfolder of the device folder, with the
            // requested "avisos" folder under it.
            var written = Path.Combine(_link.DeviceFolder(Microphone), "messages", "avisos", "campana.wav");
            try
            {
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(written));
                Assert.Equal(100, transfer.Progress);
                // Comparing the queue to a sorted copy of itself shows progress never went down.
                Assert.Equal(progress.OrderBy(p => p), progress);
                Assert.Contains(_hub.TransferRepository.Transfers, t => t.Id == transfer.Id);
                Assert.Contains(fileSystem.Files, f => f.Name == "campana.wav" && f.Folder == "avisos" && f.Category == FileCategory.Messages);
            }
            finally
            {
                // The finally block removes the written folder even when an assertion fails, so a
                // later run does not find the file already there.
                Directory.Delete(Path.GetDirectoryName(written), true);
            }
        }

        [Fact]
        public void ConfiguratorChange_ReadsBack()
        {
            var configurator = (IPlayerConfigurator)_hub.DeviceControl.GetConfiguratorForDevice(Player);
            configurator.SetVolumes(new VolumeConfiguration { Main = AudioVolume.FromFixed(40), Messages = AudioVolume.FromFixed(55) });
            configurator.SetScreenSaver(ScreensaverDelay.TenMinutes);

            // A second configurator is fetched to show the changes were stored and not just kept
            // in the first object.
            var again = _hub.DeviceControl.GetPlayerConfigurator(Player);
            // Events was not set and keeps 70, the Player's starting volume from the first test.
            Assert.Equal((40, 55, 70), (again.Volumes.Main.FixedValue, again.Volumes.Messages.FixedValue, again.Volumes.Events.FixedValue));
            Assert.Equal(ScreensaverDelay.TenMinutes, again.ScreenSaver);
            // The device status volume follows the Main volume that was set.
            Assert.Equal(40, _hub.DeviceControl.DeviceByMac(Player).Volume);
        }

        [Fact]
        public void FlippedSensor_RaisesTheSensorEvent_AndTheLevelTriggerFiresAnEventThroughAoEventosManager()
        {
            // The sensor name combines the device MAC, the digital-input class with "/board-0",
            // and index 0. The same index is flipped below.
            var sensorName = SensorNameBuilder.CreateName(InputOutput, SensorClassNames.DigitalInput + "/board-0", 0);
            var service = _hub.DeviceControl.GetSensorServiceForDevice(InputOutput);
            var manager = new AoEventosManager(new SensorServicesObserver(_hub.DeviceControl),
                                               new LevelEventTrigger(_hub.EventStreamControl, _hub.AudioStreamControl));
            var flank = new BlockingCollection<bool>();
            var started = new BlockingCollection<AoEventoEventArgs>();
            var ended = new BlockingCollection<AoEventoTerminadoEventArgs>();
            // The detector is built for each change, and the first flip must report a flank up.
            service.SensorChanged += (s, e) => flank.Add(new SensorChangeDetector(service.SensorByName(e.SensorName), SensorActivation.InputSensor).HasFlankUp(0f));
            manager.EventoIniciado += (s, e) => started.Add(e);
            manager.EventoTerminado += (s, e) => ended.Add(e);
            var evento = new AoEvento { Nombre = "Puerta", Activo = true, NombreSensor = sensorName, DispositivoDisparador = InputOutput,
                                        TipoFuente = EventSourceType.AudioFile, Fuente = Wav("timbre.wav", 1) };
            evento.Acciones.Add(new DeviceActions(Player, true));
            // Starts tracking the event, so the first flip of sensor 0 starts it and the second
            // flip ends it.
            manager.ProgramarEvento(evento);

            _link.FlipSensor(InputOutput, 0);
            Assert.True(flank.TryTake(out var up, 5000) && up);
            Assert.True(started.TryTake(out var start, 5000));
            Assert.Equal(evento.ID, start.Evento.ID);
            Assert.True(manager.EstaSonandoEvento(evento.ID));

            _link.FlipSensor(InputOutput, 0);
            Assert.True(ended.TryTake(out var end, 5000));
            Assert.Equal(evento.ID, end.Evento.ID);
            // The trigger stops tracking the event right after it raises EventCompleted.
            Assert.True(SpinWait.SpinUntil(() => !manager.EstaSonandoEvento(evento.ID), 5000));
        }

        [Fact]
        public void Release_RaisesFinalizing_BeforeTheStreamsGo()
        {
            var parameters = new LocalFilesStreamCreationParameters { Name = "Bar", InitialTracks = new[] { Wav("c.wav", 1) } };
            Assert.True(_hub.AudioStreamControl.CreateStreamFromLocalFiles(parameters));
            var seen = 0;
            // Counts the player entry plus the stream entry for this stream at the moment
            // Finalizing fires. A total of 2 shows both were still present, so the event came
            // before teardown.
            _hub.Finalizing += (s, e) => seen = _hub.AudioStreamControl.PlayerRepository.LocalFilesStreamPlayers.Count(p => p.Stream.ID == parameters.UID)
                                               + _hub.AudioStreamControl.LocalStreams.Count(st => st.ID == parameters.UID);

            _hub.Release();

            Assert.Equal(2, seen);
            // Release also clears the static Instance, which is why Dispose uses a
            // null-conditional call.
            Assert.Null(AipServiceHub.Instance);
        }
    }
}
