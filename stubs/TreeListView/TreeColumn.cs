// Stand-in for the tree-list library's column: header and width.
namespace System.Windows.Forms.TreeListView.Tree
{
    public class TreeColumn
    {
        public string Header { get; set; }
        public int Width { get; set; }
    }
}
