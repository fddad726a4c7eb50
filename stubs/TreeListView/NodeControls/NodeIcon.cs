// Stand-in for the tree-list library's icon column.
namespace System.Windows.Forms.TreeListView.Tree.NodeControls
{
    public class NodeIcon : BindableControl
    {
    }
}
