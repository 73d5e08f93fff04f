using System;

namespace DortaLix
{
	/// <summary>
	/// Reads the command-line switches: whether one is given and the argument after it.
	/// </summary>
	public class CliHelper
	{
		private readonly string[] _args;

		public CliHelper(string[] args)
		{
			_args = args ?? new string[0];
		}

		public bool IsDefined(string option)
		{
			return Array.IndexOf(_args, option) >= 0;
		}

		/// <summary>
		/// The argument after the option; null when the option is missing, last, or followed by
		/// another option.
		/// </summary>
		public string NextArgumentOf(string option)
		{
			int index = Array.IndexOf(_args, option);
			if (index < 0 || index + 1 >= _args.Length || _args[index + 1].StartsWith("-", StringComparison.Ordinal))
			{
				return null;
			}
			return _args[index + 1];
		}
	}
}
