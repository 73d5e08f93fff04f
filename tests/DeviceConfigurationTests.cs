/*
 * Drives the device configuration dialog and its pages from the test thread against the simulated
 * devices of the service hub, one device per MAC. The constructor installs a queueing
 * SynchronizationContext, builds the data provider in a per-instance temporary folder and joins it
 * to the hub, and Dispose undoes each of these steps. Each test opens a dialog for one device,
 * sets values on a page, accepts, and then opens a new dialog to check that the device reports
 * those values. Esperar pumps the queue and Windows messages until a condition holds. Cuando,
 * AlAbrirse and Responder use WinForms timers to answer windows from inside their modal loops,
 * while reflection reaches private fields.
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
using AoComponents.Controllers;
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Data.Settings;
using AoComponents.Services;
using AoComponents.Services.OS;
using AoComponents.Views;
using AoComponents.Views.Pages.ConfiguracionDispositivo;
using AoComponents.Model;
using AoComponents.Views.ListaDispositivos;
using DortaLix;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO;
using TelveRel;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// Jobs J21-J32: the device configuration dialog and its pages, on the hub with the device
    /// stand-in: values set on a page, accepted, are what the dialog shows when opened again.
    /// </summary>
    public class DeviceConfigurationTests : IDisposable
    {
        /// <summary>
        /// MACs by which the tests look devices up on the hub; Abrir waits until the hub knows the
        /// MAC before it builds a dialog.
        /// </summary>
        private const string Player = "00A1B2C30001";
        private const string Sonora = "00A1B2C30002";
        private const string Emitter = "00A1B2C30004";
        private const string Microphone = "00A1B2C30005";
        private const string Spl = "00A1B2C30006";
        private const string InputOutput = "00A1B2C30007";
        private const string Gate = "00A1B2C30008";

        /// <summary>
        /// Posted callbacks are queued here rather than run, so they run on the test thread only
        /// when Ejecutar drains the queue; the queue is concurrent because posts can come from
        /// other threads.
        /// </summary>
        private class ContextoPrueba : SynchronizationContext
        {
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
            // Once the test is over, a thread that still has this context posts as the default one does.
            public bool Terminado { get; set; }
            public override void Post(SendOrPostCallback d, object state)
            {
                // base.Post is the default context's behaviour, which hands the callback to the
                // thread pool, so nothing posted after Dispose waits in a queue that no one drains
                // any more.
                if (Terminado) base.Post(d, state);
                else _cola.Enqueue(Tuple.Create(d, state));
            }
            /// <summary>
            /// Drains in FIFO order until the queue is empty, so a callback that posts again during
            /// the drain also runs in this same call.
            /// </summary>
            public void Ejecutar()
            {
                while (_cola.TryDequeue(out var llamada))
                    llamada.Item1(llamada.Item2);
            }
        }

        /// <summary>
        /// Both values are captured when the instance is constructed so that Dispose can put them
        /// back for later test classes.
        /// </summary>
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly ContextoPrueba _contexto = new ContextoPrueba();
        /// <summary>
        /// A folder unique to each test instance ("N" gives 32 hex digits without dashes); the data
        /// store and the firmware folder used by the update service both live under it.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "jobs13-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every window the test opens goes in here so Dispose can release it, including the
        /// dialogs Aceptar has already hidden.
        /// </summary>
        private readonly List<Form> _ventanas = new List<Form>();

        public DeviceConfigurationTests()
        {
            EntryAssembly.Ensure();
            // With AutoInstall off, creating the first control does not replace the current
            // context with a WindowsFormsSynchronizationContext, so the queueing context set next
            // stays in place.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // Set before the hub and the data are joined, so that anything they post through the
            // current context goes to the queue that Esperar drains.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            // The hub is a process-wide instance and is only initialised when none exists;
            // Programa.Unir then joins the new data provider to whichever instance is current.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            Programa.Unir(provider, AipServiceHub.Instance);
            // The container outlives each test instance, so the settings are registered only when
            // no registration exists yet.
            if (!IocContainer.Current.ResolveMany<IApplicationSettings>().Any())
                IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
        }

        public void Dispose()
        {
            // Windows go first so they drop their use of the hub before it is released; any
            // IOException from files still open only leaves the temporary folder behind.
            foreach (var ventana in _ventanas)
                ventana.Dispose();
            AipServiceHub.Instance?.Release();
            // Set after Release, so any thread still holding this context from now on posts to the
            // thread pool instead of the dead queue.
            _contexto.Terminado = true;
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        /// <summary>
        /// Read on every use, so it always follows the current static instance rather than a
        /// captured one.
        /// </summary>
        private AipServiceHub Hub => AipServiceHub.Instance;

        /// <summary>
        /// Checks the condition before each round, so a condition that already holds returns at
        /// once without running queued posts; otherwise each round drains the queue, pumps messages
        /// and sleeps 10 ms, and the assertion fails once 10 seconds have passed.
        /// </summary>
        private void Esperar(Func<bool> condicion)
        {
            var reloj = Stopwatch.StartNew();
            while (!condicion())
            {
                Assert.True(reloj.ElapsedMilliseconds < 10000, "timed out");
                _contexto.Ejecutar();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The dialog of a device as the device list opens it, showing the page of controller T.
        /// </summary>
        private ConfiguracionDispositivoDialog Abrir(string mac)
        {
            // Set again here because the test body can run under a different current context from
            // the constructor's, and the dialog must post to the queue Esperar drains.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            Esperar(() => Hub.DeviceControl.DeviceByMac(mac) != null);
            // The update service reads from the test's temporary folder, which is where J26 writes
            // its firmware image under "firm".
            var actualizaciones = new DeviceUpdateService(Hub.DeviceUpdater, new VirtualFileSystem(_carpeta, true));
            // Dispositivo is set before BuildForm, so the view assembled from this controller is
            // built for that device.
            var controller = new ConfiguracionDispositivoController(Hub.DeviceControl, actualizaciones, Hub.SPLDeviceRepository)
            {
                Dispositivo = Hub.DeviceControl.DeviceByMac(mac)
            };
            var dialog = (ConfiguracionDispositivoDialog)MvcAssembler.BuildForm<IConfiguracionDispositivoView>(controller);
            // Every call makes a new dialog; the earlier ones stay in the list until Dispose.
            _ventanas.Add(dialog);
            dialog.Show();
            // Lets the shown dialog handle its load and layout messages before the test reads its
            // controls.
            Application.DoEvents();
            return dialog;
        }

        /// <summary>
        /// Single throws unless the dialog holds exactly one page controller of type TController.
        /// Selecting it makes its page the shown one, and the page is then read from the
        /// controller's public View property by reflection, because the controller types share no
        /// interface that exposes it.
        /// </summary>
        private static TView Pagina<TController, TView>(ConfiguracionDispositivoDialog dialog) where TView : class
        {
            var controlador = dialog.ControladoresPagina.OfType<TController>().Single();
            dialog.ControladorSeleccionado = (IConfiguracionPage)controlador;
            Application.DoEvents();
            return (TView)controlador.GetType().GetProperty("View").GetValue(controlador);
        }


        /// <summary>
        /// Runs the action once the condition holds, also while a modal dialog runs its own loop
        /// (posts to the test's context run meanwhile), as a user answers what a dialog shows.
        /// </summary>
        private void Cuando(Func<bool> condicion, Action accion)
        {
            // A WinForms timer ticks through the message loop of the UI thread, so it keeps firing
            // while a modal ShowDialog loop blocks the test code that opened it.
            var reloj = new System.Windows.Forms.Timer { Interval = 50 };
            reloj.Tick += (s, e) =>
            {
                // The queue is drained on every tick, even before the condition holds, because
                // nothing else drains it while a modal loop blocks Esperar.
                _contexto.Ejecutar();
                // Tag marks the timer as used: it is set before the action runs, so the action
                // fires at most once even if a tick is already pending or the action pumps
                // messages itself.
                if (reloj.Tag != null || !condicion()) return;
                reloj.Tag = reloj;
                reloj.Dispose();
                accion();
            };
            reloj.Start();
        }

        /// <summary>
        /// Answers every message box the program shows with the given result until disposed.
        /// </summary>
        private IDisposable Responder(DialogResult respuesta)
        {
            // Every 50 ms, sets DialogResult on each open form whose type name contains
            // "MessageBox", which closes a modal form with that answer; forms are matched only by
            // that name.
            var reloj = new System.Windows.Forms.Timer { Interval = 50 };
            reloj.Tick += (s, e) =>
            {
                _contexto.Ejecutar();
                // ToArray takes a snapshot, because closing a box changes OpenForms while the loop
                // runs.
                foreach (var caja in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                    caja.DialogResult = respuesta;
            };
            reloj.Start();
            // The timer is the returned IDisposable; disposing it stops the answers, as the using
            // block in J26 does.
            return reloj;
        }

        /// <summary>
        /// Hidden instances are skipped, so a dialog that has been closed but not disposed is not
        /// taken as the open one; the result is null when none is visible.
        /// </summary>
        private static T Abierto<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);

        /// <summary>
        /// Abierto is called again when the action runs, so the action gets the form that is
        /// visible at that moment.
        /// </summary>
        private void AlAbrirse<T>(Action<T> accion) where T : Form => Cuando(() => Abierto<T>() != null, () => accion(Abierto<T>()));

        /// <summary>
        /// The program joins one dialog navigator to its one hub; the tests start a hub each.
        /// </summary>
        private void Navegador()
        {
            // A navigator is only created when none is registered, since its constructor registers
            // it in the container.
            if (!IocContainer.Current.ResolveMany<IDialogNavigator>().Any())
                new DialogNavigator(ZenteToProvider.GetInstance(), Hub);
            // The private _aipHub field of the registered navigator is overwritten on every call,
            // so a navigator made in an earlier test uses this test's hub; GetField returns null,
            // and SetValue then throws, if no such field is declared on DialogNavigator.
            typeof(DialogNavigator).GetField("_aipHub", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(IocContainer.Current.Resolve<IDialogNavigator>(), Hub);
        }

        /// <summary>
        /// Looks the field up on the runtime type only, so a private field declared in a base class
        /// is not found and GetValue is called on null.
        /// </summary>
        private static T Campo<T>(object objeto, string nombre) =>
            (T)objeto.GetType().GetField(nombre, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(objeto);

        /// <summary>
        /// Searches all nested controls by name; Single throws when no control or more than one has
        /// that name.
        /// </summary>
        private static Button Boton(Form dialog, string nombre) => (Button)dialog.Controls.Find(nombre, true).Single();

        /// <summary>
        /// Accepts the dialog, which writes the changes to the device and closes.
        /// </summary>
        private void Aceptar(ConfiguracionDispositivoDialog dialog)
        {
            // Changes are recomputed first, because values set through page properties are not
            // reflected in HayChanges until then; the assertion makes sure the test actually
            // changed something before accepting.
            dialog.Controller.RefrescarCambios();
            Assert.True(dialog.HayCambios);
            Boton(dialog, "_btAceptar").PerformClick();
            // If validation keeps the dialog open, the wait fails after 10 seconds.
            Esperar(() => !dialog.Visible);
        }

        [Fact]
        public void J21_Dialog_RenamesTheDeviceOnApply()
        {
            var dialog = Abrir(Player);
            // Apply starts disabled because a freshly opened dialog has no changes.
            Assert.False(Boton(dialog, "_btAplicar").Enabled);
            dialog.Controls.Find("_txNombre", true).Single().Text = "Vestibulo";
            Assert.True(Boton(dialog, "_btAplicar").Enabled);
            Boton(dialog, "_btAplicar").PerformClick();
            // Both conditions are awaited: the device must carry the new name, and Apply must be
            // disabled again once the change has been written.
            Esperar(() => Hub.DeviceControl.DeviceByMac(Player).Name == "Vestibulo" && !Boton(dialog, "_btAplicar").Enabled);
            // A new dialog reads the name from the device, not from the first dialog.
            Assert.Equal("Vestibulo", Abrir(Player).NombreDispositivo);
        }

        [Fact]
        public void J22_General_KeepsLocksScreenBootModeAndColour()
        {
            var pagina = Pagina<GeneralController, GeneralPage>(Abrir(Player));
            pagina.TiempoApagadoPantalla = ScreensaverDelay.FiveMinutes;
            pagina.ModoArranque = DeviceBootMode.PushToTurnOn;
            pagina.ColorBotonOnOff = ButtonColor.FromRGB(0, 0, 255);
            pagina.RecuperacionUltimoCanal = true;
            // A lock needs its four-digit key.
            pagina.HayBloqueoVolumen = true;
            var dialog = (ConfiguracionDispositivoDialog)pagina.ParentForm;
            dialog.Controller.RefrescarCambios();
            Assert.True(dialog.ControladoresPagina.OfType<GeneralController>().Single().HasErrors);
            // Two digits are still an error; only the four-digit "1234" clears it.
            pagina.ClaveBloqueo = "12";
            Assert.True(dialog.ControladoresPagina.OfType<GeneralController>().Single().HasErrors);
            pagina.ClaveBloqueo = "1234";
            Assert.False(dialog.ControladoresPagina.OfType<GeneralController>().Single().HasErrors);
            // Accepted from another page, whose tab hides this one.
            dialog.ControladorSeleccionado = dialog.ControladoresPagina.OfType<AudioReceptorController>().Single();
            Aceptar(dialog);

            pagina = Pagina<GeneralController, GeneralPage>(Abrir(Player));
            Assert.Equal(ScreensaverDelay.FiveMinutes, pagina.TiempoApagadoPantalla);
            Assert.Equal(DeviceBootMode.PushToTurnOn, pagina.ModoArranque);
            Assert.Equal(ButtonColor.FromRGB(0, 0, 255), pagina.ColorBotonOnOff);
            Assert.True(pagina.RecuperacionUltimoCanal);
            // Only the lock flag is checked on reopening; the key itself is not compared.
            Assert.True(pagina.HayBloqueoVolumen);
        }

        [Fact]
        public void J23_SonoraGeneral_KeepsPowerSourcePassiveSpeakerLedAndLastChannel()
        {
            var pagina = Pagina<SonoraGeneralController, SonoraGeneralPage>(Abrir(Sonora));
            pagina.AlimentacionSeleccionada = PowerSourceKind.Poe30W;
            pagina.AltavozPasivoActivado = true;
            // Toggles the LED from whatever the device reported, and the resulting value is kept
            // for comparison after reopening.
            pagina.IndicadorLedActivo = !pagina.IndicadorLedActivo;
            var led = pagina.IndicadorLedActivo;
            pagina.RecuperacionUltimoCanal = true;
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);

            pagina = Pagina<SonoraGeneralController, SonoraGeneralPage>(Abrir(Sonora));
            Assert.Equal(PowerSourceKind.Poe30W, pagina.AlimentacionSeleccionada);
            Assert.True(pagina.AltavozPasivoActivado);
            Assert.Equal(led, pagina.IndicadorLedActivo);
            Assert.True(pagina.RecuperacionUltimoCanal);
        }

        [Fact]
        public void J24_Audio_KeepsReceiverEmitterMicrophoneAndSplSettings()
        {
            var receptor = Pagina<AudioReceptorController, AudioPage>(Abrir(Player));
            // Chosen so that each of the four volumes set below is kept separately.
            receptor.ModoVolumen = ModoVolumenReceptor.PorAcciones;
            receptor.VolumenGeneral = 40;
            receptor.VolumenMensajes = 50;
            receptor.VolumenEventos = 60;
            receptor.VolumenVoIP = 70;
            receptor.LatenciaVoIP = LatencyLevel.Low;
            Aceptar((ConfiguracionDispositivoDialog)receptor.ParentForm);
            receptor = Pagina<AudioReceptorController, AudioPage>(Abrir(Player));
            // Reopened, a player without an SPL link has nothing to apply.
            Assert.False(((ConfiguracionDispositivoDialog)receptor.ParentForm).HayCambios);
            Assert.Equal(ModoVolumenReceptor.PorAcciones, receptor.ModoVolumen);
            Assert.Equal(new[] { 40, 50, 60, 70 }, new[] { receptor.VolumenGeneral, receptor.VolumenMensajes, receptor.VolumenEventos, receptor.VolumenVoIP });
            Assert.Equal(LatencyLevel.Low, receptor.LatenciaVoIP);
            // Choosing a mode through HayVolumesPorAccion shows the controls of that mode.
            receptor.HayVolumesPorAccion = ModoVolumenReceptor.SoloGeneral;
            // The private general-volume control is read to check that it is shown in this mode.
            Assert.True(Campo<Control>(receptor, "_nudVolumenGeneral").Visible);
            Aceptar((ConfiguracionDispositivoDialog)receptor.ParentForm);
            // Reopened in general-only mode, there is nothing to apply either.
            receptor = Pagina<AudioReceptorController, AudioPage>(Abrir(Player));
            Assert.False(((ConfiguracionDispositivoDialog)receptor.ParentForm).HayCambios);
            Assert.Equal(ModoVolumenReceptor.SoloGeneral, receptor.ModoVolumen);

            var emisor = Pagina<AudioEmisorController, AudioPage>(Abrir(Emitter));
            emisor.VolumenCaptura = 30;
            emisor.LatenciaVoIP = LatencyLevel.High;
            Aceptar((ConfiguracionDispositivoDialog)emisor.ParentForm);
            emisor = Pagina<AudioEmisorController, AudioPage>(Abrir(Emitter));
            // An emitter has only its capture volume.
            Assert.False(Campo<Control>(emisor, "_nudVolumenGeneral").Visible);
            Assert.Equal(30, emisor.VolumenCaptura);
            Assert.Equal(LatencyLevel.High, emisor.LatenciaVoIP);

            // The microphone's chimes are audio files on the device.
            var carpeta = Path.Combine(Stubs.AipDevices.SimulatedDeviceLink.Current.DeviceFolder(Microphone), "messages", "chimes");
            Directory.CreateDirectory(carpeta);
            File.WriteAllBytes(Path.Combine(carpeta, "ding.wav"), new byte[64]);
            var microfono = Pagina<AudioMicrofonoController, AudioPage>(Abrir(Microphone));
            microfono.VolumenCaptura = 20;
            microfono.PrevMensajeChime = "ding.wav";
            Aceptar((ConfiguracionDispositivoDialog)microfono.ParentForm);
            microfono = Pagina<AudioMicrofonoController, AudioPage>(Abrir(Microphone));
            Assert.Equal(20, microfono.VolumenCaptura);
            Assert.Equal("ding.wav", microfono.PrevMensajeChime);

            var sonometro = Pagina<AudioSplController, AudioPage>(Abrir(Spl));
            sonometro.GananciaSonometro = 12;
            Aceptar((ConfiguracionDispositivoDialog)sonometro.ParentForm);
            // A new dialog for the meter must report the gain of 12.
            Assert.Equal(12, Pagina<AudioSplController, AudioPage>(Abrir(Spl)).GananciaSonometro);
        }

        [Fact]
        public void J25_SonoraAudio_KeepsVolumesAndLatency_AndAutoModeNeedsALink()
        {
            var pagina = Pagina<SonoraAudioController, SonoraAudioPage>(Abrir(Sonora));
            var controlador = ((ConfiguracionDispositivoDialog)pagina.ParentForm).ControladoresPagina.OfType<SonoraAudioController>().Single();
            // Automatic volume by SPL needs the player's link to a meter.
            pagina.ModoVolumen = ModoVolumenReceptor.AutomaticoPorSpl;
            // HasErrors is only read after RefrescarCambios, which recomputes it from the page
            // values.
            controlador.RefrescarCambios();
            Assert.True(controlador.HasErrors);
            pagina.ModoVolumen = ModoVolumenReceptor.PorAcciones;
            pagina.VolumenGeneral = 45;
            pagina.VolumenMensajes = 55;
            pagina.VolumenEventos = 65;
            pagina.VolumenVoIP = 75;
            pagina.LatenciaVoIP = LatencyLevel.Medium;
            controlador.RefrescarCambios();
            Assert.False(controlador.HasErrors);
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);

            pagina = Pagina<SonoraAudioController, SonoraAudioPage>(Abrir(Sonora));
            Assert.Equal(ModoVolumenReceptor.PorAcciones, pagina.ModoVolumen);
            Assert.Equal(new[] { 45, 55, 65, 75 }, new[] { pagina.VolumenGeneral, pagina.VolumenMensajes, pagina.VolumenEventos, pagina.VolumenVoIP });
            Assert.Equal(LatencyLevel.Medium, pagina.LatenciaVoIP);
        }

        [Fact]
        public void J27_Network_KeepsAFixedAddress()
        {
            var pagina = Pagina<RedDatosController, RedDatosPage>(Abrir(Player));
            // DHCP is turned off so the fixed address, mask and gateway are the ones written and
            // read back.
            pagina.EsDhcp = false;
            pagina.Ip = "127.0.0.12";
            pagina.MascaraRed = "255.0.0.0";
            pagina.PuertaEnlace = "127.0.0.254";
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);
            pagina = Pagina<RedDatosController, RedDatosPage>(Abrir(Player));
            Assert.False(pagina.EsDhcp);
            Assert.Equal(new[] { "127.0.0.12", "255.0.0.0", "127.0.0.254" }, new[] { pagina.Ip, pagina.MascaraRed, pagina.PuertaEnlace });
        }

        [Fact]
        public void J29_Sip_KeepsTheClient_AndChecksItsFields()
        {
            var pagina = Pagina<SipController, SipPage>(Abrir(Player));
            var controlador = ((ConfiguracionDispositivoDialog)pagina.ParentForm).ControladoresPagina.OfType<SipController>().Single();
            pagina.EstaActivado = true;
            // The last octet is over 255, port 0 is out of range and the password is empty, so
            // each of these three keys has an error while the user "101" has none.
            pagina.IP = "192.168.1.300";
            pagina.Puerto = 0;
            pagina.Usuario = "101";
            pagina.Password = "";
            controlador.RefrescarCambios();
            Assert.True(controlador.HasErrors);
            Assert.NotEmpty(pagina.Errors["IP"]);
            Assert.NotEmpty(pagina.Errors["Puerto"]);
            Assert.NotEmpty(pagina.Errors["Password"]);
            Assert.Empty(pagina.Errors["Usuario"]);

            // Corrected values; with these, RefrescarCambios must leave the controller without
            // errors.
            pagina.IP = "192.168.1.10";
            pagina.Puerto = 5070;
            pagina.Password = "secreto";
            pagina.Volumen = 80;
            controlador.RefrescarCambios();
            Assert.False(controlador.HasErrors);
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);

            pagina = Pagina<SipController, SipPage>(Abrir(Player));
            Assert.True(pagina.EstaActivado);
            Assert.Equal(new[] { "192.168.1.10", "101", "secreto" }, new[] { pagina.IP, pagina.Usuario, pagina.Password });
            Assert.Equal(5070, pagina.Puerto);
            Assert.Equal(80, pagina.Volumen);
        }

        [Fact]
        public void J30_DateTime_SetsTheDeviceClock()
        {
            var pagina = Pagina<FechaHoraController, FechaHoraPage>(Abrir(Gate));
            // Three days back, so a clock that kept the PC's time would fall outside the
            // one-minute window checked after reopening.
            var fecha = DateTime.Now.AddDays(-3);
            // With synchronisation off, the date typed on the page is the one written to the
            // device.
            pagina.SincronizarAlAplicar = false;
            pagina.FechaHora = fecha;
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);
            pagina = Pagina<FechaHoraController, FechaHoraPage>(Abrir(Gate));
            // A range of one minute either side leaves room for the time that passes between
            // writing and reading the clock.
            Assert.InRange(pagina.FechaHora, fecha.AddMinutes(-1), fecha.AddMinutes(1));

            // Synchronised on apply, the clock takes the PC's time.
            pagina.SincronizarAlAplicar = true;
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);
            Assert.InRange(Pagina<FechaHoraController, FechaHoraPage>(Abrir(Gate)).FechaHora, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void J32_SplLink_FromTheDeviceList_IsWrittenAndShownAgain()
        {
            // The context is set again and the navigator joined to this hub before the list is
            // built, because the list's menu opens its dialogs through the navigator.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            Navegador();
            var lista = new ListaDispositivosView(Hub.DeviceControl, Hub.AudioStreamControl, Hub.SPLDeviceRepository, Hub.Server);
            _ventanas.Add(lista);
            lista.Show();
            var items = Campo<ListView>(lista, "_lista");
            // Waits for the player's item in the list and for the meter to be connected, since the
            // link dialog picks the meter from its Sonometros.
            Esperar(() => items.Items.OfType<DispositivoListViewItem>().Any(i => i.MAC == Player) && Hub.DeviceControl.DeviceByMac(Spl)?.IsConnected == true);
            items.Items.OfType<DispositivoListViewItem>().Single(i => i.MAC == Player).Selected = true;
            var opcion = Campo<ToolStripMenuItem>(lista, "_opReceptorSonometro");

            // Registered before the click because PerformClick opens the dialog modally and
            // returns only after it closes; the timer runs this lambda inside that modal loop.
            AlAbrirse<ConfigurarReceptorSonometroDialog>(dialogo =>
            {
                dialogo.SonometroSeleccionado = dialogo.Sonometros.Single(d => d.MAC == Spl);
                // Two points of the volume curve: 60 dB maps to volume 50 and 80 dB to volume 90.
                dialogo.Valores.Add(new DBVolumenModel { DBs = 60, Volumen = 50 });
                dialogo.Valores.Add(new DBVolumenModel { DBs = 80, Volumen = 90 });
                dialogo.LimiteBDsMensajes = 70;
                dialogo.ModoDinamico = true;
                dialogo.Controller.RefrescarCambios();
                // A sensitivity typed in its box is the one accepted.
                Campo<NumericUpDown>(dialogo, "_nudSensibilidadLimitador").Controls.OfType<TextBox>().Single().Text = "7";
                Campo<Button>(dialogo, "_btAceptar").PerformClick();
            });
            opcion.PerformClick();
            // The link is read back from the player's configurator on the hub, not from the
            // dialog.
            var relacion = ((IGenericPlayerConfigurator)Hub.DeviceControl.GetConfiguratorForDevice(Player)).AutoVolumeParameters;
            Assert.Equal(Spl, relacion.SPLDeviceMAC);
            Assert.Equal(70, relacion.MessageDBsLimit);
            Assert.True(relacion.DynamicMode);
            Assert.Equal(7u, relacion.LimiterSensitivity);

            // Opened again, the dialog shows the link the player has.
            ConfigurarReceptorSonometroDialog visto = null;
            // The dialog is kept in visto and closed with Cancel, so nothing is written; its
            // values are checked after the click returns.
            AlAbrirse<ConfigurarReceptorSonometroDialog>(dialogo => { visto = dialogo; Assert.Equal(Spl, dialogo.SonometroSeleccionado.MAC); Campo<Button>(dialogo, "_btCancelar").PerformClick(); });
            opcion.PerformClick();
            Assert.Equal(new[] { 60, 80 }, visto.Valores.Select(v => v.DBs));
            Assert.Equal(70, visto.LimiteBDsMensajes);
        }

        [Fact]
        public void J31_Webserver_KeepsAuth_AndEditsItsUsers()
        {
            SynchronizationContext.SetSynchronizationContext(_contexto);
            Navegador();
            var pagina = Pagina<WebserverController, WebserverPage>(Abrir(Gate));
            // The page has to finish loading the webserver state before its buttons are used.
            Esperar(() => pagina.WebserverReady);
            var gate = Hub.DeviceControl.GetWebserverConfigurator(Gate);

            // A new web user: a name, and the password twice, the same.
            AlAbrirse<UsuariosWebserverDialog>(usuarios =>
            {
                AlAbrirse<UsuarioPasswordDialog>(nuevo =>
                {
                    var aceptar = Campo<Button>(nuevo, "_btAceptar");
                    Campo<TextBox>(nuevo, "_txUsuario").Text = "operador";
                    // Accept stays disabled with only a name, and again while the two passwords
                    // differ ("abc1" and "abc2").
                    Assert.False(aceptar.Enabled);
                    Campo<TextBox>(nuevo, "_txPassword").Text = "abc1";
                    Campo<TextBox>(nuevo, "_txRepetir").Text = "abc2";
                    Assert.False(aceptar.Enabled);
                    Campo<TextBox>(nuevo, "_txRepetir").Text = "abc1";
                    Assert.True(aceptar.Enabled);
                    aceptar.PerformClick();
                });
                Campo<Button>(usuarios, "_btNuevo").PerformClick();
                var salir = Campo<Button>(usuarios, "_btCancelar");
                // Leaves the users dialog only once the list holds the one new user and the cancel
                // button is enabled again.
                Cuando(() => Campo<ListBox>(usuarios, "_listaUsuarios").Items.Count == 1 && salir.Enabled, () => salir.PerformClick());
            });
            Campo<Button>(pagina, "_btCambiarUsuarios").PerformClick();
            // The user is read back from the gate's webserver configurator on the hub.
            Assert.Equal("operador", gate.Users.Single().Name);

            // Authentication on; the web service is not restarted.
            pagina.Auth = true;
            // Turning on authentication makes accepting ask a question in a message box; it is
            // answered No, and the checks below show that the setting is kept anyway.
            Func<Form> pregunta = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
            Cuando(() => pregunta() != null, () => pregunta().DialogResult = DialogResult.No);
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);
            pagina = Pagina<WebserverController, WebserverPage>(Abrir(Gate));
            Assert.True(pagina.Auth);
            Assert.True(gate.AuthEnabled);
        }

        [Fact]
        public void J26_Operations_UpdatesToTheNextVersion_AndReboots()
        {
            // The image goes under the temporary folder that the update service made in Abrir
            // reads, in its "firm" folder; its 4096 bytes are all zero.
            Directory.CreateDirectory(Path.Combine(_carpeta, "firm"));
            File.WriteAllBytes(Path.Combine(_carpeta, "firm", "DortaLixPLA002_050.udp"), new byte[4096]);
            var pagina = Pagina<OperacionesController, OperacionesPage>(Abrir(Player));
            var controlador = ((ConfiguracionDispositivoDialog)pagina.ParentForm).ControladoresPagina.OfType<OperacionesController>().Single();
            // The player starts at 2.40, and the next-version link is shown because a newer image
            // is available.
            Assert.Equal(new Version(2, 40), pagina.VersionFirmware);
            Assert.True(Campo<Control>(pagina, "_linkNextVersion").Visible);
            var desconectado = false;
            // The flag is combined with |=, so later disconnects of other devices cannot clear it.
            Hub.DeviceControl.DeviceDisconnected += (s, e) => desconectado |= e.Device.MAC == Player;
            // Every message box opened inside this block is answered Yes until the block ends and
            // disposes the timer.
            using (Responder(DialogResult.Yes))
            {
                // The offered version, confirmed: the device takes it and starts again with it.
                controlador.ActualizarSiguienteVersion();
                // Waits for the player to reconnect and report 2.50, which also covers the restart
                // after the update.
                Esperar(() => Hub.DeviceControl.DeviceByMac(Player)?.IsConnected == true && Hub.DeviceControl.DeviceByMac(Player).Version == new Version(2, 50));
                Assert.True(desconectado);
                pagina = Pagina<OperacionesController, OperacionesPage>(Abrir(Player));
                Assert.Equal(new Version(2, 50), pagina.VersionFirmware);
                // With the device at the version of the only image, there is no next version to
                // offer.
                Assert.False(Campo<Control>(pagina, "_linkNextVersion").Visible);

                // Reset so that the wait below only passes on a disconnect caused by the reboot.
                desconectado = false;
                Campo<Button>(pagina, "_btReiniciar").PerformClick();
                Esperar(() => desconectado);
            }
        }

        [Fact]
        public void J28_InputsOutputs_KeepRestStatesActivationsAndAliases()
        {
            var pagina = Pagina<EntradasSalidasController, EntradasSalidasPage>(Abrir(InputOutput));
            // The page must expose at least two relays and three sensors; the check below expects
            // exactly four relays.
            pagina.Reles[1].RestState = RelayRestState.Closed;
            pagina.Reles[0].Alias = "Sirena";
            pagina.Sensores[2].Activation = SensorActivation.OpenCircuit;
            pagina.Sensores[2].Alias = "Ventana";
            ((ConfiguracionDispositivoDialog)pagina.ParentForm).ControladoresPagina.OfType<EntradasSalidasController>().Single().RefrescarCambios();
            Aceptar((ConfiguracionDispositivoDialog)pagina.ParentForm);

            pagina = Pagina<EntradasSalidasController, EntradasSalidasPage>(Abrir(InputOutput));
            // The relays that were not touched keep Open, so only the second relay shows Closed.
            Assert.Equal(new[] { RelayRestState.Open, RelayRestState.Closed, RelayRestState.Open, RelayRestState.Open }, pagina.Reles.Select(r => r.RestState).ToArray());
            Assert.Equal("Sirena", pagina.Reles[0].Alias);
            Assert.Equal(SensorActivation.OpenCircuit, pagina.Sensores[2].Activation);
            Assert.Equal("Ventana", pagina.Sensores[2].Alias);
            // The alias names the sensor wherever the program shows it.
            Assert.Equal("Ventana", ServiceLocator.Instancia().Resolve<ISensorNameProvider>().GetAlias(pagina.Sensores[2].Name));
        }
    }
}
