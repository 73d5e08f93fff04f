/*
 * Changes a value of a set of devices in three ways: set it, add an increment, or scale it by a
 * factor.
 */
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IAsignadorVolumenes
    {
        void Establecer(IEnumerable<Dispositivo> dispositivos, int valor);
        void Incrementar(IEnumerable<Dispositivo> dispositivos, int incremento);
        void Amplificar(IEnumerable<Dispositivo> dispositivos, int factor);
    }
}
