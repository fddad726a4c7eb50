// Stand-in for the tree-list library's view node: the shown row of one model node (Tag).
namespace System.Windows.Forms.TreeListView.Tree
{
    public class TreeNodeAdv
    {
        internal TreeNodeAdv(Node node) { Tag = node; }

        public object Tag { get; }
    }
}
