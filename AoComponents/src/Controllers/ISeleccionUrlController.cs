/*
 * Controller for a URL selection view. It checks a URL asynchronously with progress and
 * cancellation, which yields playlist info, checks a name, validates a URL synchronously, and then
 * accepts a name and URL or cancels.
 */
using AoComponents.Model.Playlists;
using TelveRel;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AoComponents.Controllers
{
    public interface ISeleccionUrlController : IController<Views.ISeleccionUrlView>
    {
        Task<IPlaylistInfo> ComprobarUrl(Uri url, IProgress<UrlCheckingState> progress, CancellationToken cancellation);

        Task<bool> ComprobarNombre(string nombre, CancellationToken cancellation);

        void Aceptar(string nombre, Uri url);

        void Cancelar();

        bool EsUrlValida(Uri url);
    }
}
