namespace AoComponents.Model.Messages
{
	/// <summary>
	/// Dispositivo que se quiere actualizar
	/// </summary>
	public class DispositivoParaMensaje
	{
		/// <summary>
		/// La mac del dispositivo
		/// </summary>
		public string MAC { get; set; }
		/// <summary>
		/// El nombre
		/// </summary>
		public string Nombre { get; set; }
		/// <summary>
		/// Los reles que se quieren activar
		/// </summary>
		public string[] Reles { get; set; }
	}
}
