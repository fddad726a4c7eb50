// Stand-in for the tree-list library's event data: the path of the node concerned.
namespace System.Windows.Forms.TreeListView.Tree
{
    public class TreePathEventArgs : EventArgs
    {
        public TreePathEventArgs(TreePath path) { Path = path; }

        public TreePath Path { get; }
    }
}
