// Stand-in for the tree-list library's node description: what a new Node is built from.
using System.Drawing;

namespace System.Windows.Forms.TreeListView.Tree
{
    public class NodeDetails
    {
        public string NodeName { get; set; }
        public CheckState CheckState1 { get; set; }
        public CheckState CheckState2 { get; set; }
        public bool KeepAsSelected { get; set; }
        public bool AllowEdit { get; set; }
        public Image Icon { get; set; }
        public string NodeType { get; set; }
    }
}
