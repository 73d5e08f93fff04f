/*
 * Builds UpdateFileInfo records from update file paths, either singly or for every .udp file in a
 * folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Helpers
{
	/// <summary>
	/// Update file helper.
	/// </summary>
	public static class UpdateFileHelper
	{
		/// <summary>
		/// Kept only as wrappers over GetUpdateInfoFromFile.
		/// </summary>
		[Obsolete("Use GetUpdateInfoFromFile()")]
		public static DeviceType TypeFromFileName(string fileName)
		{
			return GetUpdateInfoFromFile(fileName).Type;
		}

		[Obsolete("Use GetUpdateInfoFromFile()")]
		public static Version VersionFromFileName(string fileName)
		{
			return GetUpdateInfoFromFile(fileName).Version;
		}

		public static UpdateFileInfo GetUpdateInfoFromFile(string filepath)
		{
			return new UpdateFileInfo(filepath);
		}

		/// <summary>
		/// Files whose names do not match the pattern get version 0.0 and so sort first; OrderBy
		/// reads the whole enumeration on first iteration.
		/// </summary>
		public static IEnumerable<UpdateFileInfo> GetUpdatesFromFolder(string searchPath, bool subfolders)
		{
			return Directory.EnumerateFiles(searchPath, "*.udp", subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
				.Select(path => new { path, filename = Path.GetFileName(path) })
				.Select(a => new UpdateFileInfo(a.path))
				.OrderBy(i => i.Version);
		}
	}
}
