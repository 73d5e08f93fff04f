using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Stream de audio
	/// </summary>
	public interface IAudioStream
	{
		/// <summary>
		/// Mac dispositivo que retransmite
		/// </summary>
		String SourceMAC { get; }

		/// <summary>
		/// Canal multicast
		/// </summary>
		uint StreamNumber { get; }

		/// <summary>
		/// Tipo de stream
		/// </summary>
		StreamType Type { get; }

		/// <summary>
		/// Identificador único del stream
		/// </summary>
		Guid ID { get; }

		/// <summary>
		/// Nombre del stream de audio
		/// </summary>
		String Name { get; }
	}
}
