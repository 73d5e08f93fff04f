using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace  AoComponents.UI.Notifications
{

    /// <summary>
    /// Control de notificaciones toolstrip
    /// </summary>
    public class ControlNotificacionBase : UserControl
    {
        private ToolStripControlHost _host;

        /// <summary>
        /// Crea un <see cref="ToolStripControlHost"/> para el control
        /// </summary>
        /// <returns></returns>
        public ToolStripControlHost GetToolStripControlHost()
        {
            // The host is created once and reused, so every call returns the same
            // ToolStripControlHost. The control can only belong to one host.
            if (_host == null)
            {
                _host = new ToolStripControlHost(this, Name) { Padding = new Padding(0), Margin = new Padding(0) };
                // Fill docking is set only when the host is first created, so the control fills
                // the host's area.
                Dock = DockStyle.Fill;
            }
            return _host;
        }
    }
}
