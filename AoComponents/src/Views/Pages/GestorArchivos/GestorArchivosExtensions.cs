/*
 * Grid helpers that cast a row's bound item to a folder or file visual model, or return the first
 * selected row.
 */
using System.Windows.Forms;

namespace AoComponents.Views.Pages.GestorArchivos
{
	public static class GestorArchivosExtensions
	{
		public static Model.RemoteFolder GetRemoteFolder(this DataGridViewRow row)
		{
			return ((FolderVisualModel)row.DataBoundItem).Folder;
		}

		public static string GetFileName(this DataGridViewRow row)
		{
			return ((ArchivoVisualModel)row.DataBoundItem).Name;
		}

		public static DataGridViewRow FirstSelectedRow(this DataGridView gridView)
		{
			// With no selection this returns null, so callers must check before using the row.
			if (gridView.SelectedRows.Count == 0)
			{
				return null;
			}
			return gridView.SelectedRows[0];
		}
	}
}
