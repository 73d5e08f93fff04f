/*
 * Keeps running sound-level statistics per meter, held in a list keyed by MAC. The constructor
 * subscribes to the repository's connection event and to every meter already present, reading each
 * meter's current measure at once. Each measure change or new connection funnels into
 * LeerValoresActuales, which starts a record on the first non-empty measure and updates it
 * afterwards. Callers read results through EstadisticasPorMac, which hands back a new object built
 * from the stored record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Model;
using Evbeto.AIP;

namespace AoComponents.Services
{
    public class MonitorizadorSonometro : IMonitorizadorSonometros
    {
        private readonly ISPLDeviceRepository _sonometroRepository;

        public MonitorizadorSonometro(ISPLDeviceRepository sonometroRepository)
        {
            _sonometroRepository = sonometroRepository;
            // Subscribing before walking the current devices lets meters that connect later be
            // handled by the connection event instead.
            _sonometroRepository.SPLDeviceConnected += _sonometroRepository_SonometroConectado;
            foreach (ISPLDevice sonometro in _sonometroRepository.Devices)
            {
                EngancharEventos(sonometro);
                LeerValoresActuales(sonometro);
            }
        }

        private void EngancharEventos(ISPLDevice sonometro)
        {
            sonometro.Disconnected += Sonometro_Desconectado;
            sonometro.MeasureChanged += Sonometro_ValorChanged;
        }

        /// <summary>
        /// Looks the meter up again by MAC in the repository so events are hooked on the
        /// repository's instance.
        /// </summary>
        private void _sonometroRepository_SonometroConectado(object sender, DeviceEventArgs e)
        {
            ISPLDevice sonometro = _sonometroRepository.DeviceByMac(e.Device.MAC);
            EngancharEventos(sonometro);
            LeerValoresActuales(sonometro);
        }

        /// <summary>
        /// The sender is cast to ISPLDevice, so this handler is only meant for meter events.
        /// </summary>
        private void Sonometro_ValorChanged(object sender, EventArgs e)
        {
            LeerValoresActuales((ISPLDevice) sender);
        }

        private void Sonometro_Desconectado(object sender, EventArgs e)
        {
            ISPLDevice sonometro = (ISPLDevice) sender;
            sonometro.Disconnected -= Sonometro_Desconectado;
            FinalizarLectura(sonometro);
        }

        private List<EstadisticasSonometro> _estadisticas = new List<EstadisticasSonometro>();

        /// <summary>
        /// Empty measures are ignored, so a meter has no record until its first real reading.
        /// </summary>
        private void LeerValoresActuales(ISPLDevice sonometro)
        {
            if (sonometro.Measure.IsEmpty)
            {
                return;
            }

            if (_estadisticas.FindIndex(e => e.Mac == sonometro.MAC) < 0)
            {
                IniciarEstadisticas(sonometro);
            }
            else
            {
                ActualizarEstadisticas(sonometro);
            }
        }

        private void IniciarEstadisticas(ISPLDevice sonometro)
        {
            // The first sample seeds maximum, minimum and mean with the same reading and starts
            // sampling time at zero.
            EstadisticasSonometro estadisticas = new EstadisticasSonometro(sonometro.MAC, sonometro.Measure.Timestamp)
                                                 {
                                                     Maximo = sonometro.Measure,
                                                     Minimo = sonometro.Measure,
                                                     Media = sonometro.Measure.Level,
                                                     Muestras = 1,
                                                     TiempoMuestreo = TimeSpan.FromSeconds(0),
                                                     Inicio = sonometro.Measure.Timestamp,
                                                     Ultimo = sonometro.Measure
                                                 };
            _estadisticas.Add(estadisticas);
        }

        /// <summary>
        /// Incremental mean: a previous mean of 60, a new value of 70 and a total of 2 samples
        /// gives 60 + 10 / 2 = 65.
        /// </summary>
        private static double ActualizarMedia(double mediaAnterior, double nuevoValor, ulong muestrasTotal)
        {
            return mediaAnterior + (nuevoValor - mediaAnterior)/muestrasTotal;
        }

        private void ActualizarEstadisticas(ISPLDevice sonometro)
        {
            int indexEstadisticas = _estadisticas.FindIndex(e => e.Mac == sonometro.MAC);
            EstadisticasSonometro estadisticas = _estadisticas[indexEstadisticas];
            SoundValue valor = sonometro.Measure;

            // Muestras is incremented first, so the mean update divides by the count that includes
            // this sample.
            estadisticas.Muestras++;
            if (valor > estadisticas.Maximo)
            {
                estadisticas.Maximo = valor;
            }
            if (valor < estadisticas.Minimo)
            {
                estadisticas.Minimo = valor;
            }

            estadisticas.Media = ActualizarMedia(estadisticas.Media, valor.Level, estadisticas.Muestras);
            // Sampling time grows by the gap since the stored Timestamp, which is then moved to
            // this reading so the next gap starts here.
            estadisticas.TiempoMuestreo += (valor.Timestamp - estadisticas.Timestamp);
            estadisticas.Timestamp = valor.Timestamp;
            estadisticas.Ultimo = valor;
        }

        private void FinalizarLectura(ISPLDevice sonometro)
        {
        }

        /// <summary>
        /// Single throws if the MAC has no record, for example when the meter has not yet produced
        /// a non-empty measure.
        /// </summary>
        public EstadisticasSonometro EstadisticasPorMac(string mac)
        {
            return new EstadisticasSonometro(_estadisticas.Single(e => e.Mac == mac));
        }
    }
}
