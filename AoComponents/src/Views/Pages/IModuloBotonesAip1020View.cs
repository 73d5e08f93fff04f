using TelveRel;

namespace AoComponents.Views.Pages
{
    /// <summary>
    /// The button panel of the AIP-1020.
    /// </summary>
    public interface IModuloBotonesAip1020View : IView
    {

    }
}
