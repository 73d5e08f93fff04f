using System.Globalization;
using System.Net;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Text box for an IPv4 address in dotted form ("192.168.1.10"). Only digits and dots can be
    /// typed. IPAddress gives the address the text holds, or null when the text is not four
    /// numbers from 0 to 255.
    /// </summary>
    public class IPAddressControl : TextBox
    {
        public IPAddressControl()
        {
            MaxLength = 15;
        }

        public IPAddress IPAddress
        {
            get
            {
                string[] octetos = Text.Split('.');
                if (octetos.Length != 4)
                    return null;

                var bytes = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    if (octetos[i].Length > 3 || !byte.TryParse(octetos[i], NumberStyles.None, CultureInfo.InvariantCulture, out bytes[i]))
                        return null;
                }
                return new IPAddress(bytes);
            }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
