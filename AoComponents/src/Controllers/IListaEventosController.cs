/*
 * Controller for the event list of a device. It creates, modifies and deletes events, switches the
 * service on or off, updates an event's activation, and resolves device names by MAC.
 */
using AoComponents.Model;
using AoComponents.Model.Events;
using TelveRel;
using Evbeto.AIP.Configurators;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    public interface IListaEventosController 
    {
        DeviceOperationInfo DeviceInfo { get;}
        void NuevoEvento();
        void ModificarEvento(Evento evento);
        void BorrarEventos(IEnumerable<Evento> idEventosBorrar);
        void SetServicioHabilitado(bool activado);
        void ActualizarActivado(Evento evento);
        string GetNombreDispositivoByMac(string mac);
    }
}
