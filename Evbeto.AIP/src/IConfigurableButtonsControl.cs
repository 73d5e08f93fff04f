using System;

namespace Evbeto.AIP
{
    /// <summary>
    /// Manage common actions for devices with configurable buttons (ex: Microphone)
    /// </summary>
    public interface IConfigurableButtonsControl
	{
		/// <summary>
		/// Returns all devices with configurable buttons.
		/// NULL if device MAC is not found
		/// </summary>
		/// <param name="mac">Device MAC to search</param>
		IDeviceWithButtons DeviceByMac(String mac);

		/// <summary>
		/// Returns true if selected device MAK has configurable buttons
		/// (Microphone AIP1020-2IN-S Firmware v1.5 or later...)
		/// </summary>
		/// <param name="mac">Device MAC to search</param>
		Boolean IsDeviceWithButtons(String mac);

		/// <summary>
		/// Reconfigures selected module buttons
		/// </summary>
		/// <param name="mac">Device's MAC with configurable modules</param>
		/// <param name="module">Module number</param>
		/// <param name="boton">Reconfigured button</param>
		void ConfigureButton(string mac, uint module, ConfigurableButton boton);

		/// <summary>
		/// Called if a device with this skill is detected
		/// </summary>
		event DeviceEventHandler DeviceWithButtonsReady;
	}
}
