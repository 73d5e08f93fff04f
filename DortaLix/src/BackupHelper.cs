using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace DortaLix
{
	/// <summary>
	/// Backups of the data folder (.xai): a zip of the folder's top-level files with an
	/// identification entry that holds the date the backup was made.
	/// </summary>
	public static class BackupHelper
	{
		private const string EntradaIdentificacion = "backup.id";

		/// <summary>
		/// Packs the top-level files of directorio (other backups aside) into archivo. False when
		/// anything fails; an existing archivo is then left as it was.
		/// </summary>
		public static bool Pack(string archivo, string directorio)
		{
			string temporal = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				using (var zip = ZipFile.Open(temporal, ZipArchiveMode.Create))
				{
					foreach (var file in Directory.GetFiles(directorio).Where(f => !f.EndsWith(".xai", StringComparison.OrdinalIgnoreCase)))
					{
						zip.CreateEntryFromFile(file, Path.GetFileName(file));
					}
					using (var writer = new StreamWriter(zip.CreateEntry(EntradaIdentificacion).Open()))
					{
						writer.Write(DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
					}
				}
				File.Copy(temporal, archivo, true);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				File.Delete(temporal);
			}
		}

		/// <summary>
		/// Writes the files of a backup into directorio, replacing those of the same name. False
		/// when archivo is no backup or can't be read.
		/// </summary>
		public static bool Unpack(string archivo, string directorio)
		{
			try
			{
				using (var zip = ZipFile.OpenRead(archivo))
				{
					if (zip.GetEntry(EntradaIdentificacion) == null)
					{
						return false;
					}
					foreach (var entry in zip.Entries.Where(e => e.FullName != EntradaIdentificacion))
					{
						entry.ExtractToFile(Path.Combine(directorio, Path.GetFileName(entry.FullName)), true);
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static bool EsCopiaSeguridad(string archivo)
		{
			try
			{
				using (var zip = ZipFile.OpenRead(archivo))
				{
					return zip.GetEntry(EntradaIdentificacion) != null;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The date the backup was made. The caller checks EsCopiaSeguridad first.
		/// </summary>
		public static DateTime GetFechaIdentificacion(string archivo)
		{
			using (var zip = ZipFile.OpenRead(archivo))
			using (var reader = new StreamReader(zip.GetEntry(EntradaIdentificacion).Open()))
			{
				return DateTime.Parse(reader.ReadToEnd(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
		}
	}
}
