/*
 * Resolves texts and images by key against the DortaLix.Resources table. Two static managers are
 * shared by every instance: a StringResourceManager for texts and a ResourceManager for images of
 * the current UI culture. Only the prefix stack belongs to each instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using TelveRel.Localization;

namespace DortaLix
{
	/// <summary>
	/// The program's texts and images from the DortaLix.Resources table. Keys are lowercased;
	/// while a prefix is begun, "key" is looked up as "prefix.key".
	/// </summary>
	public class AppResourceManager
	{
		private static readonly ResourceManager s_resourceManager = new ResourceManager("DortaLix.Resources", typeof(AppResourceManager).Assembly);
		private static StringResourceManager s_strings;

		/// <summary>
		/// Only the top prefix is used, not joined with those below: after BeginPrefix("a") and
		/// BeginPrefix("b"), "x" is looked up as "b.x". Each EndPrefix must match a BeginPrefix;
		/// popping an empty stack throws.
		/// </summary>
		private readonly Stack<string> _prefijos = new Stack<string>();

		private static StringResourceManager Strings
		{
			// Created on first use and kept for the process.
			get
			{
				if (s_strings == null)
				{
					s_strings = new StringResourceManager(typeof(AppResourceManager).Assembly, "DortaLix.Resources", "Evbeto.AIP");
				}
				return s_strings;
			}
		}

		public void BeginPrefix(string prefijo)
		{
			_prefijos.Push(prefijo);
		}

		public void EndPrefix()
		{
			_prefijos.Pop();
		}

		private string Clave(string clave)
		{
			string completa = _prefijos.Count == 0 ? clave : _prefijos.Peek() + "." + clave;
			return completa.ToLowerInvariant();
		}

		public string GetString(string clave)
		{
			return Strings.GetString(Clave(clave));
		}

		public string GetString(string clave, params object[] args)
		{
			return Strings.GetString(Clave(clave), args);
		}

		public Image GetImage(string clave)
		{
			// Null when the key is missing or its object is not an Image.
			return s_resourceManager.GetObject(Clave(clave), CultureInfo.CurrentUICulture) as Image;
		}
	}
}
