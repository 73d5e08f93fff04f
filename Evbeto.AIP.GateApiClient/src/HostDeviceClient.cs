/*
 * Reads the host device description and its feature set from the gate API. When the features
 * endpoint reports not found, GetFeatures returns a substitute set in which every feature group
 * lists only "default".
 */
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
    public class HostDeviceClient : ApiClient, IHostDeviceClient
    {
        /// <summary>
        /// The same array instance is assigned to every property of the substitute feature set.
        /// </summary>
        private readonly string[] DefaultFeatures = { "default" };
        
        public HostDeviceClient(IApiConnection connection) : base(connection)
        {
        }

        public Task<Device> GetDevice()
        {
            return Connection.Get<Device>(ApiUrls.SelfDevice);
        }

        public Task<HostFeatures> GetFeatures()
        {
            // The continuation runs whether or not the request failed. For a cancellation, or any
            // fault other than ResourceNotFoundException, reading t.Result throws an
            // AggregateException to the caller.
            return Connection.Get<HostFeatures>(ApiUrls.HostFeatures).ContinueWith(t =>
                t.IsFaulted && t.Exception.InnerException is ResourceNotFoundException ? CreateDefaultFeatures() : t.Result);
        }

        private HostFeatures CreateDefaultFeatures()
        {
            var defaultFeatures = new HostFeatures
            {
                ChannelPlayers = DefaultFeatures,
                Channels = DefaultFeatures,
                Devices = DefaultFeatures,
                Events = DefaultFeatures,
                Files = DefaultFeatures,
                Folders = DefaultFeatures,
                InstantMessages = DefaultFeatures,
                ScheduledMessages = DefaultFeatures,
                Scenes = DefaultFeatures
            };
            return defaultFeatures;
        }
    }
}
