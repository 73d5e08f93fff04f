using System.Collections.Generic;
using Evbeto.AIP.GateApiClient;
using TelveRel;

namespace AoComponents.Views.Pages.ChannelPlayers
{
    /// <summary>
    /// The players of a gate that play a background-music folder.
    /// </summary>
    public interface IFolderPlayersView : IView
    {
        IEnumerable<AudioFolder> Carpetas { set; }
        bool Ocupado { set; }
        IEnumerable<ChannelPlayer> Reproductores { set; }
    }
}
