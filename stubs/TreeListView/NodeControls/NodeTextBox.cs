// Stand-in for the tree-list library's text column.
namespace System.Windows.Forms.TreeListView.Tree.NodeControls
{
    public class NodeTextBox : BindableControl
    {
    }
}
