using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying DriveEventArgs and their sender.
    /// </summary>
    public delegate void DriveEventHandler(object sender, DriveEventArgs e);
}
