using AoComponents.Controllers.ConfiguracionDispositivo;
using TelveRel;

namespace AoComponents.Views
{
    /// <summary>
    /// The device configuration dialog: the device name and one page per configuration controller.
    /// </summary>
    public interface IConfiguracionDispositivoView : IDialogView
    {
        bool AplicarVisible { set; }
        IConfiguracionPage ControladorSeleccionado { get; set; }
        IConfiguracionPage[] ControladoresPagina { get; set; }
        bool HayCambios { get; set; }
        string NombreDispositivo { get; set; }
    }
}
