/*
 * Controller for gate channel players. It exposes the page controllers, which share the
 * GateClientErrorHandler property, and the operation info of the device.
 */
using System.Collections.Generic;
using TelveRel;
using Evbeto.AIP.Configurators;
using AoComponents.Model;
using AoComponents.Model.Playlists;
using AoComponents.Services;


namespace AoComponents.Controllers
{
    public interface IGateChannelPlayersController
    {
        /// <summary>
        /// Controladores de las distintas páginas:
        /// </summary>
        IEnumerable<ChannelPlayers.IChannelPlayersPageController> PageControllers { get;}

        DeviceOperationInfo DeviceInfo { get;}
    }
}
