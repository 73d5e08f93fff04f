/*
 * Holds connection parameters as public properties so XmlSerializer can write them to a file and
 * read them back; LoadFromFile and SaveToFile each build a serializer for this type and use their
 * own file stream.
 */
using System.IO;
using System.Xml.Serialization;

namespace AoComponents.Data.Settings
{
    /// <summary>
    /// The connection settings exported to, and imported from, a file as XML.
    /// </summary>
    public class ConfiguracionServidorData
    {
        public string GrupoMulticast { get; set; }
        public ushort PuertoBase { get; set; }
        public int TTL { get; set; }
        public string PuertosAlternativosCom { get; set; }
        public string PuertosAlternativosStreams { get; set; }

        public static ConfiguracionServidorData LoadFromFile(string path)
        {
            using (var stream = File.OpenRead(path))
                return (ConfiguracionServidorData)new XmlSerializer(typeof(ConfiguracionServidorData)).Deserialize(stream);
        }

        public void SaveToFile(string path)
        {
            // File.Create overwrites an existing file.
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(ConfiguracionServidorData)).Serialize(stream, this);
        }
    }
}
