using System;
using TelveRel;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    /// <summary>
    /// The device clock page.
    /// </summary>
    public interface IFechaHoraView : IView
    {
        DateTime FechaHora { get; set; }
        bool SincronizarAlAplicar { get; set; }
    }
}
