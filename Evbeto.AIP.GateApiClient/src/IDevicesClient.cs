/*
 * Fetches every device as a read-only collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IDevicesClient
  {
    Task<IReadOnlyCollection<Device>> GetAll();
  }
}
