/*
 * Builds one facade over a single API connection. The constructor checks the connection, then
 * hands that same instance to each per-area client (devices, host device, scheduled messages,
 * files, channel players, authentication, events, scenes), so they all share its settings and
 * state. The server events hub is the exception and gets a clone of the connection. FromAddress
 * and FromConnection only wrap the constructor.
 */
namespace Evbeto.AIP.GateApiClient
{
    using System;
    using Helpers;

    /// <summary>
    /// Client to interact with the AIP Gateway API.
    /// </summary>
    public class AipGateClient : IAipGateClient
    {
        public AipGateClient(IApiConnection connection)
        {
            Ensure.ArgumentNotNull(connection, nameof(connection));
            Connection = connection;

            Devices = new DevicesClient(Connection);
            HostDevice = new HostDeviceClient(Connection);
            ScheduledMessages = new ScheduledMessagesClient(Connection);
            FileSystem = new FileSystemClient(Connection);
            ChannelPlayers = new FolderPlayersClient(Connection);
            Authentication = new AuthenticationClient(Connection);
            Events = new EventsClient(Connection);
            Scenes = new ScenesClient(Connection);

            // The hub receives the result of Connection.Clone() instead of the shared instance
            // used by the request clients.
            ServerEventsHub = new ServerEventsHub(Connection.Clone());
        }

        public IApiConnection Connection { get; private set; }

        /// <summary>
        /// Creates a new ApiConnection for the given host and passes it through FromConnection.
        /// </summary>
        public static AipGateClient FromAddress(Uri hostAddress)
        {
            return FromConnection(new ApiConnection(hostAddress));
        }

        public static AipGateClient FromConnection(IApiConnection connection)
        {
            return new AipGateClient(connection);
        }

        public IDevicesClient Devices { get; }

        public IHostDeviceClient HostDevice { get; }

        public IScheduledMessagesClient ScheduledMessages { get; }

        public IFileSystemClient FileSystem { get; }

        public IChannelPlayersClient ChannelPlayers { get; }

        public IScenesClient Scenes { get; }

        public IAuthenticationClient Authentication { get; }

        public IEventsClient Events { get; }

        public IServerEventsHub ServerEventsHub { get; }
    }
}
