/*
 * Caches one service per device MAC. The subclass's BuildService creates it on the first ForDevice
 * call, and it is reused until InvalidateService removes it; the next ForDevice call after that
 * builds a new one.
 */
using System.Collections.Generic;

namespace AoComponents.Services.ServiceSelector
{
    public abstract class RemoteServiceProviderBase<T> : IRemoteServiceProvider<T>
    {
        public IRepositorioDispositivos RepositorioDispositivos { get; }

        protected abstract T BuildService(string mac);

        public RemoteServiceProviderBase(IRepositorioDispositivos repoDispositivos)
        {
            RepositorioDispositivos = repoDispositivos;
        }

        #region Api

        public T ForDevice(string mac)
        {
            if (!_serviceCache.ContainsKey(mac))
                _serviceCache[mac] = BuildService(mac);

            return _serviceCache[mac];
        }

        public IEnumerable<string> RegisteredDevices => _serviceCache.Keys;

        public void InvalidateService(string mac)
        {

            if (_serviceCache.ContainsKey(mac))
                _serviceCache.Remove(mac);
        }

        #endregion      

        /// <summary>
        /// Keys are MACs compared with the dictionary's default ordinal string equality; a null MAC
        /// throws from the dictionary.
        /// </summary>
        Dictionary<string, T> _serviceCache = new Dictionary<string, T>();
    }
}
