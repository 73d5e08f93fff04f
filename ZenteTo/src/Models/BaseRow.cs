/*
 * Holds plain data: a device row with Id, Nombre and MAC, and a row pairing one device with
 * NombreSensor.
 */
namespace ZenteTo.Models
{
    public class DispositivoRow
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string MAC { get; set; }
    }

    public class DispositivoSensorRow
    {
        public DispositivoRow Dispositivo { get; set; }
        public string NombreSensor { get; set; }
    }
}
