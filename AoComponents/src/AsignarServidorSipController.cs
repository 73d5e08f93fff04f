/*
 * Drives a dialog that assigns the SIP client of one device to an extension on the SIP server of a
 * WebServer device, or removes that assignment. On load it lists one entry per WebServer SIP
 * server, plus a custom entry for a current address not among them, plus a none entry, and fills
 * the user and password from the client's SIP parameters. RefrescarCambios validates edits.
 * AceptarCambios asks for confirmation and then changes credentials, moves the client to another
 * server, or unlinks it. Each server touched is queued for one dial plan reset at finalization.
 * Disconnect events close the view or prune the list.
 */
using AoComponents.Controllers;
using AoComponents.Data;
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Services.Sip;
using Evbeto.AIP.Sip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents
{
    namespace Controllers
    {
        public class AsignarServidorSipController :
            BaseViewController<IAsignarServidorSipView>,
            IAsignarServidorSipController,
            IHaveDisplayName
        {
            /// <summary>
            /// Performs the link, unlink and lookup operations on the client configurator, and its
            /// Client is the source of the current SIP parameters read throughout.
            /// </summary>
            private readonly SipAssignmentHelper _assignator;
            private readonly IGenericPlayerConfigurator _configurator;
            private readonly IDeviceControl _deviceControl;
            /// <summary>
            /// Servers whose extensions changed; it can hold the same server more than once, which
            /// OnFinalizing collapses with Distinct.
            /// </summary>
            private readonly List<ISipServer> _resetDialplanQueue = new List<ISipServer>();

            /// <summary>
            /// True while OnViewLoaded writes to the view, so RefrescarCambios returns early
            /// instead of validating half-filled values.
            /// </summary>
            private bool _loadingDataInView;

            public AsignarServidorSipController(
                IDeviceControl deviceControl,
                IDevice device)
            {
                _deviceControl = deviceControl;
                // The same configurator for the device's MAC serves both the helper and the direct
                // reads of SipParameters and DeviceDisconnected.
                var configurator = _deviceControl.GetGenericPlayerConfigurator(device.MAC);
                _assignator = new SipAssignmentHelper(configurator);
                _configurator = configurator;
            }

            /// <summary>
            /// Rebuilt on every access: each device of type WebServer in the current device list
            /// yields its configurator's SipServer, so the result follows the live device list.
            /// </summary>
            public IEnumerable<ISipServer> AipSipServers =>
                _deviceControl.Devices
                    .Where(d => d.Type == DeviceType.WebServer)
                    .Select(d => _deviceControl.GetWebserverConfigurator(d.MAC).SipServer);

            public string DisplayName => ResourceManager.GetString("assignsipserver.title");

            public event EventHandler DisplayNameChanged;

            /// <summary>
            /// Null if the selection is not a BindableSipServer; callers dereference it directly,
            /// so the view must hold one of the entries built by EnumerateBindableServers.
            /// </summary>
            private BindableSipServer SelectedServerInView => View.SelectedServer as BindableSipServer;

            public void AbrirConfiguracionDispositivo()
            {
                var message = new AoComponents.Model.EventAggregator.DeviceDialogRequest
                {
                    Device = _configurator.Device,
                    Dialog = AoComponents.Model.EventAggregator.DeviceDialog.Configuration
                };

                // The request is delayed 100 ms and continued on the captured synchronization
                // context, so it is published on the UI thread after View.Close below has run.
                Task
                    .Delay(100)
                    .ContinueWith(_ => ServiceLocator.Instancia().Resolve<IEventAggregator>().Publish(message), TaskScheduler.FromCurrentSynchronizationContext());

                View.Close();
            }

            public void AceptarCambios()
            {
                // Nothing is written and the view stays open when address, user and password all
                // match the client's current parameters.
                if (!HasDataChanged())
                {
                    return;
                }

                // If the client already uses the selected server, only the credentials change.
                // Another AIP server means a move, the none entry disables the client, and a
                // changed custom entry throws.
                if (SelectedServerInView.IsAipDevice)
                {
                    if (_configurator.SipParameters.IP == SelectedServerInView.Address)
                    {
                        ChangeExtensionForSameServer();
                    }
                    else
                    {
                        LinkClientToNewServer();
                    }
                }
                else if (SelectedServerInView.IsNone)
                {
                    UnlinkClientFromCurrentServer();
                }
                else
                {
                    throw new NotSupportedException("Controller cannot set extension for custom server");
                }

                // Also reached when the user answers no, because the helper methods return
                // silently in that case.
                View.Close(true);
            }

            public void RefrescarCambios()
            {
                if (_loadingDataInView)
                {
                    return;
                }

                // Only AIP entries accept user input, so only they are checked. The user must be a
                // valid name and must not already exist on a different server. The password must
                // be non-empty and match its repeat.
                if (SelectedServerInView.IsAipDevice)
                {
                    // Validar el formulario de configuración si el servidor es un AIP
                    View.Errors
                        = new ErrorsBuilder()
                            .AddErrorIf(!ExtensionValidator.IsValidUserName(View.User), "User", ResourceManager.GetString("assignsipserver.invalidextensionname.error"))
                            .AddErrorIf(!IsServerAndExtensionValid(View.SelectedServer as BindableSipServer, View.User), "User", ResourceManager.GetString("assignsipserver.extensionexists.error"))
                            .AddErrorIf(string.IsNullOrEmpty(View.Password), "Password", ResourceManager.GetString("assignsipserver.emptypassword.error"))
                            .AddErrorIf(View.Password != View.PasswordRepeat, "Password", ResourceManager.GetString("opcionesfrm.error.passwordnocoincide.text"))
                            .Errors;
                }
                else
                {
                    View.Errors = ErrorsBuilder.EmptyErrors;
                }

                // The hint text and the enabled state of extension input follow the current
                // selection after every refresh.
                RefreshOptionsInView();
            }

            protected void OnDisplayNameChanged(EventArgs e)
            {
                DisplayNameChanged?.Invoke(this, e);
            }

            protected override void OnFinalizing()
            {
                base.OnFinalizing();

                // Both handlers attached at the end of OnViewLoaded are detached here, so a
                // disconnect after finalization no longer touches the view.
                _configurator.DeviceDisconnected -= _configurator_DeviceDisconnected;
                _deviceControl.DeviceDisconnected -= _deviceControl_DeviceDisconnected;

                // Actualizar el dial plan tras salir de la configuración con los servidores afectados
                foreach (var server in _resetDialplanQueue.Distinct())
                {
                    // ChangeExtensionForSameServer can queue one server twice, once on unlink and
                    // once on link; Distinct keeps this to a single reset per server.
                    server.ResetDialplan();
                }
            }

            protected override void OnViewLoaded()
            {
                base.OnViewLoaded();

                // Inicializar datos de la vista
                _loadingDataInView = true;

                // Materialized once, so the view and the selection lookup below share the same
                // entry instances and AipSipServers is enumerated a fixed number of times.
                var bindableServers = EnumerateBindableServers().ToArray();
                // Matches on the client's current IP. It yields null when no entry has that
                // address and throws if two entries share it.
                var selectedSipServer = bindableServers.Cast<BindableSipServer>().SingleOrDefault(ss => ss.Address == _assignator.Client.SipParameters.IP);

                View.Servers = bindableServers;
                View.SelectedServer = selectedSipServer;

                // A disabled client shows empty credentials, whatever its parameters still hold.
                if (_assignator.Client.SipParameters.Enabled)
                {
                    var sipParameters = _assignator.Client.SipParameters;

                    View.User = sipParameters.User;
                    View.Password = sipParameters.Password;
                    View.PasswordRepeat = sipParameters.Password;
                }
                else
                {
                    View.User = "";
                    View.Password = "";
                    View.PasswordRepeat = "";
                }

                RefreshOptionsInView();

                // Cleared before the handlers are attached, so later user edits are validated
                // again.
                _loadingDataInView = false;

                // Añadir manejo de eventos

                _configurator.DeviceDisconnected += _configurator_DeviceDisconnected;
                _deviceControl.DeviceDisconnected += _deviceControl_DeviceDisconnected;
            }

            private void _configurator_DeviceDisconnected(object sender, EventArgs e)
            {
                // Losing the client device ends the dialog; another device disconnecting only
                // prunes the server list.
                NotifyDeviceDisconnectionAndExit();
            }

            private void _deviceControl_DeviceDisconnected(object sender, DeviceEventArgs e)
            {
                TryRemoveDeviceSipServerFromView(e.Device);
            }

            private bool AskUserIfApplyChanges(string changesInfo)
            {
                var dialogService = ServiceLocator.Instancia().Resolve<IUserDialogService>();
                var dialogTitle = ResourceManager.GetString("assignsipserver.askuser.applychanges.title");

                using (var ask = dialogService.GetAskYesNoDialog(dialogTitle, changesInfo))
                {
                    ask.Show();
                    // DialogResult is nullable, so only an explicit true counts as consent; any
                    // other way of closing the dialog is treated as no.
                    return ask.DialogResult == true;
                };
            }

            private void ChangeExtensionForSameServer()
            {
                var message = ResourceManager.GetString("assignsipserver.userdialog.askchangecredentials");
                if (!AskUserIfApplyChanges(message))
                {
                    return;
                }

                // The old extension is removed before the new one is linked; this is why
                // IsServerAndExtensionValid can skip the duplicate-user check for the current
                // server.
                TryUnlinkCurrentSipServer();

                var newExtension = new Extension()
                {
                    User = View.User,
                    Password = View.Password
                };

                var destServer = SelectedServerInView.SipServer;

                _assignator.LinkExtensionToServer(destServer, newExtension);
                _resetDialplanQueue.Add(destServer);
            }

            /// <summary>
            /// Yields AIP servers first, then at most one custom entry, then the none entry last.
            /// The custom entry appears only when the client is enabled and its IP matches no AIP
            /// server address.
            /// </summary>
            private IEnumerable<BindableSipServer> EnumerateBindableServers()
            {
                foreach (var s in AipSipServers)
                {
                    yield return BindableSipServer.ForDevice(s);
                }

                var sipparameters = _assignator.Client.SipParameters;

                // All returns true on an empty sequence, so with no WebServer devices an enabled
                // client's IP always becomes the custom entry.
                var currentSipServerNotInDeviceList =
                    AipSipServers.All(ss => ss.Address != sipparameters.IP);

                if (sipparameters.Enabled && currentSipServerNotInDeviceList)
                {
                    yield return BindableSipServer.CreateCustom(sipparameters.IP);
                }

                yield return BindableSipServer.CreateNone();
            }

            private bool HasDataChanged()
            {
                var sipParameters = _assignator.Client.SipParameters;

                // Compares the selected address rather than a server object, so picking another
                // AIP server with the same credentials still counts as a change when its address
                // differs.
                return sipParameters.IP != SelectedServerInView.Address
                    || sipParameters.User != View.User
                    || sipParameters.Password != View.Password;
            }

            /// <summary>
            /// Non-AIP entries and the client's current server always pass. For any other AIP
            /// server the user must not already exist; for example, user 101 fails if that server
            /// already lists an extension 101.
            /// </summary>
            private bool IsServerAndExtensionValid(BindableSipServer sipServer, string sipUser)
            {
                if (!sipServer.IsAipDevice)
                {
                    // Solo es válido si no consideramos candidatos a "posibles servidores"
                    // los elementos que no sean dispositivos AIP
                    return true;
                }

                if (sipServer.Address == _assignator.Client.SipParameters.IP)
                {
                    // Solo modificación de la contraseña, por lo que el
                    // usuario ha de ser necesariamente válido
                    return true;
                }

                var result = sipServer.SipServer.Extensions.Any(ex => ex.User == sipUser) == false;

                return result;
            }

            private void LinkClientToNewServer()
            {
                var message = ((BindableSipServer)(object)View.SelectedServer).IsCustom
                    ? ResourceManager.GetString("assignsipserver.askregistersipserver.fromcustom")
                    : ResourceManager.GetString("assignsipserver.askregistersipserver.fromanother");

                if (!AskUserIfApplyChanges(message))
                {
                    return;
                }

                // The client leaves its current server, or has its SIP settings cleared if it is
                // not on any listed AIP server. It is then linked to the new server, and both
                // servers are queued for a reset.
                TryUnlinkCurrentSipServer();

                var newExtension = new Extension()
                {
                    User = View.User,
                    Password = View.Password
                };

                var newServer = SelectedServerInView.SipServer;

                _assignator.LinkExtensionToServer(newServer, newExtension);
                _resetDialplanQueue.Add(newServer);
            }

            /// <summary>
            /// Shows the message under the dialog title and closes with false, the same result used
            /// when no AIP server remains.
            /// </summary>
            private void NotifyDeviceDisconnectionAndExit()
            {
                var message = ResourceManager.GetString("common.dispositivo.desconectado");

                ServiceLocator
                    .Instancia()
                    .Resolve<IUserDialogService>()
                    .ShowAsteriskMessage(DisplayName, message);

                View.Close(false);
            }

            private void RefreshOptionsInView()
            {
                View.SelectionUserHintText = SelectUserHintForCurrentSelection();
                // Only AIP entries enable extension input, matching the entries that
                // RefrescarCambios validates.
                View.ExtensionInputEnabled = SelectedServerInView.IsAipDevice;
            }

            private string SelectUserHintForCurrentSelection()
            {
                // Later checks override earlier ones. The default is the no-server hint, then the
                // custom hint, then an AIP hint that depends on whether the address equals the
                // client's current IP.
                var resourceStringId = "assignsipserver.noaipsipserver.info";

                if (SelectedServerInView.IsCustom)
                {
                    resourceStringId = "assignsipserver.currentcustomserver.info";
                }

                if (SelectedServerInView.IsAipDevice)
                {
                    // Servidor Sip de un dispositivo AIP
                    if (SelectedServerInView.Address == _assignator.Client.SipParameters.IP)
                        resourceStringId = "assignsipserver.currentaipsipserver.info";
                    else
                        resourceStringId = "assignsipserver.aipsipserver.info";
                }

                return ResourceManager.GetString(resourceStringId);
            }

            private void TryRemoveDeviceSipServerFromView(IDevice device)
            {
                var serversInView = View.Servers.Cast<BindableSipServer>();
                // Keeps every non-AIP entry and every AIP entry whose server belongs to a device
                // with a different MAC.
                var remainingServers = serversInView.Where(ss => !ss.IsAipDevice || ss.SipServer.Device.MAC != device.MAC).ToArray();

                // Equal counts mean the disconnected device had no server in the list.
                if (remainingServers.Length == View.Servers.Length)
                {
                    // Los servidores son los mismos, nada que revisar
                    return;
                }

                View.Servers = remainingServers;

                // With no AIP server left nothing can be assigned, so the user is told and the
                // view closes.
                if (!remainingServers.Any(ss => ss.IsAipDevice))
                {
                    ServiceLocator
                        .Instancia()
                        .Resolve<IUserDialogService>()
                        .ShowAsteriskMessage(DisplayName, ResourceManager.GetString("assignsipserver.nosipserverfound.text"));

                    View.Close(false);
                }
            }

            private void TryUnlinkCurrentSipServer()
            {
                // When the helper finds no current server among the AIP servers, the client's SIP
                // settings are cleared instead; only a found server is queued for a dial plan
                // reset.
                var currentSipServer
                    = _assignator.FindSipServer(AipSipServers);

                if (currentSipServer != null)
                {
                    _assignator.UnlinkExtensionFromServer(currentSipServer);
                    _resetDialplanQueue.Add(currentSipServer);
                }
                else
                {
                    _assignator.ClearSipClient();
                }
            }

            private void UnlinkClientFromCurrentServer()
            {
                var message = ResourceManager.GetString("assignsipserver.askdisablesipclient");
                if (!AskUserIfApplyChanges(message))
                {
                    return;
                }

                TryUnlinkCurrentSipServer();
            }

            /// <summary>
            /// A list entry whose Value is the server address. An AIP entry also carries its
            /// ISipServer, a custom entry carries only an address, and the none entry has an empty
            /// address, which IsNone and IsCustom test.
            /// </summary>
            private class BindableSipServer : BindableValue<string>
            {
                public string Address => Value;

                public bool IsAipDevice { get; set; }

                public bool IsCustom => !string.IsNullOrEmpty(Value) && !IsAipDevice;

                public bool IsNone => string.IsNullOrEmpty(Value);

                public ISipServer SipServer { get; set; }

                private static TelveRel.Localization.IStringResources StringResources
                    => IocContainer.Current.Resolve<TelveRel.Localization.IStringResources>();

                public static BindableSipServer CreateCustom(string ip)
                {
                    return new BindableSipServer()
                    {
                        Text = StringResources.GetString("assignsipserver.customsipserver.text"),
                        Value = ip,
                        IsAipDevice = false
                    };
                }

                public static BindableSipServer CreateNone()
                {
                    return new BindableSipServer()
                    {
                        Text = StringResources.GetString("common.ninguno"),
                        Value = "",
                        IsAipDevice = false
                    };
                }

                public static BindableSipServer ForDevice(ISipServer deviceServer)
                {
                    return new BindableSipServer()
                    {
                        Text = deviceServer.Device.Name,
                        Value = deviceServer.Address,
                        IsAipDevice = true,
                        SipServer = deviceServer
                    };
                }

                public override string ToString()
                {
                    // The none entry shows only its text; every other entry appends its address in
                    // parentheses after the text.
                    if (string.IsNullOrEmpty(Value))
                    {
                        return Text;
                    }

                    return Text + " (" + Value + ")";
                }
            }
        }
    }
}
