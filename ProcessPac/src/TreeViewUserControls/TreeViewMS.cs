/*
 * Keeps a multi-node selection in a list beside the TreeView's own single selection, and shows it
 * by recoloring nodes. OnBeforeSelect reads the modifier keys to decide whether a user click
 * replaces, toggles or extends the list. The SelectedNode setter replaces the list from code.
 * _lastNode is the anchor that both share for Shift ranges.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessPac.TreeViewUserControls
{
    /// <summary>
    /// A tree view that keeps several selected nodes: a click selects one node, Ctrl+click adds
    /// or removes a node, Shift+click adds the sibling range from the last clicked node.
    /// </summary>
    public class TreeViewMS : TreeView
    {
        /// <summary>
        /// Nodes in the order they were added; a node appears at most once because AddToSelection
        /// checks Contains first.
        /// </summary>
        private readonly List<TreeNode> _selectedNodes = new List<TreeNode>();
        private TreeNode _lastNode;

        public List<TreeNode> SelectedNodes
        {
            get { return _selectedNodes; }
        }

        /// <summary>
        /// Hides the base property: setting it replaces the whole list with the one node (or
        /// empties it for null) and makes that node the Shift anchor.
        /// </summary>
        public new TreeNode SelectedNode
        {
            get { return base.SelectedNode; }
            set
            {
                ClearSelection();
                if (value != null)
                {
                    AddToSelection(value);
                }
                base.SelectedNode = value;
                _lastNode = value;
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            TreeNode node = e.Node;
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (_selectedNodes.Contains(node))
                {
                    RemoveFromSelection(node);
                }
                else
                {
                    AddToSelection(node);
                }
            }
            else if ((ModifierKeys & Keys.Shift) == Keys.Shift && _lastNode != null && _lastNode.Parent == node.Parent)
            {
                // Reached only when the anchor has the same parent as the clicked node; otherwise
                // Shift+click acts as a plain click. Root nodes take their siblings from the
                // tree's Nodes. Example: anchor index 5 and clicked index 2 add siblings 2 through
                // 5 and keep earlier picks.
                TreeNodeCollection siblings = node.Parent == null ? Nodes : node.Parent.Nodes;
                int from = System.Math.Min(_lastNode.Index, node.Index);
                int to = System.Math.Max(_lastNode.Index, node.Index);
                for (int i = from; i <= to; i++)
                {
                    AddToSelection(siblings[i]);
                }
            }
            else
            {
                ClearSelection();
                AddToSelection(node);
            }
            // Every click moves the anchor, including a Ctrl+click that removes a node.
            _lastNode = node;
        }

        private void AddToSelection(TreeNode node)
        {
            if (!_selectedNodes.Contains(node))
            {
                _selectedNodes.Add(node);
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
            }
        }

        private void RemoveFromSelection(TreeNode node)
        {
            _selectedNodes.Remove(node);
            // Going back to the tree's own colors is what shows a node as unselected.
            node.BackColor = BackColor;
            node.ForeColor = ForeColor;
        }

        private void ClearSelection()
        {
            // Iterates a copy because RemoveFromSelection removes from the same list, which would
            // break enumerating it directly.
            foreach (TreeNode node in _selectedNodes.ToArray())
            {
                RemoveFromSelection(node);
            }
        }
    }
}
