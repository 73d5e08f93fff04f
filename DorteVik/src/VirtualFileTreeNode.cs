using System.IO;

namespace DorteVik
{
    /// <summary>
    /// Tree node of a file that is shown in a folder without being there on disk. Copies made by
    /// Clone, which uses the parameterless constructor, take their path from the folder they are
    /// put under.
    /// </summary>
    public class VirtualFileTreeNode : FileTreeNode
    {
        private readonly string _path;

        public VirtualFileTreeNode()
        {
        }

        public VirtualFileTreeNode(string path)
        {
            _path = path;
            Text = Path.GetFileName(path);
        }

        public override string GetPathCompleto()
        {
            return _path ?? base.GetPathCompleto();
        }
    }
}
