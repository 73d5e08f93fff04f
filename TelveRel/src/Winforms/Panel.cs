/*
 * Setting Controller swaps the hosted view: the old view is removed and disposed, then a view is
 * located for the new controller, joined to it and docked to fill.
 */
using System.Windows.Forms;

namespace TelveRel.Winforms
{
	/// <summary>
	/// Shows the view of the controller it is given, filling the panel.
	/// </summary>
	public class Panel : System.Windows.Forms.Panel
	{
		private object _controller;

		public IView View { get; private set; }

		public object Controller
		{
			get { return _controller; }
			set
			{
				// Equals uses the controller's own equality, so an equal controller keeps the
				// current view.
				if (Equals(_controller, value))
					return;

				var oldView = View;
				_controller = value;
				View = null;
				if (oldView != null)
				{
					Controls.Remove((Control)oldView);
					((Control)oldView).Dispose();
				}

				if (_controller == null)
					return;

				var view = IocContainer.Current.Resolve<IViewLocator>().ResolveViewAndCreate(_controller.GetType());
				MvcAssembler.Assemble(view, _controller);
				var control = (Control)view;
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
				View = view;
			}
		}
	}
}
