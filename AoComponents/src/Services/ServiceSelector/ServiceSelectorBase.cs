/*
 * Resolves a service by tag. An empty or null tag yields the single local service, and a MAC tag
 * yields a device service, cached per MAC when multiDevice is set and freshly built on every call
 * otherwise. The local service is created lazily on first use. Initialize forces that creation and
 * forwards the call when the local service supports initialization.
 */
using AoComponents.Model;
using TelveRel.Ioc;
using System;
using System.Collections.Generic;

namespace AoComponents.Services.ServiceSelector
{
    public abstract class ServiceSelectorBase<T> : RemoteServiceProviderBase<T>, IServiceSelector<T>
    {
        public ServiceSelectorBase(IRepositorioDispositivos repositorioDispositivos, Lazy<T> servicioLocal, bool multiDevice = false) : base(repositorioDispositivos)
        {
            _servicioLocal = servicioLocal;
            _multiDevice = multiDevice;
        }

        public ServiceSelectorBase(IRepositorioDispositivos repositorioDispositivos, T servicioLocal, bool multiDevice = false) : base(repositorioDispositivos)
        {
            // Transform a value into a lambda => interpret the value as an immutable value
            this._servicioLocal = new Lazy<T>(() => servicioLocal);
            _multiDevice = multiDevice;
        }       

        /// <summary>
        /// Returns null for an unknown MAC, as the repository lookup does.
        /// </summary>
        public Dispositivo GetDispositivo(string mac) => RepositorioDispositivos.DispositivoByMac(mac);

        #region IServicioLocal

        public T ForLocal() => _servicioLocal.Value;

        #endregion

        #region IIocResolver<T>
        /// <summary>
        /// The resolver is told never to cache, because caching depends on _multiDevice and the MAC
        /// tag.
        /// </summary>
        public bool CanBeCached(string tag) => false;
        public object TryResolve(string tag)
        {
            if (string.IsNullOrEmpty(tag))
                return ForLocal();

            if (_multiDevice)
                return ForDevice(tag);
            else
                return BuildService(tag);
        }
        #endregion

        #region IIocResolver2
        /// <summary>
        /// Advertises only the empty local tag, and only when T can be used as TAsk; device tags
        /// are never listed.
        /// </summary>
        public IEnumerable<string> QueryTagsOfType<TAsk>()
        {
            if (typeof(TAsk).IsAssignableFrom(typeof(T)))
                yield return "";
        }
        #endregion

        #region IHasInitialization

        public void Initialize()
        {
            // Reading ForLocal creates the lazy local service even when that service needs no
            // initialization.
            if (ForLocal() is IHasInitialization obj)
                obj.Initialize();
        }

        #endregion

        private Lazy<T> _servicioLocal;

        private bool _multiDevice;
    }
}
