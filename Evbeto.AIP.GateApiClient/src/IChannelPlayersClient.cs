/*
 * Lists channel players, activates one from an activation description, and deactivates one by
 * player id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
  public interface IChannelPlayersClient
  {
    Task<IReadOnlyCollection<ChannelPlayer>> GetAll();
    Task<ChannelPlayer> Activate(ChannelPlayerActivation activation);
    Task Deactivate(string playerId);
  }
}
