/*
 * Wraps a RemoteFolder for display, reading Name from the wrapped folder on every access.
 */
using AoComponents.Model;
using TelveRel;

namespace AoComponents.Views.Pages.GestorArchivos
{
	public class FolderVisualModel : ObservableObject
	{
		public string Name {
			get { return Folder.Name; }
		}

		public RemoteFolder Folder
		{
			get; set;
		}
	}
}
