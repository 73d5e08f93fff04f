/*
 * Fields of the network page, read and written by its controller, with error reporting through
 * IHasErrorFields.
 */
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The network page.
    /// </summary>
    public interface IRedDatosView : IView, IHasErrorFields
    {
        bool EsDhcp { get; set; }
        string Ip { get; set; }
        string MascaraRed { get; set; }
        string PuertaEnlace { get; set; }
    }
}
