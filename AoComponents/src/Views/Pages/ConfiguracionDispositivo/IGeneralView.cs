/*
 * Values of the general options page that its controller sets and reads, with the Soporta flags
 * saying which features the device offers.
 */
using AoComponents.Data;
using Evbeto.AIP;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The general options page: locks, boot mode, screen and on/off button colour.
    /// </summary>
    public interface IGeneralView : IView
    {
        /// <summary>
        /// Get-only: the controller reads the typed lock key but cannot set it through this
        /// interface.
        /// </summary>
        string ClaveBloqueo { get; }
        ButtonColor ColorBotonOnOff { get; set; }
        bool DebeIntroducirClaveBloqueo { get; set; }
        IErrorDescriptor Errores { get; set; }
        bool HayBloqueoCanal { get; set; }
        bool HayBloqueoMenu { get; set; }
        bool HayBloqueoVolumen { get; set; }
        DeviceBootMode ModoArranque { get; set; }
        bool RecuperacionUltimoCanal { get; set; }
        bool SoportaBotonesFrontales { get; set; }
        bool SoportaColorBotonOnOff { get; set; }
        bool SoportaModoArranque { get; set; }
        bool SoportaPantalla { get; set; }
        bool SoportaRecuperarUltimoCanal { get; set; }
        ScreensaverDelay TiempoApagadoPantalla { get; set; }
    }
}
