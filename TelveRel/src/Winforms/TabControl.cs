using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace TelveRel.Winforms
{
	/// <summary>
	/// Shows one tab per controller of its DataSource, titled by the controller's DisplayName and
	/// holding the controller's view in a Panel.
	/// </summary>
	public class TabControl : System.Windows.Forms.TabControl
	{
		private IEnumerable _dataSource;

		public IEnumerable DataSource
		{
			get { return _dataSource; }
			set
			{
				_dataSource = value;
				foreach (var page in TabPages.Cast<TabPage>().ToList())
				{
					TabPages.Remove(page);
					page.Dispose();
				}
				if (_dataSource == null)
					return;

				foreach (var controller in _dataSource)
					TabPages.Add(CreatePage(controller));
			}
		}

		/// <summary>
		/// The controller of the selected tab; setting it selects that controller's tab.
		/// </summary>
		public object ControladorSeleccionado
		{
			get { return PanelOf(SelectedTab)?.Controller; }
			set
			{
				var page = TabPages.Cast<TabPage>().FirstOrDefault(p => Equals(PanelOf(p).Controller, value));
				if (page != null)
					SelectedTab = page;
			}
		}

		/// <summary>
		/// The view shown in the selected tab.
		/// </summary>
		public IView VistaActual
		{
			get { return PanelOf(SelectedTab)?.View; }
		}

		private static Panel PanelOf(TabPage page)
		{
			return page?.Controls.OfType<Panel>().FirstOrDefault();
		}

		private static TabPage CreatePage(object controller)
		{
			var page = new TabPage();
			var named = controller as IHaveDisplayName;
			page.Text = named != null ? named.DisplayName : controller.ToString();
			if (named != null)
			{
				EventHandler rename = (s, e) => page.Text = named.DisplayName;
				named.DisplayNameChanged += rename;
				page.Disposed += (s, e) => named.DisplayNameChanged -= rename;
			}

			var panel = new Panel { Dock = DockStyle.Fill };
			page.Controls.Add(panel);
			panel.Controller = controller;
			return page;
		}
	}
}
