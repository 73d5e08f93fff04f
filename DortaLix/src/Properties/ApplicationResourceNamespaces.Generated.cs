/*
 * Declares the resource namespaces that the application's string resources are read from.
 */
using System.Resources;

namespace DortaLix.Properties
{
	public partial class ApplicationResourceNamespaces
	{
        public static string[] ResourceFileNamespaces = { "Resource.backupfrm", "Resource.common", "Resource.MainForm" };
	}
}
