using AoComponents.Model.Playlists;
using AoComponents.Services;
using AoComponents.Views.Pages.ChannelPlayers;
using TelveRel;
using Evbeto.AIP.GateApiClient;
using System.Threading;
using System.Threading.Tasks;

namespace AoComponents.Controllers.ChannelPlayers
{
    /// <summary>
    /// Page that manages players tied to gate audio folders.
    /// </summary>
    public interface IFolderPlayersController : IController<IFolderPlayersView>, IChannelPlayersPageController, IHaveDisplayName
    {
        /// <summary>
        /// Loads a folder's audio files; the token allows cancelling when the selection changes.
        /// </summary>
        Task<AudioFile[]> GetArchivoAudiosDeCarpeta(string carpetaId, CancellationToken cancellationToken);

        /// <summary>
        /// Activa el reproductor asociado a la carpeta del gate.
        /// </summary>
        void ActivarReproductor(AudioFolder carpeta);

        /// <summary>
        /// Overload that also gives the player a name.
        /// </summary>
        void ActivarReproductor(AudioFolder carpeta, string nombre);

        /// <summary>
        /// Desactiva el reproductor asociado a la carpeta del gate.
        /// </summary>
        void DesactivarReproductor(string carpeta);
    }
}
