namespace Evbeto.AIP
{
    // el dispositivo siempre tiene MAC, pero tiene IP solo cuando esta online
    public interface IDeviceStatus : IDevice
    {
        /// <summary>
        /// Flag que define si el dispositivo está reproduciendo archivos locales
        /// </summary>
        bool IsPlayingStream { get; }
        /// <summary>
        /// Definición del stream local al que está unido el dispositivo
        /// </summary>
        IAudioStream CurrentStream { get; }
        /// <summary>
        /// Nivel de volumen de reproducción actual
        /// </summary>
        int CurrentVolume { get; }
        /// <summary>
        /// Nivel de volumen de reproducción cuando está en reproducción normal (playlist)
        /// </summary>
        int Volume { get; }
        /// <summary>
        /// Nivel de volumen de reproducción cuando está reproduciendo un mensaje
        /// </summary>
        int MessagesVolume { get; }
        /// <summary>
        /// Nivel de volumen de reproducción cuando está ejecutando una acción disparada por un botón
        /// </summary>
        int EventsVolume { get; }

        /// <summary>
        /// Flag que define sino los volumenes de eventos están habilitados
        /// </summary>
        bool ActionVolumesEnabled { get; }

        /// <summary>
        /// Flag que define sino el dispositivo ha obtenido la configuración de red por DHCP. 
        /// En caso de false, sugiere que la configuración de red es estática.
        /// </summary>
        bool DHCP { get; }
        /// <summary>
        /// Dirección IP asignada al dispositivo
        /// </summary>
        string IP { get; }
        /// <summary>
        /// Grouped network settings; DHCP and IP above expose the same data individually.
        /// </summary>
        INetworkConfiguration Network { get; }
        /// <summary>
        /// La dirección MAC del dispositivo en forma de secuencia de bytes
        /// </summary>
        byte[] MacBytes { get; }

        /// <summary>
        /// El estado de los reles del dispositivo
        /// </summary>
        bool[] RelaysState { get; }
        /// <summary>
        /// El estado de los sensores del dispositivo
        /// </summary>
        bool[] SensorsState { get; }


        /// <summary>
        /// Latencia que tiene definida el dispositivo para el proceso de VoIP
        /// </summary>
        LatencyLevel VoipLatency { get; }
        /// <summary>
        /// Volumen de salida para el proceso de VoIP
        /// </summary>
        int VoipVolume { get; }

        /// <summary>
        /// Set when multicast delivery to this device has problems.
        /// </summary>
        bool HasMulticastIssues { get; }
    }
}
