/*
 * Single entry point that exposes the shared API connection, one typed sub-client per resource
 * area, authentication management and the server events hub.
 */
using System.Net.Http;

namespace Evbeto.AIP.GateApiClient
{
  public interface IAipGateClient
  {
    IApiConnection Connection { get; }

    IDevicesClient Devices { get; }
    IHostDeviceClient HostDevice { get; }
    IScheduledMessagesClient ScheduledMessages { get; }
    IEventsClient Events { get; }
    IFileSystemClient FileSystem { get;}
    IChannelPlayersClient ChannelPlayers { get;}
    IScenesClient Scenes { get;}

    IAuthenticationClient Authentication { get; }
    IServerEventsHub ServerEventsHub { get; }
  }
}
