namespace Evbeto.AIP
{
	/// <summary>
	/// Device boot mode
	/// </summary>
	public enum DeviceBootMode
	{
		/// <summary>
		/// After booting short the device turns off
		/// </summary>
		PlugToTurnOn = 0,

		/// <summary>
		/// It's necessary to push Power button to start device
		/// </summary>
		PushToTurnOn = 1,

		/// <summary>
		/// Device starts in last state (lock) or standby mode
		/// </summary>
		LastState = 2,

		/// <summary>
		/// System v1.xx default mode (it has been removed in v2.xx, 
		/// so use this only for v1.xx firmware and update to v2.xx
		/// before setting any other boot mode)
		/// </summary>
		Legacy = 3,

		/// <summary>
		/// Unknown (device version is too old)
		/// </summary>
		Unknown = 4
	}
}
