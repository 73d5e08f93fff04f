/*
 * Starts, lists and stops folder players on the gate API. Activation takes two requests: the POST
 * response carries the new player's id only in a header, and a GET by that id fetches the full
 * ChannelPlayer that is returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evbeto.AIP.GateApiClient
{
    public class FolderPlayersClient : ApiClient, IChannelPlayersClient
    {
        /// <summary>
        /// Name of the response header that holds the id of a newly activated player.
        /// </summary>
        private const string NewFolderPlayerIdHeader = "x-aip-id";
        
        public FolderPlayersClient(IApiConnection connection) : base(connection)
        {
        }

        public async Task<ChannelPlayer> Activate(ChannelPlayerActivation activation)
        {
            var playerId = await Connection.PostForHeader(ApiUrls.FolderPlayers(), activation, NewFolderPlayerIdHeader).ConfigureAwait(false);
            var folderPlayer = await Connection.Get<ChannelPlayer>(ApiUrls.FolderPlayers(playerId)).ConfigureAwait(false);
            return folderPlayer;
        }

        public async Task<IReadOnlyCollection<ChannelPlayer>> GetAll()
        {
            var results = await Connection.Get<PagedResponse<ChannelPlayer>>(ApiUrls.FolderPlayers()).ConfigureAwait(false);
            return results.AsReadOnlyCollection();
        }

        public Task Deactivate(string playerId)
        {
            return Connection.Delete(ApiUrls.FolderPlayers(playerId));
        }
    }
}
