using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DortaLix;
using Xunit;

namespace DortaLix.Tests
{
    /// <summary>
    /// The rules of 003's own classes that the backup (J65) and the players' window shapes (J36)
    /// rest on.
    /// </summary>
    public class BackupAndShapeTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));

        public BackupAndShapeTests()
        {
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
            var copia = Path.Combine(_folder, "copia.xai");

            Assert.True(BackupHelper.Pack(copia, datos));
            File.WriteAllText(Path.Combine(datos, "data"), "cambiada");
            File.Delete(Path.Combine(datos, "log_2024_3_7.xml"));

            Assert.True(BackupHelper.EsCopiaSeguridad(copia));
            Assert.InRange(BackupHelper.GetFechaIdentificacion(copia), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.True(BackupHelper.Unpack(copia, datos));
            Assert.Equal("base de datos", File.ReadAllText(Path.Combine(datos, "data")));
            Assert.Equal("<suceso/>", File.ReadAllText(Path.Combine(datos, "log_2024_3_7.xml")));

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
            Assert.True(BackupHelper.Pack(Path.Combine(datos, "dos.xai"), datos));

            var restaurada = Path.Combine(_folder, "restaurada");
            Directory.CreateDirectory(restaurada);
            Assert.True(BackupHelper.Unpack(Path.Combine(datos, "dos.xai"), restaurada));
            Assert.Equal(new[] { "data" }, Directory.GetFiles(restaurada).Select(Path.GetFileName).ToArray());
        }

        [Fact]
        public void The_window_shape_leaves_out_the_colour_of_the_first_pixel()
        {
            using (var fondo = new Bitmap(10, 6))
            {
                using (var g = Graphics.FromImage(fondo))
                {
                    g.Clear(Color.Magenta);
                    g.FillRectangle(Brushes.Gray, 2, 1, 6, 4);
                }
                fondo.SetPixel(9, 5, Color.FromArgb(230, 30, 240));

                using (var region = Utiles.getRegion(fondo, fondo.GetPixel(0, 0), 50))
                using (var g = Graphics.FromImage(fondo))
                {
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
