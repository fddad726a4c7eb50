/*
 * Handles the browser tree's context-menu commands for calibration work objects, calibrations,
 * paths and process sections, plus lookups that select or open tree nodes by controller and name.
 * The menu handlers read the selected tree node's Tag to reach the task and path data, and the
 * commands that change data or open a path wrap their work in an UndoStepStart/UndoStepEnd pair.
 * Opening or editing a path first makes sure the path view tool window holds a PathView control in
 * m_PathView. When it doesn't, a new one is created and its UserModify event is hooked.
 * Process-section commands find a section's instructions by scanning the parent path from the
 * ProcStart move matching the node text up to the next ProcEnd, widened by an adjacent Approach or
 * Depart move.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewNodeData;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.OtherForms;
using ProcessPac.GenericData;


namespace ProcessPac.PathViews
{
    public partial class PpBrowser : UserControl
    {
        /// <summary>
        /// Removes the selected calibration work object after the user confirms, inside one undo
        /// step. If the calibration node above it then has exactly five children left, the whole
        /// calibration is removed as well.
        /// </summary>
        void mnuCalibWOBJRemove_Click(Object sender, EventArgs e)
        {
            TreeNode selectedNode = m_ActiveProcTree.SelectedNode;
            // The selected node's Tag is expected to be a NodeCalibWOBJ. The work-object name and
            // module name are read from it before anything is removed.
            NodeCalibWOBJ nCWOBJ = (selectedNode.Tag) as NodeCalibWOBJ;
            string workObjectName = nCWOBJ.WorkObject.Name;
            string moduleName = nCWOBJ.WorkObject.ModuleName;
            UserMessage userMsg = new UserMessage(workObjectName, UserMessage.eType.DeleteWorkObj);
            // Work goes ahead only on a Yes answer, and Button1 is the dialog's default button.
            if (userMsg.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                LgTask lgTask = NodeBase.GetLgTask(nCWOBJ);
                // The undo title combines the task name, the action text and the node text, so the
                // undo entry names what was removed.
                string undoTitle = UserMessage.GetUndoStepName(lgTask.Task.Name, "Remove calibration work-object", selectedNode.Text);
                UndoStepStart(undoTitle, false);
                try
                {
                    // The calibration list node sits two levels above the selected work object; it
                    // is captured before the work object is removed from the tree, because
                    // afterwards selectedNode.Parent no longer leads there.
                    TreeNode calibNode = selectedNode.Parent.Parent;
                    // The task data is changed first, using the calibration name (parent node
                    // text), the work-object name (node text) and the module name.
                    lgTask.RemoveCalibWOBJ(selectedNode.Parent.Text, selectedNode.Text, moduleName);
                    TreeNode calibPathsNode = selectedNode.Parent;
                    // The node is detached only after the data removal returns. If RemoveCalibWOBJ
                    // throws, the tree stays as it was and the error is logged.
                    selectedNode.Parent.Nodes.Remove(selectedNode);
                    // Exactly five remaining children also removes the calibration. For example,
                    // six children before the removal leave five, so the calibration and its node
                    // go too; any other count keeps them.
                    if (calibPathsNode.Nodes.Count == 5)
                    {
                        // The calibration is removed from the task by its node text, and then its
                        // node leaves the calibration list.
                        lgTask.RemoveCalibration(calibPathsNode.Text);
                        calibPathsNode.Parent.Nodes.Remove(calibPathsNode);
                    }
                    // The machining data structure is saved from the calibration list node after both
                    // tree removals, so the saved structure matches what the tree now shows.
                    lgTask.SaveMachiningDataStructure(calibNode);
                }
                catch (Exception ex)
                {
                    // Failures are logged under the undo title with a localized failure prefix,
                    // and the finally block still closes the undo step.
                    MainClass.OutputLog(LogMessageSeverity.Error, undoTitle, ResManager.GetString("_FAILED") + ex.Message);
                }
                finally
                {
                    UndoStepEnd(undoTitle, false);
                }
            }
        }

        /// <summary>
        /// Removes the selected calibration node and its data after confirmation, then saves the
        /// machining data structure from the calibration list node.
        /// </summary>
        void mnuCalibRemove_Click(Object sender, EventArgs e)
        {
            // Clears the shared popup menu's items first, as the other menu handlers here do.
            m_Menu.MenuItems.Clear();
            TreeNode selectedNode = m_ActiveProcTree.SelectedNode;
            NodeCalibration nCalib = selectedNode.Tag as NodeCalibration;
            UserMessage userMsg = new UserMessage(selectedNode.Text, UserMessage.eType.DeleteCalibration);
            if (userMsg.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                LgTask lgTask = NodeBase.GetLgTask(nCalib);
                string undoTitle = UserMessage.GetUndoStepName(lgTask.Task.Name, "Remove calibration", selectedNode.Text);
                UndoStepStart(undoTitle, false);
                try
                {
                    // The calibration list node is read before the node is removed from the tree,
                    // because the removal detaches selectedNode from its parent.
                    TreeNode calibNode = selectedNode.Parent;
                    // The calibration's task data is removed by its name, which is the node text.
                    // The node is detached only after this call returns.
                    lgTask.RemoveCalibration(selectedNode.Text);
                    selectedNode.Parent.Nodes.Remove(selectedNode);
                    lgTask.SaveMachiningDataStructure(calibNode);
                }
                catch (Exception ex)
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, undoTitle, ResManager.GetString("_FAILED") + ex.Message);
                }
                finally
                {
                    UndoStepEnd(undoTitle, false);
                }
            }
        }

        /// <summary>
        /// Clears the popup menu and opens the selected node's path through pvOpenSelectedNode.
        /// </summary>
        void mnuPathOpen_Click(Object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            pvOpenSelectedNode();
        }

        /// <summary>
        /// Opens the selected path in the path view inside an undo step. On controllers with a
        /// production manager, it first opens the same-named part, setup, service or calibration
        /// path in every other task that the path's part data or menu data lists, unless that path
        /// is already open.
        /// </summary>
        private void pvOpenSelectedNode()
        {
            NodeBase nBase = (NodeBase)(m_ActiveProcTree.SelectedNode.Tag);
            // A fresh LgTask built from the node's RsData supplies the task name and the procedure
            // and data lookups used below.
            LgTask curLgTask = new LgTask(nBase.RsData);
            string undoTitle = curLgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuOpenPath) + ": " + nBase.NodeText;
            UndoStepStart(undoTitle);

            try
            {
                // A new PathView is created, installed in the tool window and subscribed to only
                // when the window's control isn't named PathView. Application.DoEvents lets
                // pending window messages run before any path is opened into it.
                if (MainClass.PathViewToolWindow.Control.Name != "PathView")
                {
                    m_PathView = new PathView();
                    MainClass.PathViewToolWindow.Control = m_PathView;
                    m_PathView.UserModify += new PathView.PathViewEventHandler(m_PathView_UserModify);
                    Application.DoEvents();
                }

#region PartCycleAreaPoints
                // The cross-task opening is limited to controllers whose info reports a production
                // manager. Otherwise only the selected path opens, further down.
                if (MainClass.myVc.RsVirtControllers.FindRsControllerInfo(nBase.ControllerIndex).HasProductionManager)
                {
                    if (nBase.NodeType == NodeBase.ENodeType.PartCycle)
                    {
                        // The part procedure is looked up by the node text. A null result skips
                        // the cross-task step.
                        RsPathProcedure partProc = curLgTask.FindPartProcedure(nBase.NodeText, false);
                        if (partProc != null)
                        {
                            LgPartProcedure partProcLg = new LgPartProcedure(partProc);
                            // An empty part data name skips the lookup, so no other task's path is
                            // opened.
                            if (partProcLg.PartDataName != string.Empty)
                            {
                                // The partdata declaration's initial expression is parsed into
                                // PartData, and its task list decides which other tasks get their
                                // part cycle opened.
                                RsGenericDataDeclaration gdd = curLgTask.FindGenericDataByTypeAndName("partdata", partProcLg.PartDataName);
                                if (gdd != null)
                                {
                                    PartData part = new PartData(gdd.InitialExpression);
                                    RsIrc5Controller rsCtrl = ((Station)Project.ActiveProject).Irc5Controllers[nBase.ControllerIndex];
                                    // Every task on the same controller except the current one is
                                    // tested. For example, with tasks A, B and C and A current,
                                    // only B and C are checked against the task list.
                                    for (int ix = 0; ix < rsCtrl.Tasks.Count; ix++)
                                    {
                                        RsTask otherTask = rsCtrl.Tasks[ix];
                                        if (otherTask.Name != curLgTask.Task.Name)
                                        {
                                            if (part.TaskListContains(otherTask.Name))
                                            {
                                                LgTask otherLgTask = new LgTask(otherTask);
                                                // The other task's part cycle node with the same
                                                // text is looked up and opened only if it exists and
                                                // isn't already open.
                                                TreeNode otherNode = this.GetPartCycleNodeByName(otherLgTask.ControllerIndex, otherLgTask.TaskIndex, nBase.NodeText);
                                                if ((otherNode != null) && (!this.IsPathOpen(otherNode)))
                                                {//auto open ref task
                                                    m_PathView.OpenPath(otherNode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
#endregion PartCycleAreaPoints
#region HomeBoardAreaPoints
                    else if (nBase.NodeType == NodeBase.ENodeType.SetupCycle || nBase.NodeType == NodeBase.ENodeType.ServiceCycle || nBase.NodeType == NodeBase.ENodeType.CalibPath)
                    {
                        // Setup, service and calibration paths are looked up as path procedures by
                        // node text.
                        RsPathProcedure setupPath = curLgTask.FindPathProcedure(nBase.NodeText);
                        if (setupPath != null)
                        {
                            LgPath setupPathLg = new LgPath(setupPath);
                            string setupDataName = string.Empty;
                            // Service cycles take the service data name, while setup cycles and
                            // calibration paths take the setup data name.
                            if (nBase.NodeType == NodeBase.ENodeType.ServiceCycle)
                                setupDataName = setupPathLg.ServiceDataName;
                            else
                                setupDataName = setupPathLg.SetupDataName;
                            if (setupDataName != string.Empty)
                            {
                                // The named menudata declaration's initial expression gives the
                                // task list for this shared setup or service path.
                                RsGenericDataDeclaration gdd = curLgTask.FindGenericDataByTypeAndName("menudata", setupDataName);
                                if (gdd != null)
                                {
                                    MenuData menu = new MenuData(gdd.InitialExpression);
                                    RsIrc5Controller rsCtrl = ((Station)Project.ActiveProject).Irc5Controllers[nBase.ControllerIndex];
                                    for (int ix = 0; ix < rsCtrl.Tasks.Count; ix++)
                                    {
                                        RsTask otherTask = rsCtrl.Tasks[ix];
                                        if (otherTask.Name != curLgTask.Task.Name)
                                        {
                                            if (menu.TaskListContains(otherTask.Name))
                                            {
                                                LgTask otherLgTask = new LgTask(otherTask);
                                                // The lookup in the other task gets the node type as
                                                // well as the name, and a found node opens only if
                                                // it isn't open already.
                                                TreeNode otherNode = this.GetSetupOrServiceNodeByName(otherLgTask.ControllerIndex, otherLgTask.TaskIndex, nBase.NodeType, nBase.NodeText);
                                                if ((otherNode != null) && (!this.IsPathOpen(otherNode)))
                                                {//auto open ref task
                                                    m_PathView.OpenPath(otherNode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
#endregion HomeBoardAreaPoints
                }
                // The selected path opens after any referenced tasks. The window is then unlocked,
                // shown and activated, and the MoveTo ribbon command is enabled.
                m_PathView.OpenPath(m_ActiveProcTree.SelectedNode);
                MainClass.PathViewToolWindow.VisibleLocked = false;
                MainClass.PathViewToolWindow.Visible = true;
                pvActivateWindow(MainClass.PathViewToolWindow);
                m_PathView.Visible = true;
                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.MoveTo, true);
            }
            catch
            {
            }
            finally
            {
                // The undo step is closed whether opening succeeded or an exception was caught.
                UndoStepEnd(undoTitle, false);
            }
        }

        /// <summary>
        /// Makes the given tool window the active window, logging the message if setting it throws.
        /// </summary>
        private static void pvActivateWindow(ToolWindow w)
        {
            try
            {
                Window.ActiveWindow = w;
            }
            catch (Exception ex)
            {
                MainClass.OutputLog("pvActivateWindow", ex.Message);
            }
        }

        /// <summary>
        /// Closes the selected path in the path view and turns the MoveTo ribbon command off.
        /// </summary>
        void mnuPathClose_Click(Object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();

            TreeNode selectedNode = m_ActiveProcTree.SelectedNode;
            m_PathView.ClosePath(selectedNode);
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.MoveTo, false);
        }

        /// <summary>
        /// Clears the popup menu and starts editing the selected process section through
        /// pvEditProcessSectionNode.
        /// </summary>
        void mnuEditProcessSection_Click(Object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            pvEditProcessSectionNode();
        }

        /// <summary>
        /// Finds the selected cut's instruction range in the parent path and opens that path in
        /// edit-section mode. It then selects the matching rows in the active item list and shows a
        /// PathFromEdge control in edit mode, loaded with the section's generation data and row
        /// range.
        /// </summary>
        private void pvEditProcessSectionNode()
        {
            NodeBase nBase = (NodeBase)(m_ActiveProcTree.SelectedNode.Tag);
            LgTask curLgTask = new LgTask(nBase.RsData);
            string undoTitle = curLgTask.Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_EDIT") + ": " + nBase.NodeText;
            UndoStepStart(undoTitle);

            try
            {
                #region Find path fit edge info
                // The scan below fills generateData, the index counters and the two boundary
                // targets. The targets, not the indices, are later used to find the item-list
                // rows.
                PathGenerateData generateData = null;
                bool isFound = false;
                int firstInstIndex = -1;
                int lastInstIndex = -1;
                RsTarget firstStartPoint = null;
                RsTarget lastEndPoint = null;
                string cutName = nBase.NodeText;
                // The selected node is a process section, and its parent node's Tag holds the
                // NodePath whose instructions are scanned.
                NodePath nPath = (NodePath)m_ActiveProcTree.SelectedNode.Parent.Tag;
                // firstInstIndex counts every instruction, moves or not, until the matching
                // ProcStart. From there lastInstIndex counts on until the next ProcEnd move.
                // Example: ProcStart at 2 and ProcEnd at 5 give firstInstIndex 2 and lastInstIndex
                // 5.
                foreach (RsInstruction inst in nPath.LgPath.Path.Instructions)
                {
                    if (!isFound)
                        ++firstInstIndex;
                    else ++lastInstIndex;
                    if (inst is RsMoveInstruction)
                    {
                        LgMoveInstruction moveInst = new LgMoveInstruction((RsMoveInstruction)inst);
                        if (isFound)
                        {
                            if (moveInst.InstructionType != (int)LgTarget.e_InstructionType.ProcEnd)
                                continue;
                            lastEndPoint = moveInst.ToPoint;
                            break;
                        }
                        else
                        {
                            if (moveInst.InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                            {
                                string tempCutName = moveInst.CutName;
                                // hasCutName is true when the ProcStart carries no cut name. Such
                                // a start is still a candidate and is matched by the cut name
                                // stored in its free-form path info instead.
                                bool hasCutName = string.IsNullOrEmpty(tempCutName);
                                if (hasCutName || cutName.CompareTo(tempCutName) == 0)
                                {
                                    // Only starts with free-form path info qualify, and that
                                    // string is parsed back into PathGenerateData.
                                    if (!string.IsNullOrEmpty(moveInst.FreeFormPathInfo))
                                    {
                                        PathGenerateData tempData = PathGenerateData.GetObjectFromAttributeString(moveInst.FreeFormPathInfo);
                                        // A start that had a cut name already matched the node
                                        // text, so its parsed data is accepted. A start without
                                        // one needs the parsed config's cut name to equal the node
                                        // text.
                                        if (tempData != null && (!hasCutName || cutName.CompareTo(tempData.ConfigInfo.CutName) == 0))
                                        {
                                            generateData = tempData;
                                            isFound = true;
                                            lastInstIndex = firstInstIndex;
                                            firstStartPoint = moveInst.ToPoint;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Widening is possible only when the section doesn't begin at index 0.
                // lastInstIndex is still -1 only if no matching start was found, and then
                // lastEndPoint takes firstStartPoint's value.
                if (firstInstIndex > 0)
                {
                    if (lastInstIndex < 0)
                        lastEndPoint = firstStartPoint;
                    // The instruction just before the ProcStart is checked. If it is an Approach
                    // move, its ToPoint becomes the start target; a non-move instruction there
                    // gives null and changes nothing.
                    RsMoveInstruction lastMoveInst = nPath.LgPath.Path.Instructions[firstInstIndex - 1] as RsMoveInstruction;
                    if (lastMoveInst != null)
                    {
                        LgMoveInstruction lgLastMoveInst = new LgMoveInstruction(lastMoveInst);
                        if (lgLastMoveInst.InstructionType == (int)LgTarget.e_InstructionType.Approach)
                            firstStartPoint = lgLastMoveInst.ToPoint;
                    }
                }
                // An instruction must exist after the end index. Example: with 7 instructions and
                // lastInstIndex 5, index 6 is checked and a Depart there supplies the end target;
                // with lastInstIndex 6 nothing is checked.
                if (lastInstIndex > 0 && lastInstIndex < (nPath.LgPath.Path.Instructions.Count - 1))
                {
                    RsMoveInstruction nextMoveInst = nPath.LgPath.Path.Instructions[lastInstIndex + 1] as RsMoveInstruction;
                    if (nextMoveInst != null)
                    {
                        LgMoveInstruction lgnextMoveInst = new LgMoveInstruction(nextMoveInst);
                        if (lgnextMoveInst.InstructionType == (int)LgTarget.e_InstructionType.Depart)
                            lastEndPoint = lgnextMoveInst.ToPoint;
                    }
                }
                #endregion Find path fit edge info

                #region Open PathView, Select path instructions in range and edit process section
                // The same PathView setup as in pvOpenSelectedNode, done before the section is
                // selected.
                if (MainClass.PathViewToolWindow.Control.Name != "PathView")
                {
                    m_PathView = new PathView();
                    MainClass.PathViewToolWindow.Control = m_PathView;
                    m_PathView.UserModify += new PathView.PathViewEventHandler(m_PathView_UserModify);
                    Application.DoEvents();
                }

                // Edit-section mode is switched on, with the selected section node, only for this
                // OpenPath call and is switched off right after.
                m_PathView.SetEditPathProcessSectionMode(true, m_ActiveProcTree.SelectedNode);
                m_PathView.OpenPath(m_ActiveProcTree.SelectedNode);
                m_PathView.SetEditPathProcessSectionMode(false, null);

                MainClass.PathViewToolWindow.Visible = true;
                m_PathView.Visible = true;

                ItemListView activePathView = m_PathView.ItemLists.ActiveView;

                // The boundary targets are mapped to row indices in the active item list. That row
                // range is selected and also handed to the edit control.
                int firstInstPathIndex = activePathView.FindItemIndexByTarget(firstStartPoint);
                int lastInstPathIndex = activePathView.FindItemIndexByTarget(lastEndPoint);
                activePathView.SetRangeSelection(firstInstPathIndex, lastInstPathIndex);

                PathFromEdge editPathEdgeUI = new PathFromEdge();
                // The edit control receives the parsed generation data and the row range to edit.
                editPathEdgeUI.SetEditMode(generateData, firstInstPathIndex, lastInstPathIndex);
                ToolControlServices.ShowToolControl(editPathEdgeUI);
                // The path view controls stay disabled while the section edit control is in use.
                m_PathView.SetControlEnabled = false;
                #endregion Open PathView, Select path instructions in range and edit process section
            }
            catch
            {
            }
            finally
            {
                // The undo step is closed in every case, including when an exception was caught.
                UndoStepEnd(undoTitle, false);
            }
        }

        /// <summary>
        /// Returns true only when the node's parent path holds a ProcStart move whose cut name
        /// equals the node text and whose free-form path info isn't blank. Only the first ProcStart
        /// with that cut name decides the result. A null node, a missing parent or Tag, or a parent
        /// that isn't a NodePath with an LgPath gives false.
        /// </summary>
        private bool IsEnableEditProcessSection(TreeNode node)
        {
            bool enabled = false;

            if (node == null || node.Parent == null || node.Parent.Tag == null) return enabled;

            NodePath nPath = node.Parent.Tag as NodePath;
            if (nPath == null || nPath.LgPath == null) return enabled;

            foreach (RsInstruction inst in nPath.LgPath.Path.Instructions)
            {
                if (inst is RsMoveInstruction)
                {
                    LgMoveInstruction moveInst = new LgMoveInstruction((RsMoveInstruction)inst);
                    if (moveInst.InstructionType == (int)LgTarget.e_InstructionType.ProcStart && string.Compare(moveInst.CutName, node.Text) == 0)
                    {
                        if (string.IsNullOrWhiteSpace(moveInst.FreeFormPathInfo))
                            break; //not support edit, as this path was imported from text file not generated from main window.
                        enabled = true;
                        break;
                    }
                }
            }
            return enabled;
        }

        /// <summary>
        /// True only when the tool window holds a control named PathView, m_PathView exists, and it
        /// is visible.
        /// </summary>
        private bool IsPathViewOpen()
        {
            if (MainClass.PathViewToolWindow.Control.Name != "PathView" || m_PathView == null)
                return false;
            return m_PathView.Visible;
        }

        /// <summary>
        /// Activates the tab of the controller whose short name equals strController and selects
        /// the cutting-parameter tables node under a robot node's Templates node. Ribbon commands
        /// are then updated for whatever node ends up selected. Returns true only when the tables
        /// node was found.
        /// </summary>
        public bool selectTableListNode(String strController)
        {
            bool isDone = false;
            try
            {
                NodeBase.ENodeType theLevel = NodeBase.ENodeType.CuttingParamTables;

                for (int ix = 0; ix < MainClass.myVc.RsVirtControllers.List.Count; ix++)
                {
                    if (MainClass.myVc.RsVirtControllers.List[ix].ShortName.Equals(strController))
                    {
                        // The tab page at the controller's list index is used, so tabs and the
                        // controller list are expected to share the same order. Its first control
                        // becomes the active tree.
                        m_ActiveProcTree = (TreeView)tabContrl.TabPages[ix].Controls[0];
                        // The top node is selected first, so when no tables node exists the ribbon
                        // update below runs for the top node.
                        m_ActiveProcTree.SelectedNode = m_ActiveProcTree.TopNode;

                        for (int i = 0; i < m_ActiveProcTree.Nodes.Count; i++)
                        {
                            if (((NodeBase)m_ActiveProcTree.Nodes[i].Tag).NodeType == NodeBase.ENodeType.Robot)
                            {
                                for (int j = 0; j < m_ActiveProcTree.Nodes[i].Nodes.Count; j++)
                                {
                                    TreeNode templateLevel = m_ActiveProcTree.Nodes[i].Nodes[j];
                                    if (((NodeBase)m_ActiveProcTree.Nodes[i].Nodes[j].Tag).NodeType == NodeBase.ENodeType.Templates)
                                    {
                                        for (int k = 0; k < templateLevel.Nodes.Count; k++)
                                        {
                                            if (((NodeBase)templateLevel.Nodes[k].Tag).NodeType == theLevel)
                                            {
                                                m_ActiveProcTree.SelectedNode = templateLevel.Nodes[k];
                                                isDone = true;
                                                break;
                                            }
                                        }
                                        // isDone breaks out of each enclosing loop once the tables
                                        // node has been selected.
                                        if (isDone)
                                            break;
                                    }
                                }
                                if (isDone)
                                    break;
                            }
                        }
                        if (m_ActiveProcTree.SelectedNode != null)
                        {
                            NodeBase nodeBase = m_ActiveProcTree.SelectedNode.Tag as NodeBase;
                            if (nodeBase != null)
                                MainClass.UpdateRibbonCmdByBrowser(nodeBase.NodeType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as a node whose Tag isn't a NodeBase, are logged, and isDone is
                // returned as it stood when the error occurred.
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: selectTableListNode: ", ex.Message);
            }
            return isDone;
        }

        /// <summary>
        /// Finds a path node by controller short name, parent name and path name, returning null
        /// when nothing matches or an error is logged. With strParent "Setup" or "Service", the
        /// path is searched in the setup or service cycle list. Any other strParent is treated as a
        /// part cycle list child, whose own child named strPath is returned.
        /// </summary>
        private TreeNode findPathNode(String strController, String strParent, String strPath)
        {
            try
            {
                // PartCycles is the level used for any strParent other than "Setup" or "Service".
                NodeBase.ENodeType theLevel = NodeBase.ENodeType.PartCycles;
                if (strParent == "Setup")
                    theLevel = NodeBase.ENodeType.SetupCycles;
                else if (strParent == "Service")
                    theLevel = NodeBase.ENodeType.ServiceCycles;

                for (int ix = 0; ix < MainClass.myVc.RsVirtControllers.List.Count; ix++)
                {
                    if (MainClass.myVc.RsVirtControllers.List[ix].ShortName.Equals(strController))
                    {
                        TreeView activeProcTree = (TreeView)tabContrl.TabPages[ix].Controls[0];
                        for (int i = 0; i < activeProcTree.Nodes.Count; i++)
                        {
                            if (((NodeBase)activeProcTree.Nodes[i].Tag).NodeType == NodeBase.ENodeType.Robot)
                            {
                                for (int j = 0; j < activeProcTree.Nodes[i].Nodes.Count; j++)
                                {
                                    if (((NodeBase)activeProcTree.Nodes[i].Nodes[j].Tag).NodeType == theLevel)
                                    {
                                        // Setup and service cycle nodes sit directly under their
                                        // list node and are matched by their node text.
                                        if (theLevel == NodeBase.ENodeType.SetupCycles || theLevel == NodeBase.ENodeType.ServiceCycles)
                                        {
                                            for (int k = 0; k < activeProcTree.Nodes[i].Nodes[j].Nodes.Count; k++)
                                            {
                                                if (((NodeBase)activeProcTree.Nodes[i].Nodes[j].Nodes[k].Tag).NodeText == strPath)
                                                {
                                                    return activeProcTree.Nodes[i].Nodes[j].Nodes[k];
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int k = 0; k < activeProcTree.Nodes[i].Nodes[j].Nodes.Count; k++)
                                            {
                                                // Part cycles are nested one level deeper: the child
                                                // named strParent is found first, then its child
                                                // named strPath.
                                                if (((NodeBase)activeProcTree.Nodes[i].Nodes[j].Nodes[k].Tag).NodeText == strParent)
                                                {
                                                    TreeNode parentNode = activeProcTree.Nodes[i].Nodes[j].Nodes[k];
                                                    for (int m = 0; m < parentNode.Nodes.Count; m++)
                                                    {
                                                        if (((NodeBase)parentNode.Nodes[m].Tag).NodeText == strPath)
                                                        {
                                                            return parentNode.Nodes[m];
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: findPathNode: ", ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Closes the path held in m_seletedPathNode, which exEditPathItem sets, clears it, and
        /// hides the tool window and view. It does nothing when no node is held or the node's Tag
        /// isn't a NodePath.
        /// </summary>
        public void HidePathView()
        {
            if (m_seletedPathNode == null)
                return;
            if (m_seletedPathNode.Tag is NodePath)
            {
                m_PathView.ClosePath(m_seletedPathNode);
                m_seletedPathNode = null;
                MainClass.PathViewToolWindow.Visible = false;
                m_PathView.Visible = false;
            }
        }

        /// <summary>
        /// Opens the path found by findPathNode and remembers it in m_seletedPathNode for
        /// HidePathView. It then opens the instruction editor on the first item whose target is
        /// named strToPt and whose instruction is named strInst. It returns without further action
        /// when the path isn't found or no item matches.
        /// </summary>
        public void exEditPathItem(String strController, String strParent, String strPath, String strInst, String strToPt)
        {
            TreeNode theNode = findPathNode(strController, strParent, strPath);
            if (theNode == null)
                return;

            if (MainClass.PathViewToolWindow.Control.Name != "PathView")
            {
                m_PathView = new PathView();
                MainClass.PathViewToolWindow.Control = m_PathView;
                m_PathView.UserModify += new PathView.PathViewEventHandler(m_PathView_UserModify);
                
                Application.DoEvents();
            }

            m_PathView.OpenPath(theNode);
            m_seletedPathNode = theNode;

            MainClass.PathViewToolWindow.Visible = true;
            m_PathView.Visible = true;

            ShowActiveNode();

            int listIndex = 0;
            // The search resumes one past each row whose target name matches but whose instruction
            // name doesn't. For example, a wrong match at row 3 continues from row 4, and a -1
            // result ends the method.
            while (listIndex != -1)
            {
                listIndex = m_PathView.ItemLists.ActiveView.FindItemIndexByTargetName(listIndex, strToPt);
                if (listIndex == -1)
                {
                    return;
                }
                else
                {
                    PathItem item = m_PathView.ItemLists.ActiveView.GetPathItemByIndex(listIndex);
                    // The item's instruction is read through its path procedure and instruction
                    // index, and compared by name.
                    if (item.PathProcedure.Instructions[item.InstructionIndex].Name != strInst)
                    {
                        ++listIndex;
                    }
                    else
                    {
                        m_PathView.ItemLists.ActiveView.ActivePathItem = item;
                        m_PathView.ShowEditInst();
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Opens the selected node in the path view in edit-section mode, like the edit command,
        /// but without an undo step, range selection or edit control; it then shows the active
        /// node.
        /// </summary>
        private void pvOpenPathView()
        {
            if (MainClass.PathViewToolWindow.Control.Name != "PathView")
            {
                m_PathView = new PathView();
                MainClass.PathViewToolWindow.Control = m_PathView;
                m_PathView.UserModify += new PathView.PathViewEventHandler(m_PathView_UserModify);
                Application.DoEvents();
            }
            m_PathView.SetEditPathProcessSectionMode(true, m_ActiveProcTree.SelectedNode);
            m_PathView.OpenPath(m_ActiveProcTree.SelectedNode);
            m_PathView.SetEditPathProcessSectionMode(false, null);

            MainClass.PathViewToolWindow.Visible = true;
            m_PathView.Visible = true;
            ShowActiveNode();
        }

        /// <summary>
        /// Clears the popup menu and deletes the selected process section through
        /// pvDeleteProcessSectionNode.
        /// </summary>
        void mnuDeleteProcessSection_Click(Object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            pvDeleteProcessSectionNode();
        }

        /// <summary>
        /// Deletes the selected process section's instructions and their targets inside one undo
        /// step, then refreshes the parent path node and the path view.
        /// </summary>
        private void pvDeleteProcessSectionNode()
        {
            NodeBase nBase = (NodeBase)(m_ActiveProcTree.SelectedNode.Tag);
            LgTask curLgTask = new LgTask(nBase.RsData);
            string undoTitle = curLgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuDelete) + ": " + nBase.NodeText;
            UndoStepStart(undoTitle);

            try
            {
                int firstInstIndex = -1, lastInstIndex = -1;
                // firstInstIndex stays -1 when no terminated section matches, and then nothing is
                // deleted or refreshed.
                GetSectionIndicesInPathInsts(out firstInstIndex, out lastInstIndex);
                if (firstInstIndex >= 0)
                {
                    NodePath nPath = (NodePath)m_ActiveProcTree.SelectedNode.Parent.Tag;
                    // The parent NodePath's path procedure is edited in place, with targets
                    // removed from the current task.
                    DeleteCurrentSelectedProcessSectionPath(curLgTask.Task, nPath.LgPath.Path, firstInstIndex, lastInstIndex);
                    UpdateProcessPathNode(m_ActiveProcTree.SelectedNode.Parent);
                }
            }
            catch
            {
            }
            finally
            {
                UndoStepEnd(undoTitle, false);
            }
        }

        /// <summary>
        /// Returns the instruction index range of the selected section, from the ProcStart whose
        /// cut name equals the node text to the next ProcEnd. Each end is widened by one for an
        /// adjacent Approach or Depart move. Example: Approach at 1, ProcStart at 2, ProcEnd at 5
        /// and Depart at 6 give 1 and 6. Both outputs stay -1 for empty node text or a start
        /// without a following ProcEnd.
        /// </summary>
        private void GetSectionIndicesInPathInsts(out int firstIndex, out int lastIndex)
        {
            firstIndex = lastIndex = -1;
            NodeBase nBase = (NodeBase)(m_ActiveProcTree.SelectedNode.Tag);
            if (string.IsNullOrEmpty(nBase.NodeText)) return;

            bool isFound = false;
            bool foundSectionEnd = false;
            int firstInstIndex = -1;
            int lastInstIndex = -1;

            NodePath nPath = (NodePath)m_ActiveProcTree.SelectedNode.Parent.Tag;
            foreach (RsInstruction inst in nPath.LgPath.Path.Instructions)
            {
                if (!isFound)
                    ++firstInstIndex;
                else ++lastInstIndex;
                if (inst is RsMoveInstruction)
                {
                    LgMoveInstruction moveInst = new LgMoveInstruction((RsMoveInstruction)inst);
                    if (isFound)
                    {
                        if (moveInst.InstructionType != (int)LgTarget.e_InstructionType.ProcEnd)
                            continue;
                        foundSectionEnd = true;
                        break;
                    }
                    else
                    {
                        // Here the cut name must equal the node text exactly, and free-form path
                        // info is not consulted.
                        if (moveInst.InstructionType == (int)LgTarget.e_InstructionType.ProcStart && nBase.NodeText.CompareTo(moveInst.CutName) == 0)
                        {
                            isFound = true;
                            lastInstIndex = firstInstIndex;
                        }
                    }
                }
            }
            // foundSectionEnd is set only by a ProcEnd after the start, so an unmatched or
            // unterminated section returns -1 and -1.
            if (!foundSectionEnd) return;

            firstIndex = firstInstIndex;
            lastIndex = lastInstIndex;

            if (firstInstIndex > 0)
            {
                RsMoveInstruction lastMoveInst = nPath.LgPath.Path.Instructions[firstInstIndex - 1] as RsMoveInstruction;
                if (lastMoveInst != null && new LgMoveInstruction(lastMoveInst).InstructionType == (int)LgTarget.e_InstructionType.Approach)
                    firstIndex = firstInstIndex - 1;
            }
            // The Depart check needs an instruction after the end index. With 7 instructions, a
            // ProcEnd at index 6 has none and lastIndex stays 6.
            if (lastInstIndex > 0 && lastInstIndex < (nPath.LgPath.Path.Instructions.Count - 1))
            {
                RsMoveInstruction nextMoveInst = nPath.LgPath.Path.Instructions[lastInstIndex + 1] as RsMoveInstruction;
                if (nextMoveInst != null && new LgMoveInstruction(nextMoveInst).InstructionType == (int)LgTarget.e_InstructionType.Depart)
                    lastIndex = lastInstIndex + 1;
            }
        }

        /// <summary>
        /// Removes the instructions from lastInstIndex down to firstInstIndex, together with the
        /// targets they use. Walking backwards keeps the lower indices pointing at the same
        /// instructions while each one is removed. A move with a joint position removes only that
        /// joint target; other moves remove their circle, via and to-point targets when present.
        /// targetNameList makes each name get removed once.
        /// </summary>
        public static void DeleteCurrentSelectedProcessSectionPath(RsTask task, RsPathProcedure path, int firstInstIndex, int lastInstIndex)
        {
            LgTask lgTask = new LgTask(task);
            List<string> targetNameList = new List<string>();
            for (int i = lastInstIndex; i >= firstInstIndex; --i)
            {
                // Indices at or past the instruction count are skipped, so an end index beyond the
                // path removes nothing for those positions.
                if (i < path.Instructions.Count)
                {
                    RsInstruction inst = path.Instructions[i];
                    if (inst is RsMoveInstruction)
                    {
                        LgMoveInstruction moveInst = new LgMoveInstruction((RsMoveInstruction)inst);
                        if (moveInst.HasJointPos)
                        {
                            if (!targetNameList.Contains(moveInst.JointPosName))
                            {
                                targetNameList.Add(moveInst.JointPosName);
                                lgTask.RemoveJointTarget(moveInst.JointPosName);
                            }
                        }
                        else {
                            if (moveInst.HasCircPoint && !targetNameList.Contains(moveInst.CircPointName))
                            {
                                targetNameList.Add(moveInst.CircPointName);
                                lgTask.RemoveTarget(moveInst.CircPointName);
                            }
                            if (moveInst.HasViaPoint && !targetNameList.Contains(moveInst.ViaPointName))
                            {
                                targetNameList.Add(moveInst.ViaPointName);
                                lgTask.RemoveTarget(moveInst.ViaPointName);
                            }
                            if (!targetNameList.Contains(moveInst.ToPointName))
                            {
                                targetNameList.Add(moveInst.ToPointName);
                                lgTask.RemoveTarget(moveInst.ToPointName);
                            }
                        }
                    }
                    // Non-move instructions inside the range are removed as well, without any
                    // target cleanup.
                    path.Instructions.Remove(inst);
                }
            }
        }

        /// <summary>
        /// Refreshes a path node after its instructions change by updating the path data and
        /// rebuilding the tree node. It then reopens the node in the path view, if one exists, and
        /// scrolls to and expands it. A node whose Tag isn't a NodePath is ignored.
        /// </summary>
        public void UpdateProcessPathNode(TreeNode processPathNode)
        {
            NodePath nPath = processPathNode.Tag as NodePath;
            if (nPath == null)
                return;
            nPath.LgPath.UpdatePath();
            nPath.UpdateTreeNode(processPathNode, true);
            if (m_PathView != null)
            {
                // The view's DisableUndoStep setting is forced on only for this reopen and then
                // restored to its previous value.
                bool lastDisableUndoStep = m_PathView.DisableUndoStep;
                m_PathView.DisableUndoStep = true;
                m_PathView.OpenPath(processPathNode);
                m_PathView.DisableUndoStep = lastDisableUndoStep;
            }
            processPathNode.EnsureVisible();
            processPathNode.Expand();
        }

        /// <summary>
        /// Clears the popup menu and calls pvOptimizeSetting.
        /// </summary>
        void mnuOptimizationProcessSection_Click(Object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            pvOptimizeSetting();
        }
    }
}
