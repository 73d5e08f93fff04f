/*
 * Lets a view manage the SIP server's extensions and conference bridges (shown as groups). The
 * constructor subscribes to the server's change events, and each event reloads the matching list
 * into the view. On load the view receives extensions, groups and a DHCP warning flag. Adding or
 * removing an extension only marks the dialplan as stale, and the reset runs once when the view
 * closes. The event subscriptions are removed in OnFinalizing.
 */
using AoComponents.Model.Sip;
using AoComponents.Views;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Sip;
using System;
using System.Linq;
using System.Collections.Generic;

namespace AoComponents.Controllers
{
    public class ConfiguracionServicioSipController : BaseViewController<IConfiguracionServicioSipView>, IConfiguracionServicioSipController
    {
        private readonly ISipServer _sipServer;
        private readonly IDeviceControl _deviceControl;
        /// <summary>
        /// Set only by AddExtension and RemoveExtension, never cleared; group changes leave it
        /// untouched.
        /// </summary>
        private bool _resetDialplanNeeded;

        public ConfiguracionServicioSipController(ISipServer sipServer, IDeviceControl deviceControl)
        {
            _deviceControl = deviceControl;
            _sipServer = sipServer;

            // Subscribes to ExtensionsChanged and ConferenceBridgesChanged; the handlers read
            // View, so they refresh the lists only after the view exists.
            OnConfiguratorChanged();
        }

        public void AddExtension(string user, string password)
        {
            var ext = new Extension { User = user, Password = password };
            _sipServer.AddExtension(ext);
            _resetDialplanNeeded = true;
        }


        public void RemoveExtension(string user)
        {
            _sipServer.RemoveExtension(user);
            _resetDialplanNeeded = true;
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            LoadExtensionsIntoView();
            LoadGroupsIntoView();
            LoadCommonParamsIntoView();
        }

        private void LoadCommonParamsIntoView()
        {
            // The network settings come from the configurator of the device that hosts the SIP
            // server, looked up by its MAC.
            var netConfig = _deviceControl.GetConfiguratorForDevice(_sipServer.Device.MAC).Network;
            View.ShowDhcpWarning = netConfig.DHCP;
        }

        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            // One ResetDialplan call covers every extension added or removed while the view was
            // open.
            if (_resetDialplanNeeded) _sipServer.ResetDialplan();
        }

        protected override void OnFinalizing()
        {
            base.OnFinalizing();
            _sipServer.ExtensionsChanged -= SipServer_ExtensionsChanged;
            _sipServer.ConferenceBridgesChanged -= SipServer_ConferenceBridgesChanged;
        }

        private void LoadExtensionsIntoView()
        {
            View.Extensions = GetClientExtensions().ToArray();
        }

        private IEnumerable<ClientExtension> GetClientExtensions()
        {
            // Each extension is paired with the name of the player currently using it, or "-" when
            // none matches.
            return _sipServer.Extensions.Select(ex => new ClientExtension(ex, GetClientNameOrDefault(ex.User)));
        }

        private string GetClientNameOrDefault(string userName)
        {
            // Scans Player devices whose SIP state is Registered with this user name and takes the
            // first one's name; if none matches, the result is "-".
            return _deviceControl.Devices.Where(d => d.Type == DeviceType.Player)
                                         .Select(d => _deviceControl.GetGenericPlayerConfigurator(d.MAC))
                                         .Where(conf => conf.SipParameters.State == SipState.Registered)
                                         .Where(conf => conf.SipParameters.User == userName)
                                         .Select(conf => conf.Device)
                                         .FirstOrDefault()?.Name ?? "-";
        }

        private void LoadGroupsIntoView()
        {
            View.Groups = CreateExtensionGroups();
        }


        private Conference[] CreateExtensionGroups()
        {
            // Each bridge becomes a Conference carrying its name and its extension list.
            return _sipServer.ConferenceBridges.Select(cb => new Conference(cb.Name, cb.Extensions)).ToArray();
        }

        private void OnConfiguratorChanged()
        {
            _sipServer.ExtensionsChanged += SipServer_ExtensionsChanged;
            _sipServer.ConferenceBridgesChanged += SipServer_ConferenceBridgesChanged;
        }

        private void SipServer_ConferenceBridgesChanged(object sender, EventArgs e)
        {
            LoadGroupsIntoView();
        }
        private void SipServer_ExtensionsChanged(object sender, EventArgs e)
        {
            LoadExtensionsIntoView();
        }

        public void AddExtensionToGroup(string group, string extension)
        {
            _sipServer.AddExtensionToConferenceBridge(group, extension);
        }

        public void RemoveExtensionsFromGroup(string group, IEnumerable<string> extensionNames)
        {
            foreach (var ext in extensionNames)
            {
                _sipServer.RemoveExtensionFromConferenceBridge(group, ext);
            }
        }

        public void AddExtenionGroup(string name)
        {
            var bridge = new ConferenceBridge { Name = name };
            _sipServer.AddConferenceBridge(bridge);
        }

        public void RemoveExtensionGroup(string name)
        {
            _sipServer.RemoveConferenceBridge(name);
        }
    }
}
