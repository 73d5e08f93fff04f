/*
 * Drives the main window's private handlers, the options, backup and about dialogs, and the crash
 * report through reflection, against a data folder created under the temporary directory for each
 * test instance. The constructor wires the data provider to the shared service hub, registers
 * settings when none are registered, turns authentication off, and injects the hub into a window
 * whose load and shown handlers do nothing; Dispose undoes the session and the hub and deletes the
 * folder. Modal dialogs are answered by a WinForms timer that inspects the topmost open form and
 * runs scripted steps in order. Settings are changed through a load-modify-save helper before the
 * handler under test reads them. Desktop programs are replaced by shell scripts on PATH that
 * append their name and arguments to a note file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using AoComponents;
using AoComponents.Data.Settings;
using AoComponents.Helpers;
using AoComponents.Services;
using AoComponents.Services.Auth;
using AoComponents.UI.Dialogs;
using ErrorTrap;
using ErrorTrap.Forms;
using Evbeto.AIP;
using Evbeto.AIP.Implementations;
using Microsoft.Win32;
using Xunit;
using ZenteTo;
using Timer = System.Windows.Forms.Timer;

namespace DortaLix.Tests
{
    /// <summary>
    /// The program's window, security, options, backup, tools and help, through the
    /// main window's own methods on a temporary database, the hub with the device stand-in and
    /// ServiceLocator, as the program joins them. The dialogs they open are answered as a user would.
    /// </summary>
    [Collection("Device network")]
    public class ProgramWindowTests : IDisposable
    {
        /// <summary>
        /// The main window without its start-up (OnLoad joins the network and builds the MDI views).
        /// </summary>
        private class Principal : MainFrm
        {
            /// <summary>
            /// Empty overrides keep Show from running the window's start-up, so only the handlers
            /// invoked by reflection act on it.
            /// </summary>
            protected override void OnLoad(EventArgs e) { }
            protected override void OnShown(EventArgs e) { }
        }

        /// <summary>
        /// Queues posted callbacks instead of running them; a timer on the test thread drains the
        /// queue, so the callbacks run inside whatever modal loop is pumping messages there.
        /// </summary>
        private class Cola : SynchronizationContext
        {
            /// <summary>
            /// A concurrent queue, because Post can come from a worker thread while the timer
            /// dequeues on the UI thread.
            /// </summary>
            public readonly System.Collections.Concurrent.ConcurrentQueue<Action> Pendientes = new System.Collections.Concurrent.ConcurrentQueue<Action>();
            public override void Post(SendOrPostCallback d, object state) => Pendientes.Enqueue(() => d(state));
        }

        /// <summary>
        /// The GUID makes the folder unique per instance; it holds the data, the backups, the fake
        /// programs and the launch note.
        /// </summary>
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "jobs11-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own window and
        /// folder.
        /// </summary>
        private readonly Principal _principal = new Principal();

        public ProgramWindowTests()
        {
            EntryAssembly.Ensure();
            // The provider is built on the "data" subfolder of the temporary folder.
            var provider = Programa.Datos(Path.Combine(_carpeta, "data"));
            // The hub is process-wide; it is only initialised when absent, since Dispose releases
            // it and leaves Instance null.
            if (AipServiceHub.Instance == null)
                AipServiceHub.InitializeServices(ServerConnectionConfiguration.Default);
            Programa.Unir(provider, AipServiceHub.Instance);
            // Registers settings only when the container resolves none, so later test instances
            // add no duplicate.
            if (!TelveRel.IocContainer.Current.ResolveMany<IApplicationSettings>().Any())
                TelveRel.IocContainer.Current.Register<IApplicationSettings>(AppStorageManager.GetInstance());
            // The session is process-wide, like ServiceLocator.
            ServiceLocator.Instancia().Resolve<IAuthConfiguration>().DisableAuth();
            // The window normally gets its hub during the start-up that Principal skips, so the
            // private field is set directly.
            typeof(MainFrm).GetField("_aipHub", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_principal, AipServiceHub.Instance);
        }

        public void Dispose()
        {
            // Authentication is disabled again so the next test starts without a password,
            // whatever this one enabled.
            _principal.Dispose();
            ServiceLocator.Instancia().Resolve<IAuthConfiguration>().DisableAuth();
            AipServiceHub.Instance?.Release();
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        /// <summary>
        /// Invokes a non-public instance method of MainFrm by name on the test window; the result
        /// comes back as object, so callers cast it, for example to bool.
        /// </summary>
        private object Llamar(string metodo, params object[] args) =>
            typeof(MainFrm).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_principal, args);

        /// <summary>
        /// Each call loads the stored settings afresh, applies the change and saves, so changes
        /// made by several calls in one test accumulate.
        /// </summary>
        private static AppSettings Ajustar(Action<AppSettings> cambio)
        {
            var settings = new AppSettingManager().CargarDatos();
            cambio(settings);
            new AppSettingManager().GuardarDatos(settings);
            return settings;
        }

        private static IAuthService Auth => ServiceLocator.Instancia().Resolve<IAuthService>();

        /// <summary>
        /// Answers the modal windows about to open, one step each, as they come to the top.
        /// </summary>
        private static Timer Responder(params Func<Form, bool>[] pasos)
        {
            // Counts finished steps; a step returns false when the top form is not the one it
            // expects, and is simply retried on the next tick.
            int paso = 0;
            // Ticks arrive through the message loop, so they keep firing while ShowDialog runs its
            // modal loop on this thread.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The last open form is taken as the top one; with no form open the tick does
                // nothing.
                var abierta = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (paso < pasos.Length && abierta != null && pasos[paso](abierta)) paso++;
                // Stops after the last step; callers wrap the timer in using, which also stops it
                // if steps remain. Example: Responder(Password("mala"), Mensaje()) answers the
                // password dialog, then closes the message box, then stops.
                if (paso == pasos.Length) timer.Stop();
            };
            timer.Start();
            return timer;
        }

        private static Func<Form, bool> Password(string clave) => f =>
        {
            // Any other form returns false so the step waits.
            if (!(f is PasswordInputDialog)) return false;
            // Find searches child controls recursively; indexing the first match expects the
            // control to exist.
            f.Controls.Find("m_txPassword", true)[0].Text = clave;
            ((Button)f.Controls.Find("m_btAceptar", true)[0]).PerformClick();
            return true;
        };

        private static Func<Form, bool> Mensaje(string boton = null) => f =>
        {
            // Recognised by type name only, so any form whose class name contains MessageBox
            // qualifies.
            if (!f.GetType().Name.Contains("MessageBox")) return false;
            var botones = f.Controls.OfType<Button>().ToList();
            // A box without buttons is closed; otherwise the first button whose text equals boton
            // is clicked, or simply the first button when boton is null.
            if (botones.Count == 0) f.Close();
            else botones.First(b => boton == null || b.Text == boton).PerformClick();
            return true;
        };

        /// <summary>
        /// Typed on the form class so a button is only clicked on the expected dialog.
        /// </summary>
        private static Func<Form, bool> Pulsar<T>(string boton) where T : Form => f =>
        {
            if (!(f is T)) return false;
            ((Button)f.Controls.Find(boton, true)[0]).PerformClick();
            return true;
        };

        [Fact]
        public void J1_an_unhandled_error_shows_the_report_and_the_user_chooses_to_go_on_or_close()
        {
            // Attend shows the report modally and returns the user's choice; the timer clicks
            // continue first, then close.
            using (Responder(Pulsar<ReportDialog>("_btContinueIfCan")))
                Assert.Equal(ErrorResolution.ContinueIfCan, new WindowsFormDealer().Attend(new InvalidOperationException("fallo")));
            using (Responder(Pulsar<ReportDialog>("_btClose")))
                Assert.Equal(ErrorResolution.Exit, new WindowsFormDealer().Attend(new InvalidOperationException("fallo")));
        }

        [Fact]
        public void J2_exit_asks_the_exit_password_and_releases_the_hub_behind_the_spinner()
        {
            // Turns on the password, stores it and requires it on exit; EnableAuth gives the auth
            // service the same password.
            Ajustar(s => { s.PasswordActivado = true; s.Password = "clave"; s.PasswordSalida = true; });
            ServiceLocator.Instancia().Resolve<IAuthConfiguration>().EnableAuth("clave");

            // A wrong password needs two steps, the password dialog and then the message box that
            // follows, and the check returns false.
            using (Responder(Password("mala"), Mensaje()))
                Assert.False((bool)Llamar("VerificarPassswordCerrarAplicacion"));
            // The right password needs only the password step.
            using (Responder(Password("clave")))
                Assert.True((bool)Llamar("VerificarPassswordCerrarAplicacion"));

            // The spinner closes when its worker reports back through this thread's context, which
            // the spinner's modal loop runs here (Mono's WinForms context posts to the process's
            // first window thread, another test's).
            var contexto = SynchronizationContext.Current;
            var cola = new Cola();
            // AutoInstall is switched off so creating controls does not replace the queueing
            // context with a WinForms one; both values are restored in finally.
            var instalar = WindowsFormsSynchronizationContext.AutoInstall;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(cola);
            using (var timer = new Timer { Interval = 50 })
            {
                // Runs every queued callback on each tick, on this thread.
                timer.Tick += (s, e) => { while (cola.Pendientes.TryDequeue(out var llamada)) llamada(); };
                timer.Start();
                // Called directly with a user close; it returns once the spinner has closed.
                try { Llamar("OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false)); }
                finally { SynchronizationContext.SetSynchronizationContext(contexto); WindowsFormsSynchronizationContext.AutoInstall = instalar; }
            }
            // Releasing the hub leaves Instance null; the next test's constructor initialises it
            // again.
            Assert.Null(AipServiceHub.Instance);
        }

        [Fact]
        public void J3_minimising_goes_to_the_tray_only_when_set_and_the_tray_restores_the_window()
        {
            var bandeja = (NotifyIcon)typeof(MainFrm).GetField("_systemTray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_principal);
            // With default settings minimising leaves the tray icon hidden.
            Llamar("OnMinimizar");
            Assert.False(bandeja.Visible);

            Ajustar(s => s.MinimizarAreaNotificaciones = true);
            // Shown and minimised so the handler sees a minimised window.
            _principal.Show();
            _principal.WindowState = FormWindowState.Minimized;
            Llamar("OnMinimizar");
            Assert.True(bandeja.Visible);

            // The double-click handler hides the icon and shows the window again in its normal
            // state.
            Llamar("OnSystemTrayDoubleClick");
            Assert.False(bandeja.Visible);
            Assert.True(_principal.Visible);
            Assert.Equal(FormWindowState.Normal, _principal.WindowState);
        }

        [Fact]
        public void J4_the_entry_password_is_asked_only_when_set_and_a_wrong_one_fails()
        {
            // With no password configured it returns true without any dialog; none is expected,
            // since no responder is running.
            Assert.True((bool)Llamar("VerificarPasswordEntrada"));

            Ajustar(s => { s.PasswordActivado = true; s.Password = "clave"; s.PasswordEntrada = true; });
            ServiceLocator.Instancia().Resolve<IAuthConfiguration>().EnableAuth("clave");
            using (Responder(Password("mala"), Mensaje()))
                Assert.False((bool)Llamar("VerificarPasswordEntrada"));
            using (Responder(Password("clave")))
                Assert.True((bool)Llamar("VerificarPasswordEntrada"));
        }

        [Fact]
        public void J5_a_secured_window_asks_the_password_and_the_end_session_button_drops_it()
        {
            // Only the auth service is enabled; opening the options form asks for the password,
            // and a wrong one makes ShowDialog return Abort.
            ServiceLocator.Instancia().Resolve<IAuthConfiguration>().EnableAuth("clave");
            using (var opciones = new OpcionesFrm())
            using (Responder(Password("mala"), Mensaje()))
                Assert.Equal(DialogResult.Abort, opciones.ShowDialog());
            Assert.False(Auth.Super);

            using (Responder(Password("clave")))
                Assert.True(Auth.Elevate());
            // The quick-access end-session handler drops the elevation.
            Llamar("_accesoRapidoCaducarSesion_Click", this, EventArgs.Empty);
            Assert.False(Auth.Super);
        }

        [Fact]
        public void J5_a_password_entered_late_in_the_session_starts_a_full_session()
        {
            var configuracion = ServiceLocator.Instancia().Resolve<IAuthConfiguration>();
            // With a length of 4 and the waits below, 2.5 s before elevating and 2 s after, the
            // total passes 4 s from EnableAuth but not from Elevate, so Super still being true
            // shows the session was started at elevation.
            configuracion.SessionDuration = 4;
            try
            {
                configuracion.EnableAuth("clave");
                Thread.Sleep(2500);
                using (Responder(Password("clave")))
                    Assert.True(Auth.Elevate());
                var elevado = DateTime.Now;
                // DoEvents keeps messages flowing so any timer that would end the session can fire
                // during the wait.
                while (DateTime.Now - elevado < TimeSpan.FromSeconds(2)) { Application.DoEvents(); Thread.Sleep(10); }
                Assert.True(Auth.Super, "the session ended before its length");
            }
            finally
            {
                // Restored in finally because the configuration is process-wide.
                configuracion.SessionDuration = 30;
            }
        }

        [Fact]
        public void J6_a_window_comes_back_where_it_was_left()
        {
            // Manual start position so the given location is kept when shown.
            var ventana = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(120, 80), Size = new Size(300, 200) };
            ventana.Show();
            new WorkspaceManager().InsertarDatos(FormStateBounds.CreateBounds(ventana), true);
            ventana.Dispose();

            ZenteToProvider.GetInstance().CargarDataSet();
            using (var otra = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(5, 5) })
            {
                otra.Show();
                // The second form starts at (5, 5) and must receive the stored location (120, 80)
                // and size 300×200.
                Assert.True((bool)Llamar("CargarWorkspaceParaFormulario", new WorkspaceManager(), otra));
                Assert.Equal(new Point(120, 80), otra.Location);
                Assert.Equal(new Size(300, 200), otra.Size);
            }
        }

        [Fact]
        public void J61_each_language_the_options_offer_has_its_complete_table()
        {
            var tabla = new ResourceManager("DortaLix.Resources", typeof(AppResourceManager).Assembly);
            // Keeps only string entries from the invariant table, keyed by resource name.
            var neutra = tabla.GetResourceSet(CultureInfo.InvariantCulture, true, false).Cast<DictionaryEntry>().Where(e => e.Value is string).ToDictionary(e => (string)e.Key, e => (string)e.Value);
            var anterior = Thread.CurrentThread.CurrentUICulture;
            try
            {
                foreach (var idioma in new[] { "en", "pt", "fr", "pl" })
                {
                    // tryParents is false, so a missing satellite yields null and fails here
                    // instead of quietly falling back to the neutral texts.
                    var satelite = tabla.GetResourceSet(new CultureInfo(idioma), true, false);
                    Assert.NotNull(satelite);
                    foreach (var texto in neutra)
                    {
                        var traducido = satelite.GetString(texto.Key);
                        Assert.False(traducido == null, idioma + " lacks " + texto.Key);
                        // Matches format placeholders such as {0} or {1:N2}; each one in the
                        // neutral text must appear verbatim in the translation, so "{0} de {1}"
                        // requires both "{0}" and "{1}".
                        foreach (System.Text.RegularExpressions.Match marca in System.Text.RegularExpressions.Regex.Matches(texto.Value, @"\{\d[^}]*\}"))
                            Assert.Contains(marca.Value, traducido);
                    }
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(idioma);
                    // Switching the UI culture must change what AppResourceManager returns,
                    // showing that it follows CurrentUICulture.
                    Assert.NotEqual(neutra["common.cerrar"], new AppResourceManager().GetString("common.cerrar"));
                }
            }
            finally
            {
                // The culture belongs to the thread, which may go on to run other tests.
                Thread.CurrentThread.CurrentUICulture = anterior;
            }
        }

        [Fact]
        public void J62_closing_minimises_to_the_tray_when_set_to_minimise_instead_of_closing()
        {
            Ajustar(s => { s.MinimizarNoCerrar = true; s.MinimizarAreaNotificaciones = true; });
            _principal.Show();
            // Sends WM_CLOSE straight to WndProc; reading Handle creates the window handle first.
            Llamar("WndProc", Message.Create(((Control)_principal).Handle, 0x10, IntPtr.Zero, IntPtr.Zero));
            Assert.True(((NotifyIcon)typeof(MainFrm).GetField("_systemTray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_principal)).Visible);
            // The window survives, since the close became a minimise to the tray.
            Assert.False(_principal.IsDisposed);
        }

        [Fact]
        public void J62_start_with_the_system_writes_and_removes_its_run_entry()
        {
            // The Run entry is named after the window text, so a unique title keeps the test from
            // touching other entries.
            _principal.Text = "jobs11-" + Guid.NewGuid().ToString("N");
            // CreateSubKey opens the current user's Run key, creating it when absent.
            Func<object> entrada = () => Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue(_principal.Text);
            try
            {
                Llamar("ConfigurarAutoRun", true);
                Assert.Equal(typeof(MainFrm).Assembly.Location, entrada());
            }
            finally
            {
                // Removed in finally so the entry goes away even when the assertion fails, and its
                // absence is then checked.
                Llamar("ConfigurarAutoRun", false);
            }
            Assert.Null(entrada());
        }

        [Fact]
        public void J63_the_options_store_a_password_only_when_both_boxes_agree()
        {
            Func<string, string, Func<Form, bool>> escribir = (uno, dos) => f =>
            {
                if (!(f is OpcionesFrm)) return false;
                ((CheckBox)f.Controls.Find("_chkActivarPassword", true)[0]).Checked = true;
                f.Controls.Find("_txPassword", true)[0].Text = uno;
                f.Controls.Find("_txPasswordRepetido", true)[0].Text = dos;
                ((CheckBox)f.Controls.Find("_chkPasswordEntrada", true)[0]).Checked = true;
                ((Button)f.Controls.Find("_btAceptar", true)[0]).PerformClick();
                // When Accept leaves the form open, as with mismatched boxes, Cancel closes it so
                // ShowDialog returns.
                if (f.Visible) ((Button)f.Controls.Find("_btCancelar", true)[0]).PerformClick();
                return true;
            };
            using (var opciones = new OpcionesFrm())
            using (Responder(escribir("clave", "otra")))
                opciones.ShowDialog();
            // Mismatched boxes leave the stored settings without a password.
            Assert.False(new AppSettingManager().CargarDatos().PasswordActivado);

            using (var opciones = new OpcionesFrm())
            using (Responder(escribir("clave", "clave")))
                Assert.Equal(DialogResult.OK, opciones.ShowDialog());
            var settings = new AppSettingManager().CargarDatos();
            Assert.True(settings.PasswordActivado && settings.PasswordEntrada);
            Assert.Equal("clave", settings.Password);
            // Accepting matching boxes also enables the auth service.
            Assert.True(Auth.Enabled);
        }

        [Fact]
        public void J64_the_server_name_is_applied_to_the_hub_cut_to_32_characters_or_defaults_to_the_computer()
        {
            // The name has 47 characters; only the first 32 reach the hub, ending mid-word at
            // "baj".
            Ajustar(s => s.NombreServidor = "Sala de control de la planta baja del edificio");
            Llamar("ConfigurarNombreServidor");
            Assert.Equal("Sala de control de la planta baj", AipServiceHub.Instance.Server.NetworkName);

            // An empty name falls back to the computer name.
            Ajustar(s => s.NombreServidor = "");
            Llamar("ConfigurarNombreServidor");
            Assert.Equal(Environment.MachineName, AipServiceHub.Instance.Server.NetworkName);
        }

        [Fact]
        public void J65_restoring_a_backup_brings_the_data_back_and_asks_for_a_restart()
        {
            var datos = ZenteToProvider.GetInstance().Directorio;
            var copias = Path.Combine(_carpeta, "copias");
            Directory.CreateDirectory(copias);
            // The file is written, packed into a backup and then deleted, so only the restore can
            // bring it back.
            File.WriteAllText(Path.Combine(datos, "log_2024_3_7.xml"), "<suceso/>");
            Assert.True(BackupHelper.Pack(Path.Combine(copias, "copia.xai"), datos));
            File.Delete(Path.Combine(datos, "log_2024_3_7.xml"));

            using (var backup = new BackupFrm())
            {
                // The overload taking a string is chosen explicitly and pointed at the test's
                // backup folder.
                typeof(BackupFrm).GetMethod("RefrescarListaBackups", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null).Invoke(backup, new object[] { copias });
                var lista = (ListBox)backup.Controls.Find("_listaBackups", true)[0];
                lista.SelectedIndex = 0;
                // The question the restore asks is answered with its No button.
                using (Responder(Mensaje("No")))
                    typeof(BackupFrm).GetMethod("Cargar", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(backup, null);
                // The form reports Yes after a restore.
                Assert.Equal(DialogResult.Yes, backup.DialogResult);
            }
            Assert.Equal("<suceso/>", File.ReadAllText(Path.Combine(datos, "log_2024_3_7.xml")));
            // The restore also sets the restart flag.
            Assert.True(Utiles.ModoReinicio);
        }

        /// <summary>
        /// The desktop programs the tools and help menus start, stood in by scripts that note how
        /// they were called.
        /// </summary>
        private string Lanzados(Action lanzar, params string[] programas)
        {
            var bin = Path.Combine(_carpeta, "bin");
            var nota = Path.Combine(_carpeta, "lanzados.txt");
            Directory.CreateDirectory(bin);
            foreach (var programa in programas)
            {
                // Each script appends its own name and arguments to the note, for example a line
                // beginning "xdg-open " followed by the address it was given.
                File.WriteAllText(Path.Combine(bin, programa), "#!/bin/sh\necho \"$(basename $0) $*\" >> " + nota + "\n");
                // Waits for chmod so each script is executable before anything is launched.
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, programa)).WaitForExit();
            }
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            // PATH is restored in finally; processes started inside lanzar have already inherited
            // the changed one.
            try { lanzar(); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            // Launches are asynchronous, so this waits up to 50 × 100 ms = 5 s for the note and
            // returns an empty string if it never appears.
            for (int i = 0; i < 50 && !File.Exists(nota); i++) Thread.Sleep(100);
            return File.Exists(nota) ? File.ReadAllText(nota) : "";
        }

        [Fact]
        public void J66_the_sound_recorder_menu_starts_the_desktop_recorder()
        {
            Assert.Contains("gnome-sound-recorder", Lanzados(() => Llamar("_menuOpcionGrabadoraSonidos_Click", this, EventArgs.Empty), "gnome-sound-recorder"));
        }

        [Fact]
        public void J67_help_pages_and_the_quick_guide_open_through_the_desktop_launcher()
        {
            var abiertos = Lanzados(() =>
            {
                Llamar("_helpToolStripMenuItem_Click", this, EventArgs.Empty);
                WebBrowserLauncher.OpenProductPage("AIP-GATE");
                Llamar("_quickGuideToolStripMenuItem_Click", this, EventArgs.Empty);
            }, "xdg-open");
            // The note can exist before all three launches have written, so it is re-read for up
            // to 5 s until both the product page and the guide appear.
            for (int i = 0; i < 50 && !(abiertos.Contains("AIP-GATE") && abiertos.Contains("AIP_GUIDE")); i++) { Thread.Sleep(100); abiertos = File.ReadAllText(Path.Combine(_carpeta, "lanzados.txt")); }
            Assert.Contains("xdg-open https://vendor.example/es/audio-ip", abiertos);
            Assert.Contains("/AIP-GATE", abiertos);
            // The quick guide beside the data folder is handed to the launcher too (a missing one is left to it).
            var guia = Path.Combine(Path.GetDirectoryName((string)Llamar("GetRutaDatos")), "documents", "AIP_GUIDE.pdf");
            Assert.Contains("xdg-open " + new Uri(guia), abiertos);
            // An unknown product code makes GetProductPage throw ArgumentException.
            Assert.Throws<ArgumentException>(() => WebBrowserLauncher.GetProductPage("AIP-9999"));
        }

        [Fact]
        public void J68_the_about_dialog_names_the_product_and_its_version()
        {
            using (var about = new AoComponents.Views.AboutDialog())
            {
                about.Show();
                // DoEvents lets the shown dialog finish loading so its texts are filled in.
                Application.DoEvents();
                Assert.Equal("Acerca de " + Branding.ApplicationName, about.Text);
                // Looks only one level below the top-level controls for a text starting with
                // "Versión ".
                Assert.Contains(about.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()), c => c.Text.StartsWith("Versión "));
            }
        }
    }
}
