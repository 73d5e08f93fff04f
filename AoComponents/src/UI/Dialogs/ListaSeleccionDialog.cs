/*
 * A modal picker built in code, with a ListBox filling the form above a right-to-left button row.
 * Accept stays disabled until at least one row is selected. Items copies any sequence into the
 * list, and the remembered preselection is reapplied each time Items is set, so Items and
 * SelectedItem may be set in either order. After an OK close, SelectedItem reads the list itself;
 * otherwise it gives back the preselection. The button texts come from string resources when the
 * form loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.UI.Dialogs
{
    /// <summary>
    /// Picks one item, or several with MultiSelection, from a list; items show their ToString.
    /// </summary>
    public class ListaSeleccionDialog : Form
    {
        private readonly ListBox _lista = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button _btAceptar = new Button { DialogResult = DialogResult.OK };
        private readonly Button _btCancelar = new Button { DialogResult = DialogResult.Cancel };
        private IEnumerable _items = new object[0];
        private object _selectedItem;

        public ListaSeleccionDialog()
        {
            var botones = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // Cancel is added first so that, with right-to-left flow, it ends up at the far right
            // and Accept sits to its left.
            botones.Controls.Add(_btCancelar);
            botones.Controls.Add(_btAceptar);
            Controls.Add(_lista);
            Controls.Add(botones);
            Padding = new Padding(8);
            ClientSize = new System.Drawing.Size(320, 360);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = _btAceptar;
            CancelButton = _btCancelar;
            _btAceptar.Enabled = false;

            // This uses the count of selected indices and not SelectedItem, so in multi-selection
            // any marked row enables Accept.
            _lista.SelectedIndexChanged += (s, e) => _btAceptar.Enabled = _lista.SelectedIndices.Count > 0;
            _lista.DoubleClick += (s, e) =>
            {
                // OK is set only when a row is selected; setting DialogResult on a modal form
                // closes it.
                if (_lista.SelectedItem != null)
                    DialogResult = DialogResult.OK;
            };
        }

        public string Titulo
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool MultiSelection
        {
            get { return _lista.SelectionMode == SelectionMode.MultiExtended; }
            set { _lista.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
        }

        public IEnumerable Items
        {
            get { return _items; }
            set
            {
                // A null assignment becomes an empty array, so the getter and Cast never meet
                // null.
                _items = value ?? new object[0];
                _lista.Items.Clear();
                _lista.Items.AddRange(_items.Cast<object>().ToArray());
                // Reapplies the preselection, which Items.Clear dropped or an earlier empty list
                // could not match.
                SelectedItem = _selectedItem;
            }
        }

        /// <summary>
        /// The item chosen; setting it marks that item in the list when it is there.
        /// </summary>
        public object SelectedItem
        {
            // Before an OK close, or after Cancel, this returns the caller's value, not what the
            // list shows.
            get { return DialogResult == DialogResult.OK ? _lista.SelectedItem : _selectedItem; }
            set
            {
                _selectedItem = value;
                // A value missing from the list clears the visible selection but stays remembered
                // in _selectedItem; Contains matches by Equals.
                _lista.SelectedItem = value != null && _lista.Items.Contains(value) ? value : null;
            }
        }

        /// <summary>
        /// The texts of the items chosen.
        /// </summary>
        public IEnumerable<string> SelectedItems => _lista.SelectedItems.Cast<object>().Select(item => item.ToString()).ToArray();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Resolved at load and not in the constructor, so the container only has to be ready
            // when the form is shown.
            var resources = IocContainer.Current.Resolve<IStringResources>();
            _btAceptar.Text = resources.GetString("common.aceptar");
            _btCancelar.Text = resources.GetString("common.cancelar");
        }
    }
}
