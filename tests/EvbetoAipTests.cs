/*
 * Checks standalone helpers in Evbeto.AIP. Sensor names are built and parsed back into their
 * fields. Update file names yield a device type and version, and are listed from a folder in
 * version order. Default connection settings are compared, and an automatic volume curve by sound
 * level is filled in and compared.
 */
using System;
using System.IO;
using System.Linq;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO.Sensors;
using Xunit;

namespace DortaLix.Tests
{
    public class EvbetoAipTests
    {
        [Fact]
        public void SensorNames_ReadBackAsBuilt()
        {
            // The leading slash on the class is not doubled in the built name. A name with no
            // board reads back with board index -1.
            var nombre = SensorNameBuilder.CreateName("0a1b2c3d4e5f", "/" + SensorClassNames.DigitalInput, 3);
            Assert.Equal("aip/0a1b2c3d4e5f/digital/input/3", nombre);
            var campos = new SensorNameFields(nombre);
            Assert.True(campos.IsValid);
            Assert.Equal(new object[] { "0a1b2c3d4e5f", SensorClassNames.DigitalInput, 3, -1 },
                         new object[] { campos.Domain, campos.SensorClass, campos.SensorIndex, campos.BoardIndex });

            // An uppercase domain is accepted, and "board-2" in the path gives board index 2 apart
            // from sensor index 4.
            var conPlaca = SensorNameBuilder.CreateName("0A1B2C3D4E5F", SensorClassNames.DigitalOutput, "board-2", 4);
            Assert.Equal(2, SensorNameFieldsExtractor.GetBoardIndex(conPlaca));
            Assert.Equal(4, SensorNameFieldsExtractor.GetSensorIndex(conPlaca));
            Assert.Equal(SensorClassNames.DigitalOutput, SensorNameFieldsExtractor.GetClassName(conPlaca));
            Assert.Equal("digital/output/board-2/4", SensorNameFieldsExtractor.GetLocalPath(conPlaca));

            // Domains are 12 hex digits; a bad name reads as empty fields, and the extractor throws.
            var malo = SensorNameBuilder.CreateName("dominio", SensorClassNames.DigitalInput, 1);
            Assert.False(SensorNameFieldsExtractor.IsValid(malo));
            Assert.Equal(new object[] { "", "", -1 }, new object[] { new SensorNameFields(malo).Domain, new SensorNameFields(malo).SensorClass, new SensorNameFields(malo).SensorIndex });
            Assert.Throws<ArgumentException>(() => SensorNameFieldsExtractor.GetDomain(malo));
            // Leaving out the sensor index is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => SensorNameBuilder.CreateName("0a1b2c3d4e5f", SensorClassNames.DigitalInput));
        }

        [Fact]
        public void UpdateFiles_GiveDeviceTypeAndVersionFromTheirName()
        {
            // The letter code in the name picks the device type, and its two numbers give the
            // version: 012_034 reads as 12.34.
            var emisor = UpdateFileHelper.GetUpdateInfoFromFile(@"C:\fw\DortaLixEMI012_034.udp");
            Assert.Equal(DeviceType.Emitter, emisor.Type);
            Assert.Equal(new Version(12, 34), emisor.Version);
            Assert.Equal(new[] { "AIP-4010" }, emisor.SupportedModels);
            Assert.Equal(new[] { "SONORA-5AIP", "SONORA-5AIPX" }, new UpdateFileInfo("DortaLixSON001_002.udp").SupportedModels);

            // An unknown code still yields a version, but the type is Unknown with one empty
            // supported model. A name without the pattern gives Unknown, 0.0 and no models at all.
            var desconocido = new UpdateFileInfo("DortaLixXYZ001_002.udp");
            Assert.Equal(DeviceType.Unknown, desconocido.Type);
            Assert.Equal(new[] { "" }, desconocido.SupportedModels);
            var otro = new UpdateFileInfo("firmware.udp");
            Assert.Equal(new object[] { DeviceType.Unknown, new Version(0, 0), 0 }, new object[] { otro.Type, otro.Version, otro.SupportedModels.Count() });
            // A blank path is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new UpdateFileInfo(" "));

            var carpeta = Path.Combine(Path.GetTempPath(), "i5-updates");
            Directory.CreateDirectory(carpeta);
            try
            {
                foreach (var f in new[] { "DortaLixMIC002_001.udp", "otro.udp", "DortaLixMIC001_009.udp", "nota.txt" })
                    File.WriteAllText(Path.Combine(carpeta, f), "");
                // Only .udp files are listed, ascending by version. The unparsed name (0.0) comes
                // first, then 1.9 before 2.1, even though 2.1 was written first.
                Assert.Equal(new[] { "otro.udp", "DortaLixMIC001_009.udp", "DortaLixMIC002_001.udp" },
                             UpdateFileHelper.GetUpdatesFromFolder(carpeta, false).Select(u => Path.GetFileName(u.Path)));
            }
            finally { Directory.Delete(carpeta, true); }
        }

        [Fact]
        public void DefaultConnection_ComparesByGroupPortAndTtl()
        {
            Assert.True(DeviceConnection.Default.IsDefault);
            Assert.True(ServerConnectionConfiguration.Default.IsDefault);
            var otroPuerto = DeviceConnection.Default;
            otroPuerto.BaseComunicationsPort = 30700;
            Assert.False(otroPuerto.IsDefault);
            Assert.True(DeviceConnection.Default.IsDefault);   // each read is a new instance
            // The test expects 1 against this setting and a negative value against the next one.
            // Comparing with a string instead of a connection gives -1.
            Assert.Equal(1, DeviceConnection.Default.CompareTo(new DeviceConnection { MulticastGroup = "233.252.0.128", BaseComunicationsPort = 30612, TTL = 32 }));
            Assert.True(DeviceConnection.Default.CompareTo(new DeviceConnection { MulticastGroup = "239.0.0.1", BaseComunicationsPort = 30612, TTL = 64 }) < 0);
            Assert.Equal(-1, DeviceConnection.Default.CompareTo("233.252.0.128"));

            var servidor = ServerConnectionConfiguration.Default;
            // Setting a port range is enough to make the server settings non-default.
            servidor.AltStreamsPortRange = "40000-41000";
            Assert.False(servidor.IsDefault);
            Assert.True(((DeviceConnection)servidor).IsDefault);   // the base check ignores the ranges
        }

        [Fact]
        public void SplVolumeCurve_FillsTheRangeAndComparesWholeCurves()
        {
            // The curve maps sound levels to volumes. Two curves compare equal only with the same
            // points and the same base volumes.
            var curva = new AutoVolumeParameters("00aabbccddee") { Volumes = new VolumeConfiguration { Main = AudioVolume.FromFixed(50) } };
            curva.Add(40, 10);
            curva.Add(50, 20);
            curva.Add(50, 30);   // same level: replaces
            var valores = curva.GetValues().ToDictionary(v => v.DBs);
            // Points sit at 40 and 50, with 50 replaced by 30. Level 45 is interpolated halfway,
            // (10 + 30) / 2 = 20, and level 120, past the last point, keeps 30.
            Assert.Equal(AutoVolumeParameters.MaxDB - AutoVolumeParameters.MinDB, valores.Count);   // MinDB+1 .. MaxDB
            Assert.Equal(20, valores[45].Volume);
            Assert.True(valores[45].Interpoled);
            Assert.False(valores[50].Interpoled);
            Assert.Equal(30, valores[120].Volume);

            var igual = new AutoVolumeParameters("00aabbccddee") { Volumes = new VolumeConfiguration { Main = AudioVolume.FromFixed(50) } };
            igual.Add(40, 10);
            igual.Add(50, 30);
            Assert.Equal(0, curva.CompareTo(igual));
            igual.Volumes = new VolumeConfiguration { Main = AudioVolume.FromFactor(1f) };
            // Different base volumes alone make the comparison -1.
            Assert.Equal(-1, curva.CompareTo(igual));
            igual.Volumes = curva.Volumes;
            // Dropping one point also makes the curves differ, even with equal volumes.
            igual.Remove(40);
            Assert.Equal(-1, curva.CompareTo(igual));
        }
    }
}
