/*
 * Dialog controller that checks a web address and classifies it as a playlist, a direct audio
 * stream or invalid. ComprobarUrl rejects non-http(s) schemes, requests only the response headers
 * and picks a result type from the Content-Type. The last checked result is stored and exposed
 * through Result. Name checks go through the replaceable ValidarNombreAsync delegate, and Aceptar
 * stores the name and closes the view with true. DebeMostrarNombre must be set before the view is
 * attached, because OnViewChanged copies it only then.
 */
namespace AoComponents.Controllers
{
    using TelveRel;
    using AoComponents.Model.Playlists;
    using AoComponents.Views;
    using ZenteTo.Playlists;
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Dialog controller that checks a web address and reports whether it is a playlist or a direct
    /// audio stream.
    /// </summary>
    public class SeleccionUrlController : BaseViewController<ISeleccionUrlView>, ISeleccionUrlController, IController<ISeleccionUrlView>
    {
        /// <summary>
        /// Base result type whose protected setters let the two subclasses fill it; NoValidas gives
        /// an Unknown, invalid result with no tracks.
        /// </summary>
        private class PistasValidadas : IPlaylistInfo
        {
            public UrlContentType ContentType { get; protected set; }

            public bool EsValido { get; protected set; }

            public PlaylistTrack[] Pistas { get; protected set; }

            public Uri Url { get; protected set; }

            public static PistasValidadas NoValidas(Uri url)
            {
                return new PistasValidadas() { ContentType = UrlContentType.Unknown, EsValido = false, Pistas = new PlaylistTrack[0], Url = url };
            }
        }

        private class PlaylistValidada : PistasValidadas
        {
            /// <summary>
            /// The tracks are copied into an array once, so the result no longer reads from the
            /// playlist.
            /// </summary>
            public PlaylistValidada(Uri url, IPlaylist playlist)
            {
                Pistas = playlist.GetAllTracks().ToArray();
                Url = url;
                // A playlist with no tracks counts as invalid.
                EsValido = Pistas.Length > 0;
                ContentType = UrlContentType.RemotePlaylist;
            }
        }

        private class RemoteStreamValidado : PistasValidadas
        {
            public RemoteStreamValidado(Uri url, bool esValido)
            {
                // A stream is shown as a single track pointing at the address itself.
                Pistas = new PlaylistTrack[] { new PlaylistTrack(url.AbsoluteUri, "", -1) };
                Url = url;
                EsValido = esValido;
                ContentType = UrlContentType.RemoteStream;
            }
        }

        /// <summary>
        /// One client per controller, reused for every check.
        /// </summary>
        private readonly HttpClient _webclient = new HttpClient();
        /// <summary>
        /// Stays null until a check passes the scheme test; a URL rejected by EsUrlValida returns
        /// an invalid result without updating it, so Result keeps the earlier value.
        /// </summary>
        private PistasValidadas _ultimasPistasValidadas;

        public IPlaylistInfo Result { get { return _ultimasPistasValidadas; } }

        public string Nombre { get; set; }

        public bool DebeMostrarNombre { get; set; }

        public bool SoloStreamsRemotos { get; set; }

        /// <summary>
        /// Defaults to accepting every non-empty name.
        /// </summary>
        public Func<string, Task<bool>> ValidarNombreAsync = _ => Task.FromResult(true);

        public void Aceptar(string nombre, Uri url)
        {
            Nombre = nombre;
            View.Close(true);
        }

        /// <summary>
        /// Throws NotImplementedException when the view hides the name field; a null or empty name
        /// gives false without calling the delegate.
        /// </summary>
        public Task<bool> ComprobarNombre(string nombre, CancellationToken cancellation)
        {
            if (!View.MostrarNombreCanal)
            {
                throw new NotImplementedException();
            }

            if (string.IsNullOrEmpty(nombre))
            {
                return Task.FromResult(false);
            }

            return ValidarNombreAsync.Invoke(nombre);
        }

        /// <summary>
        /// Progress is reported as RequestingResource and, for playlists, ReadingPlaylist.
        /// </summary>
        public async Task<IPlaylistInfo> ComprobarUrl(Uri url, IProgress<UrlCheckingState> progress, CancellationToken cancellation)
        {
            if (!EsUrlValida(url))
            {
                return PistasValidadas.NoValidas(url);
            }

            var validated = await CheckRemoteSourceAsync(url, progress, cancellation).ConfigureAwait(false);
            var cancelada = cancellation.IsCancellationRequested;

            // A cancelled check always yields an invalid result, even if the request finished.
            if (cancelada)
            {
                _ultimasPistasValidadas = PistasValidadas.NoValidas(url);
                return _ultimasPistasValidadas;
            }

            _ultimasPistasValidadas = validated;
            return _ultimasPistasValidadas;
        }

        public bool EsUrlValida(Uri url)
        {
            // Only http and https are checked; other schemes are reported invalid without any
            // request.
            return url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Every exception, including the TaskCanceledException from a cancelled request, becomes
        /// an invalid result instead of propagating.
        /// </summary>
        private async Task<PistasValidadas> CheckRemoteSourceAsync(Uri url, IProgress<UrlCheckingState> progress, CancellationToken cancellation)
        {
            try
            {
                return await GetPlaylistFromOnlineResource(url, progress, cancellation);
            }
            catch (Exception)
            {
                return PistasValidadas.NoValidas(url);
            }

        }

        private async Task<PistasValidadas> GetPlaylistFromOnlineResource(Uri url, IProgress<UrlCheckingState> progress, CancellationToken cancellation)
        {
            progress.Report(UrlCheckingState.RequestingResource);
            // Only the headers are awaited, so a live stream's endless body is not downloaded.
            using (var response = await _webclient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellation))
            {
                if (!response.IsSuccessStatusCode)
                {
                    return PistasValidadas.NoValidas(url);
                }

                // MediaType leaves out parameters such as charset; a response with no Content-Type
                // header throws here, and CheckRemoteSourceAsync turns that into an invalid
                // result.
                var contentType = response.Content.Headers.ContentType.MediaType;

                // Playlist types are tested before audio types, so a content type matching both is
                // read as a playlist.
                if (PlaylistFactory.IsPlaylistMimeType(contentType))
                {
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    {
                        progress.Report(UrlCheckingState.ReadingPlaylist);
                        // The playlist is parsed and its tracks are copied inside the using block,
                        // before the stream is disposed.
                        var playlist = PlaylistFactory.FromStreamByContentType(contentType, stream);
                        return new PlaylistValidada(url, playlist);
                    }
                }

                if (IsAudioMimeType(contentType))
                {
                    return new RemoteStreamValidado(url, true);
                }

                return PistasValidadas.NoValidas(url);
            }
        }

        private static bool IsAudioMimeType(string mimeType)
        {
            // The check ignores case, so "Audio/MPEG" matches; "application/ogg" does not.
            return mimeType.ToLowerInvariant().StartsWith("audio/");
        }

        public void Cancelar()
        {
            View.Close(false);
        }

        /// <summary>
        /// Copies DebeMostrarNombre into the view only when a view is attached.
        /// </summary>
        protected override void OnViewChanged()
        {
            base.OnViewChanged();

            if (View == null) return;

            View.MostrarNombreCanal = this.DebeMostrarNombre;
        }
    }
}
