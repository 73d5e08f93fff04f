/*
 * A view that takes and disposes its controller, can be activated, and raises load and activation
 * events.
 */
using System;

namespace TelveRel
{
	public interface IView
	{
		void DisposeController();
		void SetController(object controller);

		void Activate();

		event EventHandler Load;
		event EventHandler Activated;
		event EventHandler Deactivate;
	}
}
