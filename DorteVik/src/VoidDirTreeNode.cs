/*
 * A directory tree node with a display name but no path, whose complete path is reported as an
 * empty string.
 */
namespace DorteVik
{
    public class VoidDirTreeNode : DirTreeNode
    {
        public VoidDirTreeNode(string nombre) : base("")
        {
            Text = nombre;
        }

        public override string GetPathCompleto()
        {
            return string.Empty;
        }
    }
}
