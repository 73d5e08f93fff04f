/*
 * Tells which general options a configurator offers and reads their current values. Each Try
 * getter returns true with the device value only when the matching feature is supported.
 */
using Evbeto.AIP;
using Evbeto.AIP.Configurators;

namespace AoComponents.Controllers.ConfiguracionDispositivo
{
	public class OpcionesGeneralesHelper
	{
		public IConfigurator Configurator { get; }

		public OpcionesGeneralesHelper(IConfigurator configurator)
		{
			Configurator = configurator;
		}

		/// <summary>
		/// For a player configurator only the model name decides: every player except the
		/// "SONORA-5AIP" model qualifies, whatever its features. Any other configurator qualifies
		/// if it supports button colour or boot mode.
		/// </summary>
		public bool HasAnyGeneralOption
		{
			get
			{
				var playerConfigurator = Configurator as IPlayerConfigurator;
				if(playerConfigurator !=null)
				{
					return playerConfigurator.Device.ModelName != "SONORA-5AIP";
				}
					 
				return Configurator.HasSupport(DeviceFeatures.ButtonRGB)
						|| Configurator.HasSupport(DeviceFeatures.BootMode);
			}
		}

		/// <summary>
		/// Front-control locks and screensaver delay need both a player configurator and the
		/// matching player feature; when unsupported, locks is null.
		/// </summary>
		public bool TryGetFrontControlsLocks(out FrontControlLocks locks)
		{
			var playerConfigurator = Configurator as IPlayerConfigurator;
			if (playerConfigurator != null
					&& playerConfigurator.HasSupport(PlayerFeatures.FrontControls))
			{
				locks = playerConfigurator.FrontControlLocks;
				return true;
			}

			locks = null;
			return false;
		}

		public bool TryGetScreensaverDelay(out ScreensaverDelay delay)
		{
			var playerConfigurator = Configurator as IPlayerConfigurator;
			if (playerConfigurator != null
					&& playerConfigurator.HasSupport(PlayerFeatures.Display))
			{
				delay = playerConfigurator.ScreenSaver;
				return true;
			}

			delay = default(ScreensaverDelay);
			return false;
		}

		/// <summary>
		/// Colour and boot mode need only device-level support, so they also work for non-player
		/// configurators.
		/// </summary>
		public bool TryGetButtonOnOffColor(out ButtonColor color)
		{
			if (Configurator.HasSupport(DeviceFeatures.ButtonRGB))
			{
				color = Configurator.ButtonOnOffColor;
				return true;
			}

			color = default(ButtonColor);
			return false;
		}

		public bool TryGetBootMode(out DeviceBootMode mode)
		{
			if(Configurator.HasSupport(DeviceFeatures.BootMode))
			{
				mode = Configurator.BootMode;
				return true;
			}

			// PlugToTurnOn is only a placeholder for an unsupported feature. Callers use it only when
			// the result is true.
			mode = DeviceBootMode.PlugToTurnOn;
			return false;
		}
	}
}
