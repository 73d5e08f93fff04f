/*
 * Adds a stream port range string to the base device connection. It offers two factories that fill
 * every field, one from the shared defaults and one from an existing connection plus a given
 * range.
 */
namespace Evbeto.AIP.Implementations
{
    public class AudioSourceDeviceConnection : DeviceConnection, IAudioSourceDeviceConnection
    {
        public string AltStreamPortRange { get; set; }

        public static readonly string DefaultAlStreamsPortRange = "31000-65535";

        public static AudioSourceDeviceConnection Default
        {
            get => new AudioSourceDeviceConnection
            {
                MulticastGroup = DeviceConnection.DefaultMulticastGroup,
                TTL = DeviceConnection.DefaultTTL,
                BaseComunicationsPort = DeviceConnection.DefaultBaseComunicationsPort,
                AltStreamPortRange = DefaultAlStreamsPortRange,
            };
        }

        /// <summary>
        /// Copies the three base values into a new object, so later changes to conection do not
        /// reach the result; a null conection throws NullReferenceException.
        /// </summary>
        public static AudioSourceDeviceConnection FromConnection(DeviceConnection conection, string streamPortRange)
        {
            return new AudioSourceDeviceConnection
            {
                MulticastGroup = conection.MulticastGroup,
                TTL = conection.TTL,
                BaseComunicationsPort = conection.BaseComunicationsPort,
                AltStreamPortRange = streamPortRange,
            };
        }
    }
}
