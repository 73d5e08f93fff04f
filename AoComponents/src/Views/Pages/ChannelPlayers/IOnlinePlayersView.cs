using System.Collections.Generic;
using Evbeto.AIP.GateApiClient;
using TelveRel;

namespace AoComponents.Views.Pages.ChannelPlayers
{
    /// <summary>
    /// The players of a gate that play an online stream or playlist.
    /// </summary>
    public interface IOnlinePlayersView : IView
    {
        bool Ocupado { set; }
        IEnumerable<ChannelPlayer> Reproductores { set; }
    }
}
