using System.IO;
using System.Windows.Forms;

namespace DorteVik
{
    /// <summary>
    /// Tree node of a folder. It keeps the folder's full path and shows the folder's name, or the
    /// whole path for a drive root, which has no name.
    /// </summary>
    public class DirTreeNode : TreeNode, IEnrutable
    {
        private readonly string _path;

        public DirTreeNode(string path)
        {
            _path = path;
            string nombre = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            Text = string.IsNullOrEmpty(nombre) ? path : nombre;
        }

        public virtual string GetPathCompleto()
        {
            return _path;
        }
    }
}
