// Stand-in for the tree-list library's model node: text, icon, two check states and child nodes.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.TreeListView.Tree
{
    public class Node
    {
        private CheckState _checkState1;
        private CheckState _checkState2;

        public Node() : this(new NodeDetails()) { }

        public Node(NodeDetails details)
        {
            Nodes = new NodeCollection(this);
            Text = details.NodeName;
            _checkState1 = details.CheckState1;
            _checkState2 = details.CheckState2;
            Icon = details.Icon;
            NodeType = details.NodeType;
            AllowEdit = details.AllowEdit;
        }

        public string Text { get; set; }
        public string Name { get { return Text; } }
        public Image Icon { get; set; }
        public string NodeType { get; set; }
        public bool AllowEdit { get; set; }
        public object Tag { get; set; }
        public Node Parent { get; internal set; }
        public Collection<Node> Nodes { get; }

        internal TreeModel Model
        {
            get
            {
                Node n = this;
                while (n.Parent != null) n = n.Parent;
                return n.OwnerModel;
            }
        }

        internal TreeModel OwnerModel;

        public CheckState CheckState1
        {
            get { return _checkState1; }
            set { _checkState1 = value; Model?.OnChanged(); }
        }

        public CheckState CheckState2
        {
            get { return _checkState2; }
            set { _checkState2 = value; Model?.OnChanged(); }
        }

        private class NodeCollection : Collection<Node>
        {
            private readonly Node _owner;

            public NodeCollection(Node owner) { _owner = owner; }

            protected override void InsertItem(int index, Node item)
            {
                item.Parent = _owner;
                base.InsertItem(index, item);
                _owner.Model?.OnChanged();
            }

            protected override void RemoveItem(int index)
            {
                this[index].Parent = null;
                base.RemoveItem(index);
                _owner.Model?.OnChanged();
            }

            protected override void ClearItems()
            {
                foreach (Node n in this) n.Parent = null;
                base.ClearItems();
                _owner.Model?.OnChanged();
            }
        }
    }
}
