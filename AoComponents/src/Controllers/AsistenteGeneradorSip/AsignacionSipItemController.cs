/*
 * Models one player's row in the SIP assignment wizard: its extension, relay choices, volume and
 * selection, which are validated and later written to a SIP server. The constructor builds one
 * RelayActivation per relay the configurator reports and generates an extension from the device.
 * It preselects the row only when the player's SIP is not yet enabled. Setting Extension, Selected
 * or Volume raises DataChanged through SetValue's callback, and an extension change also reruns
 * validation. During validation, ValidateData subscribers add their own errors before Errors is
 * replaced. LinkToSipServer moves the player from its current server to a given one and returns
 * every server touched.
 */
using AoComponents.Data;
using AoComponents.Helpers.Generators;
using AoComponents.Model;
using TelveRel;
using TelveRel.Localization;
using Evbeto.AIP;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Services.Sip;
using Evbeto.AIP.Sip;
using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Helpers;

namespace AoComponents.Controllers.AsistenteGeneradorSip
{
    public class AsignacionSipItemController : ObservableObject, IAsignacionSipItem
    {
        private const int DefaultPasswordLength = 10;
        private readonly IDeviceControl _deviceControl;
        private readonly IGenericPlayerConfigurator _configurator;

        private string _extension;
        private bool _selected;
        /// <summary>
        /// Starts as an empty array so RelaysDescription and GetRelayActivation work before
        /// AddAvailableRelays replaces it.
        /// </summary>
        public RelayActivation[] Relays
        {
            get;
            set;
        } = new RelayActivation[] { };

        /// <summary>
        /// Default volume used in ExtensionOptions unless the user changes it.
        /// </summary>
        private int _volume = 70;

        private IDictionary<string, string[]> _errors;

        IStringResources StringResources
        {
            // Resolved from the container on every access; nothing is cached.
            get { return TelveRel.IocContainer.Current.Resolve<IStringResources>(""); }
        }

        public event ValidateDataEventHandler ValidateData;
        public event EventHandler DataChanged;
        public event EventHandler ErrorsChanged;

        public AsignacionSipItemController(IDeviceControl deviceControl, IGenericPlayerConfigurator configurator)
        {
            _deviceControl = deviceControl;
            _configurator = configurator;

            // The order matters. Relays exist before anything reads them. The extension is then
            // generated, and any validation it triggers runs before a parent can attach
            // ValidateData. The parent therefore calls Validate later to get the cross-row checks.
            AddAvailableRelays();
            GenerateRandomExtension();

            UnselectIfHasSipConfiguration();
        }

        public IDevice Device
        {
            get { return _configurator.Device; }
        }
        public IDictionary<string, string[]> Errors
        {
            get { return _errors; }
            // Raises ErrorsChanged and then DataChanged, so a parent listening only to DataChanged
            // still sees validation updates.
            private set
            {
                _errors = value;
                ErrorsChanged?.Invoke(this, EventArgs.Empty);
                DataChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public string Extension
        {
            get { return _extension; }
            set
            {
                SetValue(ref _extension, value, nameof(Extension), () =>
                {
                    DataChanged?.Invoke(this, EventArgs.Empty);
                    OnExtensionChanged();
                });
            }
        }
        public string Name
        {
            get { return Device.Name; }
        }
        public string RelaysDescription
        {
            get
            {
                // Relay numbers are shown 1-based: if indexes 0 and 2 are active, the text is "1,
                // 3".
                return String.Join(", ", 
                    Relays.Where(r => r.Active)
                          .Select(r => r.Index + 1));
            }
        }
        public bool Selected
        {
            get { return _selected; }
            set
            {
                SetValue(ref _selected, value, nameof(Selected), () => 
                {
                    DataChanged?.Invoke(this, EventArgs.Empty);
                });
            }
        }
        public int Volume
        {
            get { return _volume; }
            set
            {
                SetValue(ref _volume, value, nameof(Volume), () =>
                {
                    DataChanged?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        public void Validate()
        {
            // Reruns the extension checks, including the ValidateData handlers, without changing
            // the extension.
            OnExtensionChanged();
        }
        public IEnumerable<ISipServer> LinkToSipServer(ISipServer sipServer)
        {
            // A new password is requested on every call, with DefaultPasswordLength as the
            // argument.
            var extension = new Extension()
            {
                User = Extension,
                Password = PasswordGenerator.Generate(DefaultPasswordLength)
            };

            var result = new List<ISipServer>();
            // Any previous server is unlinked before the new link and is returned as well, so the
            // caller can reset both. If the old and new server are the same object, it appears
            // twice in the list.
            var antiguoSipServer = TryUnlinkCurrentGateSipServer();
            if (antiguoSipServer != null)
                result.Add(antiguoSipServer);

            var helper = new SipAssignmentHelper(_configurator);
            helper.LinkExtensionToServer(sipServer, extension, GetExtensioOptions());
            result.Add(sipServer);

            return result;
        }
        private ExtensionOptions GetExtensioOptions()
        {
            // Relay indexes 0 to 3 map to the four flags. An index the player lacks reads as
            // false, and relays past the fourth are not passed.
            return new ExtensionOptions()
            {
                Volume = Volume,
                ActivateRelay1 = GetRelayActivation(0),
                ActivateRelay2 = GetRelayActivation(1),
                ActivateRelay3 = GetRelayActivation(2),
                ActivateRelay4 = GetRelayActivation(3)
            };
        }
        public bool GetRelayActivation(int index)
        {
            // Returns false when no relay has that index, for example index 3 on a two-relay
            // player.
            return Relays.Any(r => r.Index == index && r.Active);
        }

        private void AddAvailableRelays()
        {
            var relays = new List<RelayActivation>();
            for (var i = 0; i < _configurator.RelayCount; i++)
            {
                var relay = new RelayActivation()
                {
                    Index = i,
                    Name = StringResources.GetString("common.relenumero", i + 1),
                    Active = false
                };
                relays.Add(relay);
            }
            Relays = relays.ToArray();
        }
        private void GenerateRandomExtension()
        {
            var generator = new SipExtensionGenerator(Device);
            Extension = generator.GenerateWithName();
        }
        private void OnExtensionChanged()
        {
            var errorBuilder = new ErrorsBuilder();
            // Both checks are added independently under the Extension key, so one value can
            // collect both messages.
            errorBuilder.AddErrorIf(String.IsNullOrEmpty(Extension), nameof(Extension), StringResources.GetString("asignacionsipitem.extensionvacia.error"));
            var extensionNoValida = !ExtensionValidator.IsValidUserName(Extension);
            errorBuilder.AddErrorIf(extensionNoValida, nameof(Extension), StringResources.GetString("asignacionsipitem.extensionnovalida.error"));

            // Handlers share this builder and add their errors before Errors is assigned, so local
            // and wizard-level errors arrive in a single update.
            ValidateData?.Invoke(this, new ValidateDataEventArgs(nameof(Extension), errorBuilder));
            Errors = errorBuilder.Errors;
        }
        private ISipServer TryUnlinkCurrentGateSipServer()
        {

            // A player with SIP disabled has no current server to unlink.
            if (!_configurator.SipParameters.Enabled)
                return null;


            var serverIp = _configurator.SipParameters.IP;
            // The current server is located by matching the configured SIP IP against web server
            // devices. If none matches, nothing is unlinked and null is returned.
            var actualSipServerDevice = _deviceControl.Devices
                                        .Where(d => d.Type == DeviceType.WebServer && d.IP == serverIp)
                                        .FirstOrDefault();
            if (actualSipServerDevice == null)
                return null;


            var actualSipServer = _deviceControl.GetWebserverConfigurator(actualSipServerDevice.MAC).SipServer;

            var helper = new SipAssignmentHelper(_configurator);
            helper.UnlinkExtensionFromServer(actualSipServer);
            return actualSipServer;
        }
        private void UnselectIfHasSipConfiguration()
        {
            // Players that already have SIP enabled start unselected, so they are not changed
            // unless the user picks them.
            Selected = !_configurator.SipParameters.Enabled;
        }
    }
}
