using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// A read-only box showing a chosen item (Text) beside the button that chooses it. While Text
    /// is empty the box shows HintText in grey.
    /// </summary>
    public class ButtonWithDisplay : UserControl
    {
        private readonly TextBox _display = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly Button _button = new Button { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        private string _texto = string.Empty;
        private string _hintText;

        public event EventHandler ButtonClick;

        public ButtonWithDisplay()
        {
            Controls.Add(_display);
            Controls.Add(_button);
            Height = _display.PreferredHeight;
            _button.Click += (s, e) => ButtonClick?.Invoke(this, e);
            MostrarTexto();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _texto; }
            set
            {
                _texto = value ?? string.Empty;
                MostrarTexto();
                OnTextChanged(EventArgs.Empty);
            }
        }

        public string ButtonText
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        public string HintText
        {
            get { return _hintText; }
            set
            {
                _hintText = value;
                MostrarTexto();
            }
        }

        private void MostrarTexto()
        {
            bool vacio = _texto.Length == 0;
            _display.Text = vacio ? _hintText : _texto;
            _display.ForeColor = vacio ? SystemColors.GrayText : SystemColors.WindowText;
        }
    }
}
