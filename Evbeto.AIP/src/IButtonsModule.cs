using System;
using System.Collections.Generic;

namespace Evbeto.AIP
{
	/// <summary>
	/// Modules with configurable buttons
	/// </summary>
	public interface IButtonsModule
	{
		/// <summary>
		/// MAC address of the module
		/// </summary>
		String MAC { get; }

		/// <summary>
		/// Physical position of the module
		/// </summary>
		int Number { get; }

		/// <summary>
		/// Buttons of the module (each module has 10 buttons by default)
		/// </summary>
		IEnumerable<ConfigurableButton> Buttons { get; }

		/// <summary>
		/// State of any button has been changed
		/// </summary>
		event EventHandler ButtonsChanged;

		/// <summary>
		/// Reconfigures button pressing and releasing actions (defined by PersonalState)
		/// </summary>
		/// <param name="boton">Boton.</param>
		void ConfigureButton(ConfigurableButton boton);
	}
}
