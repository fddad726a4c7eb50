// Stand-in for the tree-list library's node control base: which node property it shows.
namespace System.Windows.Forms.TreeListView.Tree.NodeControls
{
    public abstract class BindableControl
    {
        public string DataPropertyName { get; set; }
        public int Column { get; set; }

        internal object GetValue(Node node)
        {
            var prop = typeof(Node).GetProperty(DataPropertyName ?? string.Empty);
            return prop?.GetValue(node, null);
        }
    }
}
