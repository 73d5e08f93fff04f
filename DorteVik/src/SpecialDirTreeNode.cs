namespace DorteVik
{
    /// <summary>
    /// Tree node of a special user folder (desktop, documents, music, pictures), placed at the top
    /// level with its own icon.
    /// </summary>
    public class SpecialDirTreeNode : DirTreeNode
    {
        public SpecialDirTreeNode(string path) : base(path)
        {
        }
    }
}
