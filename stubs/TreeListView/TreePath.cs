// Stand-in for the tree-list library's path: the nodes from the top down to one node.
namespace System.Windows.Forms.TreeListView.Tree
{
    public class TreePath
    {
        private readonly object[] _path;

        public TreePath(object[] path) { _path = path; }

        public object[] FullPath { get { return _path; } }

        public object LastNode { get { return _path.Length > 0 ? _path[_path.Length - 1] : null; } }
    }
}
