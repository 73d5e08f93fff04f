namespace AoComponents.Model
{
	/// <summary>
	/// Clase que representa un Sonómetro del Sistema.
	/// </summary>
	public class Sonometro
    {
		/// <summary>
		/// La dirección MAC del Sonómetro.
		/// </summary>
		public string Mac { get; set; }
		/// <summary>
		/// El nombre que se le ha asignado en el Sistema al sonómetro.
		/// </summary>
		public string Nombre { get; set; }
    }
}
