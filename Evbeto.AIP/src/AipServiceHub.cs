using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Evbeto.AIP.Private;

namespace Evbeto.AIP
{
    /// <summary>
    /// The AIP services of this server: one hub, built by InitializeServices, with the controls
    /// behind its properties. It reaches the devices through the device link its config file names:
    /// appSettings "AipDeviceLink" (the link type's assembly-qualified name) and "AipDevicesFile"
    /// (the devices file the link reads, relative to the program's folder).
    /// </summary>
    public class AipServiceHub
    {
        public const string DeviceLinkSetting = "AipDeviceLink";
        public const string DevicesFileSetting = "AipDevicesFile";

        private readonly IAipDeviceLink _link;
        private readonly AudioStreamControl _audioStreamControl;

        private AipServiceHub(IAipDeviceLink link, IServerConnectionConfiguration connection)
        {
            _link = link;
            var server = new ServerInfo(connection);
            var playStreams = new PlayStreams();
            var transfers = new TransferRepository(link);
            var devices = new DeviceRegistry(link, transfers);
            Server = server;
            TransferRepository = transfers;
            DeviceControl = devices;
            _audioStreamControl = new AudioStreamControl(link, devices, playStreams, server);
            MessageStreamControl = new MessageStreamControl(link, devices, playStreams, server);
            EventStreamControl = new EventStreamControl(link, devices, playStreams, server);
            VoIPStreamControl = new VoIPStreamControl(link, devices, playStreams, server);
            DeviceUpdater = new UpdateControl(devices);
            SPLDeviceRepository = new SplDeviceRepository(link, devices);
            ConfigurableButtonsControl = new ButtonsControl(link, devices);
        }

        public static AipServiceHub Instance { get; private set; }

        /// <summary>
        /// Joins the device network with the connection and builds the hub. AipInitializeException
        /// when a setting of the connection is wrong (Error says which) or the network can't be joined.
        /// </summary>
        public static void InitializeServices(IServerConnectionConfiguration connection)
        {
            var error = Check(connection);
            if (error != InitializationError.None) throw new AipInitializeException(error);
            var linkType = Type.GetType(ConfigurationManager.AppSettings[DeviceLinkSetting] ?? "", false);
            if (linkType == null) throw new AipInitializeException(InitializationError.Unknown);
            try
            {
                var link = (IAipDeviceLink)Activator.CreateInstance(linkType);
                var hub = new AipServiceHub(link, connection);
                var devicesFile = ConfigurationManager.AppSettings[DevicesFileSetting] ?? "";
                link.Start(connection, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, devicesFile));
                Instance = hub;
            }
            catch (Exception e) when (!(e is AipInitializeException))
            {
                LoggerFactory.Instance.GetLogger(typeof(AipServiceHub)).ErrorFormat("The device network can't be joined: {0}", e);
                throw new AipInitializeException(InitializationError.Unknown);
            }
        }

        /// <summary>
        /// The group must be a multicast address, the ports above zero and the ranges "first-last".
        /// </summary>
        private static InitializationError Check(IServerConnectionConfiguration connection)
        {
            if (!IPAddress.TryParse(connection.MulticastGroup ?? "", out var group) || group.AddressFamily != AddressFamily.InterNetwork
                || group.GetAddressBytes()[0] < 224 || group.GetAddressBytes()[0] > 239)
                return InitializationError.MulticastGroup;
            if (connection.BaseComunicationsPort == 0) return InitializationError.CommunicationsBasePort;
            if (!IsPortRange(connection.AltCommunicationsPortRange)) return InitializationError.CommunicationsAltPorts;
            if (!IsPortRange(connection.AltStreamsPortRange)) return InitializationError.StreamsAltPorts;
            return InitializationError.None;
        }

        private static bool IsPortRange(string range)
        {
            if (string.IsNullOrEmpty(range)) return true;
            var ends = range.Split('-');
            return ends.Length == 2 && ushort.TryParse(ends[0], out var first) && ushort.TryParse(ends[1], out var last)
                   && first > 0 && first <= last;
        }

        public IDeviceControl DeviceControl { get; }
        public IAudioStreamControl AudioStreamControl => _audioStreamControl;
        public IEventStreamControl EventStreamControl { get; }
        public IMessageStreamControl MessageStreamControl { get; }
        public IVoIPStreamControl VoIPStreamControl { get; }
        public IUpdateControl DeviceUpdater { get; }
        public IConfigurableButtonsControl ConfigurableButtonsControl { get; }
        public ISPLDeviceRepository SPLDeviceRepository { get; }
        public ITransferRepository TransferRepository { get; }
        public IServer Server { get; }

        /// <summary>
        /// Raised on the caller's thread before the service stops, while the local streams exist.
        /// </summary>
        public event EventHandler Finalizing;

        /// <summary>
        /// Stops the service: the channels' players stop and the device network is left.
        /// </summary>
        public void Release()
        {
            Finalizing?.Invoke(this, EventArgs.Empty);
            _audioStreamControl.Close();
            _link.Stop();
            if (Instance == this) Instance = null;
        }
    }
}
