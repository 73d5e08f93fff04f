using AoComponents.Model.Programaciones;

namespace AoComponents.Model
{
	/// <summary>
	/// Modelo para controlar la visualizacion de una accion en la espera final de PreviewForm
	/// </summary>
	public class DescripcionAccionItem
	{
		/// <summary>
		/// La accion
		/// </summary>
		public AccionProgramacion Accion { get; set; }
		/// <summary>
		/// Este indica si la accion parece ser ejecutable o no en base a las validaciones de la primera pasada
		/// </summary>
		public bool Validado { get; set; }
		/// <summary>
		/// El texto descriptivo
		/// </summary>
		public string Descripcion { get; set; }
	}
}
