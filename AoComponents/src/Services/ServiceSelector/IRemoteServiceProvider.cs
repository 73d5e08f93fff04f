/*
 * Gives the T service of a device MAC, lists registered MACs, and invalidates one.
 */
using System.Collections.Generic;

namespace AoComponents.Services.ServiceSelector
{
    public interface IRemoteServiceProvider<T>
    {
        T ForDevice(string mac);
        IEnumerable<string> RegisteredDevices { get; }
        void InvalidateService(string mac);
    }
}
