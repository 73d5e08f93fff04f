using System;
using Evbeto.AIP;
using static ZenteTo.ZenteToSet;

namespace AoComponents.Model
{
	/// <summary>
	/// Clase que representa un canal de audio
	/// </summary>
	public class Canal
	{
		/// <summary>
		/// El nombre del canal.
		/// </summary>
		public string Nombre { get; private set; }
		/// <summary>
		/// El identificador único del canal.
		/// </summary>
		public Guid Id { get; private set; }
		/// <summary>
		/// La mcac del dispositivo fuente del stream.
		/// </summary>
		public string MacGeneradora { get; private set; }
		/// <summary>
		/// El tipo del canal.
		/// </summary>
		public StreamType Tipo { get; private set; }
		/// <summary>
		/// Indica si se trata de un canal permanente
		/// </summary>
		public bool EsPermanente { get; private set; }

		private Canal()
		{
			// Non-null defaults keep callers from null checks on a partially filled channel.
			Nombre = ""; Id = Guid.Empty; MacGeneradora = ""; Tipo = StreamType.Unknown;
			EsPermanente = false;
		}

		/// <summary>
		/// Crea una instancia de Canal que establece el canal AOI
		/// </summary>
		/// <param name="canal">El canal de audio</param>
		/// <param name="esPermanente">Si es un canal permanente</param>
		/// <returns>El canal correspondiente</returns>
		public static Canal FromCanalAudio(IAudioStream canal, bool esPermanente)
		{
			// Returns null for a missing stream, which makes Dispositivo.EscuchandoStream false.
			if (canal == null) return null;

			return new Canal
			{
				Nombre = canal.Name,
				Tipo = canal.Type,
				Id = canal.ID,
				MacGeneradora = canal.SourceMAC,
				EsPermanente = esPermanente
			};
		}

		/// <summary>
		/// Only the Id is known; the name and source MAC stay empty and the type Unknown.
		/// </summary>
		public static Canal MusicaFondoDesconocido(Guid id)
		{
			return new Canal { Id = id };
		}

		/// <summary>
		/// Crea una instancia de Canal que establece el canal AOI
		/// </summary>
		/// <param name="canal">El canal de audio</param>
		/// <returns>El canal correspondiente</returns>
		public static Canal FromCanalAudio(IAudioStream canal)
		{
			return FromCanalAudio(canal, false);
		}

		/// <summary>
		/// Crea un canal de audio ed a partir de la definición almacenada.
		/// </summary>
		/// <param name="row">El objeto de definición de canal.</param>
		/// <returns>El canal creado</returns>
		public static Canal FromCanalPermanenteRow(CanalesRow row)
		{
			// A permanent channel always plays back; a malformed UID in the row throws
			// FormatException.
			return new Canal
			{
				Nombre = row.Nombre,
				Tipo = StreamType.BackgroundMusic,
				Id = Guid.Parse(row.UID),
				MacGeneradora = "",
				EsPermanente = true
			};
		}
	}
}
