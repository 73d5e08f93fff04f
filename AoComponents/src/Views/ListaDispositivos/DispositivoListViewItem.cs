/*
 * Presents one device as a ListView row whose cells are found by column key rather than by
 * position. The eleven cells live in _innerSubitems. Setting Device rewrites their texts through
 * SetField, rebuilds the addons options kept in the addons cell's Tag and recomputes the row
 * colour, while CurrentTime and Highlighted refresh only their own parts. SetColumnOrder rebuilds
 * the visible SubItems to follow the headers' DisplayIndex. UpdateTransaction brackets a batch of
 * changes with BeginUpdate and a final reorder plus EndUpdate, so it needs the item to already be
 * in a ListView.
 */
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Services;
using AoComponents.Views.ListaDispositivos.Rendering;
using TelveRel.Disposables;
using TelveRel.Localization;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views.ListaDispositivos
{
    public class DispositivoListViewItem : ListViewItem, IDisposable
    {
        /// <summary>
        /// Column keys are used both as subitem Names and as ColumnHeader Names; SetColumnOrder
        /// matches headers to cells only through these strings.
        /// </summary>
        public const string AddonsColumnKey = "addons";

        public const string CurrentTimeColumnKey = "current_datetime";

        public const string DeviceNameColumnKey = "name";

        public const string DeviceTypeColumnKey = "device_type";

        public const string IpColumnKey = "ip";

        public const string MacColumnKey = "mac";

        public const string ModelNameColumnKey = "model";

        public const string StreamNameColumnKey = "stream_name";

        public const string StreamSourceColumnKey = "stream_source";

        public const string StreamTypeColumnKey = "stream_type";

        public const string VolumeColumnKey = "volume";

        /// <summary>
        /// Cells by column key. This map stays fixed while base.SubItems is reordered, so reads and
        /// writes never depend on which column is shown where.
        /// </summary>
        private readonly IDictionary<string, ListViewItem.ListViewSubItem> _innerSubitems;

        private readonly IStringResources _stringResources;

        private Evbeto.AIP.IServer _localServer;

        private AoComponents.Model.Dispositivo _device;

        private DateTime? _currentTime;
        private IRepositorioDispositivos _repositorioDispositivos;
        private IDeviceControl _deviceControl;

        private bool _highlighted = false;

        public DispositivoListViewItem(
            IRepositorioDispositivos repositorioDispositivos, IDeviceControl deviceControl,
            IServer localServer, IStringResources stringResources
            ) {
            _stringResources = stringResources;
            _repositorioDispositivos = repositorioDispositivos;
            _localServer = localServer;
            _deviceControl = deviceControl;
            ListViewItem.ListViewSubItem[] listviewSubitems = new ListViewItem.ListViewSubItem[]
            {
                CreateSubItem(DeviceNameColumnKey),
                CreateSubItem(IpColumnKey),
                CreateSubItem(MacColumnKey),
                CreateSubItem(StreamNameColumnKey),
                CreateSubItem(DeviceTypeColumnKey),
                CreateSubItem(VolumeColumnKey),
                CreateSubItem(StreamTypeColumnKey),
                CreateSubItem(StreamSourceColumnKey),
                CreateSubItem(AddonsColumnKey),
                CreateSubItem(ModelNameColumnKey),
                CreateSubItem(CurrentTimeColumnKey)
            };
            // Keyed by each subitem's Name, which is its column key; ToDictionary throws on a
            // repeated key.
            _innerSubitems = listviewSubitems.ToDictionary((ListViewItem.ListViewSubItem kv) => kv.Name, (ListViewItem.ListViewSubItem kv) => kv);
            // The display order set here is provisional; SetColumnOrder replaces it with the
            // headers' order.
            base.SubItems.AddRange(_innerSubitems.Values.ToArray());
            // Starts from the empty device so every cell text, the addons options and the colour
            // are filled in by OnDeviceChanged before first use.
            Device = Model.Dispositivo.Vacio;
        }

        /// <summary>
        /// Stored in the addons cell's Tag, where the renderer reads it back through this property.
        /// </summary>
        public AddonsRenderOptions Addons {
            get {
                return _innerSubitems[AddonsColumnKey].Tag as AddonsRenderOptions;
            }
            private set {
                _innerSubitems[AddonsColumnKey].Tag = value;
            }
        }

        public DateTime? CurrentTime {
            get {
                return _currentTime;
            }
            set {
                // Equal values, including both null, return early, so the cell is rewritten only
                // on a real change.
                if (this._currentTime == value) {
                    return;
                }
                _currentTime = value;
                OnCurrentTimeChanged();
            }
        }

        private void OnCurrentTimeChanged() {
            if (_currentTime.HasValue) {
                // G gives the current culture's general date with long time pattern.
                SetField(CurrentTimeColumnKey, string.Format("{0:G}", _currentTime.Value));
            } else {
                SetField(CurrentTimeColumnKey, "");
            }

        }

        /// <summary>
        /// Unlike CurrentTime, this setter has no equality check: assigning the same device again
        /// still refreshes every cell, the addons options and the colour.
        /// </summary>
        public AoComponents.Model.Dispositivo Device {
            get { return _device; }
            set {
                _device = value;
                OnDeviceChanged();
            }
        }

        public bool Highlighted {
            get { return _highlighted; }
            set {
                if (_highlighted != value) {
                    _highlighted = value;
                    OnHighligtedChanged();
                }
            }
        }

        /// <summary>
        /// Precedence in ColorPorEstado is highlighted beige, then pale orange for a disconnected
        /// device, then the list colour. OnDeviceChanged also calls this, so a change in connection
        /// state recolours the row.
        /// </summary>
        private void OnHighligtedChanged() {
            // ColorPorEstado reads ListView.BackColor when not highlighted, or an empty colour
            // while the item is in no list. The row is drawn with its cells' colour.
            base.BackColor = this.BackColor = ColorPorEstado(_device);
            foreach (var subitem in _innerSubitems.Values) subitem.BackColor = BackColor;
            // Repaints the owner-drawn cells; skipped when the item is in no list.
            base.ListView?.Invalidate();
        }

        public string DeviceName {
            get { return _device.Name; }
        }

        public Evbeto.AIP.DeviceType DeviceType {
            get { return _device.Type; }
        }

        public string IP {
            get { return _device.IP; }
        }

        public string MAC {
            get { return _device.MAC; }
        }

        public string ModelName {
            get { return _device.ModelName; }
        }

        public string StreamName {
            get { return GetField(StreamNameColumnKey); }
        }

        public string StreamSource {
            get { return GetField(StreamSourceColumnKey); }
        }

        public Evbeto.AIP.StreamType StreamType {
            // A device with no stream reports Unknown rather than null.
            get { return _device.Canal?.Tipo ?? StreamType.Unknown; }
        }

        /// <summary>
        /// Hides ListViewItem.Text. SetColumnOrder sets it to the first shown cell's text, and the
        /// renderer draws the name cell from it.
        /// </summary>
        public new string Text { get; private set; }

        /// <summary>
        /// Hides the base BackColor and keeps the state colour, so SetColumnOrder can write it back
        /// to the base item.
        /// </summary>
        public Color BackColor { get; private set; }

        public string Volume
        {
            get
            { return GetField(VolumeColumnKey); }
            private set {
                SetField(VolumeColumnKey, value);
            }
        }

        public UserControl DetailsView { get; set; }

        /// <summary>
        /// Example: headers ip (DisplayIndex 0), name (1) and one with an unknown Name. Only ip and
        /// name match, so ip's text becomes Text and base.SubItems is rebuilt from the remaining
        /// cell, name. First throws if no header Name matches a column key.
        /// </summary>
        public void SetColumnOrder(ListView.ColumnHeaderCollection headerCollection) {
            var subitemsOrdered = headerCollection
                .Cast<ColumnHeader>()
                .OrderBy(header => header.DisplayIndex)
                .Where((ColumnHeader header) => _innerSubitems.ContainsKey(header.Name))
                .Select((ColumnHeader header) => _innerSubitems[header.Name]);
            this.Text = subitemsOrdered.First().Text;
            base.SubItems.Clear();
            base.SubItems.AddRange(subitemsOrdered.Skip(1).ToArray());
            // Reapplies the colour from ColorPorEstado, kept in the hiding BackColor property,
            // after the subitems were replaced.
            base.BackColor = BackColor;
        }

        /// <summary>
        /// ListView must be non-null. The action given to the returned Disposable reorders the
        /// cells against the current columns before EndUpdate, pairing with the BeginUpdate here.
        /// </summary>
        public IDisposable UpdateTransaction() {
            ListView.BeginUpdate();
            return new Disposable(() => {
                SetColumnOrder(ListView.Columns);
                ListView.EndUpdate();
            });
        }

        private static ListViewItem.ListViewSubItem CreateSubItem(string name) {
            return new ListViewItem.ListViewSubItem() { Name = name };
        }

        private string GetField(string name) {
            // Reads from the inner dictionary, so the value is found whatever the current column
            // order.
            return _innerSubitems[name].Text;
        }

        /// <summary>
        /// Refreshes every cell from _device, then the addons options, then the colour, which also
        /// depends on IsConnected.
        /// </summary>
        private void OnDeviceChanged() {
            SetField(DeviceNameColumnKey, _device.Name);
            SetField(DeviceTypeColumnKey, TextoParaSubitemTipoDispositivo(_device.Type));
            SetField(ModelNameColumnKey, _device.ModelName);
            SetField(IpColumnKey, _device.IP);
            // A null or empty MAC leaves the cell blank instead of being passed to FormatMAC.
            SetField(MacColumnKey, string.IsNullOrEmpty(_device.MAC) ? "" : NetworkHelper.FormatMAC(_device.MAC, "-"));
            SetField(StreamNameColumnKey, TextoParaSubitemCanal(_device));
            SetField(StreamSourceColumnKey, TextoParaSubitemFuente(_device));
            SetField(StreamTypeColumnKey, TextoParaSubitemTipoCanal(_device));
            SetField(VolumeColumnKey, TextoParaSubitemVolume(_device));
            Addons = CreateAddonOptions(_device);
            OnHighligtedChanged();
        }

        /// <summary>
        /// Example: a connected Player with Volumen 75 shows "75 %", and an SPL whose measured
        /// level is 63.6 shows "64 dB". A disconnected device, or any other type, shows nothing.
        /// </summary>
        private string TextoParaSubitemVolume(AoComponents.Model.Dispositivo device) {
            if (!device.IsConnected) {
                return "";
            }
            Evbeto.AIP.DeviceType type = device.Type;
            switch (type) {
                case DeviceType.AmplifiedPlayer:
                case DeviceType.Player:
                    return $"{device.Volumen} %";
                // SPL rows show the measured sound level from the SPL repository instead of a
                // volume percentage.
                case DeviceType.SPL: {
                        // The SPL repository is resolved through the service locator on each call
                        // and searched by this device's MAC.
                        Evbeto.AIP.ISPLDevice spl = ServiceLocator.Instance.Resolve<Evbeto.AIP.ISPLDeviceRepository>().DeviceByMac(device.MAC);
                        if (spl == null) {
                            return "SPL NOT FOUND";
                        }
                        return $"{spl.Measure.Level:#0} dB";
                    }
                default:
                    return "";
            }
        }

        private void SetField(string name, string value) {
            // Writes only on change, which skips redundant subitem updates when OnDeviceChanged
            // rewrites all cells.
            if (_innerSubitems[name].Text != value) {
                this._innerSubitems[name].Text = value;
            }
        }

        private string TextoParaSubitemCanal(Model.Dispositivo dispositivo) {
            // Notice (instant message) streams are left out of the stream name column.
            if (dispositivo.EscuchandoStream && dispositivo.Canal.Tipo != Evbeto.AIP.StreamType.InstantMessage) {
                return dispositivo.Canal.Nombre;
            }
            return string.Empty;
        }

        private string TextoParaSubitemTipoDispositivo(Evbeto.AIP.DeviceType type) {
            if (type != Evbeto.AIP.DeviceType.Unknown) {
                return _stringResources.GetStringEnum(type);
            }
            return _stringResources.GetString("common.desconocido");
        }

        private string TextoParaSubitemTipoCanal(Model.Dispositivo dispositivo) {
            // Blank while not listening, or when the device is itself the stream's source.
            if (dispositivo.EscuchandoStream && !dispositivo.IsStreamSource()) {
                return _stringResources.GetStringEnum(dispositivo.Canal.Tipo);
            }
            return string.Empty;
        }

        /// <summary>
        /// Source text, in order: blank for Event streams; the local server's network name when the
        /// stream comes from its MAC; the name of a known device with the generating MAC; otherwise
        /// that MAC formatted by NetworkHelper.
        /// </summary>
        private string TextoParaSubitemFuente(Model.Dispositivo dispositivo) {
            if (dispositivo.EscuchandoStream && !dispositivo.IsStreamSource()) {
                if (dispositivo.Canal.Tipo == Evbeto.AIP.StreamType.Event) {
                    return string.Empty;
                }
                if (dispositivo.Canal.MacGeneradora == _localServer.LocalMAC) {
                    return _localServer.NetworkName;
                }
                Model.Dispositivo dispositivo2 = _repositorioDispositivos.DispositivoByMac(dispositivo.Canal.MacGeneradora);
                if (dispositivo2 != null) {
                    return dispositivo2.Name;
                }
                return NetworkHelper.FormatMAC(dispositivo.Canal.MacGeneradora);
            }
            return string.Empty;
        }

        private Color ColorPorEstado(Model.Dispositivo dispositivo) {
            if (Highlighted) {
                return System.Drawing.Color.Beige;
            } else if (!dispositivo.IsConnected) {
                return System.Windows.Forms.ControlPaint.LightLight(System.Drawing.Color.Orange);
            }
            return ListView?.BackColor ?? Color.Empty;
        }

        /// <summary>
        /// Computed once, on first use, and shared by all items, so local networks that appear
        /// later are not seen.
        /// </summary>
        private static Lazy<IPv4Network[]> LocalNetworks = new Lazy<IPv4Network[]>(() => {
            return IPv4Network.GetAllLocalNetworks().ToArray();
        });

        /// <summary>
        /// Disposes only DetailsView; the cells and the services passed in are left alone.
        /// </summary>
        public void Dispose() {
            DetailsView?.Dispose();
        }

        /// <summary>
        /// status is null when device control does not know the MAC. Multicast issues then read
        /// false, and the button colour and storage checks are skipped.
        /// </summary>
        private AddonsRenderOptions CreateAddonOptions(Model.Dispositivo dispositivo) {
            IDeviceStatus status = _deviceControl.DeviceByMac(dispositivo.MAC);
            AddonsRenderOptions addonRenderOptions = new AddonsRenderOptions {
                NotInSamePCSubnet = false
            };
            bool sameSubnet = true;

            // A device with no CIDR is treated as inside the PC's subnet; otherwise it counts as
            // local when any local network shares its subnet.
            if (!string.IsNullOrEmpty(dispositivo.CIDR)) {
                var deviceNetwork = IPv4Network.Parse(dispositivo.CIDR);
                sameSubnet = LocalNetworks.Value.Any((IPv4Network subnet) => subnet.SameSubnet(deviceNetwork));
            }
            addonRenderOptions.NotInSamePCSubnet = !sameSubnet;
            addonRenderOptions.HasMulticastIssues = status?.HasMulticastIssues ?? false;

            // SIP state and SPL link are filled only for the Player type. For other types both
            // stay null and the renderer draws no icon for them.
            if (dispositivo.Type == DeviceType.Player) {
                ISipParameters sipParameters = GetSipParameters(dispositivo);
                if (sipParameters != null && sipParameters.Enabled)
                    addonRenderOptions.CurrentSipState = sipParameters.State;
                IAutoVolumeParameters autoVolumeParameters = GetSPLLink(dispositivo);
                // IsSplConnected is true when device control knows the linked SPL MAC; it stays
                // null when there is no link.
                if (autoVolumeParameters != null)
                    addonRenderOptions.IsSplConnected = _deviceControl.DeviceByMac(autoVolumeParameters.SPLDeviceMAC) != null;
            }
            
            // The button colour needs a configurable device whose configurator supports ButtonRGB;
            // otherwise it stays null and no colour dot is drawn.
            if (status != null && status.CanBeConfigured()) {
                IConfigurator configurator = _deviceControl.GetConfiguratorForDevice(status.MAC);
                if (configurator != null) {
                    if (configurator.HasSupport(DeviceFeatures.ButtonRGB)) {
                        addonRenderOptions.ButtonOnOffColor = configurator.ButtonOnOffColor;
                    }
                }
            }

            if (status != null && status.HasFilesystem()) {
                IDeviceFileSystem fileSystem = _deviceControl.DeviceFileSystem(dispositivo.MAC);
                addonRenderOptions.HasStorageIssues = !fileSystem.IsInternalMemoryOk;
            }
            return addonRenderOptions;
        }

        /// <summary>
        /// Returns null when the device has no SIP support or device control throws
        /// DeviceNotFoundException for its MAC.
        /// </summary>
        private ISipParameters GetSipParameters(IDevice device) {
            if (!device.HasSipSupport()) {
                return null;
            }
            try {
                return ((ISipClient)(IGenericPlayerConfigurator)_deviceControl.GetConfiguratorForDevice(device.MAC)).SipParameters;
            } catch (DeviceNotFoundException) {
                return null;
            }
        }

        /// <summary>
        /// Same pattern for the auto-volume link: null without SPL link capability or when the
        /// device is not found.
        /// </summary>
        private IAutoVolumeParameters GetSPLLink(IDevice device) {
            if (!device.CanHaveSplLink()) {
                return null;
            }
            try {
                return ((IGenericPlayerConfigurator)_deviceControl.GetConfiguratorForDevice(device.MAC)).AutoVolumeParameters;
            } catch (DeviceNotFoundException) {
                return null;
            }
        }
    }
}
