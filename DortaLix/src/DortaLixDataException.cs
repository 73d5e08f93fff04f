using System;

namespace DortaLix
{
	/// <summary>
	/// Thrown for data errors in the DortaLix layer; it adds no fields, only the message or an empty
	/// one.
	/// </summary>
	public class DortaLixDataException : Exception
	{
		public DortaLixDataException(string cadena)
			:
			base(cadena)
		{
		}

		public DortaLixDataException()
		{ }
	}
}
