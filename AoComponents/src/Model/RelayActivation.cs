namespace AoComponents.Model
{
	/// <summary>
	/// El estado de un RELE o GPO
	/// </summary>
	public class RelayActivation
	{
		/// <summary>
		/// El nombre del rele
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// La posicion del rele
		/// </summary>
		public int Index { get; set; }
		/// <summary>
		/// El estado del rele
		/// </summary>
		public bool Active { get; set; }
	}
}
