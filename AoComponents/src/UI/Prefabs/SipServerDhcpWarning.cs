using System.Drawing;
using System.Windows.Forms;
using TelveRel;
using TelveRel.Localization;

namespace AoComponents.UI.Prefabs
{
    /// <summary>
    /// Warns that the gate serving SIP takes its address from DHCP, so the players that register
    /// on it may lose it when the address changes.
    /// </summary>
    public class SipServerDhcpWarning : UserControl
    {
        private readonly PictureBox _icon = new PictureBox();
        private readonly Label _lbTexto = new Label();

        public SipServerDhcpWarning()
        {
            _icon.Image = SystemIcons.Warning.ToBitmap();
            _icon.SizeMode = PictureBoxSizeMode.CenterImage;
            _icon.Dock = DockStyle.Left;
            _icon.Width = 40;
            _lbTexto.Dock = DockStyle.Fill;
            _lbTexto.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(_lbTexto);
            Controls.Add(_icon);
            BackColor = SystemColors.Info;
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                _lbTexto.Text = IocContainer.Current.Resolve<IStringResources>().GetString("sipserverdhcpwarning.text");
        }
    }
}
