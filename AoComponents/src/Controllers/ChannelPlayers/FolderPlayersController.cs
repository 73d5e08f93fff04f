/*
 * Shows the device's audio folders and the channel players fed by folders, and lets the user start
 * or stop a player for a folder through the gate API client. When a view is attached, a worker
 * thread fetches all folders and all channel players and stores them in two caches. A UI-thread
 * step then shows the folder players, plus the "bgm" folders that have no player yet. Activate and
 * deactivate calls go through ActualizarVistaDespuesTarea, which marks the view busy, then either
 * reloads or passes the fault to GateClientErrorHandler. DesactivarReproductor reads the player
 * cache, so a reload must have finished first.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AoComponents.Helpers;
using AoComponents.Helpers.PrefabDialogs;
using AoComponents.Views.Pages.ChannelPlayers;
using TelveRel;
using TelveRel.Localization;
using Evbeto.AIP;
using Evbeto.AIP.GateApiClient;

namespace AoComponents.Controllers.ChannelPlayers
{
    public class FolderPlayersController : BaseViewController<IFolderPlayersView>, IFolderPlayersController
    {
        private readonly IAipGateClient _apiClient;
        private readonly IDevice _device;
        private readonly GateApiClientExceptionHandler _gateExceptionHandler;
        /// <summary>
        /// Both caches are written only by the worker task in RecargarCarpetasEnVista and stay null
        /// until its first successful run.
        /// </summary>
        private AudioFolder[] _audioFolderCache;
        private ChannelPlayer[] _folderChannelsCache;

        public FolderPlayersController(IAipGateClient apiClient, IDevice device)
        {
            _apiClient = apiClient;
            _device = device;
            _gateExceptionHandler = new GateApiClientExceptionHandler(UserDialogs, ResourceManager);
        }

        public event EventHandler DisplayNameChanged;

        public string DisplayName
        {
            get { return ResourceManager.GetString("common.carpetas"); }
        }

        public Action<Exception> GateClientErrorHandler { get; set; }

        /// <summary>
        /// Resolved through the service locator on every read, including once in the constructor to
        /// build _gateExceptionHandler.
        /// </summary>
        public IUserDialogService UserDialogs => ServiceLocator.Instancia().Resolve<IUserDialogService>();

        public void ActivarReproductor(AudioFolder carpeta)
        {
            // The new player takes the folder's own name.
            this.ActivarReproductor(carpeta, carpeta.Name);
        }

        public void ActivarReproductor(AudioFolder carpeta, string nombre)
        {
            ChannelPlayerActivation activation = new ChannelPlayerActivation()
            {
                Source = carpeta.Id,
                Name = nombre
            };

            this.ActualizarVistaDespuesTarea(this._apiClient.ChannelPlayers.Activate(activation));
        }

        public void DesactivarReproductor(string carpeta)
        {
            // Single throws when the cache holds no player, or more than one, whose Source is this
            // folder id, and also when no reload has filled the cache yet.
            ChannelPlayer activeChannel = this._folderChannelsCache.Single(p => p.Source == carpeta);
            var dialogs = new PrefabDialogs.Webserver(ServiceLocator.Instancia());
            // The player is deactivated only if the user confirms the dialog; otherwise nothing
            // changes.
            if (dialogs.AskDeactivateChannel(activeChannel.Name, this._device.Name))
            {
                this.ActualizarVistaDespuesTarea(this._apiClient.ChannelPlayers.Deactivate(activeChannel.Id));
            }
        }

        public async Task<AudioFile[]> GetArchivoAudiosDeCarpeta(string carpetaId, CancellationToken cancellation)
        {
            // Every file on the device is fetched and filtered here by FolderId. The token is
            // checked only after the fetch returns, so cancelling does not abort the request
            // itself.
            var todosLosArchivos = await this._apiClient.FileSystem.GetAllFiles();
            cancellation.ThrowIfCancellationRequested();
            return todosLosArchivos.Where(file => file.FolderId == carpetaId).ToArray();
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

            RecargarCarpetasEnVista();
        }

        private Task ActualizarVistaDespuesTarea(Task task)
        {
            View.Ocupado = true;

            // GateClientErrorHandler is invoked without a null check, so it must be assigned
            // before any activation or deactivation.
            return task.ContinueOnUI(t =>
            {
                View.Ocupado = false;
                if (t.IsFaulted)
                {
                    // On failure no reload runs, so the view keeps the lists it already shows.
                    GateClientErrorHandler(t.Exception);
                    return;
                }

                RecargarCarpetasEnVista();
            });
        }

        private void RecargarCarpetasEnVista()
        {
            // The lists are emptied before the fetch so stale entries are not shown while the view
            // is busy.
            View.Ocupado = true;
            View.Reproductores = new ChannelPlayer[0];
            View.Carpetas = new AudioFolder[0];

            var taskRecargarCache = Task.Run(() =>
            {
                // .Result blocks the worker thread, and a failed call faults the task, which sends
                // control to the error branch below.
                var logicalFolders = _apiClient.FileSystem.GetAllFolders().Result;
                var channelPlayers = _apiClient.ChannelPlayers.GetAll().Result;
                _audioFolderCache = logicalFolders.ToArray();
                _folderChannelsCache = channelPlayers.Where(p => p.SourceType == ChannelSourceType.Folder).ToArray();
            });

            taskRecargarCache.ContinueOnUI(t =>
            {
                if (t.IsFaulted)
                {
                    GateClientErrorHandler(t.Exception);
                }
                else
                {
                    // Example: folders A and B in category "bgm", folder C in another category,
                    // and a player whose Source is B.Id. The result is [A].
                    var carpetasSinIdActivado = _audioFolderCache
                        .Where(folder => folder.Category == "bgm")
                        .Where(folder => _folderChannelsCache.Any(player => player.Source == folder.Id) == false)
                        .ToArray();

                    View.Reproductores = this._folderChannelsCache;
                    View.Carpetas = carpetasSinIdActivado;
                }
                // The busy flag is cleared on both the error and success paths.
                View.Ocupado = false;
            });
        }
    }
}
