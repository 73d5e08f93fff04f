/*
 * Exercises the Evbeto.AIP service layer with hand-written fakes: a sensor, an event stream
 * control, a stream-joining observer, a timer, and a SIP server and client. Events and messages
 * come from two helpers that share one domain with the fake sensor, so names match unless a test
 * overrides one. Each trigger test feeds sensor readings into a trigger and reads what it sent or
 * cancelled on the fake control. Completion is driven by raising the control's and the observer's
 * events, or by moving the fake timer's clock and calling its captured tick. The SIP test checks
 * how one extension is linked, found and unlinked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Events;
using Evbeto.AIP.Services.Models;
using Evbeto.AIP.Services.Player;
using Evbeto.AIP.Services.Sip;
using Evbeto.AIP.Sip;
using Xunit;

namespace DortaLix.Tests
{
    public class EvbetoAipServicesTests
    {
        /// <summary>
        /// Used by both the fake sensor's default name and the events' default sensor name, so a
        /// trigger matches the two.
        /// </summary>
        private const string Domain = "0a1b2c3d4e5f";

        /// <summary>
        /// Defaults to digital input 1 in digital-level units. A test overrides one property to get
        /// a reading from another sensor, type or unit.
        /// </summary>
        private class Sensor : ISensor
        {
            public string Name { get; set; } = SensorNameBuilder.CreateName(Domain, SensorClassNames.DigitalInput, 1);
            public SensorType Type { get; set; } = SensorType.DigitalInput;
            public SensorUnits Units { get; set; } = SensorUnits.DigitalLevel;
            public float Value { get; set; }
            public string ValueDescription => Value.ToString();
        }

        /// <summary>Records what the triggers ask of the device side; SendEvent may be made to throw.</summary>
        private class EventControl : IEventStreamControl
        {
            /// <summary>
            /// The result id is the number of sends so far, so the first event sent gets id 1 and
            /// the second gets id 2. These are the ids the tests expect to see cancelled.
            /// </summary>
            public readonly List<IEventStreamParameters> Sent = new List<IEventStreamParameters>();
            public readonly List<int> Cancelled = new List<int>();
            public Exception Fail;

            public DeliveryResult SendEvent(IEventStreamParameters p)
            {
                // Throws before recording, so a failed send leaves Sent unchanged.
                if (Fail != null) throw Fail;
                Sent.Add(p);
                return new DeliveryResult(true, (uint)Sent.Count, new string[0]);
            }

            public bool CancelEvent(int id) { Cancelled.Add(id); return true; }
            /// <summary>
            /// Raises EventStopped as the device side would when stream id ends. CancelEvent raises
            /// nothing, so tests call Stop to complete an event.
            /// </summary>
            public void Stop(uint id) { EventStopped?.Invoke(this, new EventStreamEventArgs(id)); }
            public event EventStreamEventHandler EventStarted;
            public event EventStreamEventHandler EventStopped;
        }

        private class Joining : IStreamJoiningObserver
        {
            /// <summary>
            /// Raises DeviceAcceptedStream for the given stream with no device, carrying the
            /// stream's own type.
            /// </summary>
            public void Accept(IAudioStream s) { DeviceAcceptedStream?.Invoke(this, new StreamAcceptedEventArgs(null, s, s.Type, true, true)); }
            public event StreamAcceptedEventHandler DeviceAcceptedStream;
            public event DeviceStreamEventHandler DeviceJoinedStream;
            public event DeviceStreamEventHandler DeviceLeftStream;
            public event ChangingAudioStreamEventHandler DeviceMusicStreamChanging;
        }

        /// <summary>
        /// Keeps the callback passed to Init so the test can call Tick by hand. Now is settable, so
        /// a test moves time forward instead of waiting.
        /// </summary>
        private class Timer : IMensajeTimer
        {
            public Action<object> Tick;
            public void Init(TimeSpan tickTime, Action<object> cb) { Tick = cb; IsInitialized = true; }
            public bool IsInitialized { get; private set; }
            public DateTime Now { get; set; } = new DateTime(2024, 1, 1, 12, 0, 0);
            public void Start() { }
            public bool Stop() { return true; }
        }

        /// <summary>
        /// Events default to active and level (not pulse), on the fake sensor's default name. They
        /// last 30 seconds, which the time-pulse test relies on.
        /// </summary>
        private static AoEvento Evento(string nombre, bool pulso = false, bool duracionPista = false, bool activo = true, string sensor = null)
        {
            return new AoEvento { Nombre = nombre, Activo = activo, EsPulso = pulso, EsDuracionPista = duracionPista,
                                  NombreSensor = sensor ?? new Sensor().Name, Fuente = "evento.wav", Duracion = TimeSpan.FromSeconds(30) };
        }

        /// <summary>
        /// Only the time of day of Inicio and FinPeriodo matters. The period ends at finHora:15,
        /// and a zero repetition gives a single play.
        /// </summary>
        private static AoMensajeProgramado Mensaje(string nombre, int hora, int minuto, int repeticionMin = 0, int finHora = 0)
        {
            return new AoMensajeProgramado { Nombre = nombre, Inicio = new DateTime(1, 1, 1, hora, minuto, 0),
                                             Repeticion = TimeSpan.FromMinutes(repeticionMin), FinPeriodo = new DateTime(1, 1, 1, finHora, 15, 0) };
        }

        [Fact]
        public void ScheduledQueue_KeepsTimeOfDayOrder_AndEveryItemAtTheSameTime()
        {
            var cola = new ColaMensajes();
            var ciclo = Mensaje("ciclo", 8, 0, 30, 9);      // 08:00, 08:30, 09:00 (ends before 09:15)
            var unico = Mensaje("unico", 8, 30);
            var temprano = Mensaje("temprano", 7, 45);
            // CrearItemsParaDia expands each message into one item per play time of the day. The
            // items are added in a different order from the one expected back.
            foreach (var item in new[] { ciclo, unico, temprano }.SelectMany(ColaMensajesItem.CrearItemsParaDia))
                cola.Add(item);

            Assert.Equal(new[] { "temprano", "ciclo", "ciclo", "unico", "ciclo" }, cola.Select(i => i.Mensaje.Nombre));
            // Play times in hours: 7.75 is 07:45. The two 8.5 entries are the repeated 08:30 of
            // "ciclo" and the single "unico".
            Assert.Equal(new[] { 7.75, 8, 8.5, 8.5, 9 }, cola.Select(i => i.HoraReproduccion.TotalHours));
            var primero = cola.First();
            // At 07:45 the expected match window accepts 400 ms late, but not one second late or
            // one second early.
            Assert.True(primero.EsHoraReproduccion(new TimeSpan(7, 45, 0).Add(TimeSpan.FromMilliseconds(400))));
            Assert.False(primero.EsHoraReproduccion(new TimeSpan(7, 45, 1)));
            Assert.False(primero.EsHoraReproduccion(new TimeSpan(7, 44, 59)));
        }

        [Fact]
        public void SensorChangeDetector_FindsEdges_AndRefusesOtherSensors()
        {
            var activa = new Sensor { Value = 1 };
            var reposo = new Sensor { Value = 0 };
            // The detector starts from a reading of 1, so it is active and a reading of 0 counts
            // as a change.
            var detector = new SensorChangeDetector(activa, SensorActivation.InputSensor);

            Assert.True(detector.IsActive);
            Assert.True(detector.HasChanged(reposo));
            // For a detector at 1, HasFlankUp answers true for a 0 reading and HasFlankDown
            // answers false. A detector at 0 answers HasFlankDown true for 1.
            Assert.True(detector.HasFlankUp(reposo));
            Assert.True(detector.HasFlankUp(0f));
            Assert.False(detector.HasFlankDown(reposo));
            // A reading of 5 against the stored 1 is not reported as a change.
            Assert.False(detector.HasChanged(new Sensor { Value = 5 }));
            Assert.True(new SensorChangeDetector(reposo, SensorActivation.InputSensor).HasFlankDown(1f));

            // A reading whose name, type or units differ from the detector's sensor is refused
            // with ArgumentException.
            Assert.Throws<ArgumentException>(() => detector.HasChanged(new Sensor { Name = SensorNameBuilder.CreateName(Domain, SensorClassNames.DigitalInput, 2) }));
            Assert.Throws<ArgumentException>(() => detector.HasChanged(new Sensor { Type = SensorType.DigitalOutput }));
            Assert.Throws<ArgumentException>(() => detector.HasChanged(new Sensor { Units = SensorUnits.Watts }));
        }

        [Fact]
        public void LevelTrigger_StartsLevelEventsWhileActive_AndStopsThemWhenReleased()
        {
            var control = new EventControl();
            var trigger = new LevelEventTrigger(control, new Joining());
            var nivel = Evento("nivel");
            // Only "nivel" is active, level and on the fake sensor. The pulse, inactive and
            // other-sensor events are expected to be ignored by the level trigger.
            var eventos = new[] { nivel, Evento("pulso", pulso: true), Evento("inactivo", activo: false),
                                  Evento("otro sensor", sensor: SensorNameBuilder.CreateName(Domain, SensorClassNames.DigitalInput, 2)) };
            var completados = new List<AoEventoTerminadoEventArgs>();
            trigger.EventCompleted += (s, e) => completados.Add(e);

            trigger.RegisterSensorChange(eventos, new Sensor { Value = 1 });
            trigger.RegisterSensorChange(eventos, new Sensor { Value = 1 });   // already running: not sent twice
            Assert.Equal(new[] { "nivel" }, control.Sent.Select(p => p.Name));
            // Level events are sent with RepeatAudio, so their audio keeps playing until the input
            // is released.
            Assert.True(control.Sent[0].RepeatAudio);
            Assert.Equal(new[] { nivel.ID }, trigger.ActiveEvents);

            // Releasing to 0 cancels by the id the send returned, which is 1. Completion is
            // reported only when the device side raises EventStopped for that id.
            trigger.RegisterSensorChange(eventos, new Sensor { Value = 0 });
            Assert.Equal(new[] { 1 }, control.Cancelled);
            control.Stop(1);
            // The single completion report is not marked cancelled, and nothing is left active.
            Assert.False(completados.Single().Cancelado);
            Assert.Empty(trigger.ActiveEvents);

            // A Power-type reading is not acted on, and unlike the detector it raises nothing
            // here. Sent still holds only the first event.
            trigger.RegisterSensorChange(eventos, new Sensor { Value = 1, Type = SensorType.Power });
            Assert.Single(control.Sent);
        }

        [Fact]
        public void PulseTriggers_FireOnRisingEdgeOnly_TimePulseStopsAfterItsDuration()
        {
            var control = new EventControl();
            var joining = new Joining();
            // Both pulse triggers share the fake control, so their sends are numbered together:
            // "pista" gets id 1 and "tiempo" gets id 2.
            var audio = new PulseAudioDurationTrigger(control, joining);
            var timer = new Timer();
            var tiempo = new PulseTimeDurationTrigger(control, joining, timer);
            var pistaEv = Evento("pista", pulso: true, duracionPista: true);
            var tiempoEv = Evento("tiempo", pulso: true);
            var eventos = new[] { pistaEv, tiempoEv, Evento("nivel") };
            var aceptados = new List<EventAcceptedEventArgs>();
            audio.EventAccepted += (s, e) => aceptados.Add(e);

            foreach (var v in new[] { 1f, 0f, 1f, 1f })
            {
                audio.RegisterSensorChange(eventos, new Sensor { Value = v });
                tiempo.RegisterSensorChange(eventos, new Sensor { Value = v });
            }
            // The first reading only records the state; the rising edge 0 -> 1 fires once each.
            Assert.Equal(new[] { "pista", "tiempo" }, control.Sent.Select(p => p.Name));
            // The track-duration pulse plays once, while the time-duration pulse repeats until its
            // timer stops it.
            Assert.False(control.Sent[0].RepeatAudio);
            Assert.True(control.Sent[1].RepeatAudio);

            // A stream accepted under the event's name is matched back to the very event that was
            // sent.
            joining.Accept(new AipStream(Guid.NewGuid(), "pista", "", 1, StreamType.Event, StreamContentType.LocalFiles, true));
            Assert.Same(pistaEv, aceptados.Single().Evento);

            // 29 seconds after sending is still inside the 30 second Duracion, so nothing is
            // cancelled. Two more seconds pass it, and the tick cancels id 2 and empties
            // ScheduledStops.
            timer.Now = timer.Now.AddSeconds(29);
            timer.Tick(null);
            Assert.Empty(control.Cancelled);
            timer.Now = timer.Now.AddSeconds(2);
            timer.Tick(null);
            Assert.Equal(new[] { 2 }, control.Cancelled);
            Assert.Empty(tiempo.ScheduledStops);
        }

        [Fact]
        public void Trigger_ReportsKnownSendFailures_AndRethrowsOthers()
        {
            // Each known send exception should map to one StreamError value and leave no active
            // event. That is why the same reading is sent again three times.
            var control = new EventControl { Fail = new MaxMessagesException() };
            var trigger = new LevelEventTrigger(control, new Joining());
            var errores = new List<StreamError>();
            trigger.EventError += (s, e) => errores.Add(e.Tipo);
            var eventos = new[] { Evento("nivel") };

            trigger.RegisterSensorChange(eventos, new Sensor { Value = 1 });
            control.Fail = new PortException();
            trigger.RegisterSensorChange(eventos, new Sensor { Value = 1 });
            control.Fail = new FileNotFoundException();
            trigger.RegisterSensorChange(eventos, new Sensor { Value = 1 });
            Assert.Equal("MaxStreams NoPortsAvailable FilepathNotFound", string.Join(" ", errores));
            Assert.Empty(trigger.ActiveEvents);

            // An exception outside those three is expected to escape RegisterSensorChange.
            control.Fail = new InvalidOperationException();
            Assert.Throws<InvalidOperationException>(() => trigger.RegisterSensorChange(eventos, new Sensor { Value = 1 }));
        }

        /// <summary>
        /// Keeps extensions in a list and counts ResetDialplan calls. The conference-bridge members
        /// do nothing.
        /// </summary>
        private class SipServer : ISipServer
        {
            public readonly List<Extension> Lista = new List<Extension>();
            public int Resets;
            public IDevice Device => null;
            public string Address { get; set; } = "127.0.0.2";
            public int Port { get; set; } = 5060;
            public IEnumerable<Extension> Extensions => Lista;
            public IEnumerable<ConferenceBridge> ConferenceBridges => new ConferenceBridge[0];
            public event EventHandler ExtensionsChanged;
            public event EventHandler ConferenceBridgesChanged;
            public void AddExtension(Extension e) { Lista.Add(e); }
            public bool RemoveExtension(string user) { return Lista.RemoveAll(e => e.User == user) > 0; }
            public void AddConferenceBridge(ConferenceBridge b) { }
            public bool RemoveConferenceBridge(string name) { return false; }
            public void AddExtensionToConferenceBridge(string c, string e) { }
            public bool RemoveExtensionFromConferenceBridge(string c, string e) { return false; }
            public void ResetDialplan() { Resets++; }
        }

        private class SipClient : ISipClient
        {
            /// <summary>
            /// Starts from a fresh SipParameters and keeps whatever the helper sets.
            /// </summary>
            public ISipParameters SipParameters { get; private set; } = new SipParameters();
            public void SetPlayerSipParameters(ISipParameters p) { SipParameters = p; }
            public event EventHandler SipParametersChanged;
        }

        [Fact]
        public void SipAssignment_LinksOneExtension_FindsItsServer_AndUnlinks()
        {
            var cliente = new SipClient();
            var helper = new SipAssignmentHelper(cliente);
            var servidor = new SipServer();
            var otroPuerto = new SipServer { Port = 5070 };
            otroPuerto.Lista.Add(new Extension { User = "101" });

            // Only relay 2 is requested. The test expects parameters taken from the extension and
            // the server, volume 70, and one dial-plan reset.
            helper.LinkExtensionToServer(servidor, new Extension { User = "101", Password = "x" }, new ExtensionOptions { ActivateRelay2 = true });
            var p = cliente.SipParameters;
            Assert.True(p.Enabled && p.Relay2 && !p.Relay1);
            Assert.Equal(new object[] { "101", "x", "127.0.0.2", 5060, 70 }, new object[] { p.User, p.Password, p.IP, p.ServerPort, p.Volume });
            Assert.Equal(1, servidor.Resets);
            // Linking the same user again on a server that already has it is refused with
            // InvalidExtensionException.
            Assert.Throws<InvalidExtensionException>(() => helper.LinkExtensionToServer(servidor, new Extension { User = "101", Password = "y" }));

            // The other server differs only in port and holds a user "101" too. A match therefore
            // needs the client's port, not just its user and address.
            Assert.Same(servidor, helper.FindSipServer(new ISipServer[] { otroPuerto, servidor }));
            Assert.Null(helper.FindSipServer(new ISipServer[] { otroPuerto }));

            // Unlinking removes the client's extension from the server and disables SIP, after
            // which the server no longer matches. A client never linked gets false.
            Assert.True(helper.UnlinkExtensionFromServer(servidor));
            Assert.Empty(servidor.Lista);
            Assert.False(cliente.SipParameters.Enabled);
            Assert.Null(helper.FindSipServer(new ISipServer[] { servidor }));
            Assert.False(new SipAssignmentHelper(new SipClient()).UnlinkExtensionFromServer(servidor));
        }

        [Fact]
        public void MetaReader_LoadsLibvlcThroughTheDllmap()
        {
            // The file's content does not matter here; the test only needs a title back rather
            // than a failure to load the library.
            var archivo = Path.Combine(Path.GetTempPath(), "i5-meta.wav");
            File.WriteAllBytes(archivo, new byte[44]);
            try
            {
                // Throws DllNotFoundException when libvlc.dll is not mapped to the system's libvlc.
                Assert.NotNull(MetaReader.TituloAudio(archivo));
            }
            finally { File.Delete(archivo); }
        }
    }
}
