using System;

namespace Evbeto.AIP
{
	/// <summary>
	/// Skills of the devices
	/// </summary>
	public static class Skills
	{
		/// <summary>
		/// Allowed audio extensions
		/// </summary>
		public static readonly string[] AllowedAudioExtensions = new string[] { "mp3", "wav", "wma", "ogg", "flac", "m4a" };

		/// <summary>
		/// Volume scales in device units up to 200; VolumeStep uses only the gap between the first
		/// two entries.
		/// </summary>
		private static readonly int[] AllowedEmitterVolumes = new int[] { 14, 28, 42, 56, 70, 84, 98, 112, 126, 140, 154, 168, 182, 196, 200 };
		private static readonly int[] AllowedAip1020Volumes = new int[] { 0, 29, 58, 87, 116, 145, 174, 200 };

		/// <summary>
		/// Specifies if the given device can play scheduled messages
		/// </summary>
		public static bool CanPlayScheduledMessages(IDevice device)
		{
			return Skills.CanPlayScheduledMessages(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type can play scheduled messages
		/// </summary>
		public static bool CanPlayScheduledMessages(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
				case DeviceType.InputOutput:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Specifies if the given device can play scheduled special streams
		/// </summary>
		public static bool CanPlayEventStreams(IDevice device)
		{
			return Skills.CanPlayEventStreams(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type can play scheduled special streams
		/// </summary>
		public static bool CanPlayEventStreams(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
				case DeviceType.InputOutput:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Specifies if the given device can play VoIP
		/// </summary>
		public static bool CanPlayVoip(IDevice device)
		{
			return Skills.CanPlayVoip(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type can play VoIP
		/// </summary>
		public static bool CanPlayVoip(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Specifies if the given device supports being configured
		/// </summary>
		public static bool CanBeConfigured(IDevice device)
		{
			return Skills.CanBeConfigured(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type supports being configured
		/// </summary>
		public static bool CanBeConfigured(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
				case DeviceType.Microphone:
				case DeviceType.Emitter:
				case DeviceType.WebServer:
				case DeviceType.SPL:
				case DeviceType.InputOutput:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Specifies if the given device can play background music
		/// </summary>
		public static bool CanPlayMusic(IDevice device)
		{
			return Skills.CanPlayMusic(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type can play background music
		/// </summary>
		public static bool CanPlayMusic(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.Player:
				case DeviceType.AmplifiedPlayer:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Specifies if the given device is a SPL Link
		/// </summary>
		public static bool IsSplLink(IDevice d)
		{
			// Decided by model name, not device type; the SONORA models count as SPL Link too.
			return d.ModelName == "AIP-SPL" || d.ModelName == "SONORA-5AIP" || d.ModelName == "SONORA-5AIPX";
		}

		/// <summary>
		/// Specifies if the given device can play instant messages
		/// </summary>
		public static bool CanPlayInstantMessages(IDevice device)
		{
			return Skills.CanPlayInstantMessages(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type can play instant messages
		/// </summary>
		public static bool CanPlayInstantMessages(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
				case DeviceType.InputOutput:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Specifies if the given device supports relays control
		/// </summary>
		public static bool HasRelays(IDevice device)
		{
			return HasRelays(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type has sensors
		/// </summary>
		public static bool HasSensors(IDevice device)
		{
			return HasSensors(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type has sensors
		/// </summary>
		public static bool HasSensors(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
				case DeviceType.Emitter:
				case DeviceType.InputOutput:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Specifies if the given device type has relays
		/// </summary>
		public static bool HasRelays(DeviceType type)
		{
			switch (type)
			{
				case DeviceType.AmplifiedPlayer:
				case DeviceType.Player:
				case DeviceType.Emitter:
				case DeviceType.InputOutput:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Specifies if the given device has configurable buttons
		/// </summary>
		public static bool HasConfigurableButtons(IDevice device)
		{
			return HasConfigurableButtons(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type has configurable buttons
		/// </summary>
		public static bool HasConfigurableButtons(DeviceType type)
		{
			return type == DeviceType.Microphone;
		}

		/// <summary>
		/// Specifies if the given device is a streaming device
		/// </summary>
		public static bool IsStreamSource(IDevice device)
		{
			return IsStreamSource(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type is a streaming device
		/// </summary>
		public static bool IsStreamSource(DeviceType type)
		{
			bool skill = false;
			switch (type)
			{
				case DeviceType.Desk:
				case DeviceType.Emitter:
				case DeviceType.Microphone:
				case DeviceType.PCServer:
				case DeviceType.WebServer:
					skill = true;
					break;
			}

			return skill;
		}

		/// <summary>
		/// Specified if the given device has filesystem (watchdog, datapacks, firmware update...)
		/// </summary>
		public static bool HasFilesystem(IDevice device)
		{
			return HasFilesystem(device.Type);
		}

		/// <summary>
		/// Specified if the given device type has filesystem (watchdog, datapacks, firmware update...)
		/// </summary>
		public static bool HasFilesystem(DeviceType type)
		{
			return type == DeviceType.Microphone || type == DeviceType.WebServer;
		}

		/// <summary>
		/// Specifies if the given device is a capturer device with automix
		/// </summary>
		public static bool IsExternalAudioCapturer(IDevice device)
		{
			return IsExternalAudioCapturer(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type is a capturer device with automix
		/// </summary>
		public static bool IsExternalAudioCapturer(DeviceType type)
		{
			return type == DeviceType.Emitter ||
					type == DeviceType.Desk ||
					type == DeviceType.Microphone ||
					type == DeviceType.Intercom;
		}

		/// <summary>
		/// <returns>Specifies if the given device has a physical screen </returns>
		/// </summary>
		public static bool HasScreen(IDevice device)
		{
			return HasScreen(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type has a physical screen </summary>
		public static bool HasScreen(DeviceType type)
		{
			return type == DeviceType.Player || type == DeviceType.Desk;
		}

		/// <summary>
		/// Specifies if the given device can have SPL Link enabled
		/// </summary>
		public static bool CanHaveSplLink(IDevice device)
		{
			// Needs firmware 2.30 or later; HasSipSupport needs strictly later than 2.30.
			return device != null && device.Type == DeviceType.Player && device.Version >= new Version(2, 30);
		}

		/// <summary>
		/// Specifies if the given device has microphone (SPLs)
		/// </summary>
		public static bool HasMicrophone(IDevice device)
		{
			return HasMicrophone(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type has microphone (SPLs)
		/// </summary>
		public static bool HasMicrophone(DeviceType type)
		{
			return type == DeviceType.SPL;
		}

		/// <summary>
		/// Specifies if the given device has configurable audio paramenters (volume, eq...)
		/// </summary>
		public static bool HasConfigurableAudioParameters(IDevice device)
		{
			return HasConfigurableAudioParameters(device.Type);
		}

		/// <summary>
		/// Specifies if the given device type has configurable audio paramenters (volume, eq...)
		/// </summary>
		public static bool HasConfigurableAudioParameters(DeviceType type)
		{
			return type == DeviceType.Emitter ||
					type == DeviceType.AmplifiedPlayer ||
					type == DeviceType.Player ||
					type == DeviceType.Microphone;
		}

		/// <summary>
		/// Specifies whether the device supports SIP
		/// </summary>
		public static bool HasSipSupport(IDevice device)
		{
			// Strictly greater than 2.30, unlike CanHaveSplLink, which also accepts 2.30.
			return device != null && device.Type == DeviceType.Player && device.Version > new Version(2, 30);
		}

		/// <summary>
		/// Specifies whether the device is a SIP Server
		/// </summary>
		public static bool IsSipServer(IDevice device)
		{
			return IsSipServer(device.Type);
		}

		/// <summary>
		/// Specifies whether the device type is a SIP Server
		/// </summary>
		public static bool IsSipServer(DeviceType type)
		{
			return type == DeviceType.WebServer;
		}

		/// <summary>
		/// Step scaled to maxVolume out of 200: an Emitter with maxVolume 100 gives 14 × 0.5 = 7, a
		/// Microphone with 200 gives 29, and other types give maxVolume/200.
		/// </summary>
		public static decimal VolumeStep(DeviceType type, int maxVolume)
		{
			// The division is done in float, so the decimal result carries float rounding.
			float factorMaxVolume = maxVolume / 200f;
			float orig = 0;

			switch (type)
			{
				case DeviceType.Emitter:
					orig = AllowedEmitterVolumes[1] - AllowedEmitterVolumes[0];
					break;
				case DeviceType.Microphone:
					orig = AllowedAip1020Volumes[1] - AllowedAip1020Volumes[0];
					break;
				default:
					orig = 1;
					break;
			}

			return Convert.ToDecimal(orig * factorMaxVolume);
		}
	}
}
