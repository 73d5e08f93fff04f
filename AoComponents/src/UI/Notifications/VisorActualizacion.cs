using System;
using System.Windows.Forms;

namespace AoComponents.UI.Notifications
{
    /// <summary>
    /// One firmware update in the notifications list: its text, its progress and a close button.
    /// </summary>
    public class VisorActualizacion : ControlNotificacionBase
    {
        private readonly Label _lbInfo = new Label { Dock = DockStyle.Fill, AutoEllipsis = true };
        private readonly ProgressBar _progreso = new ProgressBar { Dock = DockStyle.Bottom, Height = 10, Visible = false };
        private readonly Button _btCerrar = new Button { Dock = DockStyle.Right, AutoSize = true };

        public event EventHandler ClickCerrar;

        public VisorActualizacion()
        {
            // Mono's tool strip host sizes the item to its preferred size, which the minimum sets.
            MinimumSize = Size = new System.Drawing.Size(420, 44);
            Controls.Add(_lbInfo);
            Controls.Add(_btCerrar);
            Controls.Add(_progreso);
            _btCerrar.Click += (s, e) => ClickCerrar?.Invoke(this, EventArgs.Empty);
        }

        public string TextoInfo
        {
            get { return _lbInfo.Text; }
            set { _lbInfo.Text = value; }
        }

        public string TextoBotonCerrar
        {
            get { return _btCerrar.Text; }
            set { _btCerrar.Text = value; }
        }

        public int Progreso
        {
            get { return _progreso.Value; }
            set { _progreso.Value = Math.Max(_progreso.Minimum, Math.Min(_progreso.Maximum, value)); }
        }

        public bool MostrarProgreso
        {
            get { return _progreso.Visible; }
            set { _progreso.Visible = value; }
        }
    }
}
