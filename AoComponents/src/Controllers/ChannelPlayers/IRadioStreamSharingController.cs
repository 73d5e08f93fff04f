using AoComponents.Model.Playlists;
using AoComponents.Services;
using AoComponents.Views.Pages.ChannelPlayers;
using TelveRel;
using Evbeto.AIP.GateApiClient;
using System;

namespace AoComponents.Controllers.ChannelPlayers
{
    /// <summary>
    /// Shared contract for the pages of the channel players dialog.
    /// </summary>
    public interface IChannelPlayersPageController
    {
        /// <summary>
        /// Receives exceptions from the gate client so each page can choose how to report them.
        /// </summary>
        Action<Exception> GateClientErrorHandler { get; set; }
    }

    /// <summary>
    /// Page that manages players tied to channels shared through the gate.
    /// </summary>
    public interface IOnlinePlayersController : IController<IOnlinePlayersView>, IChannelPlayersPageController, IHaveDisplayName
    {
        /// <summary>
        /// Activa el reproductor asociado al compartir del gate.
        /// </summary>
        void ActivarReproductorPorDialogo();

        /// <summary>
        /// Desactiva el reproductor asociado al compartir del gate.
        /// </summary>
        void DesactivarReproductor(string nombreCanal);

        /// <summary>
        /// Comprueba si existe un canal del gate con el nombe especificado
        /// </summary>
        /// <param name="nombre"></param>
        bool ExisteNombreCanal(string nombre);
    }
}
