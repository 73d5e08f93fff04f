using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Linq;
using System.Text.RegularExpressions;

namespace Evbeto.AIP.Helpers
{
	public static class NetworkHelper
	{
		private static string _localMac = null;
		public static string MacLocal
		{
			get
			{
				// The system lookup is not cached, so each read with no override walks every
				// adapter again.
				return _localMac ?? GetLocalMacFromSystem();
			}
			set
			{
				_localMac = value;
			}
		}

		public static string LocalIPAddress
		{
			get
			{
				// Returns only IPv4 addresses, the first one the DNS lookup reports, or null when
				// there is none.
				var localip = from ip4 in Dns.GetHostAddresses(Dns.GetHostName())
							  where ip4.AddressFamily == AddressFamily.InterNetwork
							  select ip4.ToString();

				return localip.FirstOrDefault();
			}
		}

		private static string GetLocalMacFromSystem()
		{
			string mac = "";

			// Starting at -1 lets an adapter reporting speed 0 still be picked.
			long speed = -1;
			foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				string macs = adapter.GetPhysicalAddress().ToString();

				// Takes the fastest adapter whose address has at least 12 hex characters; on a tie
				// the first one found wins. The result is empty when none qualifies.
				if (adapter.Speed > speed && !String.IsNullOrEmpty(macs) && macs.Length >= 12)
				{
					speed = adapter.Speed;
					mac = macs;
				}
			}
			return mac;
		}

		/// <summary>
		/// Convierte un array de bytes en una cadena en formato XY-XY-XY-XY-XY-XY donde XY son bytes en hexadecimal de la dirección MAC
		/// </summary>
		/// <returns>The macbytes to string.</returns>
		/// <param name="macbytes">Macbytes.</param>
		public static string MacBytesToString(byte[] macbytes)
		{
			return MacBytesToString(macbytes, "");
		}

		/// <summary>
		/// Convierte un array de bytes en una cadena en formato XY-XY-XY-XY-XY-XY donde XY son bytes en hexadecimal de la dirección MAC
		/// </summary>
		/// <returns>The macbytes to string.</returns>
		/// <param name="macbytes">Macbytes.</param>
		/// <param name="separator">Separator.</param>
		public static string MacBytesToString(byte[] macbytes, string separator)
		{
			// Only the first six bytes are read; a shorter array throws. The output is upper-case,
			// for example 0A1B2C3D4E5F with no separator.
			return string.Format("{0:x2}{6}{1:x2}{6}{2:x2}{6}{3:x2}{6}{4:x2}{6}{5:x2}",
								 macbytes[0],
								 macbytes[1],
								 macbytes[2],
								 macbytes[3],
								 macbytes[4],
								 macbytes[5],
								 separator ?? "").ToUpper();
		}

		/// <summary>
		/// Convierte un puntero de 6 bytes en una cadena en formato XYXYXYXYXYXY donde XY son bytes en hexadecimal de la dirección MAC
		/// </summary>
		/// <returns>The macbytes to string.</returns>
		/// <param name="macbytes">Macbytes.</param>
		public unsafe static string MacBytesToString(byte* macbytes)
		{
			byte[] arr = new byte[6];
			// The pointer must reach at least six readable bytes.
			System.Runtime.InteropServices.Marshal.Copy((IntPtr)macbytes, arr, 0, 6);
			return MacBytesToString(arr);
		}

		/// <summary>
		/// Convierte una mac de la forma XYXYXYXYXYXY donde XY son bytes en hexadecimal en un array de ellos
		/// </summary>
		/// <returns>The string to mac bytes.</returns>
		/// <param name="mac">Mac.</param>
		public static byte[] StringToMacBytes(string mac)
		{

			var bytes = new byte[6];

			// Only the length is checked here; a character that is not hex makes Convert.ToByte
			// throw a FormatException.
			if (mac.Length != 12)
				throw new FormatException("La cadena no es una mac");

			for (int i = 0; i < 6; i++)
			{
				string ch = mac.Substring(2 * i, 2);
				bytes[i] = Convert.ToByte(ch, 16);
			}

			return bytes;
		}

		/// <summary>
		/// Returns wether the passed sting is a valid mac address
		/// </summary>
		/// <returns>The string to mac bytes.</returns>
		/// <param name="mac">Mac.</param>
		public static bool IsMacString(string mac)
		{
			// The pattern is unanchored and upper-case only, so any string holding 12 such
			// characters in a row matches, even longer ones.
			return Regex.IsMatch(mac, "([0-9A-F]){12}");
		}

		/// <summary>
		/// Converts a 12 char XYXYXYXYXYXY mac format to the selected format by putting the specifed separator between the bytes
		/// </summary>
		/// <param name="separator">Separator.</param>
		/// <param name="mac">Mac.</param>
		public static string FormatMAC(string mac, string separator)
		{
			// Example: 0A1B2C3D4E5F with ":" gives 0A:1B:2C:3D:4E:5F. A string shorter than 12
			// throws.
			return string.Join(separator, Enumerable.Range(0, 6)
				.Select(n => mac.Substring(n * 2, 2))
			);
		}

		/// <summary>
		/// Converts a 12 char XYXYXYXYXYXY mac format to the selected format by putting the specifed separator between the bytes
		/// </summary>
		/// <param name="mac">Mac format XYXYXYXYXYXY.</param>
		public static string FormatMAC(string mac)
		{
			return FormatMAC(mac, ":");
		}
	}
}
