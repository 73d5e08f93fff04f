/*
 * Asynchronously fetches the HostFeatures that a gate reports.
 */
using System.Threading.Tasks;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Services
{
    public interface IGateFeaturesProvider
    {
        Task<HostFeatures> GetFeaturesAsync();
    }
}
