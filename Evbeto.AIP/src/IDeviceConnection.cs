using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Define las propiedades comunes a dispositivos con comunicación vía UDP
	/// </summary>
	public interface IDeviceConnection : IComparable
	{
		/// <summary>
		/// El TTL para el multicast de señalización (que define el router por el que tendrán que pasar las peticiones)
		/// </summary>
		int TTL { get; }

		/// <summary>
		/// La dirección IP multicast a la que se suscribe el dispositivo
		/// </summary>
		String MulticastGroup { get; }

		/// <summary>
		/// Puerto base con el que se comunica el dispositivo.
		/// Los puertos unicast auxiliares se posicionan enmedio de los dos multicast,
		/// entonces todos juntos forman un rango de puertos comprendido desde el puerto
		/// base menos 10000 a menos 12999
		/// </summary>
		ushort BaseComunicationsPort { get; }
	}
}
