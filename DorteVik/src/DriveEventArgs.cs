using System;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying DriveEventArgs and their sender.
    /// </summary>
    public delegate void DriveEventHandler(object sender, DriveEventArgs e);

    /// <summary>
    /// The root path of a drive that came or went.
    /// </summary>
    public class DriveEventArgs : EventArgs
    {
        public DriveEventArgs(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
