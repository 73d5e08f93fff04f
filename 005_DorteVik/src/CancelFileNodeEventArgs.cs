using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying CancelFileNodeEventArgs and their sender.
    /// </summary>
    public delegate void CancelFileNodeEventHandler(object sender, CancelFileNodeEventArgs e);
}
