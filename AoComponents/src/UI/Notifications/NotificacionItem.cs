using System;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.UI.Notifications
{
    /// <summary>
    /// One notification of the list: clicking its text accepts it, and its button ignores it.
    /// </summary>
    public class NotificacionItem : ControlNotificacionBase
    {
        private readonly LinkLabel _lbTexto = new LinkLabel { Dock = DockStyle.Fill, AutoEllipsis = true };
        private readonly Button _btIgnorar = new Button { Dock = DockStyle.Right, AutoSize = true };

        public event EventHandler NotificacionClicked;
        public event EventHandler IgnorarClicked;

        public NotificacionItem()
        {
            // Mono's tool strip host sizes the item to its preferred size, which the minimum sets.
            MinimumSize = Size = new System.Drawing.Size(420, 30);
            Controls.Add(_lbTexto);
            Controls.Add(_btIgnorar);
            _lbTexto.LinkClicked += (s, e) => NotificacionClicked?.Invoke(this, EventArgs.Empty);
            _btIgnorar.Click += (s, e) => IgnorarClicked?.Invoke(this, EventArgs.Empty);
            if (!DesignMode)
                _btIgnorar.Text = IocContainer.Current.Resolve<IStringResources>().GetString("notificacionitem.ignorar.text");
        }

        public string Texto
        {
            get { return _lbTexto.Text; }
            set { _lbTexto.Text = value; }
        }
    }
}
