using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Device representative instance
	/// </summary>
	public interface IDevice
	{
		/// <summary>
		/// MAC address
		/// </summary>
		String MAC { get; }

		/// <summary>
		/// Name
		/// </summary>
		String Name { get; }

		/// <summary>
		/// Device type
		/// </summary>
		DeviceType Type { get; }

		/// <summary>
		/// Model name (AIP-XXXX...)
		/// </summary>
		String ModelName { get; }

		/// <summary>
		/// Returns whether the device is online or offline.
		/// </summary>
		Boolean IsConnected { get; }

		/// <summary>
		/// Version de firmware del dispositivo
		/// </summary>
		Version Version { get; }
	}
}
