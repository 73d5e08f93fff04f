/*
 * Builds the configurator that fits a device's type and model. Each setting is exposed as a getter
 * and setter over a named setting read and written through the link. Getters fall back to a
 * default when the stored value is missing or of another type, and setters write at once. Some
 * setters use the overload that compares the old and new values and raises a changed event only
 * when they differ. Relays and digital sensors combine live state, from the registry snapshot or
 * the sensor service, with per-name settings dictionaries. SIP state is worked out on every read
 * by looking for a web-server device at the configured IP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evbeto.AIP.Configurators;
using Evbeto.AIP.Helpers;
using Evbeto.AIP.Implementations;
using Evbeto.AIP.IO;
using Evbeto.AIP.Web;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// A device's configuration, kept by the device itself and read and written through the link.
    /// The base holds what several families share; each family's class says which parts it offers.
    /// Features come from the device's "Features" setting (the names of the enum members it has).
    /// </summary>
    internal abstract class ConfiguratorBase : DeviceComponent, IConfigurator
    {
        protected ConfiguratorBase(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        /// <summary>
        /// The configurator of the device's family, or null for a device that has none.
        /// </summary>
        public static ConfiguratorBase Create(DeviceRegistry registry, DeviceStatus device)
        {
            // A Player or AmplifiedPlayer with either of the two checked model names gets a
            // SpeakerConfigurator, and any other player gets a PlayerConfigurator. Device types
            // not listed fall through to null.
            switch (device.Type)
            {
                case DeviceType.Player:
                case DeviceType.AmplifiedPlayer:
                    if (device.ModelName == ModelNames.SonoraAip || device.ModelName == ModelNames.SonoraAipEx)
                        return new SpeakerConfigurator(registry, device);
                    return new PlayerConfigurator(registry, device);
                case DeviceType.Emitter:
                    return new EmitterConfigurator(registry, device);
                case DeviceType.Microphone:
                    return new MicrophoneConfigurator(registry, device);
                case DeviceType.SPL:
                    return new SplConfigurator(registry, device);
                case DeviceType.WebServer:
                    return new WebserverConfigurator(registry, device);
                case DeviceType.InputOutput:
                    return new InputOutputConfigurator(registry, device);
            }
            return null;
        }

        public INetworkConfiguration Network => Status.Network;

        public void SetName(string name) => Set(nameof(DeviceSnapshot.Name), name);

        public void SetNetwork(INetworkConfiguration network)
        {
            // Each network field is written under its own key, one after another, so the device
            // receives four separate writes.
            Set(nameof(DeviceSnapshot.DHCP), network.DHCP);
            Set(nameof(DeviceSnapshot.IP), network.IP);
            Set(nameof(DeviceSnapshot.SubnetMask), network.SubnetMask);
            Set(nameof(DeviceSnapshot.Gateway), network.Gateway);
        }

        public void RebootDevice() => Link.Reboot(Mac);

        /// <summary>
        /// The key is the property's own name. When nothing is stored, ButtonColor.Empty is
        /// returned.
        /// </summary>
        public ButtonColor ButtonOnOffColor => Get(nameof(ButtonOnOffColor), ButtonColor.Empty);
        public void SetButtonOnOffColor(ButtonColor color) => Set(nameof(ButtonOnOffColor), color);

        public DeviceBootMode BootMode => Get(nameof(BootMode), DeviceBootMode.PlugToTurnOn);
        public void SetBootMode(DeviceBootMode mode) => Set(nameof(BootMode), mode);

        /// <summary>
        /// Changes are written as they are made, so the transaction has nothing left to send.
        /// </summary>
        public Transaction BeginTransaction() => new ConfigurationTransaction();

        private class ConfigurationTransaction : Transaction
        {
        }

        /// <summary>
        /// The enum value's ToString is compared with the names in the device's "Features" array,
        /// so a member matches only when its exact name is listed. A device with no such setting
        /// gets an empty array, and every check returns false.
        /// </summary>
        private bool Supports(object feature) => Get("Features", new string[0]).Contains(feature.ToString());
        public bool HasSupport(DeviceFeatures skill) => Supports(skill);
        public bool HasSupport(PlayerFeatures skill) => Supports(skill);
        public bool HasSupport(SpeakerFeatures skill) => Supports(skill);
        public bool HasSupport(RelayFeatures skill) => Supports(skill);
        public bool HasSupport(MicrophoneFeatures skill) => Supports(skill);
        public bool HasSupport(WebserverFeatures skill) => Supports(skill);

        // Relays and digital inputs: names as the sensors have them, state as the device reports it.
        public int RelayCount => Registry.Snapshot(Mac).Relays.Length;

        public IEnumerable<IRelay> Relays
        {
            get
            {
                // Rest states are keyed by sensor name, not by index, so they line up with the
                // names built below. A missing setting behaves as an empty dictionary.
                var states = Get<IDictionary<string, RelayRestState>>("RelayRestStates", new Dictionary<string, RelayRestState>());
                // One relay for each entry of the snapshot's Relays array: the element gives
                // IsActive and its index gives the name. A relay whose name has no stored rest
                // state reports Open.
                return Registry.Snapshot(Mac).Relays.Select((active, i) =>
                {
                    var name = IO.Sensors.SensorNameBuilder.CreateName(Mac, IO.Sensors.SensorClassNames.DigitalOutput, i);
                    return new Relay { Name = name, IsActive = active, RestState = states.TryGetValue(name, out var s) ? s : RelayRestState.Open };
                }).ToArray();
            }
        }

        /// <summary>
        /// Stores a copy of the caller's dictionary, so later edits to the caller's instance are
        /// not part of the value handed to the link.
        /// </summary>
        public void SetRelayRestStates(IDictionary<string, RelayRestState> restStates) => Set("RelayRestStates", new Dictionary<string, RelayRestState>(restStates));

        /// <summary>
        /// Counts by building the full Sensors list, so each read queries the sensor service and
        /// the settings again.
        /// </summary>
        public int SensorCount => Sensors.Count();

        public IEnumerable<IDigitalSensor> Sensors
        {
            get
            {
                var activations = Get<IDictionary<string, SensorActivation>>("SensorActivations", new Dictionary<string, SensorActivation>());
                // Only sensors of type DigitalInput are kept. A sensor is active when its Value is
                // above zero, and one with no stored activation reports ShortCircuit.
                return Registry.GetSensorServiceForDevice(Mac).Sensors
                               .Where(s => s.Type == IO.Sensors.SensorType.DigitalInput)
                               .Select(s => new DigitalSensor
                               {
                                   Name = s.Name, IsActive = s.Value > 0,
                                   Activation = activations.TryGetValue(s.Name, out var a) ? a : SensorActivation.ShortCircuit
                               }).ToArray();
            }
        }

        public void SetSensorActivations(IDictionary<string, SensorActivation> activations) => Set("SensorActivations", new Dictionary<string, SensorActivation>(activations));

        // Audio settings several families share.
        public LatencyLevel Latency => Status.VoipLatency;
        /// <summary>
        /// The latency is read from the status object's VoipLatency but written under that
        /// property's name as a setting.
        /// </summary>
        public void SetLatency(LatencyLevel level) => Set(nameof(DeviceSnapshot.VoipLatency), level);

        /// <summary>
        /// When no value is stored, capture volume reads as 100 and gain as 0.
        /// </summary>
        public int CaptureVolume => Get(nameof(CaptureVolume), 100);
        public void SetCaptureVolume(int volume) => Set(nameof(CaptureVolume), volume);

        public int Gain => Get(nameof(Gain), 0);
        public void SetGain(int gain) => Set(nameof(Gain), gain);

        /// <summary>
        /// Both overloads write the same "Connection" key, so whichever was called last is the
        /// stored connection.
        /// </summary>
        public void SetConnection(IDeviceConnection connection) => Set("Connection", connection);
        public void SetConnection(IAudioSourceDeviceConnection connection) => Set("Connection", connection);

        private class Relay : IRelay
        {
            public bool IsActive { get; set; }
            public string Name { get; set; }
            public RelayRestState RestState { get; set; }
        }

        private class DigitalSensor : IDigitalSensor
        {
            public SensorActivation Activation { get; set; }
            public bool IsActive { get; set; }
            public string Name { get; set; }
        }
    }

    /// <summary>
    /// What players and speakers share: volumes, SPL link, SIP client, last channel on start.
    /// </summary>
    internal abstract class GenericPlayerConfigurator : ConfiguratorBase
    {
        protected GenericPlayerConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        public event EventHandler SplLinkChanged;
        public event EventHandler SipParametersChanged;

        /// <summary>
        /// Built from the status object each time it is read, not from a stored setting.
        /// </summary>
        public IVolumeConfiguration Volumes => DeviceHelper.CreateVolumesFrom(Status);

        /// <summary>
        /// Volumes that are not applicable are left as they are.
        /// </summary>
        public void SetVolumes(IVolumeConfiguration volume)
        {
            // Each volume goes through SetVolume, which may skip it. ActionVolumesEnabled is
            // written on every call.
            SetVolume(nameof(DeviceSnapshot.Volume), volume.Main);
            SetVolume(nameof(DeviceSnapshot.MessagesVolume), volume.Messages);
            SetVolume(nameof(DeviceSnapshot.EventsVolume), volume.Events);
            SetVolume(nameof(DeviceSnapshot.VoipVolume), volume.Voip);
            Set(nameof(DeviceSnapshot.ActionVolumesEnabled), volume.ActionVolumesEnabled);
        }

        private void SetVolume(string key, AudioVolume volume)
        {
            // A null or not-applicable volume writes nothing, so a caller can change one volume
            // and leave the others as the device has them.
            if (volume != null && !volume.IsNotApplicable()) Set(key, volume.FixedValue);
        }

        /// <summary>
        /// Null while the player has no SPL meter linked.
        /// </summary>
        public IAutoVolumeParameters AutoVolumeParameters => Get<IAutoVolumeParameters>(nameof(AutoVolumeParameters), null);
        /// <summary>
        /// The changed event is passed as a lambda because an event can only be read inside its
        /// class. The lambda reads the current handler list when the raise runs, and that happens
        /// only when the new value differs from the stored one.
        /// </summary>
        public void SetAutoVolumeParameters(IAutoVolumeParameters link) => Set(nameof(AutoVolumeParameters), link, () => SplLinkChanged);

        public bool RecoverLastAudioStream => Get(nameof(RecoverLastAudioStream), false);
        public void SetRecoverLastAudioStream(bool recover) => Set(nameof(RecoverLastAudioStream), recover);

        /// <summary>
        /// The client is registered while it is enabled and an online SIP server at its IP holds its
        /// extension; a wrong password gives NOK401, no server Error.
        /// </summary>
        public ISipParameters SipParameters
        {
            get
            {
                var parameters = Implementations.SipParameters.From(Get<ISipParameters>(nameof(SipParameters), new Implementations.SipParameters()));
                // Disconnected is the state returned for a disabled client. The checks below
                // replace it only when the client is enabled.
                parameters.State = SipState.Disconnected;
                if (!parameters.Enabled) return parameters;
                // Takes the first web-server device whose IP equals the client's configured IP,
                // and builds a SipServer for it on each read.
                var server = Registry.Devices.Where(d => d.Type == DeviceType.WebServer && d.IP == parameters.IP)
                                     .Select(d => new SipServer(Registry, (DeviceStatus)d)).FirstOrDefault();
                var extension = server?.Extensions.FirstOrDefault(e => e.User == parameters.User);
                // With no such server, or no extension for the user, the state is Error. If the
                // extension's password equals the client's, the state is Registered; otherwise it
                // is NOK401.
                parameters.State = extension == null ? SipState.Error
                                   : extension.Password == parameters.Password ? SipState.Registered : SipState.NOK401;
                return parameters;
            }
        }

        public void SetPlayerSipParameters(ISipParameters parameters)
        {
            // Stores the result of SipParameters.From and raises SipParametersChanged only when it
            // differs from the stored value.
            Set(nameof(SipParameters), Implementations.SipParameters.From(parameters), () => SipParametersChanged);
        }
    }

    internal class PlayerConfigurator : GenericPlayerConfigurator, IPlayerConfigurator
    {
        public PlayerConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        /// <summary>
        /// The screensaver reads Disabled when nothing is stored.
        /// </summary>
        public ScreensaverDelay ScreenSaver => Get(nameof(ScreenSaver), ScreensaverDelay.Disabled);
        public void SetScreenSaver(ScreensaverDelay delay) => Set(nameof(ScreenSaver), delay);

        public FrontControlLocks FrontControlLocks => Get(nameof(FrontControlLocks), new FrontControlLocks());
        /// <summary>
        /// Clearing writes a fresh FrontControlLocks, which is also what the getter returns when
        /// nothing is stored.
        /// </summary>
        public void ClearFrontControlLocks() => Set(nameof(FrontControlLocks), new FrontControlLocks());

        public void SetFrontControlLocks(Keylock keylock, FrontControlLocks locks)
        {
            // The keylock and the locks are written as two separate settings, keylock first.
            Set(nameof(Keylock), keylock);
            Set(nameof(FrontControlLocks), locks);
        }

        public IDictionary<string, bool> VoipRelayActivations => Get<IDictionary<string, bool>>(nameof(VoipRelayActivations), new Dictionary<string, bool>());
        /// <summary>
        /// Stores a copy of the caller's dictionary, like the relay and sensor setters.
        /// </summary>
        public void SetVoipRelaysActivations(IDictionary<string, bool> activations) => Set(nameof(VoipRelayActivations), new Dictionary<string, bool>(activations));
    }

    internal class SpeakerConfigurator : GenericPlayerConfigurator, ISpeakerConfigurator
    {
        public SpeakerConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        /// <summary>
        /// The speaker properties read and write straight through to device settings. Their
        /// defaults when unset are false, true, Unknown and false.
        /// </summary>
        public bool PassiveSpeakerEnabled { get => Get(nameof(PassiveSpeakerEnabled), false); set => Set(nameof(PassiveSpeakerEnabled), value); }
        public bool PowerIndicatorEnabled { get => Get(nameof(PowerIndicatorEnabled), true); set => Set(nameof(PowerIndicatorEnabled), value); }
        public PowerSourceKind PowerSourceKind { get => Get(nameof(PowerSourceKind), PowerSourceKind.Unknown); set => Set(nameof(PowerSourceKind), value); }
        public bool AuxInputEnabled { get => Get(nameof(AuxInputEnabled), false); set => Set(nameof(AuxInputEnabled), value); }
    }

    internal class EmitterConfigurator : ConfiguratorBase, IEmitterConfigurator
    {
        public EmitterConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }
    }

    internal class MicrophoneConfigurator : ConfiguratorBase, IMicrophoneConfigurator
    {
        public MicrophoneConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }

        public IMicrophoneChimes Chimes => Get<IMicrophoneChimes>(nameof(Chimes), new MicrophoneChimes());
        public void SetChimes(IMicrophoneChimes chimes) => Set(nameof(Chimes), chimes);
    }

    internal class SplConfigurator : ConfiguratorBase, ISplConfigurator
    {
        public SplConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }
    }

    /// <summary>
    /// Adds no members of its own: relays and digital sensors come from the base class.
    /// </summary>
    internal class InputOutputConfigurator : ConfiguratorBase, IInputOutputConfigurator, IHasRelays, IHasDigitalSensors
    {
        public InputOutputConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
        }
    }

    /// <summary>
    /// The AIP-GATE: its web server, users, clock and SIP server. The web server is ready while the
    /// device is online and reports it ready.
    /// </summary>
    internal class WebserverConfigurator : ConfiguratorBase, IWebserverConfigurator
    {
        public WebserverConfigurator(DeviceRegistry registry, DeviceStatus device) : base(registry, device)
        {
            // One SipServer is created for this device when the configurator is built, and the
            // same instance is returned on every read.
            SipServer = new SipServer(registry, device);
        }

        public event EventHandler WebConfigurationChanged;
        public event EventHandler UsersChanged;
        public event PingEventHandler PingResponse;
        public event EventHandler WebserverReadyChanged;

        /// <summary>
        /// Reports false while the device is offline, whatever the stored flag says.
        /// </summary>
        public bool WebserverReady => Status.IsConnected && Get(nameof(WebserverReady), false);
        public bool AuthEnabled => Get(nameof(AuthEnabled), false);
        public bool SSLEnabled => Get(nameof(SSLEnabled), false);
        /// <summary>
        /// The device clock is kept as an offset from local time. For example, setting 10:00 while
        /// local time is 09:30 stores +30 minutes, and later reads return local time plus 30
        /// minutes.
        /// </summary>
        public DateTime DateTime => DateTime.Now + Get("ClockOffset", TimeSpan.Zero);
        public IEnumerable<User> Users => Get("Users", new List<User>()).ToArray();
        public ISipServer SipServer { get; }

        internal override void Disconnect()
        {
            // Listeners of the ready flag hear about the disconnection before the base class
            // raises DeviceDisconnected.
            Registry.Raise(() => WebserverReadyChanged?.Invoke(this, EventArgs.Empty));
            base.Disconnect();
        }

        public bool SetWebConfiguration(IWebConfiguration config)
        {
            // Both flags are written, and then WebConfigurationChanged is raised on every call,
            // whether or not either flag changed.
            Set(nameof(AuthEnabled), config.AuthEnabled);
            Set(nameof(SSLEnabled), config.SSLEnabled);
            Registry.Raise(() => WebConfigurationChanged?.Invoke(this, EventArgs.Empty));
            return true;
        }

        public bool SetDateTime(DateTime dateTime)
        {
            Set("ClockOffset", dateTime - DateTime.Now);
            return true;
        }

        public void CreateUser(string user, string password)
        {
            // Any user with the same name is removed before the new one is appended, so
            // re-creating a user replaces its password and moves it to the end of the list.
            var users = Users.Where(u => u.Name != user).ToList();
            users.Add(new User { Name = user, Password = password });
            Set(nameof(Users), users, () => UsersChanged);
        }

        public bool DeleteUser(string user)
        {
            var users = Users.ToList();
            // Returns false without writing when no user had that name.
            if (users.RemoveAll(u => u.Name == user) == 0) return false;
            Set(nameof(Users), users, () => UsersChanged);
            return true;
        }

        public void RestartService()
        {
            Link.Reboot(Mac);
        }

        public int SendPingRequest(TimeSpan timeout)
        {
            return 0;
        }
    }
}
