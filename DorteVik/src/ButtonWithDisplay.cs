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
        private readonly TextBox _display = new TextBox { ReadOnly = true };
        private readonly Button _button = new Button();
        private string _texto = string.Empty;
        private string _hintText;

        public event EventHandler ButtonClick;

        public ButtonWithDisplay()
        {
            Controls.Add(_display);
            Controls.Add(_button);
            Height = _display.PreferredHeight + 4;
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
            set
            {
                _button.Text = value;
                PerformLayout();
            }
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

        /// <summary>
        /// The button, as wide as its text, sits at the right; the box takes the rest of the
        /// width. Both are centred in the height.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int alto = _display.PreferredHeight + 4;
            int ancho = Math.Max(75, TextRenderer.MeasureText(_button.Text, _button.Font).Width + 16);
            _button.Bounds = new Rectangle(ClientSize.Width - ancho, (ClientSize.Height - alto) / 2, ancho, alto);
            _display.Bounds = new Rectangle(0, (ClientSize.Height - _display.Height) / 2, _button.Left - 3, _display.Height);
        }

        private void MostrarTexto()
        {
            bool vacio = _texto.Length == 0;
            _display.Text = vacio ? _hintText : _texto;
            _display.ForeColor = vacio ? SystemColors.GrayText : SystemColors.WindowText;
        }
    }
}
