using System;
using System.Collections.Generic;

namespace Evbeto.AIP {
    /// <summary>
    /// Fuente de canales de audio (flujos de audio digital).
    /// </summary>
    public interface IAudioStreamSource
	{
		/// <summary>
		/// Número máximo de caracteres del nombre de un stream.
		///
		/// Solo los streams externos pueden usar el máximo de
		/// caracteres (actualmente, en el momento de escritura de
		/// esta documentación, 64).
		/// 
		/// </summary>
		int StreamNameMaxLength { get; }

		/// <summary>
		/// Crea un stream que reproduce archivos locales. El 
		/// audio se transmite por la red, para que pueda ser 
		/// escuchado por otros dispositivos.
		/// </summary>
		/// <param name="paramters">Los parámetros de creación del stream.</param>
		bool CreateStreamFromLocalFiles(ILocalFilesStreamCreationParameters paramters);

		/// <summary>
		/// Crea un stream de audio desde una fuente online pública
		/// </summary>
		/// <param name="parameters">Los parámetros de creación del stream.</param>
		bool CreateStreamFromOnlineEndpoint(IOnlineStreamCreationParameters parameters);

		/// <summary>
		/// Crea un stream a partir de la entrada de audio del PC (por ejemplo,
		/// para reenviar la recepción de audio en PTT).  El audio se transmite
		/// por la red, para que pueda ser escuchado por otros dispositivos.
		/// </summary>
		/// <param name="parameters">Los parámetros de creación del stream.</param>
		bool CreateStreamFromSoundOutputDevice(IOutputDeviceStreamCreationParameters parameters);

		/// <summary>
		/// Recuperar un stream conocido por AIP.
		/// </summary>
		/// <param name="idStream">Id del stream.</param>
		AipStream GetStream(Guid idStream);

		/// <summary>
		/// Elimina un stream propio del dispositivo
		/// </summary>
		/// <param name="uid">Identificador único del stream</param>
		void DeleteLocalStream(Guid uid);

		/// <summary>
		/// Lista de dispositivos capturadores.
		/// </summary>
		IEnumerable<SoundOutputDevice> SoundOutputDevices { get; }

		/// <summary>
		/// Repositorio de reproductores que AIP conoce.
		/// </summary>
		IAudioStreamPlayerRepository PlayerRepository { get; }

		/// <summary>
		/// Se ejecuta si cambia el nombre mostrado por los dispositivos
		/// </summary>
		event EventHandler NetworkNameChanged;

		/// <summary>
		/// Se ejecuta si el dispositivo crea un stream de audio perteneciente a este.
		/// </summary>
		event AudioStreamEventHandler StreamCreated;

		/// <summary>
		/// Se ejecuta si el dispositivo elimina un stream de audio perteneciente a este.
		/// El stream se está borrando en AIP cuando se produce el evento.
		/// </summary>
		event AudioStreamEventHandler StreamDeleted;

		/// <summary>
		/// Se ejecuta si el dispositivo elimina un stream de audio 
		/// perteneciente a este.
		/// </summary>
		event AudioStreamEventHandler DeletingStream;
	}
}
