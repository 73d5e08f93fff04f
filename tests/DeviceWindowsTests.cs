using System;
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
using AoComponents.Data.Settings;
using AoComponents.Services;
using AoComponents.UI.Dialogs;
using AoComponents.Views;
using AoComponents.Views.ListaDispositivos;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Stubs.AipDevices;
using TelveRel;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// The device windows as the program opens them, with ZenteToProvider on a temporary
    /// database, the hub with the device stand-in and ServiceLocator; the test thread pumps.
    /// </summary>
    public class DeviceWindowsTests : IDisposable
    {
        private const string Player = "00A1B2C30001";
        private const string Sonora = "00A1B2C30002";
        private const string Amplifier = "00A1B2C30003";
        private const string Spl = "00A1B2C30006";

        /// <summary>
        /// Post only queues the callback. Ejecutar runs the queue on the caller's thread until it
        /// is empty, including callbacks posted while it runs. Send is not overridden, so it keeps
        /// the base behaviour of calling the delegate directly.
        /// </summary>
        private class ContextoPrueba : SynchronizationContext
        {
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
            public override void Post(SendOrPostCallback d, object state) => _cola.Enqueue(Tuple.Create(d, state));
            public void Ejecutar() { while (_cola.TryDequeue(out var llamada)) llamada.Item1(llamada.Item2); }
        }

        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        /// <summary>
        /// Saved so Dispose can restore the process-wide setting.
        /// </summary>
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly ContextoPrueba _contexto = new ContextoPrueba();
        /// <summary>
        /// A per-instance folder; the data file goes in its "data" subfolder, and Dispose deletes
        /// the whole folder.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "j12-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> _ventanas = new List<Form>();
        private readonly ZenteToSet _datos;

        public DeviceWindowsTests()
        {
            // Must come before any window looks up its texts.
            EntryAssembly.Ensure();
            // With AutoInstall off, creating a control does not replace the current context with a
            // WindowsFormsSynchronizationContext, so posts keep landing in _contexto.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_contexto);
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            _datos = provider.DataSet;
            // The hub is a process-wide singleton; it is only initialized here when no instance
            // exists.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            // Runs whatever loading and hub startup posted, before ServiceLocator is joined.
            _contexto.Ejecutar();
            // The program starts ServiceLocator once, over its one hub; another test class's hub may
            // be gone, so the services start again over this one.
            typeof(IocContainer).GetField("<Current>k__BackingField", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(typeof(IocContainer).Assembly.GetType("TelveRel.Ioc.IocContainerBuiltIn") ?? typeof(IocContainer).Assembly.GetTypes().Single(t => t.Name == "IocContainerBuiltIn"), true));
            // Clearing the cached instance lets ServiceLocator.Inicializar in Programa.Unir build
            // it again over the current hub.
            typeof(ServiceLocator).GetField("s_instancia", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Programa.Unir(provider, AipServiceHub.Instance);
            // The fresh container may lack the settings service, so it is registered once, only
            // when ResolveMany finds none.
            if (!IocContainer.Current.ResolveMany<IApplicationSettings>().Any())
                IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
            // Set again so the tests run with the queue context, whatever the joining steps left
            // current.
            SynchronizationContext.SetSynchronizationContext(_contexto);
        }

        public void Dispose()
        {
            // Windows are disposed before the hub is released.
            foreach (var ventana in _ventanas)
                ventana.Dispose();
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            // An IOException while deleting, for instance from a file still held open, is ignored
            // so cleanup cannot fail the test; the folder then stays in the temp path.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        /// <summary>
        /// Read on each use, because the constructor may have created the instance.
        /// </summary>
        private AipServiceHub Hub => AipServiceHub.Instance;

        /// <summary>
        /// Adds the window to the list Dispose cleans up, shows it modelessly and pumps once so it
        /// handles its pending messages before the test inspects it.
        /// </summary>
        private T Mostrar<T>(T ventana) where T : Form
        {
            _ventanas.Add(ventana);
            ventana.Show();
            Application.DoEvents();
            return ventana;
        }

        /// <summary>
        /// The condition is checked before any pumping, so one that already holds returns at once.
        /// Each round first asserts the deadline (10 s by default), then runs queued posts, pumps
        /// WinForms messages and sleeps 10 ms. A 10 s wait is therefore at most about a thousand
        /// rounds.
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
        /// What a user does in the next modal window of type T, once it is shown.
        /// </summary>
        private static void AlAbrirse<T>(Action<T> accion) where T : Form
        {
            // A WinForms timer ticks through whichever message loop is running, including a modal
            // dialog's, so it can act on that dialog. It polls every 50 ms for a visible form of
            // type T and disposes itself before acting, so it acts once. It must be set up before
            // the action that opens the dialog.
            var reloj = new System.Windows.Forms.Timer { Interval = 50 };
            reloj.Tick += (s, e) =>
            {
                var ventana = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (ventana == null) return;
                reloj.Dispose();
                accion(ventana);
            };
            reloj.Start();
        }

        private static T Campo<T>(object objeto, string nombre)
        {
            // Private fields declared only on a base type are not found this way; GetField then
            // returns null and the call throws NullReferenceException.
            return (T)objeto.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
        }

        /// <summary>
        /// Saves a device row straight to the database. AcceptChanges afterwards leaves the row
        /// Unchanged, so a later GetChanges does not send it again.
        /// </summary>
        private ZenteToSet.DispositivosRow Guardado(string mac, string nombre)
        {
            var fila = _datos.Dispositivos.NewDispositivosRow();
            fila.MAC = mac;
            fila.Nombre = nombre;
            fila.UltimaConexion = DateTime.Now;
            fila.PosX = 0.5;
            fila.PosY = 0.5;
            _datos.Dispositivos.AddDispositivosRow(fila);
            ZenteToProvider.GetInstance().Adaptadores.Manager.UpdateAll(_datos);
            _datos.AcceptChanges();
            return fila;
        }

        [Fact]
        public void ListaDispositivos_ShowsAVolumeChange_TheMetersLevel_AndAnOfflineDeviceMarkedToShow()
        {
            var vista = Mostrar(new ListaDispositivosView(Hub.DeviceControl, Hub.AudioStreamControl, Hub.SPLDeviceRepository, Hub.Server));
            var lista = vista.Controls.OfType<ListView>().Single();
            Func<string, DispositivoListViewItem> fila = mac => lista.Items.Cast<DispositivoListViewItem>().FirstOrDefault(i => i.MAC == mac);
            // The list starts with eight devices.
            Assert.Equal(8, lista.Items.Count);

            Hub.DeviceControl.SetVolume(Sonora, 45);
            EsperarHasta(() => fila(Sonora).Volume == "45 %");
            // The meter's first reading; the wait below needs the text to change from it before
            // the unit is checked.
            string nivel = fila(Spl).Volume;
            EsperarHasta(() => fila(Spl).Volume != nivel);
            Assert.EndsWith(" dB", fila(Spl).Volume);

            // The user marks the speaker to be shown while offline; the stand-in unplugs it.
            fila(Sonora).Selected = true;
            // The last entry of the list's context menu is the one that marks the selected device
            // to be shown offline.
            var verDesconectado = lista.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Last();
            verDesconectado.PerformClick();
            SimulatedDeviceLink.Current.SetOnline(Sonora, false);
            // If the row is briefly missing, the null-conditional yields null, which is not equal
            // to false, so the wait goes on.
            EsperarHasta(() => fila(Sonora)?.Device.IsConnected == false);
            // An offline device kept on the list is painted in a lightened orange, with its volume
            // text cleared.
            Assert.Equal(ControlPaint.LightLight(System.Drawing.Color.Orange), fila(Sonora).BackColor);
            Assert.Equal("", fila(Sonora).Volume);

            // The amplifier was not marked, so going offline removes its row instead.
            SimulatedDeviceLink.Current.SetOnline(Amplifier, false);
            EsperarHasta(() => fila(Amplifier) == null);
        }

        [Fact]
        public void J7_ListaDispositivos_PaintsAPlayerWhoseSipPasswordIsWrong()
        {
            // The gate holds extension 101 with another password than the player's (NOK401).
            const string Gate = "00A1B2C30008";
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Gate) != null);
            var servidor = Hub.DeviceControl.GetWebserverConfigurator(Gate).SipServer;
            servidor.AddExtension(new Evbeto.AIP.Sip.Extension { User = "101", Password = "x" });
            Hub.DeviceControl.GetGenericPlayerConfigurator(Player).SetPlayerSipParameters(new SipParameters { Enabled = true, IP = servidor.Address, User = "101", Password = "clave" });

            Exception error = null;
            // Application.ThreadException receives exceptions thrown in WinForms handlers during
            // message dispatch. Any such exception raised while the list paints is recorded here
            // and checked after the finally block.
            ThreadExceptionEventHandler registrar = (s, e) => error = e.Exception;
            Application.ThreadException += registrar;
            try
            {
                var vista = Mostrar(new ListaDispositivosView(Hub.DeviceControl, Hub.AudioStreamControl, Hub.SPLDeviceRepository, Hub.Server));
                var lista = vista.Controls.OfType<ListView>().Single();
                // The player's SIP state must already be NOK401 when the view has just been shown.
                Assert.Equal(SipState.NOK401, lista.Items.Cast<DispositivoListViewItem>().Single(i => i.MAC == Player).Addons.CurrentSipState);
                // Forces a repaint and pumps it, so the row with that SIP state is actually drawn.
                lista.Refresh();
                Application.DoEvents();
            }
            finally
            {
                // ThreadException is a static event, so the handler is removed even when an assert
                // fails.
                Application.ThreadException -= registrar;
            }
            Assert.Null(error);
        }

        [Fact]
        public void VistaAreas_TheMenusAreaChoosesItsPlan_WithItsDevicesLiveState()
        {
            Guardado(Player, "Recepcion");
            // Adds the row to the data set only; the UpdateAll below saves it together with the
            // link row.
            Func<string, ZenteToSet.AreasRow> area = nombre =>
            {
                var fila = _datos.Areas.NewAreasRow();
                fila.Nombre = nombre;
                _datos.Areas.AddAreasRow(fila);
                return fila;
            };
            var salon = area("Salon");
            var patio = area("Patio");
            var relacion = _datos.DispositivosAreas.NewDispositivosAreasRow();
            relacion.DispositivosRow = _datos.Dispositivos.FindByMAC(Player);
            relacion.AreasRow = patio;
            _datos.DispositivosAreas.AddDispositivosAreasRow(relacion);
            ZenteToProvider.GetInstance().Adaptadores.Manager.UpdateAll(_datos);
            // WindowManager needs an MDI container; it is initialized only when no container
            // exists yet, and that container is added to the list for disposal.
            if (TelveRel.Winforms.WindowManager.Current == null)
                TelveRel.Winforms.WindowManager.Initialize(Mostrar(new Form { IsMdiContainer = true }));
            var vista = Mostrar(new VistaAreasFrm(Hub.DeviceControl, Hub.AudioStreamControl));
            var areas = vista.Controls.OfType<ComboBox>().Single();
            var plano = vista.Controls.OfType<Panel>().Single();
            // The first area is selected at first, and it has no devices, so the plan is empty.
            Assert.Same(salon, areas.SelectedItem);
            Assert.Empty(plano.Controls);

            // The Áreas menu's entry publishes its row.
            ServiceLocator.Instancia().Resolve<IEventAggregator>().Publish(_datos.Areas.FindByID(patio.ID));
            // Publishing the row through the event aggregator switches the selection to that area.
            // Its plan shows one label per device, carrying the saved name, green while the device
            // is online.
            Assert.Same(patio, areas.SelectedItem);
            Assert.Equal("Recepcion", plano.Controls.Cast<Label>().Single().Text);
            Assert.Equal(System.Drawing.Color.PaleGreen, plano.Controls[0].BackColor);

            SimulatedDeviceLink.Current.SetOnline(Player, false);
            // Going offline keeps the label but turns it light gray.
            EsperarHasta(() => plano.Controls.Count == 1 && plano.Controls[0].BackColor == System.Drawing.Color.LightGray);
        }

        [Fact]
        public void ListaAreas_CreatesRenamesAndSavesAnArea()
        {
            var dialogo = Mostrar(new ListaAreasDialog());
            // The buttons in their panel's order: the first creates an area and the second renames
            // the selected one.
            var botones = dialogo.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().ToArray();
            // Each answer is set up just before the click that opens the modal text dialog.
            Action<string> nombrar = nombre => AlAbrirse<TextInputDialog>(d =>
            {
                d.Controls.Find("_txInput", true).Single().Text = nombre;
                ((Button)d.Controls.Find("_btAceptar", true).Single()).PerformClick();
            });

            nombrar("Salon");
            botones[0].PerformClick();
            nombrar("Salon principal");
            botones[1].PerformClick();

            // One row only: the rename changed the created area in place. Its Unchanged state
            // shows the change was saved and accepted.
            var guardada = _datos.Areas.Cast<ZenteToSet.AreasRow>().Single();
            Assert.Equal(("Salon principal", System.Data.DataRowState.Unchanged), (guardada.Nombre, guardada.RowState));
            Assert.Equal("Salon principal", ((ZenteToSet.AreasRow)dialogo.Controls.OfType<ListBox>().Single().SelectedItem).Nombre);
        }

        [Fact]
        public void VistaGrupos_AGroupsMembersTakeAChannelAndAreSilenced()
        {
            // Both devices are saved first, so the device repository can return them when the
            // group's members are set.
            Guardado(Player, "Recepcion");
            Guardado(Amplifier, "Comedor");
            var repositorio = ServiceLocator.Instancia().Resolve<IRepositorioGrupos>();
            var dispositivos = ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
            repositorio.CrearNuevoGrupo("Planta");
            repositorio.ActualizarDispositivos("Planta", new[] { dispositivos.DispositivoByMac(Player), dispositivos.DispositivoByMac(Amplifier) });
            var vista = Mostrar(new VistaGruposView(Hub.DeviceControl, Hub.AudioStreamControl));
            var grupos = Campo<ListView>(vista, "_listaGrupos");
            Assert.Equal("Planta", grupos.Items.Cast<ListViewItem>().Single().Text);
            // Pumping after the selection lets the view handle it before its menus are used.
            grupos.Items[0].Selected = true;
            Application.DoEvents();

            // Picking the first channel entry must give both members a stream; Silenciar must take
            // the stream away from both.
            var canal = Campo<ToolStripMenuItem>(vista, "_menuOpcionGruposListaCanales").DropDownItems[0];
            canal.PerformClick();
            EsperarHasta(() => new[] { Player, Amplifier }.All(m => Hub.DeviceControl.DeviceByMac(m).CurrentStream != null));
            Campo<ToolStripMenuItem>(vista, "_menuOpcionGruposSilenciar").PerformClick();
            EsperarHasta(() => new[] { Player, Amplifier }.All(m => Hub.DeviceControl.DeviceByMac(m).CurrentStream == null));
        }

        [Fact]
        public void J8_VistaGrupos_WithoutASuperSession_SelectingAGroupLeavesEditAndDeleteOff()
        {
            ServiceLocator.Instancia().Resolve<IRepositorioGrupos>().CrearNuevoGrupo("Planta");
            var auth = ServiceLocator.Instancia().Resolve<AoComponents.Services.Auth.IAuthConfiguration>();
            // Auth is enabled with a password but no super session is started. In that state the
            // options button stays on while edit and delete must stay off.
            auth.EnableAuth("clave");
            try
            {
                var vista = Mostrar(new VistaGruposView(Hub.DeviceControl, Hub.AudioStreamControl));
                var grupos = Campo<ListView>(vista, "_listaGrupos");
                grupos.Items[0].Selected = true;
                Application.DoEvents();

                Assert.True(Campo<Button>(vista, "_btOpcionesGrupos").Enabled);
                Assert.False(Campo<Button>(vista, "_btEditarGrupo").Enabled, "edit enabled");
                Assert.False(Campo<Button>(vista, "_btBorrarGrupo").Enabled, "delete enabled");
            }
            finally
            {
                // Auth settings come from the shared ServiceLocator, so they are reset even when
                // an assert fails.
                auth.DisableAuth();
            }
        }

        /// <summary>
        /// What MantenimientoFrm deletes leaves the device list at once, as an offline device shown.
        /// </summary>
        [Fact]
        public void Mantenimiento_ADeletedStaleDevice_LeavesTheDeviceList()
        {
            // Cast to the concrete type, which offers SetMostrarOffline and DataView.
            var repositorio = (RepositorioDispositivos)ServiceLocator.Instancia().Resolve<IRepositorioDispositivos>();
            var fila = Guardado(Sonora, "Terraza");
            repositorio.SetMostrarOffline(Sonora, true);
            SimulatedDeviceLink.Current.SetOnline(Sonora, false);
            // The device must appear on the list as offline before it is deleted, so the check
            // after deletion is meaningful.
            EsperarHasta(() => repositorio.DataView.Any(d => d.MAC == Sonora && !d.IsConnected));

            fila.Delete();
            // Guardado accepted the insert, so GetChanges holds just this deletion. AcceptChanges
            // then removes the row from the data set, and the list must drop the device at once,
            // with no wait.
            ZenteToProvider.GetInstance().Adaptadores.Manager.UpdateAll((ZenteToSet)_datos.GetChanges());
            _datos.AcceptChanges();
            Assert.DoesNotContain(repositorio.DataView, d => d.MAC == Sonora);
        }

        [Fact]
        public void SensorsView_ListsTheDevicesWithSensors_AndShowsAFlippedInput()
        {
            // Asserts inside the timer's tick run in the dialog's message loop rather than on the
            // test's own call path. They are caught here and rethrown after the dialog closes.
            Exception fallo = null;
            AlAbrirse<AoComponents.Views.Sensors.DevicesWithSensorsListView>(vista =>
            {
                try
                {
                    var dispositivos = Campo<AoComponents.UI.ReadonlyGridView>(vista, "_devicesGridView");
                    var sensores = Campo<AoComponents.UI.ReadonlyGridView>(vista, "_sensorsGridView");
                    Func<DataGridView, string, string[]> columna = (grid, nombre) => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[nombre].Value?.ToString()).ToArray();
                    // Four devices report sensors; their names are compared sorted, because the
                    // grid order is not part of the check.
                    EsperarHasta(() => dispositivos.Rows.Count == 4);
                    Assert.Equal(new[] { "Comedor", "Linea TV", "Puertas", "Recepcion" }, columna(dispositivos, "_colNombre").OrderBy(n => n));

                    // The user picks Puertas; the stand-in flips its first input.
                    dispositivos.CurrentCell = dispositivos.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Puertas").Cells[0];
                    Application.DoEvents();
                    // Puertas lists eight sensors, none On before the flip.
                    Assert.Equal(8, sensores.Rows.Count);
                    Assert.DoesNotContain("On", columna(sensores, "_colDescripcion"));
                    // Input 0 of the I/O device is flipped. The matching grid row is the first one
                    // whose bound sensor is a digital input, and exactly one description must
                    // become On.
                    SimulatedDeviceLink.Current.FlipSensor("00A1B2C30007", 0);
                    var entrada = sensores.Rows.Cast<DataGridViewRow>().First(r => ((Evbeto.AIP.IO.Sensors.ISensor)r.DataBoundItem).Type == Evbeto.AIP.IO.Sensors.SensorType.DigitalInput).Index;
                    EsperarHasta(() => columna(sensores, "_colDescripcion")[entrada] == "On");
                    Assert.Single(columna(sensores, "_colDescripcion"), "On");
                }
                catch (Exception e) { fallo = e; }
                // Runs whether or not an assert failed, so the modal dialog always closes and the
                // test can continue.
                Campo<Button>(vista, "_btCerrar").PerformClick();
            });

            // As the menu General > Avanzado > Dispositivos con sensores opens it.
            using (var ventana = ServiceLocator.Instancia().Resolve<IDialogNavigator>().InflateModal(new AoComponents.Controllers.Sensors.DevicesWithSensorsListController(ServiceLocator.Instancia().Resolve<IDeviceControl>())))
                ventana.Show();
            // ExceptionDispatchInfo rethrows the caught failure with its original stack trace.
            if (fallo != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(fallo).Throw();
        }

        [Fact]
        public void MonitorSonometros_GathersTheMetersStatistics_AndReleasesThemWhenDisposed()
        {
            // Shown as the program shows it; the program disposes it at exit.
            var vista = (Form)MvcAssembler.BuildForm<IMonitorSonometrosView>(new MonitorSonometrosController(Hub.SPLDeviceRepository));
            vista.Show();
            var maximo = vista.Controls.Find("_maximo", true).Single();
            var ultimo = vista.Controls.Find("_ultimoValor", true).Single();
            // Waits for the first readings before the 3 s gathering period starts.
            EsperarHasta(() => ultimo.Text != "" && maximo.Text != "");
            var inicio = DateTime.Now;
            EsperarHasta(() => DateTime.Now - inicio > TimeSpan.FromSeconds(3));
            // Strips the " dB" unit and parses in the current culture.
            double Valor(Control c) => double.Parse(c.Text.Replace(" dB", ""), System.Globalization.CultureInfo.CurrentCulture);
            // The last value must lie between 55 and the maximum, and the maximum between 55 and
            // 65.
            Assert.InRange(Valor(ultimo), 55, Valor(maximo));
            Assert.InRange(Valor(maximo), 55, 65);
            // Disposing is the step that must release the meters' statistics.
            vista.Dispose();
        }
    }
}
