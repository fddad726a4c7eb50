/*
 * Handles keyboard, selection and drag-and-drop events of the process tree, and the context-menu
 * commands for the selected node's controller task. Those commands open property dialogs, refresh
 * the tree, import descriptions, load an empty program or set the entry point. Most handlers read
 * the selected TreeNode's Tag as a NodeBase and use its ControllerIndex and TaskIndex to find the
 * RsTask in the active station. They put station changes between UndoStepStart and UndoStepEnd
 * under one undo name. Drag state is shared through _DragActive and _DropDestNode: DragEnter sets
 * the flag, DragOver highlights the node under the pointer, and DragDrop rebuilds the moved path
 * as a new node and saves the part cycles. The tool properties form is kept in m_ToolProperties
 * and reused until it is disposed.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.Math;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.MotionDomain;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewNodeData;
using ProcessPac.OtherForms;
using ProcessPac.TreeViewForms;
using ProcessPac.ppSupport;

using static ProcessPac.PathViews.CommonUCInterface;
using static ProcessPac.PathViews.CommonFormInterface;

namespace ProcessPac.PathViews
{
    /// <summary>
    /// tree nodes which represent all controllers and tasks and paths in the active station
    /// </summary>
    public partial class PpBrowser : UserControl
    {
		#region Miscellaneous

        /// <summary>
        /// Pressing Return opens the selected node or shows its properties, depending on its node
        /// type. The group types ServiceCycles, SetupCycles, SearchSequence and ToolTemplates do
        /// nothing, and any type not listed falls through the switch with no action.
        /// </summary>
        private void m_ActiveProcTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (m_ActiveProcTree == null) return;
                if (m_ActiveProcTree.SelectedNode == null) return;

                // The Tag is cast directly, so every node in this tree must carry a NodeBase; any
                // other Tag throws InvalidCastException here.
                switch (((NodeBase)m_ActiveProcTree.SelectedNode.Tag).NodeType)
                {
                    case NodeBase.ENodeType.ServiceCycles:
                    case NodeBase.ENodeType.SetupCycles:
                    case NodeBase.ENodeType.SearchSequence:
                    case NodeBase.ENodeType.ToolTemplates:
                        break;
                    // A part cycle is opened only when it has child paths; pressing Return on an
                    // empty part cycle is ignored.
                    case NodeBase.ENodeType.PartCycle:
                        if (this.m_ActiveProcTree.SelectedNode.Nodes.Count > 0)
                            pvOpenSelectedNode();
                        break;
                    case NodeBase.ENodeType.ProcessPath:
                    case NodeBase.ENodeType.ProcessSection:
                    case NodeBase.ENodeType.ServiceCycle:
                    case NodeBase.ENodeType.SetupCycle:
                        pvOpenSelectedNode();
                        break;
                    case NodeBase.ENodeType.ProcessTemplate:
                        ShowProcessProperties();
                        break;
                    case NodeBase.ENodeType.ToolTemplate:
                        ShowToolProperties();
                        break;
                }
            }
        }

        // Update the ribbon displays acording to the nodetype selected.
        private void m_ActiveProcTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The Tag is read with as and then dereferenced, so a node without a NodeBase tag
            // throws NullReferenceException. The ribbon is updated for the new node type before
            // ShowActiveNode runs.
            MainClass.UpdateRibbonCmdByBrowser((m_ActiveProcTree.SelectedNode.Tag as NodeBase).NodeType);
            ShowActiveNode();
        }

        private void m_ActiveProcTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only path procedure nodes start a drag. The dragged TreeNode itself becomes the drag
            // data, with Move as the only allowed effect, and DragOver and DragDrop read it back
            // through GetData(typeof(TreeNode)).
            if (((NodeBase)m_ActiveProcTree.SelectedNode.Tag).IsPathProcedure)
                DoDragDrop(e.Item, DragDropEffects.Move);
        }

        // Start drag operations of path elements.
        private void m_ActiveProcTree_DragEnter(object sender, DragEventArgs e)
        {
            // On the first entry of a path procedure drag the effect is Move. This handler sets
            // _DragActive to true on every call, so a later entry while the flag is still true
            // gets None.
            if (((NodeBase)m_ActiveProcTree.SelectedNode.Tag).IsPathProcedure && !_DragActive)
                e.Effect = DragDropEffects.Move;
            else
                if (_DragActive)
                    e.Effect = DragDropEffects.None;
            _DragActive = true;
        }

        // Examine if valid drop destination before showing the drop-effect (mouse pointer).
        private void m_ActiveProcTree_DragOver(object sender, DragEventArgs e)
        {
            // Only TreeNode payloads are accepted; any other data dragged over the tree gets None.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Retrieve the client coordinates of the drop location.
                System.Drawing.Point targetPoint = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
                // GetNodeAt needs client coordinates, while e.X and e.Y are screen coordinates,
                // which is why PointToClient runs first.
                TreeNode targetNode = ((TreeView)sender).GetNodeAt(targetPoint);
                // The pointer is over empty tree space, so no drop is allowed there.
                if (targetNode == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                // _DropDestNode remembers the node last under the pointer. When the pointer
                // reaches a different node, the old node's highlight is reset to the default back
                // colour; the first call only records the node.
                if (_DropDestNode == null)
                    _DropDestNode = targetNode;
                else
                    if (!targetNode.Equals(_DropDestNode))
                    {
                        _DropDestNode.BackColor = AppSettings.TreeNodeDefaultBackColor;
                        _DropDestNode = targetNode;
                    }

                NodeBase destNodeBase = (NodeBase)targetNode.Tag;
                NodeBase sourceNodeBase = (NodeBase)((TreeNode)e.Data.GetData(typeof(TreeNode))).Tag;

                // A move is offered only when ValidDropDestinationNode and IsSameTask both return
                // true for the source and target nodes. When either is false the effect is None,
                // and the target is not highlighted.
                if (sourceNodeBase.ValidDropDestinationNode(destNodeBase) && sourceNodeBase.IsSameTask(destNodeBase))
                {
                    NodeBase destnBase = (NodeBase)targetNode.Tag;
                    e.Effect = DragDropEffects.Move;

                    // The light blue highlight marks the accepted target and stays until the
                    // pointer moves onto another node.
                    _DropDestNode.BackColor = Color.LightBlue;
                }
                else e.Effect = DragDropEffects.None;
            }
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Moves a dropped path procedure to the position implied by the target node. It does this
        /// by adding a new tree node, deleting the dragged one and saving the part cycles, all
        /// inside one undo step.
        /// </summary>
        private void m_ActiveProcTree_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                NodeBase sourceNodeBase = (NodeBase)draggedNode.Tag;

                // Retrieve the client coordinates of the drop location.
                System.Drawing.Point targetPoint = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
                TreeNode targetNode = ((TreeView)sender).GetNodeAt(targetPoint);
                // targetNode is not null-checked. DragOver sets the effect to None over empty
                // space, and WinForms does not raise DragDrop when the last effect was None.
                NodeBase destNodeBase = (NodeBase)targetNode.Tag;

                // Dropping a node on itself does nothing.
                if (!draggedNode.Equals(targetNode))
                {
                    MainClass.OutputLog("Programing", sourceNodeBase.NodeText + " dropped on: " + destNodeBase.NodeText.ToString());
                    // Only path procedures are moved; for other node kinds only the log line above
                    // is written.
                    if (sourceNodeBase.IsPathProcedure)
                    {
                        // The task comes from the destination's indices. DragOver only accepts
                        // targets for which IsSameTask holds, so this is the task the move is made
                        // in.
                        RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[destNodeBase.ControllerIndex].Tasks[destNodeBase.TaskIndex];
                        string undoname = progTask.Name + " Move Path: " + sourceNodeBase.NodeText;
                        // Every tree and station change up to UndoStepEnd forms one undo step,
                        // named for example "T_ROB1 Move Path: Path_10".
                        UndoStepStart(undoname);
                        // The dragged node is not moved itself. A new node is built and placed,
                        // and the dragged node is removed only after the new one is in the tree.
                        TreeNode tn = new TreeNode(sourceNodeBase.NodeText);
                        NodePath psp = (NodePath)draggedNode.Tag;
                        RsPathProcedure pp = psp.LgPath.Path;
                        // The node type starts as ProcessPath and switches to SetupCycle or
                        // ServiceCycle when the drop lands in those groups, so the path's role
                        // follows its new place.
                        NodeBase.ENodeType nt = NodeBase.ENodeType.ProcessPath;
                        // Dropping on a part cycle puts the path first under it and expands the
                        // part cycle.
                        if (destNodeBase.NodeType == NodeBase.ENodeType.PartCycle)
                        {
                            // Insert(0) on a non-empty collection and Add on an empty one both put
                            // the new node at index 0.
                            if (targetNode.Nodes.Count > 0) targetNode.Nodes.Insert(0, tn);  //insert top
                            else
                                targetNode.Nodes.Add(tn);  //last one
                            targetNode.Expand();
                        }
                        else
                            if (destNodeBase.NodeType == NodeBase.ENodeType.ProcessPath)
                            {
                                // Dropping on a process path places the new node right after it
                                // among its siblings. For example, a target at index 2 gives the
                                // new node index 3, and later siblings move down one place.
                                targetNode.Parent.Nodes.Insert(targetNode.Index + 1, tn);
                                targetNode.Parent.Expand();
                            }
                            else
                                if (destNodeBase.NodeType == NodeBase.ENodeType.SetupCycles)
                                {
                                    // Dropping on the SetupCycles group puts the path first in
                                    // that group as a SetupCycle; dropping on a single SetupCycle
                                    // (next branch) appends it last to that group.
                                    if (targetNode.Nodes.Count > 0)
                                        targetNode.Nodes.Insert(0, tn);
                                    else
                                        targetNode.Nodes.Add(tn);
                                    targetNode.Expand();
                                    nt = NodeBase.ENodeType.SetupCycle;
                                }
                                else
                                    if (destNodeBase.NodeType == NodeBase.ENodeType.SetupCycle)
                                    {
                                        targetNode.Parent.Nodes.Add(tn);
                                        targetNode.Parent.Expand();
                                        nt = NodeBase.ENodeType.SetupCycle;
                                    }
                                    else
                                        if (destNodeBase.NodeType == NodeBase.ENodeType.ServiceCycles)
                                        {
                                            // Dropping on the ServiceCycles group puts the path
                                            // first as a ServiceCycle; dropping on a single
                                            // ServiceCycle (next branch) appends it last to its
                                            // group.
                                            if (targetNode.Nodes.Count > 0)
                                                targetNode.Nodes.Insert(0, tn);
                                            else
                                                targetNode.Nodes.Add(tn);
                                            targetNode.Expand();
                                            nt = NodeBase.ENodeType.ServiceCycle;
                                        }
                                        else
                                            if (destNodeBase.NodeType == NodeBase.ENodeType.ServiceCycle)
                                            {
                                                targetNode.Parent.Nodes.Add(tn);  //last one
                                                targetNode.Parent.Expand();
                                                nt = NodeBase.ENodeType.ServiceCycle;
                                            }

                        // The node data is rebuilt from the destination's indices and the original
                        // RsPathProcedure. The station path object is kept, and only its tree
                        // node, type and PathViewListIndex change.
                        NodePath np = new NodePath(nt, destNodeBase.ControllerIndex, destNodeBase.TaskIndex,
                            destNodeBase.PathViewListIndex, pp);
                        np.NodeText = pp.Name;
                        // The node's display is updated from the new data before the data is
                        // attached as its Tag.
                        np.UpdateTreeNode(tn, true);
                        tn.Tag = np;

                        // The default module name is set through a task wrapper that refers to the
                        // new node, while the dragged node is still in the tree.
                        LgTask progTask2 = new LgTask(progTask);
                        progTask2.SetDefaultModuleName(tn);
                        // The dragged node is removed from its old parent. From here on the tree
                        // contains the path only once.
                        draggedNode.Parent.Nodes.Remove(draggedNode);

                        // Runs after the removal, so the check sees the tree with the path in its
                        // new place only.
                        progTask2.ValidateGoHomepath();

                        // update database with the new path position
                        TreeNode pcNode = MainTreeViewNode(destNodeBase.ControllerIndex, destNodeBase.TaskIndex, TreeViewNodeData.NodeBase.ENodeType.PartCycles);
                        // The part cycles are saved from the destination task's PartCycles node.
                        // This must follow all tree edits, or the saved order would not match the
                        // tree.
                        progTask2.SavePartCycles(pcNode);

                        // The new node takes over the open or closed state of the dragged path in
                        // the path view, once a path view has been opened.
                        if (!(m_PathView is null))
                        {
                            // The open or closed state is taken from the old node's data (psp),
                            // not from the new NodePath.
                            if (psp.PathIsOpen)
                                m_PathView.OpenPath(tn);
                            else
                                m_PathView.ClosePath(tn);
                        }

                        // The step is ended with false, as in every other call in this file except
                        // the refresh.
                        UndoStepEnd(undoname, false);
                    }
                }
            }
            else 
            MainClass.OutputLog("Failed to drop item");
        }

		#endregion

		#region PopUpMenu for all nodes

        /// general show task properties, called by context menu
        private void mnuShowTaskProperties_Click(object sender, EventArgs e)
        {
            // Each menu handler in this file starts by clearing the context menu's items.
            this.m_Menu.MenuItems.Clear();
            // The wait cursor covers the building of the form and is reset before ShowDialog, so
            // the modal dialog shows the normal cursor.
            Cursor.Current = Cursors.WaitCursor;
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[nbase.ControllerIndex].Tasks[nbase.TaskIndex];
            FormTaskProperties formProp = new FormTaskProperties(ResManager.GetString(cPopUpMenuProerties), new System.Drawing.Point(MousePosition.X, MousePosition.Y));
            formProp.ActivateControl(progTask, progTask.Name);
            Cursor.Current = Cursors.Default;
            // Only OK applies the selections. They are applied inside one undo step so a single
            // undo reverts them; the form is disposed on either outcome.
            if (formProp.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                string undoname = progTask.Name + " Modify " + ResManager.GetString(cPopUpMenuProerties);
                
                UndoStepStart(undoname);
                formProp.Ctrl.ApplySelections();
                UndoStepEnd(undoname, false);
            }
            formProp.Dispose();
        }

        /// when PartProgram properties is selected, start Dialog to set module values
        /// when module is changed, update the row in the attached MoveInstructions as well
        private void mnuShowPartProperties_Click(object sender, EventArgs e)
        {
            // Opens the part properties dialog for the selected part node and applies the result.
            // The result covers collision settings, partdata, the part name, before/after paths,
            // the module and the member path names. It then saves the part cycles.
            this.m_Menu.MenuItems.Clear();
            TreeNode tn = m_ActiveProcTree.SelectedNode;
            // tnpc is the parent of the part node and is later passed to SavePartCycles to store
            // the changed part.
            TreeNode tnpc = tn.Parent;
            NodeBase nb = (NodeBase)tn.Tag;
            RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[nb.ControllerIndex].Tasks[nb.TaskIndex];
            LgTask taskObject = new LgTask(progTask);
            string moduleName = taskObject.GetModuleNameOfPath(tn.Text);
            string undoname = taskObject.Task.Name + " Modify " + ResManager.GetString(cPopUpMenuProerties) + ": " + tn.Text;
            // When no path procedure with the part's name exists in its module scope,
            // FindPartProcedure is called with true in its own undo step. A null result is
            // reported as a part procedure creation problem and the handler returns without
            // showing the dialog.
            if (taskObject.Task.FindPathProcedureFromModuleScope(nb.NodeText, moduleName) == null)  // no partprocedure found
            {
                UndoStepStart(undoname);
                RsPathProcedure partProcedure = taskObject.FindPartProcedure(nb.NodeText, true);
                if (partProcedure == null)
                {
                    MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("OUTPUT_PartProcedureCreationProblem"),
                        ResManager.GetString("OUTPUT_NotAbleToCreatePartProcedure") + ": " + nb.NodeText);
                    UndoStepEnd(undoname, false);
                    return;
                }
                UndoStepEnd(undoname, false);
            }
            LgPartProcedure lgPartProcedure = null;
            PpCollisionSetting cSetting = null;
            // The part procedure is looked up again with false. When it is still null,
            // lgPartProcedure and cSetting stay null, the dialog opens with a null setting, and OK
            // changes nothing because the apply block needs lgPartProcedure.
            RsPathProcedure partProcedure2 = taskObject.FindPartProcedure(nb.NodeText, false);
            if (partProcedure2 != null)
            {
                lgPartProcedure = new LgPartProcedure(partProcedure2);
                cSetting = lgPartProcedure.CollisionSetting;
            }

            FormPartProperties formProp = new FormPartProperties(ResManager.GetString(cPopUpMenuProerties) + ": " + taskObject.Task.Name + ": " + nb.NodeText, new System.Drawing.Point(MousePosition.X, MousePosition.Y), true);
            // The handler lets the control open and close its own undo steps while the dialog is
            // open. It is removed again before the form is disposed.
            formProp.Ctrl.CreateGenData += new CommonUCEventGenData(PartProertiesCtrl_CreateAdvPartData);
            // The dialog is shown only when InitRsObjects returns true; otherwise the handler just
            // unsubscribes and disposes the form.
            if (formProp.Ctrl.InitRsObjects(taskObject, tn, cSetting))
            {
                if (formProp.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
                {
                    try
                    {
                        if (lgPartProcedure != null)
                        {
                            // When the part is renamed, the new name is appended to the undo name,
                            // for example "... Properties: Part1: Part2".
                            if (formProp.Ctrl.PartName != tn.Text)
                                undoname += ": " + formProp.Ctrl.PartName;
                            UndoStepStart(undoname);

                            lgPartProcedure.CollisionSetting = formProp.Ctrl.CollisionSetting;
                            string partDataName = lgPartProcedure.PartDataName;
                            // An empty part data name is replaced by the task's default name
                            // derived from the path name.
                            if (partDataName == string.Empty)
                                partDataName = taskObject.DefaultPartDataName(lgPartProcedure.Path.Name);
                            // An existing partdata declaration with that name is updated from the
                            // dialog's description and module. When none exists, a new declaration
                            // is created from the description.
                            LgGenericDataDeclaration pDD = new LgGenericDataDeclaration(taskObject.Task, "partdata", partDataName);
                            if (pDD.GenericDataDeclaration != null)
                            {
                                pDD.Update(formProp.Ctrl.PartDataDataDescription, formProp.Ctrl.ModuleName);
                            }
                            else
                            {
                                pDD = new LgGenericDataDeclaration(taskObject.Task, formProp.Ctrl.PartDataDataDescription, formProp.Ctrl.ModuleName, true);
                                // A failed creation aborts the handler only when IncludePartData
                                // is set. Otherwise processing continues and the part data
                                // reference is cleared below.
                                if (pDD.GenericDataDeclaration == null && formProp.Ctrl.IncludePartData)
                                {
                                    // The return still runs the finally block, which ends a step
                                    // only while _UndoActive is set.
                                    UndoStepEnd(undoname, false);
                                    return;
                                }
                            }
                            if (formProp.Ctrl.IncludePartData && pDD.GenericDataDeclaration != null)
                                lgPartProcedure.PartDataName = pDD.GenericDataDeclaration.Name;
                            else
                                lgPartProcedure.PartDataName = string.Empty;

                            // The part is renamed only when the name differs and IsValidPathName
                            // accepts it in the chosen module. Otherwise the old name stays, and
                            // the other changes are still applied.
                            if (formProp.Ctrl.PartName != nb.NodeText && taskObject.IsValidPathName("Modify PartName", formProp.Ctrl.PartName, formProp.Ctrl.ModuleName))
                            {
                                tn.Text = formProp.Ctrl.PartName;
                                nb.NodeText = tn.Text;
                                lgPartProcedure.Path.Name = tn.Text;
                            }
                            lgPartProcedure.UpdatePathBeforeName(formProp.Ctrl.PathBeforeName);
                            lgPartProcedure.UpdatePathAfterName(formProp.Ctrl.PathAfterName);

                            // On a module change the part procedure moves to the new module. Each
                            // child path found in the task gets its sync references updated and is
                            // renamed from its tree text to the matching PathList entry.
                            if (lgPartProcedure.Path.ModuleName != formProp.Ctrl.ModuleName)  // update and rename all members
                            {
                                lgPartProcedure.Path.ModuleName = formProp.Ctrl.ModuleName;
                                // PathList is indexed in parallel with tn.Nodes, so it must hold
                                // at least as many entries as the part has children, in the same
                                // order.
                                for (int i = 0; i < tn.Nodes.Count; i++)
                                {
                                    RsPathProcedure pp = taskObject.FindPathProcedure(tn.Nodes[i].Text);
                                    if (pp != null)
                                    {
                                        LgPath memberLgPath = new LgPath(pp);
                                        memberLgPath.UpdateSyncReferences(formProp.Ctrl.ModuleName, -1);
                                        taskObject.RenamePath(formProp.Ctrl.PathList[i], tn.Nodes[i].Text);
                                    }
                                }
                            }

                            // Children whose tree text differs from the dialog's list are renamed
                            // in the task, and the tree text and tag text are then updated. For
                            // example, a child "Path_1" with list entry "Path_1a" ends up as
                            // "Path_1a" in the task and in the tree.
                            for (int i = 0; i < tn.Nodes.Count; i++)
                            {
                                string m  = tn.Nodes[i].Text;
                                string memberPathName = formProp.Ctrl.PathList[i];
                                if (m != memberPathName)
                                {
                                    taskObject.RenamePath(memberPathName, m);
                                    tn.Nodes[i].Text = memberPathName;
                                    ((NodeBase)tn.Nodes[i].Tag).NodeText = memberPathName;
                                }
                            }
                            // Saving from the part's parent node stores the new names and module
                            // in the part cycles.
                            taskObject.SavePartCycles(tnpc);
                        }
                    }
                    catch (Exception er)
                    {
                        // Any exception is logged, the change data is marked as undone with a tree
                        // refresh requested, and a delayed refresh is started.
                        MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("OUTPUT_AWPPModifyTaskProperties") + ":", er.Message);
                        _ObjectChangedDatas.Undone = true;
                        _ObjectChangedDatas.RefreshProgTree = true;
                        pvActivateRefresh(2000);
                    }
                    finally
                    {
                        // Ends the undo step left open by an exception; after a normal
                        // UndoStepEnd, the flag check keeps it from ending twice.
                        if (_UndoActive)
                            UndoStepEnd(undoname, false);
                    }
                }
            }
            // Unsubscribing here keeps the disposed control from holding a reference to this
            // browser.
            formProp.Ctrl.CreateGenData -= new CommonUCEventGenData(PartProertiesCtrl_CreateAdvPartData);
            formProp.Dispose();
        }

        /// PartData Properties Dialog
        private void PartProertiesCtrl_CreateAdvPartData(object r, PathViewEventData e)
        {
            // Action 0 opens an undo step with the given name, and any other value closes it.
            if (e.Action == 0)
                UndoStepStart(e.UndoStepName);
            else
                UndoStepEnd(e.UndoStepName, false);
        }

        /// Setup or Service properties, called by context menu
        private void mnuShowSetupOrServiceProperties_Click(object sender, EventArgs e)
        {
            // Opens the path properties dialog for a setup or service path and applies the
            // menudata, path name and module changes inside one undo step.
            this.m_Menu.MenuItems.Clear();
            TreeNode tn = m_ActiveProcTree.SelectedNode;
            // The Tag is cast directly to NodePath, so this menu entry must only be offered on
            // path nodes.
            NodePath np = (NodePath)tn.Tag;
            RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[np.ControllerIndex].Tasks[np.TaskIndex];
            LgTask taskObject = new LgTask(progTask);
            FormPathProperties formProp = new FormPathProperties(ResManager.GetString(cPopUpMenuProerties) + ": " + taskObject.Task.Name + ": " + np.NodeText, new System.Drawing.Point(MousePosition.X, MousePosition.Y), true);
            formProp.Ctrl.InitRsObjects(taskObject, tn);
            if (formProp.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                // undoname stays empty until the path is found. When FindPathProcedure returns
                // null, nothing is changed and no step is started here.
                string undoname = string.Empty;
                try
                {
                    RsPathProcedure pp = taskObject.FindPathProcedure(np.NodeText);
                    if (pp != null)
                    {
                        LgPath pathObject = new LgPath(pp);

                        if (formProp.Ctrl.PathName != tn.Text)
                            undoname = taskObject.Task.Name + " Modify " + ResManager.GetString(cPopUpMenuProerties) + " " + tn.Text + ": " + formProp.Ctrl.PathName;
                        else
                            undoname = taskObject.Task.Name + " Modify " + ResManager.GetString(cPopUpMenuProerties) + " " + tn.Text;
                        UndoStepStart(undoname);

                        string menudataname;
                        // MenuDataType 1 selects the setup data name, and any other value selects
                        // the service data name.
                        if (formProp.Ctrl.MenuDataType == 1)  //setup
                            menudataname = pathObject.SetupDataName;
                        else       // service
                            menudataname = pathObject.ServiceDataName;
                        // An empty menudata name is replaced by the task's default name for this
                        // path and menu data type.
                        if (menudataname == string.Empty)
                            menudataname = taskObject.DefaultMenuDataName(np.NodeText, formProp.Ctrl.MenuDataType);
                        // An existing menudata declaration is updated from the dialog. When none
                        // exists one is created, and if that fails the step is ended and the
                        // handler returns whether or not IncludeMenuData is set.
                        LgGenericDataDeclaration mDD = new LgGenericDataDeclaration(taskObject.Task, "menudata", menudataname);
                        if (mDD.GenericDataDeclaration == null)
                        {
                            mDD = new LgGenericDataDeclaration(taskObject.Task, formProp.Ctrl.MenuDataDescription, formProp.Ctrl.ModuleName, true);
                            if (mDD.GenericDataDeclaration == null)
                            {
                                UndoStepEnd(undoname, false);
                                return;
                            }
                        }
                        else
                        {
                            mDD.Update(formProp.Ctrl.MenuDataDescription, formProp.Ctrl.ModuleName);
                        }

                        // With IncludeMenuData set, the path refers to the declaration's name.
                        // Otherwise the reference is cleared, and the declaration itself is left
                        // in the task.
                        if (formProp.Ctrl.IncludeMenuData)
                        {
                            if (formProp.Ctrl.MenuDataType == 1)  //setup
                                pathObject.SetupDataName = mDD.GenericDataDeclaration.Name;
                            else
                                pathObject.ServiceDataName = mDD.GenericDataDeclaration.Name;
                        }
                        else
                        {
                            if (formProp.Ctrl.MenuDataType == 1)  //setup
                                pathObject.SetupDataName = string.Empty;
                            else
                                pathObject.ServiceDataName = string.Empty;
                        }

                        // The path is renamed only when the name differs and IsValidPathName
                        // accepts it in the chosen module; the tree node and its data take the
                        // path's new name.
                        if (formProp.Ctrl.PathName != np.NodeText && taskObject.IsValidPathName("Modify PathName", formProp.Ctrl.PathName, formProp.Ctrl.ModuleName))
                        {
                            pathObject.Path.Name = formProp.Ctrl.PathName;
                            tn.Text = pathObject.Path.Name;
                            np.NodeText = tn.Text;
                        }
                        // When the module differs, only the path's sync references are updated
                        // with the new module name.
                        if (pathObject.Path.ModuleName != formProp.Ctrl.ModuleName)  // update and rename all members
                        {
                            pathObject.UpdateSyncReferences(formProp.Ctrl.ModuleName, -1);
                        }
                    }
                }
                catch (Exception er)
                {
                     MainClass.OutputLog(ABB.Robotics.RobotStudio.LogMessageSeverity.Error, ResManager.GetString("OUTPUT_AWPPModifySetupOrServiceProperties") + ":", er.Message);
                     _ObjectChangedDatas.Undone = true;
                     _ObjectChangedDatas.RefreshProgTree = true;
                     pvActivateRefresh(2000);
                }
                finally
                {
                    if (_UndoActive)
                        UndoStepEnd(undoname, false);
                }
             }
             formProp.Dispose();
        }

        // Change properties of toolData.
        private void mnuShowToolProperties_Click(object sender, EventArgs e)
        {
            this.m_Menu.MenuItems.Clear();
            ShowToolProperties();
        }

        // Change properties of toolData.
        private void ShowToolProperties()
        {
            // Shows the modeless tool properties form for the tool data named by the selected
            // node. Nothing happens when FindToolData finds no tool data with that name.
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            LgTask taskObject = new LgTask(nbase.ControllerIndex, nbase.TaskIndex);

            RsToolData toolData = taskObject.FindToolData(nbase.NodeText);
            if (toolData != null)
            {
                // The form is created once and reused. Its Disposed handler clears
                // m_ToolProperties, so the next call builds a new form.
                if (m_ToolProperties == null)
                {
                    m_ToolProperties = new FormToolProperties(ResManager.GetString(
                        "BROWSER_POPUPMENU_MODIFY_TOOL_PROPERTIES_FORM"), 
                        new System.Drawing.Point(MousePosition.X, MousePosition.Y)); 
                    m_ToolProperties.Disposed += new EventHandler(m_ToolProperties_Disposed);
                    m_ToolProperties.OKPressed += new CommonFormEventPressed(m_ToolProperties_ApplyPressed);
                    m_ToolProperties.CancelPressed += new CommonFormEventPressed(m_ToolProperties_CancelPressed);
                }
 
                // FormVisible keeps Show and AddOwnedForm from running on a form that is already
                // shown. UpdateControl runs on every call, so selecting another tool while the
                // form is open loads that tool into it.
                if (!m_ToolProperties.FormVisible)
                {
                    m_ToolProperties.Show();
                    UIEnvironment.MainWindow.AddOwnedForm(m_ToolProperties);
                    m_ToolProperties.FormVisible = true;
                }
                m_ToolProperties.UpdateControl(toolData);
            }
        }

        // Hide the form and inform the formCtrl about the state change.
        private void ToolProperties_Hide()
        {
            // The form is hidden rather than closed so the instance can be reused. It is first
            // removed from the main window's owned forms and its control is deactivated.
            if (m_ToolProperties != null && m_ToolProperties.FormVisible)
            {
                UIEnvironment.MainWindow.RemoveOwnedForm(m_ToolProperties);
                m_ToolProperties.Ctrl.DeactivateControl();
                m_ToolProperties.Hide();
                m_ToolProperties.FormVisible = false;
            }
        }

        // The ToolProperties form is closed by Cancel click
        private void m_ToolProperties_CancelPressed(object r, EventArgs e)
        {
            ToolProperties_Hide();
        }

        // The ToolProperties form is closed by OK or Apply click
        private void m_ToolProperties_ApplyPressed(object r, EventArgs e)
        {
            // The form's title is used as the undo name, so the step is named after the dialog.
            string undoName = m_ToolProperties.Text; 
            UndoStepStart(undoName); 
            // The new tool data is applied inside the undo step, and the form is hidden before the
            // step ends.
            m_ToolProperties.Ctrl.ApplyNewData();
            ToolProperties_Hide(); 
            UndoStepEnd(undoName, false);
        }

        private void m_ToolProperties_Disposed(object sender, EventArgs e)
        {
            // Clearing the field makes the next ShowToolProperties create a new form instead of
            // using the disposed one.
            m_ToolProperties = null;
        }
    
        /// refreshes the tree
        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            this.m_Menu.MenuItems.Clear();
            TreeNode tn = m_ActiveProcTree.SelectedNode;
            NodeBase nb = (NodeBase)tn.Tag;
            RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[nb.ControllerIndex].Tasks[nb.TaskIndex];
            string undoname = InterfaceHelper.TextApplicationName + " Browser Refresh";
            // The refresh runs inside an undo step opened with true, as are Load Empty Program and
            // Set Main as Entry Point.
            UndoStepStart(undoname, true);
            bool expandThisNode; 
            // The quick refresh of the selected node reports expandThisNode, which is passed on as
            // UndoStepEnd's second argument.
            pvTreeViewQuickRefresh(tn, true, out expandThisNode);
            UndoStepEnd(undoname, expandThisNode);
        }

        /// load the Instructions.xml file
        /// import of xml file containing much information concerning the robot type and options for DeltaWhisper etc
        private void mnuImportActionInstruction_Click(object sender, EventArgs e)
        {
            this.m_Menu.MenuItems.Clear();
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            // The controller is resolved first because the import takes both the controller and
            // the task.
            RsIrc5Controller progController = ((Station)(Project.ActiveProject)).Irc5Controllers[nbase.ControllerIndex];
            RsTask progTask = progController.Tasks[nbase.TaskIndex];

            ImportActionInstructionDescription(progController, progTask);
        }

        /// Imports activeproc.xml file by call to ImportExportXmlFile.Import() button reached from contextmenu
        private void mnuImportMoveInstruction_Click(object sender, EventArgs e)
        {
            this.m_Menu.MenuItems.Clear();
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            // The controller and task are resolved from the selected node's indices and passed to
            // the move instruction import.
            RsIrc5Controller progController = ((Station)(Project.ActiveProject)).Irc5Controllers[nbase.ControllerIndex];
            RsTask progTask = progController.Tasks[nbase.TaskIndex];

            ImportMoveInstructionDescription(progController, progTask);
        }

        // Import activeproc.xml file reached from contextmenu
        private void mnuImportProcessDefinition_Click(object sender, EventArgs e)
        {
            this.m_Menu.MenuItems.Clear();
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            // The controller and task are resolved from the selected node's indices and passed to
            // the process definition import.
            RsIrc5Controller progController = ((Station)(Project.ActiveProject)).Irc5Controllers[nbase.ControllerIndex];
            RsTask progTask = progController.Tasks[nbase.TaskIndex];

            ImportProcessDefinition(progController, progTask);
        }

        // Load an empty PROC main in the active program
        private void mnuLoadEmptyProgram_Click(object sender, EventArgs e)
        {
            LoadEmptyProgram();
        }

        /// <summary>
        /// This method is public but still clears the menu and reads the selected node, so a node
        /// must be selected when it is called.
        /// </summary>
        public void LoadEmptyProgram()
        {
            this.m_Menu.MenuItems.Clear();
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[nbase.ControllerIndex].Tasks[nbase.TaskIndex];
            UserMessage userMessage = new UserMessage(progTask.Name, UserMessage.eType.LoadEmptyMain);
            // The empty main is loaded only when the user answers Yes; the first button is the
            // default.
            if (userMessage.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                string undoname = InterfaceHelper.TextApplicationName + " " +
                    ResManager.GetString(cPopUpMenuLoadEmptyProgram);
                UndoStepStart(undoname, true);
                // The progress bar runs and the tab control stays disabled while the program
                // loads. The undo step is ended before the bar stops and the tabs are enabled
                // again.
                GraphicHelper.StartProgressBar();
                this.tabContrl.Enabled = false; MainClass.myVc.LoadEmtyProgramInTask(progTask, true);
                UndoStepEnd(undoname, false);
                GraphicHelper.StopProgressBar();
                this.tabContrl.Enabled = true;
            }
        }

        // Set start procedure to main procedure.
        private void mnuSetMainAsEntryPoint_Click(object sender, EventArgs e)
        {
            this.m_Menu.MenuItems.Clear();
            NodeBase nbase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            RsTask progTask = ((Station)(Project.ActiveProject)).Irc5Controllers[nbase.ControllerIndex].Tasks[nbase.TaskIndex];
            string undoname = progTask.Name + " "
                + ResManager.GetString(cPopUpMenuSetMainAsEntryPoint);
            UndoStepStart(undoname, true);
            // Setting the entry point to main is recorded as one undo step named after the task
            // and the menu text.
            MainClass.myVc.SetEntryPointToMain(progTask);
            UndoStepEnd(undoname, false);
        }

        #endregion Miscellaneous
    }
}
