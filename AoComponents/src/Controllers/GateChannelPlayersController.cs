/*
 * Drives a gate device's channel-players view. It builds a folder-players and an online-players
 * page controller that share one API client and device. Errors from either client go to a single
 * handler that reports them through user dialogs. When a view is attached, it receives the device
 * name.
 */
namespace AoComponents.Controllers {
    using AoComponents.Controllers.ChannelPlayers;
    using AoComponents.Helpers;
    using AoComponents.Model;
    using AoComponents.Views;
    using ZenteTo;
    using TelveRel;
    using Evbeto.AIP;
    using Evbeto.AIP.GateApiClient;
    using System;
    using System.Collections.Generic;

    public class GateChannelPlayersController : BaseViewController<IGateChannelPlayersView>, IGateChannelPlayersController {
        private readonly IDevice _device;
        private readonly IAipGateClient _apiClient;
        private readonly GateApiClientExceptionHandler _gateExceptionHandler;
        private IChannelPlayersPageController[] _pageControllers;

        public GateChannelPlayersController(IAipGateClient apiClient, IDevice device, DeviceOperationInfo deviceInfo) {
            _apiClient = apiClient;
            _device = device;
            DeviceInfo = deviceInfo;
            // The handler must exist before InitializeControllers runs, since the callbacks
            // installed there use it.
            _gateExceptionHandler = new GateApiClientExceptionHandler(UserDialogs, ResourceManager);
            InitializeControllers();
        }

        private void InitializeControllers() {
            _pageControllers =
                new IChannelPlayersPageController[] {
                    new FolderPlayersController( _apiClient, _device ),
                    new OnlinePlayersController(_apiClient,_device),
                };

            // Every page controller reports client errors through the same callback.
            foreach( var pc in _pageControllers ) {
                pc.GateClientErrorHandler = OnClientError;
            }
        }

        private void OnClientError(Exception obj) {
            _gateExceptionHandler.TryHandle(obj);
        }

        /// <summary>
        /// Resolved from the service locator on each access.
        /// </summary>
        public IUserDialogService UserDialogs => ServiceLocator.Instancia().Resolve<IUserDialogService>();
        public IEnumerable<IChannelPlayersPageController> PageControllers => _pageControllers;
        public DeviceOperationInfo DeviceInfo { get; }

        protected override void OnViewChanged() {
            base.OnViewChanged();

            if (View == null)
                return;

            View.NombreGate = _device.Name;
        }
    }
}
