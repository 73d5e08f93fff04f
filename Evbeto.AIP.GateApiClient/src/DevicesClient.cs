/*
 * Lists devices by reading the paged device endpoint. It returns the Results of the single
 * response received as a read-only collection and requests no further pages.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    public class DevicesClient : ApiClient, IDevicesClient
    {
        public DevicesClient(IApiConnection connection)
            : base(connection)
        {
        }

        public async Task<IReadOnlyCollection<Device>> GetAll()
        {
            var retVal = await Connection.Get<PagedResponse<Device>>(ApiUrls.Devices());
            return new ReadOnlyCollection<Device>(retVal.Results);
        }
    }
}
