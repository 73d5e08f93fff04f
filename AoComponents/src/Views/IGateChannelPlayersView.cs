using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The channel players of a gate: folder players and online players.
    /// </summary>
    public interface IGateChannelPlayersView : IDialogView
    {
        string NombreGate { set; }
    }
}
