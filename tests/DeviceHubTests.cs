/*
 * Checks, through the shared hub and its simulated devices, that a relay closed by an instant
 * message shows up in the I/O device's sensor service as a digital output for as long as the
 * message plays. The constructor sets the synchronization context before it initializes the hub.
 * Dispose undoes the setup in reverse: it releases the hub, restores the earlier context and
 * deletes the temporary WAV file the test writes. The xunit Collection attribute keeps these tests
 * from running in parallel with the other classes in the same collection.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using Xunit;

namespace DortaLix.Tests
{
    /// <summary>
    /// The device rules on the hub with the device stand-in, events raised inline.
    /// </summary>
    [Collection("Device network")]
    public class DeviceHubTests : IDisposable
    {
        /// <summary>
        /// Device addresses passed to DeviceControl and DeviceActions; the player address also
        /// appears in DeviceWindowsTests.
        /// </summary>
        private const string Player = "00A1B2C30001";
        private const string InputOutput = "00A1B2C30007";

        /// <summary>
        /// Captured before the constructor replaces it, so Dispose can put it back.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        /// <summary>
        /// A GUID in the name gives each test instance its own file in the temp folder.
        /// </summary>
        private readonly string _wav = Path.Combine(Path.GetTempPath(), "j12-" + Guid.NewGuid().ToString("N") + ".wav");
        private readonly AipServiceHub _hub;

        public DeviceHubTests()
        {
            SynchronizationContext.SetSynchronizationContext(new AipHubTests.InlineContext());
            AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            _hub = AipServiceHub.Instance;
        }

        public void Dispose()
        {
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            File.Delete(_wav);
        }

        /// <summary>
        /// The I/O details and the message editors know relays as digital outputs: listed among the
        /// sensors, and reported when a message closes them and when it ends.
        /// </summary>
        [Fact]
        public void Relay_ClosedByAMessage_ReportsAsItsDigitalOutput_UntilTheMessageEnds()
        {
            var sensores = _hub.DeviceControl.GetSensorServiceForDevice(InputOutput);
            // The same name is later given to DeviceActions, so the message acts on this exact
            // output: board "board-0", index 2.
            string rele = SensorNameBuilder.CreateName(InputOutput, SensorClassNames.DigitalOutput, "board-0", 2);
            // Before any message the output's description is empty.
            Assert.Equal("", sensores.SensorByName(rele).ValueDescription);
            var cambios = new BlockingCollection<string>();
            // Each entry pairs the sensor's name with its description as read inside the handler,
            // so the queue records the state each event announced.
            sensores.SensorChanged += (s, e) => cambios.Add(e.SensorName + "=" + sensores.SensorByName(e.SensorName).ValueDescription);
            // A minimal PCM WAV file: the RIFF header, a 16-byte fmt chunk and a data chunk of
            // 8000 zero bytes. The RIFF size 36 + 8000 counts "WAVE" (4), the fmt chunk with its
            // header (8 + 16) and the data header (8), plus the data.
            using (var w = new BinaryWriter(File.Create(_wav)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + 8000); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(8000); w.Write(new byte[8000]);
            }

            new AoMensajeManager(_hub.MessageStreamControl).EnviarInstantaneo(
                new[] { new DeviceActions(Player, true), new DeviceActions(InputOutput, false, rele) }, "Aviso", _wav, AudioQuality.Normal, false, 0);

            // TryTake waits up to 5 s and returns false on timeout, which fails the assert. The
            // first change must be the relay reading On, and the second its return to empty.
            Assert.True(cambios.TryTake(out var cerrado, 5000));
            Assert.Equal(rele + "=On", cerrado);
            Assert.True(cambios.TryTake(out var abierto, 5000));
            Assert.Equal(rele + "=", abierto);
            Assert.Equal(4, sensores.Sensors.Count(s => s.Type == SensorType.DigitalOutput));
        }
    }
}
