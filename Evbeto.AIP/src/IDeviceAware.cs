using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Base class for objects dependent of a device
	/// </summary>
	public interface IDeviceAware
	{
		/// <summary>
		/// Device used to create AipObject
		/// </summary>
		IDevice Device { get; }

		/// <summary>
		/// Called when device is disconnected (offline), is it is connected again AipObject should be reconstructed
		/// </summary>
		event EventHandler DeviceDisconnected;
	}
}
