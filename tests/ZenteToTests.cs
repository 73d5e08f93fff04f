/*
 * Tests the ZenteTo data layer against a real database file in a temporary folder per test.
 * Arrancar repeats the program's start: initialise the provider, create the file if it is missing,
 * load the DataSet. Guardar writes the pending changes through the adapter manager and accepts
 * them. Calling Arrancar again builds a new provider on the same file, so a test can check what
 * was really stored. The playlist tests use only the folder, and the Programaciones and sensor
 * tests work on a started provider.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;
using ZenteTo;
using ZenteTo.Playlists;
using ZenteTo.Providers;

namespace DortaLix.Tests
{
    [Collection("ZenteToProvider")]
    public class ZenteToTests : IDisposable
    {
        private readonly string _carpeta = Path.Combine(Path.GetTempPath(), "zenteto-" + Guid.NewGuid().ToString("N"));
        private string RutaDatos => Path.Combine(_carpeta, "AIP", "data");

        public void Dispose()
        {
            // DirectoryNotFoundException is an IOException. A folder that was never made, or a
            // file still held open, therefore does not fail the test.
            try { Directory.Delete(_carpeta, true); } catch (IOException) { }
        }

        /// <summary>
        /// As the program starts: the provider first, then the file created, then the DataSet loaded.
        /// </summary>
        private ZenteToProvider Arrancar()
        {
            // The file is only created when missing. A second Arrancar in a test reuses the file
            // and its data.
            var provider = ZenteToProvider.Inicializar(new ZenteToSet(), RutaDatos);
            if (!File.Exists(RutaDatos))
                Assert.True(new DbUpgradeManager().AseguraArchivoDB(RutaDatos));
            provider.CargarDataSet();
            return provider;
        }

        private static ZenteToSet.DispositivosRow NuevoDispositivo(ZenteToSet datos, string mac)
        {
            // The ID is given by the table when the row is added; it is not set here. The name is
            // always "Disp " plus the MAC.
            var row = datos.Dispositivos.NewDispositivosRow();
            row.MAC = mac;
            row.Nombre = "Disp " + mac;
            row.UltimaConexion = new DateTime(2024, 5, 1, 10, 30, 0);
            datos.Dispositivos.AddDispositivosRow(row);
            return row;
        }

        private static void Guardar(ZenteToProvider provider)
        {
            // As RepositorioGrupos and SensorNameProvider save: open, a transaction, closed.
            var manager = provider.Adaptadores.Manager;
            // GetChanges holds only the rows changed since the last AcceptChanges and is null when
            // nothing changed, so each call needs a pending change.
            manager.Connection.Open();
            var transaccion = manager.Connection.BeginTransaction();
            manager.UpdateAll((ZenteToSet)provider.DataSet.GetChanges());
            transaccion.Commit();
            manager.Connection.Close();
            // Accepting after the commit means the next Guardar writes only what was added since.
            provider.DataSet.AcceptChanges();
        }

        [Fact]
        public void DbUpgradeManager_CreatesTheFileAndUpgradesAnOlderOne()
        {
            var db = new DbUpgradeManager();
            Assert.True(db.AseguraArchivoDB(RutaDatos));
            Assert.Equal(ZenteToSet.VERSIONDATABASE, db.GetVersion(RutaDatos));

            string vieja = Path.Combine(_carpeta, "vieja");
            // A path with no database reports version 0, and Upgrade takes it from there to the
            // current version.
            Assert.Equal(0, db.GetVersion(vieja));
            Assert.True(db.Upgrade(vieja, ZenteToSet.VERSIONDATABASE));
            Assert.Equal(ZenteToSet.VERSIONDATABASE, db.GetVersion(vieja));

            var provider = Arrancar();
            // Directorio is the AIP folder above the data file.
            Assert.Equal(Path.Combine(_carpeta, "AIP"), provider.Directorio);
            Assert.Equal(0, provider.DataSet.Dispositivos.Count);
        }

        [Fact]
        public void DevicesMessageAndPlaylist_SavedAndFoundAgainInANewDataSet()
        {
            var provider = Arrancar();
            var datos = provider.DataSet;
            var d1 = NuevoDispositivo(datos, "00:0A:00:00:00:01");
            var d2 = NuevoDispositivo(datos, "00:0A:00:00:00:02");
            var uid = Guid.NewGuid();
            var mensaje = datos.Mensajes.NewMensajesRow();
            mensaje.UID = uid;
            mensaje.Nombre = "Apertura";
            mensaje.Inicio = new DateTime(2024, 5, 1, 9, 0, 0);
            mensaje.DiasSemana = "lmxjv";
            mensaje.Activado = true;
            // The message is added before the links are built, so mensaje.ID already holds the ID
            // the table gave it.
            datos.Mensajes.Rows.Add(mensaje);
            foreach (var d in new[] { d1, d2 })
            {
                var enlace = datos.DispositivosMensaje.NewDispositivosMensajeRow();
                enlace.IDDispositivo = d.ID;
                enlace.IDMensaje = mensaje.ID;
                datos.DispositivosMensaje.AddDispositivosMensajeRow(enlace);
            }
            var lista = datos.ListasReproduccion.NewListasReproduccionRow();
            lista.Nombre = "Tarde";
            datos.ListasReproduccion.AddListasReproduccionRow(lista);
            // The two tracks last 180 and 95 seconds, so 275 is expected after reloading.
            datos.PistasListasReproduccion.AddPistasListasReproduccionRow(lista, "/musica/a.mp3", 180, "A");
            datos.PistasListasReproduccion.AddPistasListasReproduccionRow(lista, "/musica/b.mp3", 95, "B");
            Guardar(provider);
            // A second save on the connection the first one left open.
            NuevoDispositivo(datos, "00:0A:00:00:00:03");
            Guardar(provider);

            var cargado = Arrancar().DataSet;
            var dispositivo = cargado.Dispositivos.FindByMAC("00:0A:00:00:00:01");
            Assert.Equal("Disp 00:0A:00:00:00:01", dispositivo.Nombre);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), dispositivo.UltimaConexion);
            // PosX, VerOffline and TipoFuente are never set here, so these values are the defaults
            // the reload gives back.
            Assert.Equal(0.5, dispositivo.PosX);
            Assert.False(dispositivo.VerOffline);
            Assert.NotNull(cargado.Dispositivos.FindByMAC("00:0A:00:00:00:03"));
            var leido = cargado.Mensajes.Single();
            Assert.Equal(uid, leido.UID);
            Assert.Equal(0, leido.TipoFuente);
            Assert.Equal(new[] { "00:0A:00:00:00:01", "00:0A:00:00:00:02" },
                leido.GetDispositivosMensajeRows().Select(r => r.DispositivosRow.MAC).OrderBy(m => m));
            var pistas = cargado.ListasReproduccion.FindByID(lista.ID).GetPistasListasReproduccionRows();
            Assert.Equal(new[] { "A", "B" }, pistas.Select(p => p.Nombre).OrderBy(n => n));
            Assert.Equal(275, pistas.Sum(p => p.Duracion));
            // Ids go on from the highest one loaded.
            Assert.Equal(cargado.Dispositivos.Max(d => d.ID) + 1, NuevoDispositivo(cargado, "00:0A:00:00:00:04").ID);
            // Only device …:02 has a name ending in ":02".
            Assert.Single((ZenteToSet.DispositivosRow[])cargado.Dispositivos.Select("Nombre LIKE '%:02'"));
        }

        [Fact]
        public void DeletedDevice_TakesItsMessageLinksAndEventsWithIt()
        {
            var provider = Arrancar();
            var datos = provider.DataSet;
            var borrado = NuevoDispositivo(datos, "00:0B:00:00:00:01");
            var queda = NuevoDispositivo(datos, "00:0B:00:00:00:02");
            var mensaje = datos.Mensajes.NewMensajesRow();
            mensaje.UID = Guid.NewGuid();
            datos.Mensajes.AddMensajesRow(mensaje);
            foreach (var d in new[] { borrado, queda })
            {
                var enlace = datos.DispositivosMensaje.NewDispositivosMensajeRow();
                enlace.MensajesRow = mensaje;
                enlace.DispositivosRow = d;
                datos.DispositivosMensaje.AddDispositivosMensajeRow(enlace);
            }
            var evento = datos.Eventos.NewEventosRow();
            evento.UID = Guid.NewGuid();
            // The event belongs to the device that will be deleted and is also linked to the
            // remaining one through DispositivosEventos.
            evento.DispositivosRow = borrado;
            datos.Eventos.AddEventosRow(evento);
            datos.DispositivosEventos.AddDispositivosEventosRow(queda, evento);
            // The event as EventosLocales saves it, the rest as the other stores do.
            provider.Adaptadores.EventosTableAdapter.Update((ZenteToSet.EventosDataTable)datos.Eventos.GetChanges());
            provider.Adaptadores.DispositivosEventosTableAdapter.UpdateWithTransaction(datos.DispositivosEventos);
            // Accepting these two tables after their own save keeps Guardar from inserting the
            // same rows again.
            datos.Eventos.AcceptChanges();
            datos.DispositivosEventos.AcceptChanges();
            Guardar(provider);
            // One DispositivosEventos row was stored before the delete.
            Assert.Single(Arrancar().DataSet.DispositivosEventos);

            // As MantenimientoFrm does: delete, save the changes through UpdateAll, accept.
            datos.Dispositivos.FindByMAC("00:0B:00:00:00:01").Delete();
            provider.Adaptadores.Manager.UpdateAll((ZenteToSet)datos.GetChanges());
            datos.AcceptChanges();

            var cargado = Arrancar().DataSet;
            Assert.Null(cargado.Dispositivos.FindByMAC("00:0B:00:00:00:01"));
            Assert.Equal("00:0B:00:00:00:02", cargado.DispositivosMensaje.Single().DispositivosRow.MAC);
            Assert.Empty(cargado.Eventos);
            Assert.Empty(cargado.DispositivosEventos);
            Assert.Single(cargado.Mensajes);
        }

        [Fact]
        public void PlaylistFactory_ReadsM3uPlsAndAsx()
        {
            // No Arrancar runs here, so the folder must be made first.
            Directory.CreateDirectory(_carpeta);
            string m3u = Path.Combine(_carpeta, "lista.m3u");
            // The title keeps everything after the first comma of #EXTINF, and the length comes
            // from before it. The relative entry is resolved against the playlist's folder, while
            // the URL is kept as written.
            File.WriteAllLines(m3u, new[] { "#EXTM3U", "#EXTINF:120,Uno, dos", "uno.mp3", "http://radio.example/dos.mp3" });
            string pls = Path.Combine(_carpeta, "lista.pls");
            File.WriteAllLines(pls, new[] { "[playlist]", "File1=tres.mp3", "Title1=Tres", "Length1=60", "NumberOfEntries=1", "Version=2" });
            string asx = Path.Combine(_carpeta, "lista.asx");
            // The title of the ASX itself is not a track. Each entry gives its title and its href,
            // with relative hrefs resolved against the folder.
            File.WriteAllText(asx, "<asx version=\"3.0\"><title>Radio</title>\n<entry><title>Cuatro</title><ref href=\"cuatro.mp3\"/></entry>"
                + "<entry><title>Cinco</title><ref href=\"http://radio.example/cinco\"/></entry></asx>");

            var tracks = PlaylistFactory.FromPath(m3u).GetTracks();
            Assert.Equal(new[] { Path.Combine(_carpeta, "uno.mp3"), "http://radio.example/dos.mp3" }, tracks.Select(t => t.Source));
            Assert.Equal("Uno, dos", tracks[0].Title);
            Assert.Equal(120, tracks[0].Length);

            var tres = PlaylistFactory.FromPath(pls).GetTracks().Single();
            Assert.Equal(Path.Combine(_carpeta, "tres.mp3"), tres.Source);
            Assert.Equal("Tres", tres.Title);
            Assert.Equal(60, tres.Length);

            var radio = PlaylistFactory.FromPath(asx).GetTracks();
            Assert.Equal(new[] { Path.Combine(_carpeta, "cuatro.mp3"), "http://radio.example/cinco" }, radio.Select(t => t.Source));
            Assert.Equal(new[] { "Cuatro", "Cinco" }, radio.Select(t => t.Title));
        }

        [Fact]
        public void M3UFactory_ExportsTracksThatAreReadBack()
        {
            Directory.CreateDirectory(_carpeta);
            string ruta = Path.Combine(_carpeta, "export.m3u");
            var export = new M3UFactory();
            // 3725 seconds is 1 h 2 min 5 s, and it reads back as 3725, so the length goes out and
            // comes back in whole seconds.
            export.Add("/musica/a.mp3", "A", TimeSpan.FromSeconds(3725));
            export.Add("/musica/b.mp3", "B", TimeSpan.FromSeconds(5));
            export.ToFile(ruta);

            Assert.Equal(new[] { "/musica/a.mp3", "/musica/b.mp3" }, M3UFactory.FromFile(ruta).GetRutas());
            Assert.Equal(3725, PlaylistFactory.FromPath(ruta).GetTracks()[0].Length);
        }

        [Fact]
        public void ProgramacionesTableAdapter_InsertsUpdatesAndDeletes_AndRefusesARowChangedSinceLoaded()
        {
            var provider = Arrancar();
            var adapter = provider.Adaptadores.ProgramacionesTableAdapter;
            var fin = new DateTime(2024, 12, 31);
            // The second argument is Inicio. Update takes the new values followed by the originals
            // and returns the number of rows it changed.
            Assert.Equal(1, adapter.Insert(7, 3600, "p-1", "Mañana", null, fin, "lmx", true));
            Assert.Equal(1, adapter.Update(7, 7200, "p-1", "Tarde", null, fin, "lmx", false, 7, 3600, "p-1", "Mañana", null, fin, "lmx", true));
            // The originals no longer match what is stored.
            Assert.Equal(0, adapter.Update(7, 1, "p-1", "X", null, null, "l", true, 7, 3600, "p-1", "Mañana", null, fin, "lmx", true));

            var tabla = provider.DataSet.Programaciones;
            adapter.Fill(tabla);
            var row = tabla.Single();
            Assert.Equal(7200, row.Inicio);
            // A null passed for FechaInicio is stored as DBNull.
            Assert.True(row.IsFechaInicioNull());
            Assert.Equal(fin, row.FechaFin);

            // The stored row is changed behind the loaded table. The DataTable overload then finds
            // zero rows affected for the edited row and throws DBConcurrencyException.
            adapter.Update(7, 100, "p-1", "Otro", null, fin, "lmx", false, 7, 7200, "p-1", "Tarde", null, fin, "lmx", false);
            row.Descripcion = "Noche";
            Assert.Throws<DBConcurrencyException>(() => adapter.Update(tabla));

            // Delete with stale originals removes nothing; with the current values it removes the
            // row.
            Assert.Equal(0, adapter.Delete(7, 7200, "p-1", "Tarde", null, fin, "lmx", false));
            Assert.Equal(1, adapter.Delete(7, 100, "p-1", "Otro", null, fin, "lmx", false));
            Assert.Empty(adapter.GetData());
        }

        [Fact]
        public void DispositivoSensoresProvider_AddsNewSensorsAndKeepsTheOldOnes()
        {
            var provider = Arrancar();
            NuevoDispositivo(provider.DataSet, "00:0C:00:00:00:01");
            Guardar(provider);
            IDispositivoSensoresProvider sensores = new DispositivoSensoresProvider(provider);

            // The second call repeats s/2, so device …01 ends with three sensors: s/1, s/2 and
            // s/3.
            sensores.AddNewSensors("00:0C:00:00:00:01", new[] { "s/1", "s/2" }).Wait();
            sensores.AddNewSensors("00:0C:00:00:00:01", new[] { "s/2", "s/3" }).Wait();
            // …09 has no device row, yet its sensor is still stored: Get returns 4.
            // DispositivosProvider still lists only …01.
            sensores.AddNewSensors("00:0C:00:00:00:09", new[] { "s/1" }).Wait();

            var propios = sensores.GetForDevice("00:0C:00:00:00:01").Result.ToArray();
            Assert.Equal(new[] { "s/1", "s/2", "s/3" }, propios.Select(s => s.NombreSensor).OrderBy(n => n));
            Assert.All(propios, s => Assert.Equal("Disp 00:0C:00:00:00:01", s.Dispositivo.Nombre));
            Assert.Equal(4, sensores.Get().Result.Count());
            Assert.Equal("00:0C:00:00:00:01", new DispositivosProvider(provider).Get().Result.Single().MAC);
        }
    }
}
