/*
 * Reads the host device record and its feature set.
 */
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IHostDeviceClient
  {
    Task<Device> GetDevice();
    Task<HostFeatures> GetFeatures();
  }
}
