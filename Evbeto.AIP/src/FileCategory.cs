namespace Evbeto.AIP
{
	/// <summary>
	/// File category according to AIP file system(messages, bgm...)
	/// </summary>
	public enum FileCategory
	{
		/// <summary>
		/// Background music (AIP-3010, AIP-4010, AIP-1020, Windows Streamer...)
		/// </summary>
		BackgroundMusic = 0,

		/// <summary>
		/// Other audio files (messages, instant messages, events...)
		/// </summary>
		Messages = 1,

		/// <summary>
		/// Old library to store alarms of the corresponding trigger color (yellow...)
		/// Historic directory, no longer used. Use Messages instead.
		/// </summary>
		Alarms = 2,

		/// <summary>
		/// History category
		/// </summary>
		SpecialContents = 3,

		/// <summary>
		/// Unknown category, AIP will ignore the file
		/// </summary>
		Unknown = 4,

		/// <summary>
		/// Log files of the device (AIP-1020)
		/// </summary>
		Logs = 5,

		/// <summary>
		/// Playlists of the device's channel player
		/// </summary>
		ChannelPlayerPlaylist = 6
	}
}
