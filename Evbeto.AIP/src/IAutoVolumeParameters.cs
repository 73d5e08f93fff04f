using System;
using System.Collections.Generic;

namespace Evbeto.AIP
{
	/// <summary>
	/// Configuración del sistema de control de ruido ambiental (SPL).
	/// </summary>
	public interface IAutoVolumeParameters : IComparable<IAutoVolumeParameters>
	{
		/// <summary>
		/// Mac del SPL que se utilizará para decidir el nivel del volumen de los canales multicast
		/// </summary>
		String SPLDeviceMAC { get; }

		/// <summary>
		/// Sensibilidad para el autoajuste de sensibilidad SPL.
		/// </summary>
		uint SensitivityAutotune { get; }

		/// <summary>
		/// Valores de volumen (en porcentaje) según el ruido ambiental recibido por el SPL
		/// </summary>
		IVolumeConfiguration Volumes { get; set; }

		/// <summary>
		/// Valor mínimo (umbral) de decibelios sobre el cual se empezará a subir el volumen del canal multicast
		/// </summary>
		ushort BackgroundMusicDBsLimit { get; set; }

		/// <summary>
		/// Valor mínimo (umbral) de decibelios sobre el cual se empezará a subir el volumen del canal multicast
		/// </summary>
		ushort MessageDBsLimit { get; set; }

		/// <summary>
		/// Valor mínimo (umbral) de decibelios sobre el cual se empezará a subir el volumen del canal multicast
		/// </summary>
		ushort EventDBsLimit { get; set; }

		/// <summary>
		/// Valor mínimo (umbral) de decibelios sobre el cual se empezará a subir el volumen del canal multicast
		/// </summary>
		ushort VoipDBsLimit { get; set; }

		/// <summary>
		/// Sensibilidad del limitador de picos SPL.
		/// </summary>
		uint LimiterSensitivity { get; }

		/// <summary>
		/// Si autoajuste dinámico activado.
		/// </summary>
		Boolean DynamicMode { get; }

		/// <summary>
		/// Añade el volumen en cada DBs indicado
		/// </summary>
		/// <returns>The add.</returns>
		/// <param name="dbs">Dbs.</param>
		/// <param name="volumen">Volumen.</param>
		void Add(UInt16 dbs, UInt16 volumen);

		/// <summary>
		/// Limpia la lista de volúmenes en cada DBs.
		/// </summary>
		void Clear();

		/// <summary>
		/// Returns all the configuration values of this object.
		/// </summary>
		/// <returns>VolumeDBValue array.</returns>
		IEnumerable<VolumeDBValue> GetValues();

		/// <summary>
		/// Elimina de la lista los volúmenes asignados en DBs.
		/// </summary>
		/// <param name="dbs">dbs en la que eliminar el volumen.</param>
		Boolean Remove(UInt16 dbs);
	}
}
