namespace AoComponents.Model
{
	/// <summary>
	/// Clase que representa a un directorio remoto en un dispositivo
	/// </summary>
	public class RemoteFolder
	{
		/// <summary>
		/// Construye un nuevo RemoteFolder
		/// </summary>
		/// <param name="name">El nombre del directorio</param>
		/// <param name="files">Los archivos en dicho directorio</param>
		public RemoteFolder(string name, string[] files)
		{
			// The array is kept as given, not copied, so later changes by the caller show through
			// Files.
			Name = name;
			Files = files;
		}
		/// <summary>
		/// El nombre del directorio
		/// </summary>
		public string Name { get; }
		/// <summary>
		/// Los archivos en el directorio
		/// </summary>
		public string[] Files { get; }
	}
}
