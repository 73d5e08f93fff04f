using System.Collections.Generic;

namespace AoComponents.Model
{
	/// <summary>
	/// Grupo de dispositivos
	/// </summary>
	public abstract class Grupo
	{
		/// <summary>
		/// El nombre del grupo
		/// </summary>
		public abstract string Nombre { get; }
		/// <summary>
		/// Los dispositivos del grupo
		/// </summary>
		public abstract IEnumerable<Dispositivo> Dispositivos { get; }
	}
}
