// Stand-in for the tree-list library's selection modes.
namespace System.Windows.Forms.TreeListView.Tree
{
    public enum TreeSelectionMode
    {
        Single,
        Multi,
        MultiSameParent
    }
}
