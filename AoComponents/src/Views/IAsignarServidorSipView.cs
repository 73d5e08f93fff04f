using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// Chooses the SIP server and extension of a player.
    /// </summary>
    public interface IAsignarServidorSipView : IDialogView, IHasErrorFields
    {
        bool ExtensionInputEnabled { set; }
        string Password { get; set; }
        string PasswordRepeat { get; set; }
        object SelectedServer { get; set; }
        string SelectionUserHintText { set; }
        object[] Servers { get; set; }
        string User { get; set; }
    }
}
