using System.Collections.Generic;

namespace Evbeto.AIP {
    /// <summary>
    /// Repositorio de reproductores de audio (conocidos por AIP).
    /// </summary>
    public interface IAudioStreamPlayerRepository
	{
		/// <summary>
		/// Lista de streams que reproducen archivos locales.
		/// </summary>
		IEnumerable<ILocalFilesStreamPlayer> LocalFilesStreamPlayers { get; }

		/// <summary>
		/// Lista de streams reproducidos desde una fuente de internet.
		/// </summary>
		IEnumerable<IOnlineStreamPlayer> OnlineStreamPlayers { get; }

		/// <summary>
		/// Lista de streams reproducidos desde un dispositivo local.
		/// </summary>
		IEnumerable<IOutputDeviceStreamPlayer> OutputDeviceStreamPlayers { get; }
	}
}
