/*
 * Holds one device's MAC, name and state as recorded for an event. All three values are set once
 * by the constructor and exposed read-only. SucesoFinito.DispositivosPorEstado compares Estado by
 * equality to select entries.
 */
using Evbeto.AIP;

namespace AoComponents.Logging
{
    public class DispositivoSuceso
    {
        protected string _mac;
        protected string _nombre;
        protected EstadoDispositivo _estado;

        public DispositivoSuceso(string mac, string nombre, EstadoDispositivo estado)
        {
            _mac = mac;
            _nombre = nombre;
            _estado = estado;
        }


        public string MAC
        {
            get
            {
                return _mac;
            }
        }

        public string Nombre
        {
            get
            {
                return _nombre;
            }
        }

        public EstadoDispositivo Estado
        {
            get
            {
                return _estado;
            }
        }
    }
}
