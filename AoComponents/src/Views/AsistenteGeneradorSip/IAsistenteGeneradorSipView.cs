using AoComponents.Controllers;
using TelveRel;

namespace AoComponents.Views.AsistenteGeneradorSip
{
    /// <summary>
    /// The SIP wizard: one item per player to give an extension.
    /// </summary>
    public interface IAsistenteGeneradorSipView : IDialogView
    {
        bool CanApply { set; }
        IAsignacionSipItem[] Items { get; set; }
        bool ShowDhcpWarning { set; }
    }
}
