// Stand-in for the tree-list library's control: a WinForms tree that shows the model's nodes,
// their icon and text, and the check box column (a click sets Checked or Unchecked).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.TreeListView.Tree.NodeControls;

namespace System.Windows.Forms.TreeListView.Tree
{
    public class TreeViewAdv : UserControl
    {
        private readonly TreeView _view = new TreeView();
        private TreeModel _model;
        private bool _filling;

        public TreeViewAdv()
        {
            _view.Dock = DockStyle.Fill;
            _view.CheckBoxes = true;
            _view.ImageList = new ImageList();
            _view.AfterCheck += View_AfterCheck;
            Controls.Add(_view);
        }

        public List<TreeColumn> Columns { get; } = new List<TreeColumn>();
        public List<BindableControl> NodeControls { get; } = new List<BindableControl>();
        public bool ShowPlusMinus { get { return _view.ShowPlusMinus; } set { _view.ShowPlusMinus = value; } }
        public bool FullRowSelect { get { return _view.FullRowSelect; } set { _view.FullRowSelect = value; } }
        public bool HideSelection { get { return _view.HideSelection; } set { _view.HideSelection = value; } }
        public Color LineColor { get { return _view.LineColor; } set { _view.LineColor = value; } }
        public bool ShowNodeToolTips { get { return _view.ShowNodeToolTips; } set { _view.ShowNodeToolTips = value; } }
        /// <summary>
        /// DragDropMarkColor, LoadOnDemand, RowHeight, UseColumns, SelectionMode and Columns are
        /// only stored in this stub and change nothing shown, unlike the library's control, which
        /// draws by them.
        /// </summary>
        public Color DragDropMarkColor { get; set; }
        public bool LoadOnDemand { get; set; }
        public int RowHeight { get; set; }
        public bool UseColumns { get; set; }
        public TreeSelectionMode SelectionMode { get; set; }
        /// <summary>
        /// SelectedNode here is a plain value, not tied to the row the user selects, unlike the
        /// library's control, where it follows and sets the selection.
        /// </summary>
        public TreeNodeAdv SelectedNode { get; set; }

        public TreeModel Model
        {
            get { return _model; }
            set
            {
                if (_model != null) _model.Changed -= Model_Changed;
                _model = value;
                if (_model != null) _model.Changed += Model_Changed;
                Fill();
            }
        }

        /// <summary>
        /// This stub gives a new view node for any path ending in a Node, even one that is not
        /// shown, unlike the library, which gives null for a node it does not find.
        /// </summary>
        public TreeNodeAdv FindNode(TreePath path)
        {
            Node node = path?.LastNode as Node;
            return node == null ? null : new TreeNodeAdv(node);
        }

        public void ExpandAll()
        {
            _view.ExpandAll();
        }

        private NodeCheckBox CheckColumn
        {
            get { return NodeControls.OfType<NodeCheckBox>().FirstOrDefault(); }
        }

        private void Model_Changed(object sender, EventArgs e)
        {
            if (_filling) return;
            Fill();
        }

        /// <summary>Rebuilds the shown tree from the model, keeping what was expanded.</summary>
        private void Fill()
        {
            _filling = true;
            _view.BeginUpdate();
            var expanded = new HashSet<Node>();
            CollectExpanded(_view.Nodes, expanded);
            _view.Nodes.Clear();
            _view.ImageList.Images.Clear();
            if (_model != null)
                AddNodes(_view.Nodes, _model.Nodes, expanded);
            _view.EndUpdate();
            _filling = false;
        }

        private static void CollectExpanded(TreeNodeCollection nodes, HashSet<Node> expanded)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.IsExpanded) expanded.Add((Node)tn.Tag);
                CollectExpanded(tn.Nodes, expanded);
            }
        }

        private void AddNodes(TreeNodeCollection target, IList<Node> nodes, HashSet<Node> expanded)
        {
            NodeCheckBox check = CheckColumn;
            foreach (Node node in nodes)
            {
                var tn = new TreeNode(node.Text) { Tag = node };
                if (node.Icon != null)
                {
                    _view.ImageList.Images.Add(node.Icon);
                    tn.ImageIndex = tn.SelectedImageIndex = _view.ImageList.Images.Count - 1;
                }
                if (check != null)
                {
                    CheckState state = check.GetState(node);
                    tn.Checked = state != CheckState.Unchecked;
                    if (state == CheckState.Indeterminate) tn.ForeColor = SystemColors.GrayText;
                }
                target.Add(tn);
                AddNodes(tn.Nodes, node.Nodes, expanded);
                if (expanded.Contains(node)) tn.Expand();
            }
        }

        private void View_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_filling || e.Action == TreeViewAction.Unknown) return;
            NodeCheckBox check = CheckColumn;
            if (check == null) return;
            _filling = true;
            try
            {
                check.SetState(_model, (Node)e.Node.Tag, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
            }
            finally
            {
                _filling = false;
            }
            BeginInvokeFill();
        }

        private void BeginInvokeFill()
        {
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(Fill)); else Fill();
        }
    }
}
