// Stand-in for the tree-list library's model: a hidden root whose children are the top nodes.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Forms.TreeListView.Tree
{
    public class TreeModel
    {
        public TreeModel()
        {
            Root = new Node { OwnerModel = this };
        }

        public Node Root { get; }

        public Collection<Node> Nodes { get { return Root.Nodes; } }

        public event EventHandler Changed;

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public TreePath GetPath(Node node)
        {
            var list = new List<object>();
            for (Node n = node; n != null && n != Root; n = n.Parent)
                list.Insert(0, n);
            return new TreePath(list.ToArray());
        }
    }
}
