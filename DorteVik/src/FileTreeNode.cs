using System.IO;
using System.Windows.Forms;

namespace DorteVik
{
    public class FileTreeNode : TreeNode, IEnrutable
    {
        public virtual string GetPathCompleto()
        {
            // The path is the parent's path joined with the node text, so the node must sit under
            // an IEnrutable parent or the cast throws.
            return Path.Combine(((IEnrutable)Parent).GetPathCompleto(), Text);
        }//Fin de public virtual string GetPathCompleto()
    }//Fin de public class FileTreeNode : TreeNode
}//Fin de namespace DorteVik
