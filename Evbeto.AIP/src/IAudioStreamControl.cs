using System;
using System.Collections.Generic;

namespace Evbeto.AIP
{
	/// <summary>
	/// Control de streams de audio
	/// </summary>
	public interface IAudioStreamControl : IAudioStreamSource, IStreamJoiningObserver
	{
		/// <summary>
		/// Devuelve el stream de audio monitorizado (que se está reproducinedo además de los que tiene asignado un dispositivo)
		/// </summary>
		AipStream MonitorizedStream { get; }

		/// <summary>
		/// Devuelve todos los streams de la red
		/// </summary>
		IEnumerable<AipStream> Streams { get; }

		/// <summary>
		/// Devuelve los streams creados localmente
		/// </summary>
		IEnumerable<AipStream> LocalStreams { get; }

		/// <summary>
		/// Devuelve los streams creados por otros dispositivos
		/// </summary>
		IEnumerable<AipStream> ExternalStreams { get; }

		/// <summary>
		/// Devuelve los dispositivos que están reproduciendo el stream de audio indicado
		/// </summary>
		/// <returns>Devuelve los dispositivos que reproducen el stream de audio</returns>
		IEnumerable<IDeviceStatus> GetDevicesJoinedToStream(Guid uidStream);

		/// <summary>
		/// Configura el dispositivo para que reproduzca un stream de MISC
		/// </summary>
		/// <param name="deviceMac">Dispositivo a configurar</param>
		/// <param name="uidStream">Stream a configurar</param>
		void JoinToAudioStream(string deviceMac, Guid uidStream);

		/// <summary>
		/// Desconecta un dispositivo del stream de audio que pudiera estar reproduciendo
		/// </summary>
		/// <param name="deviceMac">Dispositivo a configurar</param>
		void ReleaseFromAudioStream(string deviceMac);


		/// <summary>
		/// Arranca la monitorización del audio de un stream
		/// </summary>
		/// <param name="uidStream">Stream a monitorizar</param>
		void StartStreamMonitor(Guid uidStream);

		/// <summary>
		/// Termina la monitorización del stream
		/// </summary>
		void EndStreamMonitor();

		/// <summary>
		/// Se ejecuta cuando cambia la colección de streams
		/// </summary>
		event EventHandler StreamsChanged;

		/// <summary>
		/// Se ejecuta cuando se empieza a monitorizar un nuevo stream
		/// </summary>
		event EventHandler MonitorizedStreamChanged;

		/// <summary>
		/// Se ejecuta cuando AIP detecta un nuevo stream de otro dispositivo en la red
		/// </summary>
		event ExternalAudioStreamEventHandler ExternalStreamDetected;

		/// <summary>
		/// Se ejecuta si un stream detectado ha dejado de estar anunciado en la red
		/// </summary>
		event ExternalAudioStreamEventHandler ExternalStreamDisappeared;
	}
}
