/*
 * Hosts one replaceable control inside a group box captioned by Text; assigning Details clears the
 * inner panel, adds the new control and widens the panel to its preferred width.
 */
namespace AoComponents.Views.ListaDispositivos
{
	using System.Windows.Forms;

	public partial class DetailsPanel : UserControl
	{
		Control _details;

		public DetailsPanel()
		{
			this.InitializeComponent();
		}

		public override string Text
		{
			get
			{
				return _groupBox.Text;
			}
			set
			{
				_groupBox.Text = value;
			}
		}

		public Control Details
		{
			get
			{
				return _details;
			}
			set
			{
				// Assigning the current control again does nothing.
				if (_details == value)
					return;

				_details = value;
				OnDetailsChanged();
			}
		}

		private void OnDetailsChanged()
		{
			_innerPanel.Controls.Clear();
			if (_details != null)
			{
				_innerPanel.Controls.Add(_details);
				Width = _details.PreferredSize.Width;
			}
		}
	}
}
