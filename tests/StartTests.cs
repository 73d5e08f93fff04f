/*
 * Starts the program end to end and checks rules of classes it uses. For each test, StartTests
 * copies the built assemblies, config and JSON files into a new temporary folder. It runs the
 * program there, polls the log and the SQLite database until a condition holds, and then ends the
 * process. DeviceListSortingTests sorts devices built from bare rows with DispositivoComparer.
 * BackupAndShapeTests packs and restores a data folder with BackupHelper and checks the window
 * region that Utiles.getRegion cuts from a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using DortaLix;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DortaLix.Tests
{
    /// <summary>
    /// The tests that join the simulated device network (the hub with the device stand-in, whose
    /// AIP-GATE listens on 127.0.0.1:80), one at a time.
    /// </summary>
    [CollectionDefinition("Device network")]
    public class DeviceNetworkCollection
    {
    }

    /// <summary>
    /// The start (README "Start"): the program, copied with the device stand-in into a temporary
    /// folder, started there as the README says, with its data beside it (-appdirdb) and its
    /// start-up timings logged (-mt).
    /// </summary>
    [Collection("Device network")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every fact gets its own folder; Dispose
        /// removes it with everything the program wrote into it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));

        public StartTests()
        {
            Directory.CreateDirectory(_folder);
            // GetFiles lists only the top level of the output folder, so subfolders are not
            // copied. The copy must include devices.json, because the first fact reads it from
            // this folder. Files starting with "xunit" stay behind. The folder is new, so
            // File.Copy never meets an existing target.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory)
                         .Where(f => new[] { ".dll", ".exe", ".config", ".json" }.Contains(Path.GetExtension(f)) && !Path.GetFileName(f).StartsWith("xunit")))
            {
                File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)));
            }
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The SQLite database file, at AIP/data under the folder; both Consultar and the first
        /// fact's poll read it here.
        /// </summary>
        private string Datos => Path.Combine(_folder, "AIP", "data");

        /// <summary>
        /// Starts the program and waits until its main window has been shown (OnShown logs the
        /// workspace and channel start-up timings after InitMainForm built the MDI views and the
        /// panels) and then until listo holds; then ends it. Returns its log.
        /// </summary>
        private string Arrancar(Func<bool> listo)
        {
            // The log is removed before each start. Otherwise the second start in a fact would
            // find the first start's markers and stop waiting at once.
            var log = Path.Combine(_folder, "logs", "DortaLix.log");
            if (File.Exists(log)) File.Delete(log);
            // The process is the same executable that runs the tests, with DortaLix.exe as its
            // first argument, so the program runs on the same runtime host.
            var info = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "DortaLix.exe -appdirdb -mt")
            {
                WorkingDirectory = _folder,
                UseShellExecute = false,
            };
            // MONO_IOMAP=all makes Mono match file paths without regard to case or slash
            // direction.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var programa = Process.Start(info))
            {
                try
                {
                    var reloj = Stopwatch.StartNew();
                    // The || short-circuits, so listo, which may open the database, is only called
                    // once the log holds the channel start-up marker.
                    while (!Leer(log).Contains("<CargaCanalesAutoiniciados>") || !listo())
                    {
                        // Every 200 ms the loop fails if the program has exited or 120 seconds
                        // have gone by; the log so far is put into the message.
                        Assert.False(programa.HasExited, "the program ended: " + Leer(log));
                        Assert.True(reloj.Elapsed < TimeSpan.FromSeconds(120), "no main window: " + Leer(log));
                        Thread.Sleep(200);
                    }
                    // The log is read while the program still runs, so it holds everything written
                    // up to the moment the condition held.
                    return Leer(log);
                }
                finally
                {
                    // The finally block runs on failed asserts too. Kill is only called on a
                    // running process, and WaitForExit lets the process release its files before
                    // Dispose deletes the folder.
                    if (!programa.HasExited) programa.Kill();
                    programa.WaitForExit();
                }
            }
        }

        /// <summary>
        /// Returns an empty text while the log does not exist yet, so the Contains checks simply
        /// keep failing. FileShare.ReadWrite lets it read a file the running program still holds
        /// open for writing.
        /// </summary>
        private static string Leer(string archivo)
        {
            if (!File.Exists(archivo)) return "";
            using (var stream = new FileStream(archivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Each query opens its own connection and disposes it afterwards, so nothing holds the
        /// database between or during the program's starts.
        /// </summary>
        private T Consultar<T>(Func<SQLiteConnection, T> consulta)
        {
            using (var conexion = new SQLiteConnection("Data Source=" + Datos))
            {
                conexion.Open();
                return consulta(conexion);
            }
        }

        [Fact]
        public void The_program_starts_to_its_main_window_with_the_simulated_devices_and_finds_its_database_again()
        {
            // The device list's repository stores each device it sees.
            var simulados = JObject.Parse(File.ReadAllText(Path.Combine(_folder, "devices.json")))["devices"].Select(d => (string)d["mac"]).OrderBy(m => m);
            // Returns the MACs stored in dispositivos, sorted, or an empty list until the database
            // file exists. SequenceEqual then needs the same count and the same order as
            // devices.json.
            Func<IEnumerable<string>> guardados = () => File.Exists(Datos) ? Consultar(c =>
            {
                var macs = new List<string>();
                using (var reader = new SQLiteCommand("SELECT mac FROM dispositivos ORDER BY mac", c).ExecuteReader())
                    while (reader.Read()) macs.Add(reader.GetString(0));
                return macs;
            }) : new List<string>();

            // The first start only counts as done once the database holds every device from
            // devices.json and no other.
            var log = Arrancar(() => guardados().SequenceEqual(simulados));
            Assert.Contains("<InitMainForm>", log);
            Assert.DoesNotContain("FATAL", log);

            // A second start uses the database the first one made.
            Consultar(c =>
            {
                // The row is written while the program is stopped. If the second start built a new
                // database, the area would be gone.
                var insert = new SQLiteCommand("INSERT INTO areas (nombre) VALUES (@nombre)", c);
                insert.Parameters.AddWithValue("@nombre", "Planta baja");
                return insert.ExecuteNonQuery();
            });
            // Here listo is always true, so this start only waits for the start-up marker in the
            // log.
            log = Arrancar(() => true);
            Assert.DoesNotContain("FATAL", log);
            // ExecuteScalar returns the first column of the first row, which is the inserted name
            // only if the database kept it.
            Assert.Equal("Planta baja", Consultar(c => (string)new SQLiteCommand("SELECT nombre FROM areas", c).ExecuteScalar()));
        }
    }

    /// <summary>
    /// The device list's sorting (J7): the clicked column, either way round, with devices that
    /// have no channel or, offline, no IP.
    /// </summary>
    public class DeviceListSortingTests
    {
        /// <summary>
        /// The row comes from a new ZenteToSet and only gets a name and a MAC; it is never added to
        /// its table. The device therefore has no channel and no IP.
        /// </summary>
        private static AoComponents.Model.Dispositivo Desconectado(string nombre, string mac)
        {
            var fila = new ZenteTo.ZenteToSet().Dispositivos.NewDispositivosRow();
            fila.Nombre = nombre;
            fila.MAC = mac;
            return AoComponents.Model.Dispositivo.FromDispositivosRow(fila);
        }

        [Fact]
        public void Devices_sort_by_a_field_either_way_even_without_channel_or_ip()
        {
            // The MACs (…02 Terraza, …03 Comedor, …07 Puertas) give an order unlike the names'
            // order (Comedor, Puertas, Terraza), so each assert shows which field was used.
            var dispositivos = new[] { Desconectado("Comedor", "00A1B2C30003"), Desconectado("Terraza", "00A1B2C30002"), Desconectado("Puertas", "00A1B2C30007") }.ToList();
            // With false the sort is descending, as the next assert shows: Terraza, Puertas,
            // Comedor.
            var comparador = new AoComponents.Comparadores.DispositivoComparer(AoComponents.Comparadores.DispositivoComparer.CampoDispositivo.Nombre, false);

            dispositivos.Sort(comparador);
            Assert.Equal(new[] { "Terraza", "Puertas", "Comedor" }, dispositivos.Select(d => d.Name));

            // Ascending by MAC: …02 Terraza, …03 Comedor, …07 Puertas.
            comparador.Ascendente = true;
            comparador.Campo = AoComponents.Comparadores.DispositivoComparer.CampoDispositivo.Mac;
            dispositivos.Sort(comparador);
            Assert.Equal(new[] { "Terraza", "Comedor", "Puertas" }, dispositivos.Select(d => d.Name));

            // These devices have no value for these fields. Only the absence of an exception and
            // the count are checked, not the order.
            foreach (var campo in new[] { AoComponents.Comparadores.DispositivoComparer.CampoDispositivo.Ip, AoComponents.Comparadores.DispositivoComparer.CampoDispositivo.NombreCanal,
                                          AoComponents.Comparadores.DispositivoComparer.CampoDispositivo.TipoCanal, AoComponents.Comparadores.DispositivoComparer.CampoDispositivo.FuenteCanal })
            {
                comparador.Campo = campo;
                dispositivos.Sort(comparador);
                Assert.Equal(3, dispositivos.Count);
            }
        }
    }

    /// <summary>
    /// The rules of 003's own classes that the backup (J65) and the players' window shapes (J36)
    /// rest on.
    /// </summary>
    public class BackupAndShapeTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));

        public BackupAndShapeTests()
        {
            // Each instance has its own folder with an empty data subfolder to back up.
            Directory.CreateDirectory(Path.Combine(_folder, "data"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void A_backup_restores_the_data_folder_and_is_told_from_other_files()
        {
            var datos = Path.Combine(_folder, "data");
            File.WriteAllText(Path.Combine(datos, "data"), "base de datos");
            File.WriteAllText(Path.Combine(datos, "log_2024_3_7.xml"), "<suceso/>");
            // The backup is written outside the data folder, so packing does not take it in.
            var copia = Path.Combine(_folder, "copia.xai");

            Assert.True(BackupHelper.Pack(copia, datos));
            // The folder is changed after packing, so the restore can be seen: one file is altered
            // and the other is removed.
            File.WriteAllText(Path.Combine(datos, "data"), "cambiada");
            File.Delete(Path.Combine(datos, "log_2024_3_7.xml"));

            Assert.True(BackupHelper.EsCopiaSeguridad(copia));
            // The date read from the backup falls within the last minute, so it is the time of
            // packing.
            Assert.InRange(BackupHelper.GetFechaIdentificacion(copia), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.True(BackupHelper.Unpack(copia, datos));
            Assert.Equal("base de datos", File.ReadAllText(Path.Combine(datos, "data")));
            Assert.Equal("<suceso/>", File.ReadAllText(Path.Combine(datos, "log_2024_3_7.xml")));

            // A file with the backup extension but other content is rejected by both calls. The
            // failed Unpack leaves the data as it was.
            var otro = Path.Combine(_folder, "otro.xai");
            File.WriteAllText(otro, "no es una copia");
            Assert.False(BackupHelper.EsCopiaSeguridad(otro));
            Assert.False(BackupHelper.Unpack(otro, datos));
            Assert.Equal("base de datos", File.ReadAllText(Path.Combine(datos, "data")));
        }

        [Fact]
        public void A_backup_saved_into_the_data_folder_leaves_older_backups_out()
        {
            var datos = Path.Combine(_folder, "data");
            File.WriteAllText(Path.Combine(datos, "data"), "base de datos");
            Assert.True(BackupHelper.Pack(Path.Combine(datos, "uno.xai"), datos));
            // dos.xai is packed while uno.xai already lies in the data folder.
            Assert.True(BackupHelper.Pack(Path.Combine(datos, "dos.xai"), datos));

            var restaurada = Path.Combine(_folder, "restaurada");
            Directory.CreateDirectory(restaurada);
            Assert.True(BackupHelper.Unpack(Path.Combine(datos, "dos.xai"), restaurada));
            // Only "data" is restored, so neither backup file inside the folder was packed into
            // dos.xai.
            Assert.Equal(new[] { "data" }, Directory.GetFiles(restaurada).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void The_window_shape_leaves_out_the_colour_of_the_first_pixel()
        {
            using (var fondo = new Bitmap(10, 6))
            {
                using (var g = Graphics.FromImage(fondo))
                {
                    // The 10×6 image is magenta, with a gray block covering x 2 to 7 and y 1 to 4.
                    g.Clear(Color.Magenta);
                    g.FillRectangle(Brushes.Gray, 2, 1, 6, 4);
                }
                // Each channel of this colour is within 30 of magenta (255, 0, 255). The last
                // assert shows a tolerance of 50 cuts it out too.
                fondo.SetPixel(9, 5, Color.FromArgb(230, 30, 240));

                using (var region = Utiles.getRegion(fondo, fondo.GetPixel(0, 0), 50))
                using (var g = Graphics.FromImage(fondo))
                {
                    // The gray block's corners lie inside the region. The magenta corner and x 8,
                    // just right of the block, lie outside.
                    Assert.True(region.IsVisible(2, 1, g));
                    Assert.True(region.IsVisible(7, 4, g));
                    Assert.False(region.IsVisible(0, 0, g));
                    Assert.False(region.IsVisible(8, 2, g));
                    Assert.False(region.IsVisible(9, 5, g));
                }
            }
        }
    }
}
