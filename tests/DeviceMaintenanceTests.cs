/*
 * Exercises maintenance flows against the simulated device link and the service hub: firmware
 * update offers and their progress, the transfers panel, the remote file manager, the AIP-1020
 * button editor, connection settings and the offline emitter export. Setup follows the other test
 * class: a queueing context, a per-instance temporary data folder and the hub joined to the data.
 * In addition, a dialog navigator is registered only when none exists, and that registration is
 * then removed by reflection in Dispose. Helpers host panels in forms, wait while pumping the
 * queue and messages, click through protected members and write small WAV files. Responder answers
 * a sequence of modal windows from a timer, with _respondido telling the test that the last step
 * was reached.
 */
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
using AoComponents.Controllers.GestorArchivos;
using AoComponents.Data.Settings;
using AoComponents.Services;
using AoComponents.Services.OS;
using AoComponents.UI.Notifications;
using AoComponents.Views;
using AoComponents.Views.Panels;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Stubs.AipDevices;
using TelveRel;
using TelveRel.Extensions;
using Xunit;
using ZenteTo;

namespace DortaLix.Tests
{
    /// <summary>
    /// Jobs J15-J20 (firmware update, transfers, remote files, AIP-1020 buttons, connection and
    /// emitter settings) through the 004 controllers and views, with the services joined as the
    /// program joins them: a temporary database, the hub with the device stand-in, ServiceLocator.
    /// </summary>
    public class DeviceMaintenanceTests : IDisposable
    {
        /// <summary>
        /// The microphone's MAC; most tests upload to it, and Dispose deletes its folder on the
        /// simulated link.
        /// </summary>
        private const string Microphone = "00A1B2C30005";

        /// <summary>
        /// The test thread's UI context (see AoViewsTests): what is posted runs while the test waits.
        /// </summary>
        private class Contexto : SynchronizationContext
        {
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _cola = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
            /// <summary>
            /// Unlike the context in DeviceConfigurationTests, posts are queued even after the test
            /// is over.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _cola.Enqueue(Tuple.Create(d, state));
            public void Ejecutar()
            {
                while (_cola.TryDequeue(out var llamada)) llamada.Item1(llamada.Item2);
            }
        }

        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        private readonly bool _autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
        private readonly Contexto _contexto = new Contexto();
        /// <summary>
        /// A folder unique to each instance; data, the WAV files, the firmware images and the
        /// downloads all go under it.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "jobs12b-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> _ventanas = new List<Form>();

        public DeviceMaintenanceTests()
        {
            EntryAssembly.Ensure();
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_contexto);
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            Programa.Unir(provider, AipServiceHub.Instance);
            // The main window makes the dialog navigator, which registers itself; Dispose takes it
            // out again, for the other test classes make their own.
            _navegador = !IocContainer.Current.ResolveMany<IDialogNavigator>().Any();
            if (_navegador)
                new DialogNavigator(provider, AipServiceHub.Instance);
        }

        /// <summary>
        /// True only when this instance created the navigator, so Dispose removes only a
        /// registration that it made itself.
        /// </summary>
        private readonly bool _navegador;

        public void Dispose()
        {
            foreach (var ventana in _ventanas)
                ventana.Dispose();
            // The microphone's folder is deleted at the end with the temporary one, so files
            // uploaded in one test do not remain on the device for the next.
            var dispositivo = SimulatedDeviceLink.Current.DeviceFolder(Microphone);
            if (_navegador)
            {
                // Reaches the container's private _container list and removes every entry whose
                // public Type field is IDialogNavigator; ToArray copies the matches first, so the
                // list is not changed while it is being enumerated.
                var registros = (System.Collections.IList)IocContainer.Current.GetType()
                    .GetField("_container", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(IocContainer.Current);
                foreach (var r in registros.Cast<object>().Where(r => (Type)r.GetType().GetField("Type").GetValue(r) == typeof(IDialogNavigator)).ToArray())
                    registros.Remove(r);
            }
            AipServiceHub.Instance?.Release();
            SynchronizationContext.SetSynchronizationContext(_previous);
            WindowsFormsSynchronizationContext.AutoInstall = _autoInstall;
            foreach (var carpeta in new[] { _carpeta, dispositivo })
                try { Directory.Delete(carpeta, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private AipServiceHub Hub => AipServiceHub.Instance;

        private T Mostrar<T>(T ventana) where T : Form
        {
            _ventanas.Add(ventana);
            ventana.Show();
            Application.DoEvents();
            return ventana;
        }

        /// <summary>
        /// Panels are controls, not forms, so each one is docked to fill a new 600 by 500 form that
        /// is shown and tracked like any other window.
        /// </summary>
        private Form Alojar(Control control)
        {
            var ventana = new Form { Width = 600, Height = 500 };
            control.Dock = DockStyle.Fill;
            ventana.Controls.Add(control);
            return Mostrar(ventana);
        }

        private void EsperarHasta(Func<bool> condicion, int milisegundos = 10000)
        {
            // xunit runs the test body under its own context, which waits at the end for all that
            // was posted through it; what runs while the test waits posts to the queue instead.
            SynchronizationContext.SetSynchronizationContext(_contexto);
            var reloj = Stopwatch.StartNew();
            while (!condicion())
            {
                // Fails after the given time, 10 seconds by default; each round runs queued posts,
                // pumps messages and sleeps 10 ms.
                Assert.True(reloj.ElapsedMilliseconds < milisegundos, "timed out");
                _contexto.Ejecutar();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static T Control<T>(Control padre, string nombre) where T : Control
        {
            // Searches all nested controls; Single throws unless exactly one control has that
            // name.
            return (T)padre.Controls.Find(nombre, true).Single();
        }

        /// <summary>
        /// A click on a control without PerformClick (the transfer items' picture buttons).
        /// </summary>
        private static void Clic(Control control)
        {
            // Calls the protected OnClick, which raises the control's Click handlers; PictureBox
            // has no PerformClick to do so.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private string Wav(string nombre)
        {
            var path = Path.Combine(_carpeta, nombre);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // A standard 44-byte RIFF/WAVE header: the RIFF size is the 36 bytes of header
                // after it plus 800 data bytes, and the char arrays are written as one byte per
                // ASCII letter.
                w.Write("RIFF".ToCharArray()); w.Write(36 + 800); w.Write("WAVEfmt ".ToCharArray());
                // The fmt chunk is 16 bytes: PCM (1), one channel, 8000 Hz, 8000 bytes per second,
                // block align 1 and 8 bits, so the 800 data bytes make 0.1 seconds of silence.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(800); w.Write(new byte[800]);
            }
            return path;
        }

        /// <summary>
        /// Set when the last step of Responder is about to run; a test that calls Responder again
        /// resets it first.
        /// </summary>
        private bool _respondido;

        /// <summary>
        /// Answers the next modal windows in turn, from inside their modal loops.
        /// </summary>
        private void Responder(params Action<Form>[] pasos)
        {
            // Every 100 ms, takes the last open modal form that is not the one answered by the
            // previous step and runs the next step on it. For two steps, the first tick finds the
            // folder browser (paso becomes 1 and step 0 runs), and a later tick finds a different
            // modal (paso becomes 2, the timer stops, the flag is set, and step 1 runs).
            var reloj = new System.Windows.Forms.Timer { Interval = 100 };
            Form anterior = null;
            var paso = 0;
            reloj.Tick += (s, e) =>
            {
                var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f != anterior);
                if (modal == null) return;
                anterior = modal;
                // The timer is disposed and the flag set before the last step runs, so that step
                // can close windows or block without another tick running.
                if (++paso == pasos.Length) { reloj.Dispose(); _respondido = true; }
                pasos[paso - 1](modal);
            };
            reloj.Start();
        }

        /// <summary>
        /// Depth-first walk over every nested control, used to find buttons and trees inside common
        /// dialogs.
        /// </summary>
        private static IEnumerable<Control> Todos(Control padre) =>
            padre.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));

        /// <summary>
        /// First throws if no button inside the form carries exactly that text.
        /// </summary>
        private static Action<Form> Pulsar(string texto) => f => Todos(f).OfType<Button>().First(b => b.Text == texto).PerformClick();

        private void ResponderSi() => Responder(Pulsar("Yes"));

        [Fact]
        public void FirmwareUpdate_IsOfferedForAnOlderDevice_RunsWithProgress_AndTheDeviceReportsTheNewVersion()
        {
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Microphone) != null);
            // Two images for the microphone; the test expects the device to end at 1.40 after the
            // update.
            var firm = Directory.CreateDirectory(Path.Combine(_carpeta, "firm", "AIP-1020")).FullName;
            File.WriteAllBytes(Path.Combine(firm, "DortaLixMIC001_040.udp"), new byte[2000]);
            File.WriteAllBytes(Path.Combine(firm, "DortaLixMIC001_020.udp"), new byte[2000]);
            var panel = new NotificacionesPanel();
            MvcAssembler.Assemble(panel, new NotificacionesController(Hub.DeviceControl,
                new DeviceUpdateService(Hub.DeviceUpdater, new VirtualFileSystem(_carpeta, true))));
            Alojar(panel);
            // The buttons are used by position: index 1 holds the offers and index 0 the running
            // updates.
            var botones = panel.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripDropDownButton>().ToArray();

            // The microphone (1.30) connects: one offer, for it only.
            SimulatedDeviceLink.Current.SetOnline(Microphone, false);
            SimulatedDeviceLink.Current.SetOnline(Microphone, true);
            EsperarHasta(() => botones[1].DropDownItems.Count == 1);
            var oferta = (NotificacionItem)((ToolStripControlHost)botones[1].DropDownItems[0]).Control;
            Assert.Contains("Megafonia", oferta.Texto);

            // The user accepts it and answers yes; the newest image goes with progress.
            ResponderSi();
            ((INotificacionesController)panel.GetType().GetField("_controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel))
                .AceptarNotificacion((int)oferta.Tag);
            Assert.True(_respondido);
            Assert.Empty(botones[1].DropDownItems);
            EsperarHasta(() => botones[0].DropDownItems.Count == 1);
            var visor = (VisorActualizacion)((ToolStripControlHost)botones[0].DropDownItems.Cast<ToolStripItem>().Single()).Control;
            var progresos = new List<int>();
            // The progress value is sampled on every poll until the device reports 1.40; at least
            // one sample must lie strictly between 0 and 100.
            EsperarHasta(() => { progresos.Add(visor.Progreso); return Hub.DeviceControl.DeviceByMac(Microphone)?.Version == new Version(1, 40); });
            Assert.Contains(progresos, p => p > 0 && p < 100);
            // The viewer's text must become the localised "applied" string taken from the
            // registered string resources.
            EsperarHasta(() => visor.TextoInfo == IocContainer.Current.Resolve<TelveRel.Localization.IStringResources>().GetString("notificacion_actualizacion_aplicada"));
            Assert.Equal(UpdateState.UpdateCompleted, Hub.DeviceUpdater.GetDeviceUpdate(Microphone).State);
        }

        [Fact]
        public void TransfersPanel_ShowsProgress_PausesAndCancelsQueuedOnes_RetriesAndClearsCompleted()
        {
            var panel = new ListaTransferenciasPanel();
            var controller = new ListaTransferenciasController(Hub.TransferRepository);
            MvcAssembler.Assemble(panel, controller);
            Alojar(panel);
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Microphone) != null);
            var archivos = Hub.DeviceControl.DeviceFileSystem(Microphone);
            // Three uploads to the same device; the device takes them one at a time.
            var transfers = new[] { "uno.wav", "dos.wav", "tres.wav" }.Select(n => archivos.Upload(Wav(n), FileCategory.Messages, "")).ToArray();
            // Each transfer's item is found by a control named after the transfer Id, and is null
            // once it has been removed from the panel.
            Func<ITransfer, ListaTransferenciasItem> item = t => (ListaTransferenciasItem)panel.Controls.Find(t.Id.ToString(), true).SingleOrDefault();
            EsperarHasta(() => transfers.All(t => item(t) != null));

            // The device takes one at a time: the others wait and can be paused or cancelled.
            Assert.Equal(TransferState.Queued, transfers[2].State);
            // The third is paused and the second cancelled while the first one runs.
            Clic(Control<PictureBox>(item(transfers[2]), "_btPausar"));
            Clic(Control<PictureBox>(item(transfers[1]), "_btParar"));
            EsperarHasta(() => Control<ProgressBar>(item(transfers[0]), "_progressBar").Value == 100);
            // A fixed pause after the first completes; the states checked next must still be
            // Canceled and Paused, so neither was started in that time.
            Thread.Sleep(1500);
            Assert.Equal(new[] { TransferState.Canceled, TransferState.Paused }, new[] { transfers[1].State, transfers[2].State });
            Assert.True(Control<PictureBox>(item(transfers[2]), "_btIniciar").Visible);
            Assert.True(Control<PictureBox>(item(transfers[1]), "_btReintentar").Visible);
            // Only "uno.wav" may have reached the device's messages so far.
            Assert.DoesNotContain(archivos.Files, f => f.Name != "uno.wav" && f.Category == FileCategory.Messages);

            // Started again, both go; clearing leaves none of them.
            Clic(Control<PictureBox>(item(transfers[2]), "_btIniciar"));
            Clic(Control<PictureBox>(item(transfers[1]), "_btReintentar"));
            EsperarHasta(() => transfers.All(t => t.State == TransferState.Completed));
            EsperarHasta(() => archivos.Files.Count(f => f.Category == FileCategory.Messages) == 3);
            // Clearing removes the completed items from the panel and their transfers from the
            // repository.
            Control<Button>(panel, "_btLimpiar").PerformClick();
            EsperarHasta(() => transfers.All(t => item(t) == null));
            Assert.DoesNotContain(Hub.TransferRepository.Transfers, t => transfers.Contains(t));
        }

        [Fact]
        public void RemoteFileManager_ShowsTheCategories_AndManagesFoldersAndFiles()
        {
            EsperarHasta(() => Hub.DeviceControl.DeviceByMac(Microphone) != null);
            var archivos = Hub.DeviceControl.DeviceFileSystem(Microphone);
            var dialog = Mostrar((GestorArchivosRemotosDialog)MvcAssembler.BuildForm<IGestorArchivosRemotosView>(new GestorArchivosRemotosController(archivos)));
            var paginas = dialog.ControladoresPaginas.ToArray();
            // Two file pages and then the folder page; the test uses the first one for messages.
            Assert.Equal(new[] { typeof(ArchivosPageController), typeof(ArchivosPageController), typeof(CarpetasArchivosPageController) },
                         paginas.Select(p => p.GetType()));
            var mensajes = (ArchivosPageController)paginas[0];
            var carpetas = (CarpetasArchivosPageController)paginas[2];

            mensajes.EnviarArchivo(Wav("aviso.wav"));
            // The name is given with surrounding spaces and is expected to exist as "zona1".
            carpetas.CrearCarpeta(" zona1 ");
            EsperarHasta(() => archivos.Folders.Any(f => f.Name == "zona1"));
            Assert.True(carpetas.ExisteNombreCarpeta("zona1"));
            carpetas.EnviarArchivo("zona1", Wav("cierre.wav"));
            EsperarHasta(() => archivos.Files.Any(f => f.Name == "cierre.wav"));
            Assert.Contains(archivos.Files, f => f.Name == "aviso.wav" && f.Category == FileCategory.Messages && f.Folder == "");
            // A file sent into a folder is listed with category Unknown and that folder, while the
            // message file sits at the root.
            Assert.Contains(archivos.Files, f => f.Name == "cierre.wav" && f.Category == FileCategory.Unknown && f.Folder == "zona1");

            var destino = Directory.CreateDirectory(Path.Combine(_carpeta, "bajadas")).FullName;
            carpetas.DescargarArchivo("zona1", "cierre.wav", destino);
            mensajes.DescargarArchivoADirectorio("aviso.wav", destino);
            EsperarHasta(() => Hub.TransferRepository.Transfers.All(t => t.State == TransferState.Completed));
            // The download must match the uploaded file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(_carpeta, "cierre.wav")), File.ReadAllBytes(Path.Combine(destino, "cierre.wav")));
            Assert.True(File.Exists(Path.Combine(destino, "aviso.wav")));

            // BorrarArchivo returns a task whose result carries the outcome in its own Result
            // property.
            var borrado = mensajes.BorrarArchivo("aviso.wav");
            EsperarHasta(() => borrado.IsCompleted);
            Assert.True(borrado.Result.Result);
            carpetas.BorrarCarpeta("zona1");
            EsperarHasta(() => !archivos.Files.Any(f => f.Name == "aviso.wav") && !archivos.Folders.Any(f => f.Name == "zona1"));
        }
        [Fact]
        public void Aip1020Editor_SavesZoneAndActionButtonsToTheDevice_AndAPressedZoneButtonSendsTheMicrophone()
        {
            const string Player = "00A1B2C30001", Amplifier = "00A1B2C30003";
            EsperarHasta(() => new[] { Microphone, Player, Amplifier }.All(m => Hub.DeviceControl.DeviceByMac(m) != null));
            var archivos = Hub.DeviceControl.DeviceFileSystem(Microphone);
            archivos.Upload(Wav("aviso.wav"), FileCategory.Messages, "");
            EsperarHasta(() => archivos.Files.Any(f => f.Name == "aviso.wav"));
            // Each call builds a new controller and dialog, so the second editor reads its state
            // from the device rather than from the first one.
            Func<Form> abrir = () => Mostrar((Form)MvcAssembler.BuildForm<IEditorAip1020View>(
                new EditorAip1020Controller(Hub.ConfigurableButtonsControl.DeviceByMac(Microphone), archivos)));
            var dialog = abrir();
            var modulo = ((EditorAip1020Dialog)dialog).Controller.Modulos.Single();

            // Zone 1 gets the player and the amplifier; action 1 the device's file (each on its
            // page, as the module page shows them).
            var zona = new AoComponents.Views.Pages.BotonZonaAip1020Page();
            var accion = new AoComponents.Views.Pages.BotonAccionAip1020Page();
            // Parented, so the dialog disposes them (Mono's finalizer would otherwise touch X).
            dialog.Controls.Add(zona);
            dialog.Controls.Add(accion);
            // Binds the zone controller to the page, which it needs before its devices can be
            // changed.
            modulo.Zonas[0].AssembleWithView(zona);
            var repositorio = ServiceLocator.Instancia().RepositorioDispositivos;
            ((BotonZonaAip1020Controller)modulo.Zonas[0]).CambiarDispositivos(new[] { Player, Amplifier }.Select(m => repositorio.DispositivoByMac(m)));
            modulo.Operaciones[0].AssembleWithView(accion);
            modulo.Operaciones[0].SeleccionarArchivo("aviso.wav");
            // Closed before reopening; the checks below read the buttons from the device, not from
            // this dialog.
            dialog.Close();

            // Opened again, the editor reads them back from the device.
            var otro = ((EditorAip1020Dialog)abrir()).Controller.Modulos.Single();
            Assert.True(otro.Zonas[0].EstaConfigurado);
            Assert.False(otro.Zonas[1].EstaConfigurado);
            Assert.True(otro.Operaciones[0].EstaConfigurado);
            var botones = Hub.ConfigurableButtonsControl.DeviceByMac(Microphone).Modules.Single().Buttons;
            // Zone 1 is button number 0 on the device, and action 1 is button number 9.
            Assert.Equal(new[] { Player, Amplifier }, botones.Single(b => b.Number == 0).TargetDevices);
            Assert.Equal(("aviso.wav", ConfigurableButtonType.SetAudio), (botones.Single(b => b.Number == 9).File, botones.Single(b => b.Number == 9).Type));

            // Pressed on the microphone, zone 1 sends its stream to both; pressed again, they leave it.
            var ordenes = Path.Combine(SimulatedDeviceLink.Current.DataFolder, "commands.txt");
            File.AppendAllText(ordenes, $"press {Microphone} 0\n");
            EsperarHasta(() => new[] { Player, Amplifier }.All(m => Hub.DeviceControl.DeviceByMac(m).CurrentStream?.SourceMAC == Microphone));
            File.AppendAllText(ordenes, $"press {Microphone} 0\n");
            EsperarHasta(() => new[] { Player, Amplifier }.All(m => Hub.DeviceControl.DeviceByMac(m).CurrentStream?.SourceMAC != Microphone));
        }
        [Fact]
        public void ConnectionSettings_AreSavedAskingForARestart_AndAnUnchangedSaveAsksNothing()
        {
            var dialog = Mostrar(new ConfiguradorConexionDialog(Hub.DeviceControl, Hub.Server.Connection));
            dialog.GrupoMulticast = "239.1.2.3";
            dialog.TTL = 32;
            // Set up before the click, because accepting changed settings asks about a restart in
            // a modal box.
            ResponderSi();
            Control<Button>(dialog, "_btAceptar").PerformClick();
            Assert.True(_respondido);
            Assert.True(dialog.RequiereReiniciar);
            // The saved settings are read back through the static Cargar, independently of the
            // dialog.
            var guardada = ConexionSettingsManager.Cargar();
            Assert.Equal(("239.1.2.3", 32), (guardada.GrupoMulticast, (int)guardada.TTL));

            // Opened again it shows them; accepted unchanged, it only says so and needs no restart.
            var otro = Mostrar(new ConfiguradorConexionDialog(Hub.DeviceControl, Hub.Server.Connection));
            Assert.Equal(("239.1.2.3", 32), (otro.GrupoMulticast, otro.TTL));
            // Reset so the next assertion only passes if this second answer runs.
            _respondido = false;
            Responder(Pulsar("OK"));
            Control<Button>(otro, "_btAceptar").PerformClick();
            Assert.True(_respondido);
            Assert.Equal(DialogResult.OK, otro.DialogResult);
            Assert.False(otro.RequiereReiniciar);
        }

        [Fact]
        public void OfflineEmitterSetup_ExportsNameNetworkAndTheSavedConnection()
        {
            // Connection settings are saved first, so the offline dialog shows them and exports
            // them.
            var ajustes = new ConexionSettingsManager();
            var conexion = ajustes.CargarDatos();
            conexion.GrupoMulticast = "239.1.2.3";
            conexion.TTL = 32;
            ajustes.GuardarDatos(conexion);
            var dialog = Mostrar(new ConfiguradorOfflineDialog(Hub.DeviceControl, new ConexionSettingsManager()));
            Assert.Equal(("239.1.2.3", 32), (dialog.GrupoMulticast, dialog.TTL));
            // Each group of fields is only exported when its change box is checked.
            Control<CheckBox>(dialog, "_chkCambiarNombre").Checked = true;
            Control<CheckBox>(dialog, "_chkDefaultNombre").Checked = false;
            Control<TextBox>(dialog, "_txNombre").Text = "Emisor Bar";
            Control<CheckBox>(dialog, "_chkCambiarConfiguracionRed").Checked = true;
            Control<RadioButton>(dialog, "_opUseStaticNetwork").Checked = true;
            Control<Control>(dialog, "_ipaddrIP").Text = "192.168.1.50";
            Control<Control>(dialog, "_ipaddrMascaraRed").Text = "255.255.255.0";
            Control<Control>(dialog, "_ipaddrPuertaEnlace").Text = "192.168.1.1";
            Control<CheckBox>(dialog, "_chkCambiarConexion").Checked = true;

            // The folder chosen is the user's own ("Personal"); a message names the file.
            var carpeta = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var archivo = Path.Combine(carpeta, Hub.DeviceControl.OfflineConfigurationFilename);
            // First step: in the folder browser, choose the "Personal" node under the first root
            // and press OK; second step: press OK on the message that names the file.
            Responder(f =>
            {
                var arbol = Todos(f).OfType<TreeView>().First();
                arbol.SelectedNode = arbol.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Personal");
                Pulsar("OK")(f);
            }, Pulsar("OK"));
            // The file is written to the user's own folder, so it is deleted whether or not the
            // checks pass.
            try
            {
                Control<Button>(dialog, "_btExportar").PerformClick();
                Assert.True(_respondido);
                var lineas = File.ReadAllLines(archivo);
                // The export is expected to hold these lines of key=value text, in any order.
                foreach (var linea in new[] { "name=Emisor Bar", "dhcp=0", "ip=192.168.1.50", "mask=255.255.255.0", "gateway=192.168.1.1", "group=239.1.2.3", "ttl=32" })
                    Assert.Contains(linea, lineas);
            }
            finally
            {
                File.Delete(archivo);
            }
        }
    }
}
