// Stand-in for the tree-list library's check box column: a click toggles the bound check state.
namespace System.Windows.Forms.TreeListView.Tree.NodeControls
{
    public class NodeCheckBox : BindableControl
    {
        public event EventHandler<TreePathEventArgs> CheckStateChanged;

        internal CheckState GetState(Node node)
        {
            object v = GetValue(node);
            return v is CheckState ? (CheckState)v : CheckState.Unchecked;
        }

        /// <summary>Sets the bound state as a click does and tells the listeners.</summary>
        public void SetState(TreeModel model, Node node, CheckState state)
        {
            typeof(Node).GetProperty(DataPropertyName).SetValue(node, state, null);
            CheckStateChanged?.Invoke(this, new TreePathEventArgs(model.GetPath(node)));
        }
    }
}
