using System;
using System.Collections.Generic;

namespace AoComponents.Model
{
	/// <summary>
	/// Clase que representa un archivo de Audio
	/// </summary>
	public class ArchivoAudio
	{
		/// <summary>
		/// El identificador del archivo
		/// </summary>
		public string Id { get; set; }
		/// <summary>
		/// El Nombre del archivo
		/// </summary>
		public string Nombre { get; set; }
		/// <summary>
		/// La ruta del archivo
		/// </summary>
		public string Path { get; set; }
		/// <summary>
		/// Estos son los usos donde se ha detectado dicho archivo de audio
		/// </summary>
		public UsoArchivoAudio Usos { get; set; }
		/// <summary>
		/// La duracion del archivo
		/// </summary>
		public TimeSpan Duracion { get; set; }

		/// <summary>
		/// Comparador de la clase
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Two files are equal only by Id; name, path and duration are ignored, so a renamed
			// file still matches.
			return obj is ArchivoAudio && Id == (obj as ArchivoAudio).Id;
		}

		/// <summary>
		/// El hashcode de la clase
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// The constant term is the same for every instance, so the hash depends only on Id,
			// matching Equals; a null Id hashes to zero.
			return unchecked(-490921066 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Id);
		}
	}
}
