using AoComponents.Model;
using AoComponents.Views.Pages;
using TelveRel;
using System;

namespace AoComponents.Controllers
{
    /// <summary>
    /// Controlador de unA asignación de un eventos a un Botón de acción del Dortalix1020
    /// </summary>
    public interface IBotonAccionAip1020Controller : IController<IBotonAccionDortalix1020View>
    {
        /// <summary>
        /// Raises EstaConfiguradoChanged when this value changes.
        /// </summary>
        bool EstaConfigurado { get;}

        /// <summary>
        /// Number of the action button this controller manages.
        /// </summary>
        int Numero { get; }

        /// <summary>
        /// Lets views refresh their state when the button gains or loses configuration.
        /// </summary>
        event EventHandler EstaConfiguradoChanged;

        /// <summary>
        /// Selecciona el archivo de audio a reproducir por el botón
        /// </summary>
        void SeleccionarArchivo(string archivo);

        /// <summary>
        /// Eliminar el audio a reproducir por el botón
        /// </summary>
        void EliminarArchivo();

        /// <summary>
        /// Deshabilitar el volumen especial de zonas del botón de acción
        /// </summary>
        void DeshabilitarVolumenEspecial();

        /// <summary>
        /// Habilitar el volumen especial de zonas del botón de acción
        /// </summary>
        /// <param name="v">volumen </param>
        void HabilitarVolumenEspecial(uint v);
    }
}
