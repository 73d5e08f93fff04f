/*
 * Selects a gate features provider per MAC. The base class is given a local provider whose
 * GetFeaturesAsync throws InvalidOperationException, with multiDevice set to true. Each MAC gets
 * one caching provider built on a client from ApiClientProvider. That provider fetches the host
 * features once and returns the same object on later calls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AoComponents.Services.Gate;
using AoComponents.Services.ServiceSelector;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Services
{
    public class GateDeviceFeaturesProviderSelector : ServiceSelectorBase<IGateFeaturesProvider>
    {
        public GateDeviceFeaturesProviderSelector(AipGateClientProvider aipClientProvider, IRepositorioDispositivos repositorioDispositivos)
            : base(repositorioDispositivos, new InvalidLocalGateFeaturesProvider(), multiDevice: true)
        {
            ApiClientProvider = aipClientProvider;
        }

        public AipGateClientProvider ApiClientProvider { get; }

        protected override IGateFeaturesProvider BuildService(string mac)
        {
            // Providers are kept per MAC, so repeated calls for one MAC share a single client and
            // a single features cache.
            if (!_cache.ContainsKey(mac))
            {
                var client = ApiClientProvider.GetClient(mac);
                _cache[mac] = new CachedFeaturesProvider(client);
            }

            return _cache[mac];
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this dictionary already exists
        /// whenever BuildService runs.
        /// </summary>
        private readonly Dictionary<string, CachedFeaturesProvider> _cache = new Dictionary<string, CachedFeaturesProvider>();

        class InvalidLocalGateFeaturesProvider : IGateFeaturesProvider
        {
            public Task<HostFeatures> GetFeaturesAsync() { throw new System.InvalidOperationException(); }
        }

        class CachedFeaturesProvider : IGateFeaturesProvider
        {
            private HostFeatures _cachedFeatures;

            public CachedFeaturesProvider(IAipGateClient client)
            {
                Client = client;
            }

            public IAipGateClient Client { get; }

            public async Task<HostFeatures> GetFeaturesAsync()
            {
                // If the fetch throws, nothing is cached and the next call tries again.
                if (_cachedFeatures == null)
                {
                    _cachedFeatures = await Client.HostDevice.GetFeatures().ConfigureAwait(false);
                }

                return _cachedFeatures;
            }
        }
    }
}
