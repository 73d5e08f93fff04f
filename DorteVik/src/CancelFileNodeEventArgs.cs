using System.ComponentModel;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying CancelFileNodeEventArgs and their sender.
    /// </summary>
    public delegate void CancelFileNodeEventHandler(object sender, CancelFileNodeEventArgs e);

    /// <summary>
    /// A file node about to be added to the tree, with the file's full path; setting Cancel leaves
    /// it out.
    /// </summary>
    public class CancelFileNodeEventArgs : CancelEventArgs
    {
        public CancelFileNodeEventArgs(FileTreeNode nodo, string path)
        {
            Nodo = nodo;
            Path = path;
        }

        public FileTreeNode Nodo { get; }

        public string Path { get; }
    }
}
