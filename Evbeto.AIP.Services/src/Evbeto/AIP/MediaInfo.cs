using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Información del archivo de audio (Propiedades)
	/// </summary>
	public class MediaInfo
	{
		/// <summary>
		/// A new random ID is generated for each instance.
		/// </summary>
		public Guid ID = Guid.NewGuid();

		/// <summary>
		/// Titulo del tema
		/// </summary>
		public string Titulo;

		/// <summary>
		/// Autor del tema
		/// </summary>
		public string Autor;

		/// <summary>
		/// Duración del tema
		/// </summary>
		public TimeSpan Duracion = TimeSpan.Zero;

		/// <summary>
		/// Ruta del archivo del tema
		/// </summary>
		public string Ruta;
	}
}
