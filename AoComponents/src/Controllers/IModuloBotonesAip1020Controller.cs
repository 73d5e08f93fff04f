using AoComponents.Views.Pages;
using TelveRel;
using System.Collections.Generic;


namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador asociado a la página ModuloBotonesAip1020View
    /// </summary>
    public interface IModuloBotonesAip1020Controller : IController<IModuloBotonesAip1020View>
    {
        /// <summary>
        /// Lista de Operaciones disponibles para el botón
        /// </summary>
        IList<IBotonAccionAip1020Controller> Operaciones { get; }

        /// <summary>
        /// Lista de zonas disponibles para el botón
        /// </summary>
        IList<IBotonZonaAip1020Controller> Zonas { get; }
    }
}
