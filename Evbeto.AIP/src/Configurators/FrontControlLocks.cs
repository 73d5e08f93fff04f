using System;

namespace Evbeto.AIP.Configurators
{
	/// <summary>
	/// Button locks of the device (only amplified players)
	/// </summary>
	public class FrontControlLocks
	{
		/// <summary>
		/// Is user allowed to open the settings menu
		/// </summary>
		public Boolean OpenMenu { get; set; }

		/// <summary>
		/// Is user allowed to change active music channel
		/// </summary>
		public Boolean ChangeChannel { get; set; }

		/// <summary>
		/// Is user allowed to change the volume
		/// </summary>
		public Boolean ChangeVolume { get; set; }
	}
}
