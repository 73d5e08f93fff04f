using System;
using static ZenteTo.ZenteToSet;
using Evbeto.AIP;
using Evbeto.AIP.Helpers;
using AoComponents.Helpers;

namespace AoComponents.Model
{
	/// <summary>
	/// Representa un dispositivo en el sistema.
	/// </summary>
	public class Dispositivo : IDevice
	{

		/// <summary>
		/// Especifica si el dispositivo está conectado en este momento.
		/// </summary>
		public bool IsConnected { get; private set; }
		/// <summary>
		/// El nombre del dispositivo.
		/// </summary>
		public string Name { get; private set; }
		/// <summary>
		/// La dirección MAC del dispositivo.
		/// </summary>
		public string MAC { get; private set; }
		/// <summary>
		/// La dirección IP del dispositivo. Si el dispositivo no está conectado, este campo tendrá un valor vacío.
		/// </summary>
		public string IP { get; private set; }
		/// <summary>
		/// El tipo de dispositivo.
		/// </summary>
		public DeviceType Type { get; private set; }
		/// <summary>
		/// El modelo del dispositivo
		/// </summary>
		public string ModelName { get; internal set; } = "";
		/// <summary>
		/// El canal de audio que se está escuchando.
		/// </summary>
		public Canal Canal { get; private set; }
		/// <summary>
		/// El volumen de audio del dispositivo. Si la propiedad EscuchandoStream es false, esta propiedad no tiene sentido y será 0.
		/// </summary>
		public uint Volumen { get; private set; }
		/// <summary>
		/// Indica si el sondevice se ha visto conectado durante la ultima ejecucion
		/// </summary>
		public bool VerOffline { get; internal set; }
		/// <summary>
		/// La version de software del dispositivo
		/// </summary>
		public Version Version { get; internal set; }
		/// <summary>
		/// La notacion CIDR de la red local
		/// </summary>
		public string CIDR { get; private set; }
		/// <summary>
		/// El numero de reles del dispositivo
		/// </summary>   
		public int RelayCount { get; private set; }
		/// <summary>
		/// El numero de sensores del dispositivo
		/// </summary>
		public int SensorCount { get; private set; }

		/// <summary>
		/// Especifica si el dispositivo se está escuchando un stream en este momento.
		/// </summary>
		public bool EscuchandoStream
		{
			// A null Canal means the device is not listening, which is also why Volumen is left at
			// 0 in that state.
			get { return Canal != null; }
		}

		/// <summary>
		/// Devuelve una instancia de un Dispositivo representando la máquina local.
		/// </summary>
		public static Dispositivo EstePc
		{
			get
			{
				return _estePc.Value;
			}
		}

		/// <summary>
		/// Shared empty instance; it is one object, so its internally settable properties are seen
		/// by every user.
		/// </summary>
		public static Dispositivo Vacio { get; } = new Dispositivo();

		/// <summary>
		/// Crea un Dispositivo representando la máquina local.
		/// </summary>
		/// <returns>El Dispositivo que representa a la máquina local.</returns>
		private static Lazy<Dispositivo> _estePc = new Lazy<Dispositivo>(() =>
			new Dispositivo
			{
				IP = NetworkHelper.LocalIPAddress,
				MAC = NetworkHelper.MacLocal,
				Type = DeviceType.PCServer,
				IsConnected = true,
				Name = "AIP Go",
				ModelName = "PC"
			});

		/// <summary>
		/// Defaults use empty strings rather than null so callers can read IP, MAC and CIDR without
		/// null checks.
		/// </summary>
		private Dispositivo()
		{
			IsConnected = false;
			Name = "";
			MAC = "";
			IP = "";
			CIDR = "";
			Type = DeviceType.Unknown;
			Canal = null;
			Volumen = 0;
			VerOffline = false;
			Version = new Version(0, 0);
		}

		/// <summary>
		/// Construye un Dispositivo desconocido y desconectado a partir de un nombre y una mac
		/// </summary>
		/// <param name="nombre"></param>
		/// <param name="mac"></param>
		/// <returns></returns>
		public static Dispositivo CrearDesconocido(string nombre, string mac)
		{
			// The last four MAC characters are appended to the name; a MAC shorter than four
			// characters throws, e.g. "Altavoz" and "001122AABBCC" give "Altavoz BBCC".
			return new Dispositivo
			{
				IsConnected = false,
				Name = nombre + " " + mac.Substring(mac.Length - 4),
				MAC = mac,
				Type = DeviceType.Unknown
			};
		}

		/// <summary>
		/// Construye a partir de un DispositivosRow offline un Dispositivo
		/// </summary>
		/// <param name="fila"></param>
		/// <returns></returns>
		public static Dispositivo FromDispositivosRow(DispositivosRow fila)
		{
			// Offline rows carry no IP, channel or version, so those keep the private
			// constructor's defaults.
			return new Dispositivo
			{
				IsConnected = false,
				Name = fila.Nombre,
				MAC = fila.MAC,
				Type = (DeviceType)fila.Tipo,
				VerOffline = fila.VerOffline,
				RelayCount = Convert.ToInt32(fila.RelesInfo),
				SensorCount = Convert.ToInt32(fila.SensoresInfo)
			};
		}

		/// <summary>
		/// Construye un Dispositivo a partir del estado online y offline del dispositivo
		/// </summary>
		/// <param name="online"></param>
		/// <param name="offline"></param>
		/// <returns></returns>
		public static Dispositivo FromData(IDeviceStatus online, DispositivosRow offline)
		{
			// Either source alone is enough; only when both are missing is there nothing to build
			// from.
			if (offline == null && online == null)
			{
				throw new ArgumentNullException("No hay informacion suficiente para crear un Dispositivo");
			}

			var isOnline = online != null;

			var resultado = new Dispositivo();

			if (isOnline)
			{
				resultado.IsConnected = true;
				resultado.Name = online.Name;
				resultado.MAC = online.MAC;
				resultado.Type = online.Type;
				resultado.IP = online.IP;
				resultado.Canal = Canal.FromCanalAudio(online.CurrentStream);
				resultado.Volumen = (uint)online.CurrentVolume;
				resultado.Version = online.Version;
				resultado.ModelName = online.ModelName;

				IPv4Network cidr;
				// CIDR stays empty when the IP and subnet mask do not parse.
				if (IPv4Network.TryParse(online.IP, online.Network.SubnetMask, out cidr))
				{
					resultado.CIDR = cidr.ToString();
				}
			}
			else
			{
				resultado.IsConnected = false;
				resultado.Name = offline.Nombre;
				resultado.MAC = offline.MAC;
				resultado.Type = (DeviceType)offline.Tipo;
				resultado.IP = "";
				resultado.Canal = null;
				resultado.Volumen = 0;
				resultado.Version = new Version(0, 0);
				resultado.ModelName = "";
				resultado.CIDR = "";
			}

			// Relay, sensor and offline-visibility data exist only in the stored row, so an
			// online-only device keeps zero counts and VerOffline false.
			if (offline != null)
			{
				resultado.VerOffline = offline.VerOffline;
				resultado.RelayCount = Convert.ToInt32(offline.RelesInfo);
				resultado.SensorCount = Convert.ToInt32(offline.SensoresInfo);
			}

			return resultado;
		}

	}
}
