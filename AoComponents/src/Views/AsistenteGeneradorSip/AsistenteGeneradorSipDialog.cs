/*
 * Shows device assignment items in a grid and an edit panel for the selected row. On each
 * selection change, the row's extension, volume and relays are copied into the detail controls
 * while _loadindDetails is set, so the change handlers don't write them back. Later edits write
 * straight into the selected item and invalidate the grid so it redraws. Error texts come from the
 * item's Errors, kept current through its ErrorsChanged event, which is moved to each newly
 * selected item.
 */
namespace AoComponents.Views.AsistenteGeneradorSip
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using TelveRel;
	using AoComponents.Controllers;
	using AoComponents.Model;

	public partial class AsistenteGeneradorSipDialog : DialogBase, IAsistenteGeneradorSipView
	{
		/// <summary>
		/// True only while OnGridViewSelectionChanged fills the detail controls; the text, volume
		/// and relay handlers return early while it is set.
		/// </summary>
		private bool _loadindDetails;
		/// <summary>
		/// Kept so its ErrorsChanged handler can be removed when another row is selected.
		/// </summary>
		IAsignacionSipItem _lastSelectedItem;

		public AsistenteGeneradorSipDialog()
		{
			this.InitializeComponent();
		}
		public IAsistenteGeneradorSipController Controller { get { return InnerController as IAsistenteGeneradorSipController; } }
		IAsignacionSipItem SelectedItemInGrid { get { return (IAsignacionSipItem)_devicesGridView.SelectedItem; } }

		public bool CanApply
		{
			get
			{
				return _btOk.Enabled;
			}
			set
			{
				_btOk.Enabled = value;
			}
		}

		public bool ShowDhcpWarning
		{
			get
			{
				return _sipDhcpWarning.Visible;
			}

			set
			{
				_sipDhcpWarning.Visible = value;
			}
		}

		IAsignacionSipItem[] IAsistenteGeneradorSipView.Items
		{
			get
			{
				// Returns null when the data source is not an IAsignacionSipItem array, such as
				// the empty object array set by the designer.
				return _devicesGridView.DataSource as IAsignacionSipItem[];
			}
			set
			{
				_devicesGridView.DataSource = value;
			}
		}

		protected override void LoadCultureResources()
		{
			base.LoadCultureResources();

			_gboxDetails.Text = this.GetString("common.detalles");
			_lbExtension.Text = this.GetString("common.extensions");
			_lbReles.Text = this.GetString("common.reles");
			_lbVolumen.Text = this.GetString("common.volumen");
			_colSelected.HeaderText = "";
			_colExtension.HeaderText = this.GetString("common.extension");
			_colVolume.HeaderText = this.GetString("common.volumen");
			_colName.HeaderText = this.GetString("common.nombre");
		}

		void _btOk_Click(object sender, EventArgs e)
		{
			Controller.ApplyChanges();
		}

		private void _devicesGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;

			// Clicks on other columns only move the row selection.
			if (_colSelected != _devicesGridView.Columns[e.ColumnIndex])
				return;

			var cell = _devicesGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
			// The grid is read-only, so the flag is toggled on the item: the new value is the
			// inverse of the cell's current value.
			SelectedItemInGrid.Selected = !Convert.ToBoolean(cell.Value);
		}

		void _devicesGridView_SelectionChanged(object sender, EventArgs e)
		{
			OnGridViewSelectionChanged();
		}

		private void OnGridViewSelectionChanged()
		{
			if (SelectedItemInGrid == null)
			{
				_gboxDetails.Visible = false;
				return;
			}

			if (_lastSelectedItem != null)
			{
				_lastSelectedItem.ErrorsChanged -= SelectedItem_ErrorsChanged;
				_lastSelectedItem = null;
				// Detaches the previous item so its later error changes no longer reach this view.
				Errors = new Dictionary<string, string[]>();
			}

			_lastSelectedItem = SelectedItemInGrid;
			_gboxDetails.Visible = true;

			_loadindDetails = true;
			_txName.Text = SelectedItemInGrid.Extension;
			// The NumericUpDown has no Minimum or Maximum set, so it keeps the default 0 to 100
			// range, and the Value setter throws for a volume outside it.
			_nudVolume.Value = Convert.ToDecimal(SelectedItemInGrid.Volume);

			_chkListRelays.Items.Clear();
			// List order matches Relays order, which _chkListRelays_ItemCheck relies on by
			// indexing Relays with e.Index.
			foreach (var relay in SelectedItemInGrid.Relays)
				_chkListRelays.Items.Add(relay.Name, relay.Active);

			Errors = SelectedItemInGrid.Errors;
			_lastSelectedItem.ErrorsChanged += SelectedItem_ErrorsChanged;

			_loadindDetails = false;
		}

		void SelectedItem_ErrorsChanged(object sender, EventArgs e)
		{
			Errors = _lastSelectedItem.Errors;
		}
		protected override void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
		{
			base.OnErrorMapping(fieldControlMap);

			fieldControlMap.Add("Extension", _lbExtension);
		}

		private void _txName_TextChanged(object sender, EventArgs e)
		{
			if (_loadindDetails)
				return;

			SelectedItemInGrid.Extension = _txName.Text;
			_devicesGridView.Invalidate();
		}

		private void _nudVolume_ValueChanged(object sender, EventArgs e)
		{
			if (_loadindDetails)
				return;

			SelectedItemInGrid.Volume = Convert.ToInt32(_nudVolume.Value);
			_devicesGridView.Invalidate();
		}

		private void _chkListRelays_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (_loadindDetails)
				return;

			// ItemCheck fires before the check state changes, so the new state is read from
			// e.NewValue.
			SelectedItemInGrid.Relays[e.Index].Active = (e.NewValue == CheckState.Checked);
			_devicesGridView.Invalidate();
		}

		private void _devicesGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var col = _devicesGridView.Columns[e.ColumnIndex];
			var row = _devicesGridView.Rows[e.RowIndex];
			var cell = row.Cells[e.ColumnIndex];

			if (col == _colRelays && e.Value is string)
			{
				// A non-empty relay text keeps default formatting and returns before the error
				// text below is set.
				if (!string.IsNullOrEmpty(Convert.ToString(e.Value)))
					return;

				e.Value = GetString("common.ninguno");
				// An empty relay description is shown as the localized "none" text in italics.
				e.CellStyle.Font = new System.Drawing.Font(e.CellStyle.Font, System.Drawing.FontStyle.Italic);
				e.FormattingApplied = true;
			}
			var item = row.DataBoundItem as IAsignacionSipItem;
			// Errors are keyed by property name, so an "Extension" error shows on the Extension
			// cell; only the first message is shown.
			if(item.Errors.ContainsKey(col.DataPropertyName))
			{
				cell.ErrorText = item.Errors[col.DataPropertyName].First();
			}
			else
			{
				cell.ErrorText = "";
			}
		}
	}
}
