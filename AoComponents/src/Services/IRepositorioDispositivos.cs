using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using AoComponents.Model;

namespace AoComponents.Services
{
    /// <summary>
    /// The known devices, online and stored, as Dispositivo objects.
    /// </summary>
    public interface IRepositorioDispositivos : INotifyCollectionChanged, IDisposable
    {
        IEnumerable<Dispositivo> Dispositivos { get; }
        IList<Dispositivo> DataView { get; }
        Dispositivo DispositivoByMac(string mac);
        Dispositivo DispositivoByMac(string mac, Func<Dispositivo> defaultFactory);
    }
}
