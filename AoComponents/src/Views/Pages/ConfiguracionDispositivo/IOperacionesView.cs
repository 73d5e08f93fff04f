using System;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The operations page: firmware version and the update offered.
    /// </summary>
    public interface IOperacionesView : IView
    {
        Version NextVersionAvailable { set; }
        Version VersionFirmware { get; set; }
    }
}
