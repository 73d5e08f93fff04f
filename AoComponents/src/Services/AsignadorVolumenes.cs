/*
 * Applies volume changes to a set of devices through the injected device control, addressing each
 * device by its MAC. There are three modes: set an absolute value, add an offset, or scale by a
 * percentage. Each result is clamped to 0–100 before it is sent.
 */
using AoComponents.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP;

namespace AoComponents.Services
{
    public class AsignadorVolumenes : IAsignadorVolumenes
    {
        private readonly IDeviceControl _control;

        public AsignadorVolumenes(IDeviceControl control)
        {
            _control = control;
        }

        /// <summary>
        /// The requested value is clamped per device, so 150 becomes 100 and -5 becomes 0.
        /// </summary>
        public void Establecer(IEnumerable<Dispositivo> dispositivos, int valor)
        {
            foreach (string mac in dispositivos.Select(d => d.MAC))
            {
                _control.SetVolume(mac, Bounds(valor, 0, 100));
            }
        }

        /// <summary>
        /// Reads each device's current volume before adding, so every device moves by the same
        /// offset from its own level.
        /// </summary>
        public void Incrementar(IEnumerable<Dispositivo> dispositivos, int incremento)
        {
            foreach (string mac in dispositivos.Select(d => d.MAC))
            {
                int volumenActual = _control.DeviceByMac(mac)
                                            .Volume;
                int nuevoVol = Bounds(volumenActual + incremento, 0, 100);
                _control.SetVolume(mac, nuevoVol);
            }
        }

        /// <summary>
        /// The factor is a percentage change: volume 40 with factor 50 gives floor(40 * 1.5) = 60,
        /// and factor -100 gives 0.
        /// </summary>
        public void Amplificar(IEnumerable<Dispositivo> dispositivos, int factor)
        {
            foreach (string mac in dispositivos.Select(d => d.MAC))
            {
                int volumenActual = _control.DeviceByMac(mac)
                                            .Volume;
                int valor = (int) Math.Floor(volumenActual*(1.0f + ((float) factor/100)));
                int nuevoVol = Bounds(valor, 0, 100);
                _control.SetVolume(mac, nuevoVol);
            }
        }

        /// <summary>
        /// Clamps valor into [min, max] by applying Min first, then Max; for example, Bounds(130,
        /// 0, 100) returns 100.
        /// </summary>
        private static int Bounds(int valor, int min, int max)
        {
            return Math.Max(min, Math.Min(max, valor));
        }
    }
}
