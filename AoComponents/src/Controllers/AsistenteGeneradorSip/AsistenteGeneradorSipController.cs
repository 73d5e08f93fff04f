/*
 * Runs the SIP assignment wizard for one web server gate. When the view loads, it builds an item
 * for each player device, subscribes to the item events, validates every item and shows a DHCP
 * warning if the gate uses DHCP. Item_ValidateData adds wizard-level errors: an extension repeated
 * among rows or already present on the gate's SIP server. Item_DataChanged revalidates the other
 * rows and recomputes CanApply. After the user confirms, ApplyChanges links each selected item to
 * the gate's server, resets each affected dialplan once and closes the view.
 */
using AoComponents.Data;
using AoComponents.Helpers;
using AoComponents.Views.AsistenteGeneradorSip;
using TelveRel;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Sip;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Controllers.AsistenteGeneradorSip
{
    public class AsistenteGeneradorSipController : BaseViewController<IAsistenteGeneradorSipView>, IAsistenteGeneradorSipController, IHaveDisplayName
    {
        private readonly IDeviceControl _deviceControl;
        private readonly IWebserverConfigurator _gateConfigurator;
        /// <summary>
        /// Guards against re-entry: revalidating a row replaces its Errors, which raises
        /// DataChanged and calls Item_DataChanged again.
        /// </summary>
        private bool _revalidandoItems;

        public event EventHandler DisplayNameChanged;
        public string DisplayName
        {
            get { return ResourceManager.GetString("asistentegeneradorsip.displayname.text_x", _gateConfigurator.Device.Name); }
        }

        private AsignacionSipItemController[] ItemsInView
        {
            // Reads the items back from the view with an as-cast; if View.Items holds another
            // array type, this is null.
            get { return View.Items as AsignacionSipItemController[]; }
            set
            {
                View.Items = value;
                // Assigning the items recomputes CanApply at once.
                OnItemChanged();
            }
        }

        public AsistenteGeneradorSipController(IDeviceControl deviceControl, IWebserverConfigurator gate)
        {
            _deviceControl = deviceControl;
            _gateConfigurator = gate;
        }

        public void ApplyChanges()
        {
            // The query is deferred, so Selected is read again each time it is enumerated, in Any
            // and in the loop.
            var selectedItems = ItemsInView.Where(it => it.Selected);
            // The confirmation is asked only when some row is selected. The view closes either
            // way.
            if (selectedItems.Any() && AskUserToApply())
            {
                var changedSipServers = new List<ISipServer>();
                foreach (var item in selectedItems)
                {
                    var sipServerToRestart = item.LinkToSipServer(_gateConfigurator.SipServer);
                    changedSipServers.AddRange(sipServerToRestart);
                }
                // Distinct uses default equality to drop a server listed by several items, such as
                // the gate server returned by every link, so each dialplan resets once.
                foreach (var sipServer in changedSipServers.Distinct())
                {
                    sipServer.ResetDialplan();
                }
            }
            View.Close(true);
        }
        protected void OnDisplayNameChanged(EventArgs e)
        {
            DisplayNameChanged?.Invoke(this, e);
        }
        protected override void OnViewClosed()
        {
            base.OnViewClosed();
            foreach (var item in ItemsInView)
            {
                item.DataChanged -= Item_DataChanged;
                item.ValidateData -= Item_ValidateData;
            }
        }
        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();

            var players = _deviceControl.Devices
                .Where(d => d.Type == DeviceType.Player)
                .Select(d => _deviceControl.GetGenericPlayerConfigurator(d.MAC))
                .Select(configurator => new AsignacionSipItemController(_deviceControl, configurator))
                .ToArray();

            // Handlers are attached before the items are shown and validated, so the first
            // Validate pass already includes the duplicate and existing-extension checks.
            foreach (var item in players)
            {
                item.DataChanged += Item_DataChanged;
                item.ValidateData += Item_ValidateData;
            }
            ItemsInView = players;

            ItemsInView.ForEach(it => it.Validate());
            View.ShowDhcpWarning = _gateConfigurator.Network.DHCP;
        }
        private bool AskUserToApply()
        {
            var dialogService = ServiceLocator.Instancia().Resolve<IUserDialogService>();

            bool result;
            var askMessage = ResourceManager.GetString("asistentegeneradorsip.generar.ask.text");
            var askTitle = ResourceManager.GetString("asistentegeneradorsip.generar.ask.title");
            using (var dialogoAsk = dialogService.GetAskYesNoDialog(askTitle, askMessage))
            {
                dialogoAsk.Show();
                // Only an explicit true counts as consent; any other result means No.
                result = dialogoAsk.DialogResult == true;
            }
            return result;
        }
        private void Item_DataChanged(object sender, System.EventArgs e)
        {
            // Other rows are checked again, since their duplicate errors depend on this row.
            if (!_revalidandoItems)
            {
                _revalidandoItems = true;
                try
                {
                    // Each Validate raises DataChanged from that row, which re-enters here with
                    // the flag set and only refreshes CanApply.
                    foreach (var item in ItemsInView.Where(it => it != sender))
                        item.Validate();
                }
                finally
                {
                    _revalidandoItems = false;
                }
            }
            OnItemChanged();
        }
        private void Item_ValidateData(object sender, ValidateDataEventArgs e)
        {
            // Only extension validation gets the wizard-level checks.
            if (e.ValidationField != nameof(AsignacionSipItemController.Extension))
                return;

            var currentItem = (AsignacionSipItemController)sender;

            // Uses exact string equality, so extensions that differ only in case are not
            // duplicates.
            var extensionRepetida = ItemsInView
                .Where(it => it != currentItem)
                .Any(it => it.Extension == currentItem.Extension);
            e.Errors.AddErrorIf(extensionRepetida, nameof(AsignacionSipItemController.Extension), ResourceManager.GetString("asistentegeneradorsip.extensionusada.error"));

            // Compares against the extensions already defined on the gate's server, using the same
            // exact equality.
            var extensionExistente = _gateConfigurator.SipServer.Extensions.Any(ex => ex.User == currentItem.Extension);
            e.Errors.AddErrorIf(extensionExistente, nameof(AsignacionSipItemController.Extension), ResourceManager.GetString("asistentegeneradorsip.extensionyaasignada.error"));
        }
        private void OnItemChanged()
        {
            // With no row selected, All returns true, so the user can apply. ApplyChanges then
            // just closes the view.
            View.CanApply = ItemsInView.Where(it => it.Selected)
                                       .All(it => it.Errors.Count == 0);
        }
    }
}
