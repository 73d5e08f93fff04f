namespace Evbeto.AIP
{
	/// <summary>
	/// Event source type
	/// </summary>
	public enum EventSourceType
	{
		/// <summary>
		/// Audio file played
		/// </summary>
		AudioFile = 0,

		/// <summary>
		/// External device (or microphone) played
		/// </summary>
		Emitter = 1,

		/// <summary>
		/// Network audio stream played
		/// </summary>
		AudioStream = 2,

		/// <summary>
		/// URL played (little bit especial audio stream...)
		/// it allows custom broadcasting (ex: security alarms)
		/// </summary>
		URL = 3,

		/// <summary>
		/// Unknown source event (system will ignore it)
		/// </summary>
		Unknown = 4
	}
}
