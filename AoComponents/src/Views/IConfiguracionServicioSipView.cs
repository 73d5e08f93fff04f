using AoComponents.Model.Sip;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The SIP server of a gate: extensions and conference groups.
    /// </summary>
    public interface IConfiguracionServicioSipView : IDialogView
    {
        ClientExtension[] Extensions { set; }
        Conference[] Groups { set; }
        bool ShowDhcpWarning { set; }
    }
}
