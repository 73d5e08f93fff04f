/*
 * A DataGridView preset for bound, read-through lists with whole-row selection. It turns each
 * SelectionChanged into SelectedItemChanged.
 */
using System;
using System.Windows.Forms;

namespace AoComponents.UI
{
    public class SimpleGridView : DataGridView
    {
        public SimpleGridView()
        {
            AutoGenerateColumns = false;
            base.AllowDrop = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = System.Drawing.SystemColors.Window;
            DataSource = new object[] { };
            SelectionChanged += this_SelectionChanged;
        }
        public object Items
        {
            get { return DataSource; }
            set { DataSource = value; }
        }

        void this_SelectionChanged(object sender, EventArgs e)
        {
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectedItemChanged;
        /// <summary>
        /// Gives the bound item of the first selected row, or null when no row is selected.
        /// </summary>
        public object SelectedItem => (SelectedRows.Count > 0) ? SelectedRows[0]?.DataBoundItem : null;
    }
}
