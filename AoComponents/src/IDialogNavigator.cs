using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using System.Windows.Forms;
using AoComponents.Views;
using AoComponents.Views.Pages;
using AoComponents.Model;
using System.Collections.Generic;
using AoComponents.Model.Sucesos;
using System.Threading.Tasks;
using Evbeto.AIP.GateApiClient;
using AoComponents.Controllers;
using AoComponents.Model.Devices;
using AoComponents.Services;
using TelveRel;

namespace AoComponents
{
    /// <summary>
    /// Opens the application's dialogs and windows, and extends the server dialog provider.
    /// </summary>
    public interface IDialogNavigator : IAipServerDialogProvider
    {
		/// <summary>
        /// Muestra la lista de programaciones del dispositivo especificado
        /// </summary>
        /// <param name="mac">Mac del dispositivo</param>
        /// <returns>Dialogo activo o <c>null</c> si los cambios no pudieron completarse</returns>
        Form ListaProgramaciones(string mac);

        /// <summary>
        /// Edita una programación existente
        /// </summary>
        /// <param name="mac">Mac del dispositivo</param>
        /// <param name="programacion">La programación a editar</param>
        /// <returns>Dialogo activo o <c>null</c> si los cambios no pudieron completarse</returns>
        Form EditarProgramacionAcciones(string mac, ProgramacionAcciones programacion);

        /// <summary>
        /// Crea una nueva programación
        /// </summary>
        /// <returns>Diálogo activo de la creación</returns>
        Form CrearProgramacionAcciones();

        /// <summary>
        /// Edita los botones de acción y zona de un dispositivo AIP1020
        /// </summary>
        /// <returns>Dialogo activo o <c>null</c> si los cambios no pudieron completarse</returns>
        Form EditarBotonesAip1020(IDevice dispositivo);

        /// <summary>
        /// Accede al gestor de Archivos remotos
        /// </summary>
        /// <param name="dispositivo">Dispositivo</param>
        /// <returns>Dialogo activo o <c>null</c> si los cambios no pudieron completarse</returns>
        Form GestorArchivosRemotos(IDevice dispositivo);

        /// <summary>
        /// Edita la configuración del dispositivo especificado
        /// </summary>
        /// <returns>Dialogo activo o <c>null</c> si los cambios no pudieron completarse</returns>
        Form EditarConfiguracionDispositivo(string mac);

        /// <summary>
        /// Muestra la lista de mensajes programados
        /// </summary>
        Form ListaMensajesProgramados(string mac);

        /// <summary>
        /// Muestra la lista de eventos (Dortalix1020)
        /// </summary>
        /// <returns>El dialogo con la lista de eventos</returns>
        Form ListaEventos(string mac);

        /// <summary>
        /// Activa el dialogo para el envío por voip
        /// </summary>
        /// <param name="macsIniciales">MAC's iniciales</param>
        void EnviarVoip(IEnumerable<string> macsIniciales);

        /// <summary>
        /// Activa el dialogo para el envío instantáneo
        /// </summary>
        /// <param name="macsIniciales">MAC's iniciales</param>
        void EnviarInstantaneo(IEnumerable<string> macsIniciales);

        /// <summary>
        /// Crea un nuevo canal
        /// </summary>
        Task<AipStream> CrearNuevoCanal();

        /// <summary>
        /// Monitorizar sonometros
        /// </summary>
        void MostrarMonitorSonometros();

        /// <summary>
        /// Configurar receptor sonometro
        /// </summary>
        IConfigurarReceptorSonometroView ConfigurarReceptorSonometro(IDevice dispositivo);

        /// <summary>
        /// Activar gate player de un dispositivo
        /// </summary>
        /// <param name="dispositivo">El dispositivo</param>
        void ActivarGatePlayer(IDevice dispositivo);

        /// <summary>
        /// Crea una ventana modal para el controlador especificado
        /// </summary>
        IModalWindow InflateModal(object controller);
    }
}
