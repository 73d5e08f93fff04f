using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace DortaLix
{
	/// <summary>
	/// Small helpers of the program's windows.
	/// </summary>
	public static class Utiles
	{
		/// <summary>
		/// Set by InitAppRestartMode; Program.Main starts the program again when it ends.
		/// </summary>
		public static bool ModoReinicio { get; private set; }

		public static void InitAppRestartMode()
		{
			ModoReinicio = true;
		}

		/// <summary>
		/// True for a file whose extension is one of the audio extensions the devices play.
		/// </summary>
		public static bool EsAudio(string path)
		{
			var extension = Path.GetExtension(path ?? "").TrimStart('.').ToLowerInvariant();
			return Evbeto.AIP.Skills.AllowedAudioExtensions.Contains(extension);
		}

		/// <summary>
		/// The items of despues that antes lacks.
		/// </summary>
		public static IEnumerable<T> ItemsAdded<T>(IEnumerable<T> antes, IEnumerable<T> despues)
		{
			return despues.Except(antes).ToList();
		}

		/// <summary>
		/// The items of antes that despues lacks.
		/// </summary>
		public static IEnumerable<T> ItemsRemoved<T>(IEnumerable<T> antes, IEnumerable<T> despues)
		{
			return antes.Except(despues).ToList();
		}

		/// <summary>
		/// The window shape drawn by a background image: every pixel except those whose colour is
		/// within tolerance (on each of red, green and blue) of the transparent colour.
		/// </summary>
		public static Region getRegion(Bitmap imagen, Color transparente, int tolerancia)
		{
			var region = new Region(Rectangle.Empty);
			for (int y = 0; y < imagen.Height; y++)
			{
				int inicio = -1;
				for (int x = 0; x <= imagen.Width; x++)
				{
					bool opaco = x < imagen.Width && !Cerca(imagen.GetPixel(x, y), transparente, tolerancia);
					if (opaco && inicio < 0)
					{
						inicio = x;
					}
					else if (!opaco && inicio >= 0)
					{
						region.Union(new Rectangle(inicio, y, x - inicio, 1));
						inicio = -1;
					}
				}
			}
			return region;
		}

		private static bool Cerca(Color a, Color b, int tolerancia)
		{
			return Math.Abs(a.R - b.R) <= tolerancia && Math.Abs(a.G - b.G) <= tolerancia && Math.Abs(a.B - b.B) <= tolerancia;
		}
	}
}
