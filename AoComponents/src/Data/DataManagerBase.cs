/*
 * Stores one binary blob per key in the objetos_serializados table, and turns objects into bytes
 * and back with BinaryFormatter. A subclass passes its key to the constructor, reads its blob with
 * GetDataFromDB and hands it to Desencriptar, and writes back by passing Encriptar's bytes to
 * SetDataToDB. Each database call opens and disposes its own connection from ZenteToProvider. Both
 * queries take the key through the @nombre parameter that Comando adds.
 */
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ZenteTo;

namespace TelveRel.Data.Util
{
    /// <summary>
    /// One blob of the database's ObjetosSerializados table, kept under a key, and the serialized
    /// form of the objects stored in it.
    /// </summary>
    public abstract class DataManagerBase
    {
        private readonly string _clave;

        protected DataManagerBase(string clave)
        {
            _clave = clave;
        }

        protected byte[] GetDataFromDB()
        {
            using (var conexion = ZenteToProvider.GetInstance().GetConnection())
            using (var comando = Comando(conexion, "SELECT datos FROM objetos_serializados WHERE nombre = @nombre"))
            {
                conexion.Open();
                // Null when no row has this key, or when the stored value isn't a byte array.
                return comando.ExecuteScalar() as byte[];
            }
        }

        protected void SetDataToDB(byte[] datos)
        {
            using (var conexion = ZenteToProvider.GetInstance().GetConnection())
            using (var comando = Comando(conexion, "INSERT OR REPLACE INTO objetos_serializados (nombre, datos) VALUES (@nombre, @datos)"))
            {
                var parametro = comando.CreateParameter();
                parametro.ParameterName = "@datos";
                parametro.DbType = DbType.Binary;
                parametro.Value = datos;
                comando.Parameters.Add(parametro);
                conexion.Open();
                comando.ExecuteNonQuery();
            }
        }

        public bool Encriptar<T>(T datos, out byte[] bytes)
        {
            bytes = null;
            try
            {
                using (var stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, datos);
                    bytes = stream.ToArray();
                    return true;
                }
            }
            catch (SerializationException)
            {
                // Only SerializationException is caught, such as for a type not marked
                // [Serializable]; any other exception reaches the caller, and bytes stays null.
                return false;
            }
        }

        public bool Desencriptar<T>(byte[] bytes, out T datos)
        {
            datos = default(T);
            // A missing or empty blob, as when nothing was saved yet, gives false with datos left
            // at its default.
            if (bytes == null || bytes.Length == 0)
                return false;
            try
            {
                using (var stream = new MemoryStream(bytes))
                    datos = (T)new BinaryFormatter().Deserialize(stream);
                return true;
            }
            catch (SerializationException)
            {
                return false;
            }
        }

        private IDbCommand Comando(IDbConnection conexion, string sql)
        {
            var comando = conexion.CreateCommand();
            comando.CommandText = sql;
            var parametro = comando.CreateParameter();
            parametro.ParameterName = "@nombre";
            // The key goes in as a parameter value, not as part of the SQL text.
            parametro.Value = _clave;
            comando.Parameters.Add(parametro);
            return comando;
        }
    }
}
