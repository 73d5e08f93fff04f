using AoComponents.Model;
using AoComponents.Views.Pages;
using TelveRel;
using System;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador de un boton que gestiona cada uno de los botones de zonas del Dortalix1020
    /// </summary>
    public interface IBotonZonaAip1020Controller : IController<IBotonZonaAip1020View>
    {
        /// <summary>
        /// Raises EstaConfiguradoChanged when this value changes.
        /// </summary>
        bool EstaConfigurado { get; }

        /// <summary>
        /// Number of the zone button this controller manages.
        /// </summary>
        int Numero { get; }

        /// <summary>
        /// Lets views refresh their state when the zone gains or loses configuration.
        /// </summary>
        event EventHandler EstaConfiguradoChanged;

        /// <summary>
        /// Cambia la lista de dispositivos mostrada en la página
        /// </summary>
        /// <param name="dispositivos">dispositivos</param>
        void CambiarDispositivos(IEnumerable<Dispositivo> dispositivos);
    }
}
