/*
 * Represents one device row in a SIP assignment list, exposing observable name, IP, SIP server,
 * extension and state for binding. Its fields are filled at construction and refreshed by three
 * events: the device configurator reports SIP parameter changes and disconnection, and the device
 * control reports device state changes. Disconnection is forwarded as Disconnected with the item
 * as sender. Dispose detaches all three handlers, so each item must be disposed when its row is
 * removed.
 */
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using TelveRel;
using System;
using TelveRel.Extensions;
using Evbeto.AIP.Helpers;
using System.Linq;
using AoComponents.Views;

namespace AoComponents.Controllers.ListaAsignacionesSip
{
    public class AsignacionSipListItem : ObservableObject, IAsignacionSip, IDisposable
    {
        private readonly IDeviceControl _deviceControl;
        private readonly string _mac;
        private readonly IGenericPlayerConfigurator _configurator;
        private string _name, _ip, _sipServer, _extensionName;
        private SipState _state;

        public event EventHandler Disconnected;

        public AsignacionSipListItem(IDeviceControl deviceControl, string mac)
        {
            _mac = mac;
            _deviceControl = deviceControl;
            // All three subscriptions are removed in Dispose, and each hold this item alive until
            // then.
            _configurator = deviceControl.GetGenericPlayerConfigurator(_mac);
            _configurator.DeviceDisconnected += _configurator_DeviceDisconnected;
            _configurator.SipParametersChanged += _configurator_SipParametersChanged;
            _deviceControl.DeviceStateChanged += _deviceControl_DeviceStateChanged;

            // Both updates run once here so the properties have values before the first event
            // arrives.
            this.UpdateDeviceFields();
            this.UpdateSipFields();
        }

        private void _configurator_DeviceDisconnected(object sender, EventArgs e)
        {
            // The item is the sender: the list removes the row by it.
            Disconnected?.Invoke(this, e);
        }

        private void _configurator_SipParametersChanged(object sender, EventArgs e)
        {
            UpdateSipFields();
        }

        private void UpdateSipFields()
        {
            var sipParameters = this._configurator.SipParameters;
            // When SIP is disabled, the row shows "NONE", no extension, and a Disconnected state,
            // whatever the device reports.
            if (sipParameters.Enabled == false)
            {
                this.SipServer = "NONE";
                this.ExtensionName = "";
                this.State = SipState.Disconnected;
                return;
            }

            var serverIp = _configurator.SipParameters.IP;
            // Only devices flagged as SIP servers are searched, and the first one whose IP matches
            // the configured server IP is used.
            var server = _deviceControl.Devices
                         .Where(d => d.IsSipServer())
                         .FirstOrDefault(d => d.IP == serverIp);
            this.SipServer = server != null ? server.Name + " (" + serverIp + ")" : serverIp;

            this.ExtensionName = sipParameters.User;
            this.State = sipParameters.State;
        }

        private void UpdateDeviceFields()
        {
            // The device is looked up again by MAC on each update, so the name and IP reflect the
            // current device list.
            IDeviceStatus device = this._deviceControl.DeviceByMac(_mac);
            Name = device.Name;
            IP = device.IP;
        }

        private void _deviceControl_DeviceStateChanged(object sender, DeviceEventArgs e)
        {
            // The event covers every device, so changes for other MACs are ignored.
            if (e.Device.MAC != this._mac)
                return;

            this.UpdateDeviceFields();
        }

        public string Name
        {
            get { return _name; }
            private set { SetValue(ref _name, value, nameof(Name)); }
        }

        public string IP
        {
            get { return _ip; }
            set { SetValue(ref _ip, value, nameof(IP)); }
        }

        public string SipServer
        {
            get { return _sipServer; }
            set { SetValue(ref _sipServer, value, nameof(SipServer)); }
        }

        public string ExtensionName
        {
            get { return _extensionName; }
            set { SetValue(ref _extensionName, value, nameof(ExtensionName)); }
        }

        public SipState State
        {
            get { return _state; }
            private set
            {
                // Unchanged values raise no PropertyChanged, unlike the other setters, which go
                // through SetValue.
                if (_state == value)
                    return;

                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }

        public void EditarAsignacionSip()
        {
            var targetDevice = this._deviceControl.DeviceByMac(this._mac);
            var asignarSipController = new AsignarServidorSipController(_deviceControl, targetDevice);
            // The dialog edits the device directly; this row updates only when the configurator
            // reports a SIP parameter change.
            asignarSipController.ShowAsFormDialog<IAsignarServidorSipView>();
        }

        public void Dispose()
        {
            _configurator.DeviceDisconnected -= _configurator_DeviceDisconnected;
            _configurator.SipParametersChanged -= _configurator_SipParametersChanged;
            _deviceControl.DeviceStateChanged -= _deviceControl_DeviceStateChanged;
        }
    }
}
