/*
 * Keeps a two-column tree of Node items in which a checkbox edit spreads down to all descendants
 * and back up to the ancestors. Callers build the tree through a moving insertion point.
 * CreateRootNode adds a top-level node and points SelectedNode at it, CreateChildNode adds under
 * SelectedNode and can move the point down, and SelectParentNode moves it back up. The checkbox
 * handler picks CheckState1 or CheckState2 from the bound property name of the sender.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Environment;
using System.Windows.Forms.TreeListView.Tree;
using System.Windows.Forms.TreeListView.Tree.NodeControls;
using ProcessPac.Resources;

namespace ProcessPac.Simulation
{
    public partial class TreeViewListControl : UserControl       
    {
        /// <summary>
        /// Backing model that the constructor hands to SyncTree; nodes added to it show up in the
        /// view.
        /// </summary>
        private TreeModel _model;
		public TreeViewListControl()
        {
            // Must run first, so that SyncTree exists before its Model is set.
            InitializeComponent();
            _model = new TreeModel();
            SyncTree.Model = _model;
        }

        /// <summary>
        /// Insertion point for CreateChildNode; it tracks a model Node rather than the view's
        /// selection, and stays null until CreateRootNode runs.
        /// </summary>
        public Node SelectedNode { get; set; }

        /// <summary>
        /// Settles the toggled node's own state, copies it to every descendant, then recomputes the
        /// ancestors. The two states are coupled: clearing CheckState1 also clears CheckState2, and
        /// checking CheckState2 also checks CheckState1.
        /// </summary>
        private void _nodeCheckBox_CheckStateChanged(object sender, TreePathEventArgs e)
        {
            try
            {
                // Holds the changed node itself plus all its descendants, so the loop below
                // rewrites the changed node too.
                IList<Node> nodesWithChildren = new List<Node>();
                Node changedNode = (Node)e.Path.LastNode;

                CheckState parentCheckState;
                if (((BindableControl)sender).DataPropertyName == "CheckState1")
                {
                    parentCheckState = changedNode.CheckState1;
                    if (changedNode.CheckState1 == CheckState.Unchecked && changedNode.CheckState2 != CheckState.Unchecked)
                        changedNode.CheckState2 = CheckState.Unchecked;
                }
                else
                {
                    parentCheckState = changedNode.CheckState2;


                    if (changedNode.CheckState2 == CheckState.Checked && changedNode.CheckState1 != CheckState.Checked)
                    {
                        changedNode.CheckState1 = CheckState.Checked;
                        // Re-enters as the CheckState1 checkbox, so the forced check also reaches
                        // descendants and ancestors before the CheckState2 pass goes on.
                        _nodeCheckBox_CheckStateChanged(this._nodeCheckBoxSynch, e);
                    }
                }

                if (parentCheckState == CheckState.Indeterminate)
                {//如果父节点状态不明确，则把节点调成非选择状态。
                    if (((BindableControl)sender).DataPropertyName == "CheckState1")
                    {
                        changedNode.CheckState1 = CheckState.Unchecked;
                    }
                    else
                    {
                        changedNode.CheckState2 = CheckState.Unchecked;
                    }
                    // An Indeterminate click is therefore applied as Unchecked to the node and its
                    // whole subtree.
                    parentCheckState = CheckState.Unchecked;
                }

                GetChildNodes(nodesWithChildren, (Node)e.Path.LastNode);

                foreach (Node child in nodesWithChildren)
                {
                    if (((BindableControl)sender).DataPropertyName == "CheckState1")
                    {
                        child.CheckState1 = parentCheckState;
                        // Clearing CheckState1 also clears CheckState2 throughout the subtree.
                        if (parentCheckState == CheckState.Unchecked)
                            child.CheckState2 = CheckState.Unchecked;
                    }
                    else
                    {
                        child.CheckState2 = parentCheckState;
                    }
                }

                // Recomputes upward starting at the changed node. When CheckState1 was cleared,
                // CheckState2 was cleared as well, so its ancestors are recomputed too.
                GetParentNodes(sender, (Node)e.Path.LastNode);
                if (((BindableControl)sender).DataPropertyName == "CheckState1" && parentCheckState == CheckState.Unchecked)
                    GetParentNodes(new NodeCheckBox { DataPropertyName = "CheckState2" }, (Node)e.Path.LastNode);
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message, and the remaining steps are skipped.
                MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ex.Message, ex.Message);
            }
        }

        /// <summary>
        /// Depth-first pre-order walk: a node A with children B and C, where C has child D, yields
        /// A, B, C, D.
        /// </summary>
        public void GetChildNodes(IList<Node> nodesWithChildren, Node parentNode)
        {
            nodesWithChildren.Add(parentNode);

            foreach (Node child in parentNode.Nodes)
            {
                GetChildNodes(nodesWithChildren, child);
            }
        }

        /// <summary>
        /// Sets each node's chosen state from its direct children. All Checked gives Checked, and
        /// all Unchecked gives Unchecked. Any mix, or any Indeterminate child, gives Indeterminate,
        /// so children Checked and Unchecked make the parent Indeterminate. A childless node keeps
        /// its own value.
        /// </summary>
        private void GetParentNodes(object sender, Node parentNode)
        {
            try
            {
                Node parent = parentNode;

                do
                {
                    bool anyNodeChecked = false;
                    bool anyNodeUnchecked = false;
                    bool anyNodeIndeterminate = false;

                    foreach (Node item in parent.Nodes)
                    {
                        CheckState itemCheckState;
                        if (((BindableControl)sender).DataPropertyName == "CheckState1")
                        {
                            itemCheckState = item.CheckState1;
                        }
                        else
                        {
                            itemCheckState = item.CheckState2;
                        }
                        if (itemCheckState == CheckState.Checked)
                            anyNodeChecked = true;
                        else if (itemCheckState == CheckState.Unchecked)
                            anyNodeUnchecked = true;
                        else if (itemCheckState == CheckState.Indeterminate)
                            anyNodeIndeterminate = true;
                    }

                    CheckState parentCheckState;
                    if (!anyNodeChecked && !anyNodeUnchecked && !anyNodeIndeterminate)
                    {
                        if (((BindableControl)sender).DataPropertyName == "CheckState1")
                        {
                            parentCheckState = parent.CheckState1;
                        }
                        else
                        {
                            parentCheckState = parent.CheckState2;
                        }
                    }
                    else if (anyNodeChecked && !anyNodeUnchecked && !anyNodeIndeterminate)
                        parentCheckState = CheckState.Checked;
                    else if (!anyNodeChecked && anyNodeUnchecked && !anyNodeIndeterminate)
                        parentCheckState = CheckState.Unchecked;
                    else if (!anyNodeChecked && anyNodeIndeterminate)
                        parentCheckState = CheckState.Indeterminate;
                    else
                        parentCheckState = CheckState.Indeterminate;

                    if (((BindableControl)sender).DataPropertyName == "CheckState1")
                    {
                        parent.CheckState1 = parentCheckState;
                    }
                    else
                    {
                        parent.CheckState2 = parentCheckState;
                    }

                    // The condition is tested after moving up, so the starting node is always
                    // processed, but an ancestor with no parent is not recomputed. Exceptions are
                    // swallowed.
                    parent = parent.Parent;

                } while (parent.Parent != null);
            }
            catch (Exception) { }
        }

        private void SyncTree_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Adds a top-level node, selects it in the view (which CreateChildNode requires) and makes
        /// it the insertion point.
        /// </summary>
        public void CreateRootNode(NodeDetails nodeDetails)
        {
            Node rootAngle = new Node(nodeDetails);
            _model.Nodes.Add(rootAngle);
            SyncTree.SelectedNode = SyncTree.FindNode(_model.GetPath(rootAngle));
            SelectedNode = rootAngle;
        }

        /// <summary>
        /// Does nothing unless the view has a selected node. With KeepAsSelected the new child
        /// becomes the insertion point, so later calls nest beneath it.
        /// </summary>
        public void CreateChildNode(NodeDetails nodeDetails)
        {
            if (SyncTree.SelectedNode != null)
            {
                object viewTag = SyncTree.SelectedNode.Tag;
                Node childAngle = new Node(nodeDetails);
                SelectedNode.Nodes.Add(childAngle);

                if (nodeDetails.KeepAsSelected)
                {
                    SelectedNode = childAngle;
                }
            }
        }

        /// <summary>
        /// Moves the insertion point up one level and leaves it unchanged at a node without a
        /// parent.
        /// </summary>
        public void SelectParentNode()
        {
            if (SelectedNode != null && SelectedNode.Parent != null)
            {
                SelectedNode = SelectedNode.Parent;
            }
        }

        public void ExpandAll()
        {
            SyncTree.ExpandAll();
        }
    }
}
