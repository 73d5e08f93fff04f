using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The web server page.
    /// </summary>
    public interface IWebserverView : IView
    {
        bool Auth { get; set; }
        bool SSL { get; set; }
        bool WebserverReady { get; set; }
    }
}
