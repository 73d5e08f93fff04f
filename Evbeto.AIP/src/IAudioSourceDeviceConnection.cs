using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Define las propiedades comunes a dispositivos con comunicación vía DortaLix y UDP con direccionamiento unicast
	/// </summary>
	public interface IAudioSourceDeviceConnection : IDeviceConnection
	{
		/// <summary>
		/// Al abrir el puerto para la recepción, el dispositivo también suscribe a un grupo multicast 
		/// para la recepción de mensajes multicast que contienen los audios a replicar
		/// </summary>
		String AltStreamPortRange { get; }
	}
}
