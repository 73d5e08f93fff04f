namespace Evbeto.AIP
{
	/// <summary>
	/// Audio quality
	/// </summary>
	public enum AudioQuality
	{
		/// <summary>
		/// Values are explicit; keep them stable if they are stored or sent.
		/// </summary>
		Low = 0,
		Normal = 1,
		High = 2
	}
}
