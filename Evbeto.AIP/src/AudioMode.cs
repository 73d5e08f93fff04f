namespace Evbeto.AIP
{
	/// <summary>
	/// Audio mode (only available for AIP-GATE)
	/// </summary>
	public enum AudioMode
	{
		/// <summary>
		/// Values are explicit and start at 1, so 0 is not a valid mode.
		/// </summary>
		Mono = 1,
		Stereo = 2,
	}
}
