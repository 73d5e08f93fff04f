/*
 * Manages channel players whose source is a URL: it lists them on a view, starts one from a URL
 * chosen in a dialog, and stops one after the user confirms. Attaching a view fetches all channel
 * players on a worker thread, keeps only those of URL type in _channelPlayersCache, and shows them
 * on the UI thread. Activate and deactivate go through ActualizarVistaDespuesTarea, which reloads
 * the list on success or passes the fault to GateClientErrorHandler. The name check inside the
 * dialog queries the server directly, while ExisteNombreCanal and DesactivarReproductor rely on
 * the cache.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AoComponents.Helpers;
using AoComponents.Helpers.PrefabDialogs;
using AoComponents.Model.Playlists;
using AoComponents.Views.Pages.ChannelPlayers;
using TelveRel;
using TelveRel.Extensions;
using TelveRel.Localization;
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Controllers.ChannelPlayers
{
    public class OnlinePlayersController : BaseViewController<IOnlinePlayersView>, IOnlinePlayersController
    {
        private readonly IAipGateClient _apiClient;
        private readonly IDevice _device;
        /// <summary>
        /// Starts empty, so the lookups below work before the first reload; it is replaced from the
        /// worker thread.
        /// </summary>
        private ChannelPlayer[] _channelPlayersCache = new ChannelPlayer[0];

        public OnlinePlayersController(IAipGateClient client, IDevice device)
        {
            _apiClient = client;
            _device = device;
        }

        public event EventHandler DisplayNameChanged;

        public string DisplayName
        {
            get { return "Online"; }
        }

        public Action<Exception> GateClientErrorHandler { get; set; }

        public void ActivarReproductorPorDialogo()
        {
            var selectorUrlController = new SeleccionUrlController
            {
                DebeMostrarNombre = true,
                ValidarNombreAsync = ValidarNombreCanalAsync
            };
            // A cancelled dialog returns without calling the API.
            if (selectorUrlController.ShowAsFormDialog() == false)
                return;

            // A remote stream uses its absolute URL as the source. Any other content uses the
            // source of its first track, and First throws if there are no tracks.
            string sourceId = selectorUrlController.Result.ContentType == UrlContentType.RemoteStream
                ? selectorUrlController.Result.Url.AbsoluteUri
                : selectorUrlController.Result.Pistas.First().Source;

            var activation = new ChannelPlayerActivation()
            {
                Source = sourceId,
                Name = selectorUrlController.Nombre
            };

            this.ActualizarVistaDespuesTarea(_apiClient.ChannelPlayers.Activate(activation));
        }

        public void DesactivarReproductor(string nombreCanal)
        {
            // The player is matched by exact name, and Single throws unless exactly one cached
            // player has that name.
            ChannelPlayer activeChannel = this._channelPlayersCache.Single(p => p.Name == nombreCanal);
            var dialogs = new PrefabDialogs.Webserver(ServiceLocator.Instancia());
            if (dialogs.AskDeactivateChannel(activeChannel.Name, _device.Name))
            {
                this.ActualizarVistaDespuesTarea(this._apiClient.ChannelPlayers.Deactivate(activeChannel.Id));
            }
        }

        public bool ExisteNombreCanal(string nombre)
        {
            // Only the argument is trimmed; cached names are compared as stored, with exact case.
            return this._channelPlayersCache.Any(p => p.Name == nombre.Trim());
        }

        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }

        protected override void OnViewChanged()
        {
            base.OnViewChanged();
            if (View == null)
                return;

            RecargarPlayersEnVista();
        }

        private Task ActualizarVistaDespuesTarea(Task task)
        {
            View.Ocupado = true;

            return task.ContinueOnUI(t =>
            {
                View.Ocupado = false;
                if (t.IsFaulted)
                {
                    // Invoked without a null check, so the handler must be set before any
                    // activation or deactivation.
                    GateClientErrorHandler(t.Exception);
                    return;
                }

                this.RecargarPlayersEnVista();
            });
        }

        private void RecargarPlayersEnVista()
        {
            View.Ocupado = true;
            View.Reproductores = new ChannelPlayer[0];

            Task.Run(() =>
            {
                var playerInfos = _apiClient.ChannelPlayers.GetAll().Result;
                // Players fed by folders are dropped here because they belong to the folder
                // controller's list.
                this._channelPlayersCache = playerInfos.Where(p => p.SourceType == ChannelSourceType.Url).ToArray();
            }).ContinueOnUI(t =>
            {
                if (t.IsFaulted)
                {
                    GateClientErrorHandler(t.Exception);
                }
                else
                {
                    View.Reproductores = this._channelPlayersCache;
                }
                View.Ocupado = false;
            });
        }

        private async Task<bool> ValidarNombreCanalAsync(string nombre)
        {
            // ConfigureAwait(false) lets the comparison run off the UI thread. The check asks the
            // server rather than the cache, so it also sees players created since the last reload.
            var players = await _apiClient.ChannelPlayers.GetAll().ConfigureAwait(false);
            // Returns true when no existing channel has this exact, untrimmed name.
            return players.Any(canal => canal.Name == nombre) == false;
        }
    }
}
