using System;

namespace AoComponents.Model
{
	/// <summary>
	/// Entrada de historial para dispositivo
	/// </summary>
	public class HistoryEntry
	{
		/// <summary>
		/// La data
		/// </summary>
		public string Data { get; set; }
		/// <summary>
		/// La fecha de actualizacion
		/// </summary>
		public DateTime LastUpdate { get; set; }
	}
}
