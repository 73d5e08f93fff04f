using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelveRel.Winforms.Launching
{
	/// <summary>
	/// Keeps one view per view type, found through the IViewLocator, so controllers of the same
	/// kind share one control instead of building a new one each time. Disposing the container
	/// disposes the views it made.
	/// </summary>
	public class RecyclerContainer : IDisposable
	{
		private readonly Dictionary<Type, Control> _controls = new Dictionary<Type, Control>();

		public Control GetControlForController(object controller)
		{
			var locator = IocContainer.Current.Resolve<IViewLocator>();
			var viewType = locator.ResolveViewType(controller.GetType());
			Control control;
			if (!_controls.TryGetValue(viewType, out control) || control.IsDisposed)
			{
				control = (Control)locator.ResolveViewAndCreate(controller.GetType());
				_controls[viewType] = control;
			}
			return control;
		}

		public void Dispose()
		{
			foreach (var control in _controls.Values)
				control.Dispose();
			_controls.Clear();
		}
	}
}
