namespace Evbeto.AIP
{
	/// <summary>
	/// Kind of device
	/// </summary>
	public enum DeviceType
	{
		/// <summary>
		/// Audio streamer AIP-3010
		/// </summary>
		Player = 0,

		/// <summary>
		/// Amplified player AIP-PLAYER
		/// </summary>
		AmplifiedPlayer = 1,

		/// <summary>
		/// Windows Aip Streamer
		/// </summary>
		PCServer = 2,

		/// <summary>
		/// Microphone AIP-1020
		/// </summary>
		Microphone = 3,

		/// <summary>
		/// Audio wall plate AIP-928
		/// </summary>
		Desk = 4,

		/// <summary>
		/// Audio station AIP-DD100MIX
		/// </summary>
		Intercom = 5,

		/// <summary>
		/// Windows Aip Player
		/// </summary>
		PCGateway = 7,

		/// <summary>
		/// Automatic audio capturer AIP-4010
		/// </summary>
		Emitter = 8,

		/// <summary>
		/// Automatic audio capturer AIP-GATE
		/// </summary>
		WebServer = 9,

		/// <summary>
		/// SPL level analyzer AIP-SPL
		/// </summary>
		SPL = 10,

		/// <summary>
		/// Input/output device AIP-IO
		/// </summary>
		InputOutput = 11,

		/// <summary>
		/// Control device, never offered as a filter type
		/// </summary>
		Control = 12,

		/// <summary>
		/// Gateway device that reboots fast
		/// </summary>
		GW_Clase_M = 13,

		/// <summary>
		/// Beam microphone, configured like the microphone
		/// </summary>
		Beam = 14,

		/// <summary>
		/// Unknown device
		/// </summary>
		Unknown = 254
	}
}
