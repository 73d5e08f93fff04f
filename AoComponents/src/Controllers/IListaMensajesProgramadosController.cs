/*
 * Controller for the list of scheduled messages of a device. It deletes messages by id, creates,
 * edits and describes messages, and exposes the device operation info.
 */
using System.Collections.Generic;

using AoComponents.Model;
using AoComponents.Model.Messages;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers
{
    public interface IListaMensajesProgramadosController
    {
        void BorrarMensajes(IEnumerable<string> mensajesId);
        void CrearNuevoMensaje();

        /// <summary>
        /// Describe un mensaje programado
        /// </summary>
        string DescribirMensaje(MensajeProgramado mensaje);

        /// <summary>
        /// Editar mensaje
        /// </summary>
        /// <param name="editado">Mensaje editado</param>
        void EditarMensaje(MensajeProgramado editado);
        /// <summary>
        /// Receives a bool that is meant to turn the scheduled message service on or off.
        /// </summary>
        void HabitarServicio(bool value);

        DeviceOperationInfo DeviceInfo { get;}
    }
}
