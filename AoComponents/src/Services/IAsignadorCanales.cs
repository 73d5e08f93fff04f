/*
 * Gives a set of devices a channel by Guid or an emitter by MAC, or releases them.
 */
using System;
using System.Collections.Generic;
using AoComponents.Model;

namespace AoComponents.Services
{
    public interface IAsignadorCanales
    {
        void Asignar(Guid uidCanal, IEnumerable<Dispositivo> dispositivos);
        void AsignarEmisor(string macEmisor, IEnumerable<Dispositivo> dispositivos);
        void Liberar(IEnumerable<Dispositivo> dispositivos);
    }
}
