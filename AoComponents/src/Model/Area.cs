using System.Collections.Generic;

namespace AoComponents.Model
{
	/// <summary>
	/// Grupo de dispositivos
	/// </summary>
	public abstract class Area
	{
		/// <summary>
		/// El nombre
		/// </summary>
		public abstract string Nombre { get; }
		/// <summary>
		/// Los dispositivos
		/// </summary>
		public abstract IEnumerable<Dispositivo> Dispositivos { get; }
	}
}
