namespace Evbeto.AIP
{
	/// <summary>
	/// Configuration button action type
	/// </summary>
	public enum ConfigurableButtonType
	{
		/// <summary>
		/// Configured button changes the audio source to stream devices
		/// </summary>
		SetAudio = 0,

		/// <summary>
		/// Configured button changes the C.I Zone
		/// </summary>
		SetZone = 1,

		/// <summary>
		/// Configured button changes an emitting channel audio to the external device
		/// </summary>
		DirectAudio = 2
	}
}
