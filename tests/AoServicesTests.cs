/*
 * Tests the scheduling, storage, settings, auth and logging services on a database file in a
 * per-test temporary folder. Each test starts the provider as the program does, works through a
 * service, and then calls Releer. Releer builds a new provider on the same file, as the next
 * program start would, to check what was really saved. Nested private classes implement the clock,
 * tick source, action runner, channel repository, message control, sensor observer, auth method
 * and occurrence service interfaces. They let a test drive time by hand and record what the
 * services produce. Tests share one xUnit collection, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Data.Settings;
using AoComponents.Logging;
using AoComponents.Model;
using AoComponents.Model.Devices;
using AoComponents.Model.Events;
using AoComponents.Model.Messages;
using AoComponents.Model.Programaciones;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.Services.Eventos;
using AoComponents.Services.Mensajes;
using AoComponents.Services.Programaciones;
using AoComponents.Services.Timing;
using Evbeto.AIP;
using Evbeto.AIP.IO.Sensors;
using Evbeto.AIP.Services;
using Evbeto.AIP.Services.Events;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// 004's services on a temporary database, started as the program starts ZenteToProvider.
    /// </summary>
    [Collection("ZenteToProvider")]
    public class AoServicesTests : IDisposable
    {
        /// <summary>
        /// The MAC of the single device row that ArrancarConDispositivo inserts, also used as the
        /// action target and the sensor prefix.
        /// </summary>
        private const string Mac = "00:0A:00:00:00:01";
        /// <summary>
        /// A new folder for each test instance. The database lives under it, so tests never share
        /// data.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "aoservicios-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The path of the database file itself, which is why File.Exists is used on it.
        /// </summary>
        private string RutaDatos => Path.Combine(_carpeta, "AIP", "data");

        public void Dispose()
        {
            // IOException also covers DirectoryNotFoundException, so tests that never created the
            // folder, or left a file open, do not fail in Dispose.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        private ZenteToProvider Arrancar()
        {
            // The provider is initialized before the file is checked. The file is created only
            // when missing, so a later Releer reopens the existing database instead of replacing
            // it.
            var provider = ZenteToProvider.Inicializar(new ZenteToSet(), RutaDatos);
            if (!File.Exists(RutaDatos))
                Assert.True(new DbUpgradeManager().AseguraArchivoDB(RutaDatos));
            provider.CargarDataSet();
            return provider;
        }

        /// <summary>
        /// The program's next start: a new provider reading the same file.
        /// </summary>
        private ZenteToSet Releer() => Arrancar().DataSet;

        private ZenteToProvider ArrancarConDispositivo()
        {
            var provider = Arrancar();
            // The row is added to the dataset and written through the adapters. AcceptChanges then
            // marks it unchanged, so a later UpdateAll will not insert it a second time.
            var row = provider.DataSet.Dispositivos.NewDispositivosRow();
            row.MAC = Mac;
            row.Nombre = "Altavoz";
            row.UltimaConexion = DateTime.Now;
            provider.DataSet.Dispositivos.AddDispositivosRow(row);
            provider.Adaptadores.Manager.UpdateAll(provider.DataSet);
            provider.DataSet.AcceptChanges();
            return provider;
        }

        [Fact]
        public void Settings_SavedAndReadBackThroughTheirManagers()
        {
            Arrancar();
            var appManager = new AppSettingManager();
            // A fresh database has no saved app settings. This is checked before anything is
            // stored.
            Assert.False(appManager.HayDatosGuardados());
            var settings = appManager.CargarDatos();
            settings.Cultura = "pt";
            settings.PasswordActivado = true;
            settings.Password = "1234";
            settings.EventosHabilitados = false;
            appManager.GuardarDatos(settings);

            var conexion = ConexionSettingsManager.Cargar();
            conexion.GrupoMulticast = "239.1.2.3";
            conexion.PuertoComunicaciones = 40000;
            conexion.PuertosAlternativosCanales = "41000-41100";
            new ConexionSettingsManager().GuardarDatos(conexion);

            new WorkspaceManager().InsertarDatos(new FormStateBounds
            {
                Tipo = typeof(Form).FullName, Estado = FormWindowState.Normal, Location = new Point(20, 30), Size = new Size(400, 300), Visible = true
            }, true);

            // The returned dataset is not needed here. The managers below read from the provider
            // this call started.
            Releer();
            Assert.True(new AppSettingManager().HayDatosGuardados());
            // CompareTo returning 0 means the reloaded settings match the ones saved.
            Assert.Equal(0, AppSettingManager.Cargar().CompareTo(settings));
            Assert.Equal(0, ConexionSettingsManager.Cargar().CompareTo(conexion));
            var ventana = new WorkspaceManager().ObtenerDatos(typeof(Form));
            Assert.Equal(new Point(20, 30), ventana.Location);
            Assert.Equal(new Size(400, 300), ventana.Size);
            Assert.Equal(FormWindowState.Normal, ventana.Estado);
        }

        [Fact]
        public void ProgramacionesLocales_RunActionsOnTheirWeekdayDateRangeAndSecondOnly()
        {
            var provider = ArrancarConDispositivo();
            var reloj = new RelojPrueba();
            var acciones = new List<AccionProgramacion>();
            // The runner records actions in `acciones` instead of running them. The reloj clock
            // fires only when Dar is called.
            var servicio = new ProgramacionesLocalesService(reloj, new CanalesPrueba(), null, new RunnerPrueba(acciones));
            var programacion = new ProgramacionAcciones
            {
                Descripcion = "Apertura",
                DiasSemana = new[] { DayOfWeek.Monday, DayOfWeek.Wednesday },
                HayFechasLimite = true,
                FechaInicio = new DateTime(2024, 5, 1),
                FechaFin = new DateTime(2024, 5, 31),
                Inicio = new TimeSpan(10, 30, 0),
                Activado = true
            };
            programacion.Acciones.Add(new AccionCambioVolumen(5, new[] { Dispositivo.FromDispositivosRow(provider.DataSet.Dispositivos.FindByMAC(Mac)) }) { Modo = ModoCambioVolumen.Incremento });
            // Wait blocks until the schedule is stored, before the restart below reads the
            // database.
            servicio.CrearNuevaAsync(programacion).Wait();

            // The next start loads it from the database.
            Releer();
            // The old service is disabled because it shares reloj and `acciones` with the new one.
            // If it still reacted to ticks, it could add runs to the count checked below.
            servicio.Habilitado = false;
            servicio = new ProgramacionesLocalesService(reloj, new CanalesPrueba(), null, new RunnerPrueba(acciones));
            // Initialize loads the stored schedule into the new service.
            servicio.Initialize();

            reloj.Dar(new DateTime(2024, 5, 15, 10, 30, 0));   // Wednesday, in range, on time
            reloj.Dar(new DateTime(2024, 5, 6, 10, 30, 0));    // Monday
            reloj.Dar(new DateTime(2024, 5, 15, 10, 30, 1));   // a second late
            reloj.Dar(new DateTime(2024, 5, 14, 10, 30, 0));   // Tuesday
            reloj.Dar(new DateTime(2024, 6, 3, 10, 30, 0));    // Monday after the range
            reloj.Dar(new DateTime(2024, 4, 29, 10, 30, 0));   // Monday before it

            // Only the first two ticks are on a scheduled weekday, inside the date range and at
            // exactly 10:30:00. So the schedule runs twice.
            Assert.Equal(2, acciones.Count);
            // The recorded action was rebuilt from the database, so its mode, value and target
            // device show the action survived storage.
            var volumen = Assert.IsType<AccionCambioVolumen>(acciones[0]);
            Assert.Equal(ModoCambioVolumen.Incremento, volumen.Modo);
            Assert.Equal(5, volumen.Valor);
            Assert.Equal(Mac, Assert.Single(volumen.Dispositivos).MAC);

            // Deleted through the reloaded service. A further restart then shows the deletion
            // reached the database.
            servicio.BorrarAsync(servicio.GetProgramaciones().Result.Single()).Wait();
            Assert.Empty(Releer().Programaciones);
        }

        [Fact]
        public void LocalMessageAndEventStores_SaveListAndDelete()
        {
            var provider = ArrancarConDispositivo();
            // The stores are built on the dataset, with managers over message and sensor services
            // that do nothing.
            var mensajes = new MensajesProgramadosLocales(provider.DataSet, new AoMensajeManager(new MensajesPrueba()));
            var eventos = new EventosLocales(provider.DataSet, new AoEventosManager(new SensoresPrueba()));
            var destino = new DeviceWithActions { MAC = Mac, Name = "Altavoz", Actions = new List<DeviceAction> { new DeviceAction { Name = "audio", Selected = true } } };
            var mensaje = new MensajeProgramado
            {
                Nombre = "Cierre",
                Audio = "cierre.mp3",
                Inicio = new TimeSpan(21, 0, 0),
                Dias = new[] { DiasSemana.Lunes, DiasSemana.Viernes },
                Dispositivos = new[] { destino }
            };
            var evento = new Evento
            {
                Nombre = "Puerta",
                Archivo = "timbre.mp3",
                Disparo = new DisparoEvento { MacDispositivo = Mac, Sensor = Mac + "/1", Tipo = TipoDisparoEvento.Nivel },
                Dispositivos = new[] { destino }
            };

            // Both saves finish before Releer reads the file.
            mensajes.GuardarAsync(mensaje).Wait();
            eventos.GuardarAsync(evento).Wait();

            var datos = Releer();
            // New stores over the reloaded dataset, so the checks below read what was saved and
            // not objects still in memory.
            mensajes = new MensajesProgramadosLocales(datos, new AoMensajeManager(new MensajesPrueba()));
            eventos = new EventosLocales(datos, new AoEventosManager(new SensoresPrueba()));
            var guardado = Assert.Single(mensajes.GetMensajesAsync().Result);
            Assert.Equal("Cierre", guardado.Nombre);
            // The days come back in the order they were saved.
            Assert.Equal(new[] { DiasSemana.Lunes, DiasSemana.Viernes }, guardado.Dias);
            Assert.Equal(Mac, Assert.Single(guardado.Dispositivos).MAC);
            var eventoGuardado = Assert.Single(eventos.GetEventosAsync().Result);
            Assert.Equal("Puerta", eventoGuardado.Nombre);
            Assert.Equal(Mac, eventoGuardado.Disparo.MacDispositivo);

            mensajes.BorrarAsync(guardado.ID).Wait();
            eventos.BorrarAsync(eventoGuardado.ID).Wait();
            datos = Releer();
            // After deletion and another restart, both tables are empty.
            Assert.Empty(datos.Mensajes);
            Assert.Empty(datos.Eventos);
        }

        [Fact]
        public void AuthService_ElevatesWithThePasswordOnly_AndDropsTheSessionWhenItExpires()
        {
            var reloj = new TickPrueba();
            var metodo = new MetodoPrueba();
            // TickPrueba keeps the callback the service passes to Start. MetodoPrueba answers
            // every password request with its current Password.
            var auth = new AuthService(reloj, metodo);
            auth.EnableAuth("clave");
            Assert.True(auth.Enabled);

            metodo.Password = "otra";
            // A wrong password fails to elevate and reports exactly one failure to the auth
            // method.
            Assert.False(auth.Elevate());
            Assert.Equal(1, metodo.Fallos);

            metodo.Password = "clave";
            Assert.True(auth.Elevate());
            Assert.True(auth.Super);

            // Runs the callback last given to Start, which acts as the session expiring. If none
            // had been given, it would do nothing and Super would stay true.
            reloj.AlVencer();
            Assert.False(auth.Super);
        }

        [Fact]
        public void UserLogger_WritesAFinishedOccurrenceThatXmlLogReaderReadsBack()
        {
            // Created here because this test calls no Arrancar, and the XML appender writes into
            // this folder.
            Directory.CreateDirectory(_carpeta);
            var sucesos = new SucesosPrueba();
            var appender = new XmlAppender(_carpeta);
            var logger = new UserLogger(sucesos) { Activado = true };
            logger.AddLogAppender(appender);
            var uid = Guid.NewGuid();
            var reproduce = new IDispositivoImpl(Mac, "Altavoz", DeviceType.Player, null);
            var ocupado = new IDispositivoImpl("00:0A:00:00:00:02", "Bocina", DeviceType.Player, null);
            var apagado = new IDispositivoImpl("00:0A:00:00:00:03", "Patio", DeviceType.Player, null);

            // The start event lists two accepted devices and one disconnected device, all under
            // the same uid.
            var inicio = new SucesoIniciadoEventArgs(uid, TipoSucesoFinito.MensajeProgramado, "Cierre");
            inicio.DispositivosAceptados.AddRange(new[] { reproduce, ocupado });
            inicio.DispositivoDesconectados.Add(apagado);
            sucesos.Iniciar(inicio);
            // Acceptance with true marks a device as having played, and false as busy, as the
            // Reproducido and Ocupado checks show.
            sucesos.Aceptar(new SucesoAceptadoEventArgs(uid, TipoSucesoFinito.MensajeProgramado, reproduce, true));
            sucesos.Aceptar(new SucesoAceptadoEventArgs(uid, TipoSucesoFinito.MensajeProgramado, ocupado, false));
            sucesos.Terminar(new SucesoTerminadoEventArgs(uid, TipoSucesoFinito.MensajeProgramado, false));
            // The appender is disposed before reading, so the log file is complete.
            appender.Dispose();

            // Exactly one file matching log_*.xml must have been written.
            var archivo = Assert.Single(Directory.GetFiles(_carpeta, "log_*.xml"));
            var suceso = Assert.Single(XmlLogReader.SucesosFinitos(archivo));
            Assert.Equal(uid, suceso.UID);
            Assert.Equal("Cierre", suceso.Nombre);
            Assert.Equal(TipoSucesoFinito.MensajeProgramado, suceso.Tipo);
            Assert.False(suceso.Cancelado);
            Assert.Equal(Mac, Assert.Single(suceso.DispositivosPorEstado(EstadoDispositivo.Reproducido)).MAC);
            Assert.Equal("Bocina", Assert.Single(suceso.DispositivosPorEstado(EstadoDispositivo.Ocupado)).Nombre);
            Assert.Equal("Patio", Assert.Single(suceso.DispositivosPorEstado(EstadoDispositivo.Desconectado)).Nombre);
        }

        private class RelojPrueba : ITimer
        {
            public event EventHandler Tick;
            /// <summary>
            /// Ahora changes only in Dar, so the service sees each tick at exactly the time given.
            /// </summary>
            public DateTime Ahora { get; private set; }

            public void Dar(DateTime hora)
            {
                Ahora = hora;
                // Tick is raised inline, so all work the service does for a time is finished when
                // Dar returns.
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }

        private class RunnerPrueba : IAccionRunner<AccionProgramacion>
        {
            private readonly List<AccionProgramacion> _ejecutadas;
            public RunnerPrueba(List<AccionProgramacion> ejecutadas) => _ejecutadas = ejecutadas;
            /// <summary>
            /// Records each action in the shared list instead of running it.
            /// </summary>
            public void Run(AccionProgramacion accion) => _ejecutadas.Add(accion);
        }

        private class CanalesPrueba : IRepositorioCanales
        {
            public Canal CanalPorGuid(Guid uid) => null;
            public void Borrar(Guid uid) { }
            /// <summary>
            /// An empty repository: lookups return null and event handlers are thrown away.
            /// </summary>
            public IEnumerable<Canal> Canales => new Canal[0];
            public event CanalAudioEventHandler CanalNuevo { add { } remove { } }
            public event CanalAudioDestruidoEventHandler CanalDestruido { add { } remove { } }
            public event BorrandoCanalAudioEventHandler BorrandoCanal { add { } remove { } }
        }

        private class MensajesPrueba : IMessageStreamControl
        {
            public event MessageStreamEventHandler MessageStarted { add { } remove { } }
            public event MessageStreamEventHandler MessageStopped { add { } remove { } }
            public event MessageProgressEventHandler MessageProgress { add { } remove { } }
            public event StreamAcceptedEventHandler DeviceAcceptedStream { add { } remove { } }
            public bool CancelMessage(int idMensaje) => false;
            /// <summary>
            /// Returns null and raises no events, so managers built on it never start a message.
            /// </summary>
            public DeliveryResult SendMessage(IMessageStreamParameters configuracion) => null;
            public bool IsMessageActive(int id) => false;
        }

        private class SensoresPrueba : ISensorServicesObserver
        {
            public IEnumerable<ISensorService> SensorServices => new ISensorService[0];
            public event SensorServiceAddedEventHandler SensorServiceAdded { add { } remove { } }
        }

        private class TickPrueba : ITickSource
        {
            /// <summary>
            /// Starts as a no-op, so calling AlVencer before Start or after Stop changes nothing.
            /// </summary>
            public Action AlVencer { get; private set; } = () => { };
            /// <summary>
            /// Keeps only the latest callback. The interval is ignored, and time passes only when
            /// the test calls AlVencer.
            /// </summary>
            public void Start(int interval, Action onTick) => AlVencer = onTick;
            public void Stop() => AlVencer = () => { };
        }

        private class MetodoPrueba : IAuthMethod
        {
            public string Password;
            public int Fallos;
            /// <summary>
            /// Never cancels, and returns whatever Password the test set last.
            /// </summary>
            public IAuthMethodResponse RequestPassword() => new Respuesta { Password = Password };
            public void NotifyAuthFailed() => Fallos++;

            private class Respuesta : IAuthMethodResponse
            {
                public bool Canceled => false;
                public string Password { get; set; }
            }
        }

        private class SucesosPrueba : ISucesosService
        {
            public event SucesoIniciadoEventHandler SucesoIniciado;
            public event SucesoTerminadoEventHandler SucesoTerminado;
            public event SucesoAceptadoEventHandler SucesoAceptado;
            public event SucesoPuntualEventHandler SucesoPuntual { add { } remove { } }
            /// <summary>
            /// Raises the event with no null check, so a handler must be subscribed first. In the
            /// logger test, the UserLogger built on this instance is the one expected to subscribe.
            /// </summary>
            public void Iniciar(SucesoIniciadoEventArgs e) => SucesoIniciado(this, e);
            public void Aceptar(SucesoAceptadoEventArgs e) => SucesoAceptado(this, e);
            public void Terminar(SucesoTerminadoEventArgs e) => SucesoTerminado(this, e);
        }
    }
}
