/*
 * Shows a yes/no choice as two radio buttons in a flow panel, with a label between them acting as
 * a spacer. Only the true button's change is handled: its handler mirrors the state onto the false
 * button and raises the control's CheckedChanged.
 */
using System;
using System.Windows.Forms;

namespace AoComponents.UI
{
    public partial class CheckBoxOptions : UserControl
    {
        public CheckBoxOptions()
        {
            InitializeComponent();
        }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get => _radioTrue.Checked;
            set => _radioTrue.Checked = value;
        }

        public string TrueText
        {
            get => _radioTrue.Text;
            set => _radioTrue.Text = value;
        }
        
        public string FalseText
        {
            get => _radioFalse.Text;
            set => _radioFalse.Text = value;
        }

        /// <summary>
        /// True reverses the flow, so the false button is shown first.
        /// </summary>
        public bool FalseOnLeftSide
        {
            get => _flow.FlowDirection == FlowDirection.RightToLeft;
            set => _flow.FlowDirection = value ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        /// <summary>
        /// The width of the spacer label between the two buttons.
        /// </summary>
        public int Spacing
        {
            get => _taco.Width;
            set => _taco.Width = value;
        }

        private void _radioTrue_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked to false in code does not check the other button by itself, so this
            // keeps exactly one button selected.
            _radioFalse.Checked = !_radioTrue.Checked;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
