using AoComponents.Views;
using TelveRel;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador asociado a la página Aip1020View
    /// </summary>
    public interface IEditorAip1020Controller : IController<IEditorAip1020View>
    {
        /// <summary>
        /// Módulos de botones del Dortalix1020
        /// </summary>
        IList<IModuloBotonesAip1020Controller> Modulos { get; }

        /// <summary>
        /// Cerrar el diálogo
        /// </summary>
        void Cerrar();
    }
}
