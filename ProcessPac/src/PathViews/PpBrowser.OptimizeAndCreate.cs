/*
 * Implements the browser actions that optimize a process section and that create part programs,
 * process paths, setup paths and service paths. Optimizing builds an OptimizationView from the
 * selected section's moves. It adds the joints of the move before the section, the last joints of
 * the part's path-before procedure, and the robot, tool, work object and collision set chosen for
 * the section. The create actions gather names through a dialog or derive them from the selection.
 * Each one runs inside an undo step, repeats the creation for any other selected tasks, and saves
 * part cycles back from the tree.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.Optimization;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.Resources;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessPac.PathViews
{
    public partial class PpBrowser : UserControl
    {
        /// <summary>
        /// Public entry for optimization: it continues only when the selected node's tag is a
        /// process section node, and otherwise shows a message and returns without touching the
        /// current optimization view.
        /// </summary>
        public void ShowOptimizeProcessSection()
        {
            if ((m_ActiveProcTree.SelectedNode.Tag as NodeBase).NodeType != NodeBase.ENodeType.ProcessSection)
            {
                MessageBox.Show("Please select the process section to start optimize!");
                return;
            }
            pvOptimizeProcessSectionNode();
        }

        /// <summary>
        /// Replaces the current optimization view with one built for the selected section and then
        /// runs CheckPath on it, all inside one undo step.
        /// </summary>
        private void pvOptimizeProcessSectionNode()
        {
            NodeBase nodeBase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            LgTask lgTask = new LgTask(nodeBase.RsData);
            // The undo title joins the task name, the localized optimize-path menu text and the
            // section's node text, and the same string is passed to both UndoStepStart and
            // UndoStepEnd.
            String undoStepTitle = lgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuOptimizePath) + ": " + nodeBase.NodeText;
            UndoStepStart(undoStepTitle);
            try
            {
                // Only one optimization view is held in m_OptimizationView, so the old one has its
                // tool indicators removed and is disposed before the new one is built.
                if (m_OptimizationView != null)
                {
                    m_OptimizationView.RemoveToolIndicators();
                    m_OptimizationView.Dispose();
                }
                // A null result means the section lookup failed or building the view threw; the
                // field is then left null after the old view was disposed.
                m_OptimizationView = pvGetOptimizationViewByCurrentSelectedNode();
                if (m_OptimizationView == null)
                {
                    PpHelper.OutputLogDebug("Error to create Optimization View", LogMessageSeverity.Error);
                    return;
                }
                m_OptimizationView.CheckPath();

                // Focus goes back to the process tree after the check so the selection stays
                // usable.
                this.m_ActiveProcTree.Focus();
            }
            catch
            {
            }
            finally
            {
                // Being in finally, this runs on every exit, including the early return after a
                // failed build, so each UndoStepStart here is paired with an end.
                UndoStepEnd(undoStepTitle, false);
            }
        }

        /// <summary>
        /// Builds and configures a view for the selected process section, whose parent node must
        /// carry a NodePath tag; returns null when the section is not found by its node text, and
        /// logs and returns null when any step throws.
        /// </summary>
        private OptimizationView pvGetOptimizationViewByCurrentSelectedNode()
        {
            OptimizationView optView = null;
            try
            {
                NodeBase nodeBase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
                LgTask lgTask = new LgTask(nodeBase.RsData);
                PathGenerateData pathData;
                List<LgMoveInstruction> lgMoveInsts;
                string targetName = nodeBase.NodeText;
                NodePath pathNode = m_ActiveProcTree.SelectedNode.Parent.Tag as NodePath;
                // The section is looked up by name in the parent path; on success lgMoveInsts
                // holds its moves, and lgMoveInsts[0] is read below, so an empty list throws into
                // the catch and yields null.
                if (pathNode.LgPath.GetProcessSectionInfoByName(targetName, out pathData, out lgMoveInsts) == false)
                {
                    return null;
                }

                optView = new OptimizationView(pathNode.LgPath.Path, m_ActiveProcTree.SelectedNode.Text);
                optView.SetPartProgramName(GetPartProgramNameFromNode(this.m_ActiveProcTree.SelectedNode));
                optView.AddOptimizationTargets(lgMoveInsts);

                // get previous move instruction of currect first target
                LgMoveInstruction preLgMvInst = GetPreviousLgMoveInstruction(lgTask, m_ActiveProcTree.SelectedNode, pathNode.LgPath, lgMoveInsts[0]);
                // The previous move supplies start joints either from its joint target's robot
                // axes or from its robtarget's configuration joint values; external axes are
                // stored in both cases.
                if (preLgMvInst != null)
                {
                    double[] preJoint = null;
                    if (preLgMvInst.HasJointPos)
                    {
                        preJoint = preLgMvInst.JointTarget.GetRobotAxes(true).GetAxisValues();
                        optView.PreviousExtAxis = preLgMvInst.JointTarget.GetExternalAxes(true); ;
                    }
                    else if (preLgMvInst.HasToPoint)
                    {
                        preJoint = preLgMvInst.ToPoint.RobTarget.ConfigurationData.GetJointValues();
                        optView.PreviousExtAxis = preLgMvInst.ToPoint.RobTarget.GetExternalAxes(true); ;
                    }
                    // PreviousJointValue is set only for exactly six values, so a result of any
                    // other length leaves it unset while PreviousExtAxis may already have been
                    // assigned.
                    if (preJoint != null && preJoint.Length == 6)
                    {
                        optView.PreviousJointValue = preJoint;
                    }
                }

                // path before
                optView.HasSetJointPathBefore = false;
                double[] pathBeforeJoint;
                // Joint values of the last move in the part's path-before procedure;
                // HasSetJointPathBefore tells the view whether JointPathBefore is valid.
                if (this.GetPathBeforeJoint(lgTask, this.m_ActiveProcTree.SelectedNode, out pathBeforeJoint))
                {
                    optView.HasSetJointPathBefore = true;
                    optView.JointPathBefore = pathBeforeJoint;

                }
                else
                {
                    optView.HasSetJointPathBefore = false;
                }



                // get robot parameters
                SetOptimizationParameters(optView, m_ActiveProcTree.SelectedNode, lgMoveInsts[0]);

                // Called last, after targets, previous joints, path-before joints and robot
                // parameters have all been assigned to the view.
                optView.InitParamSetting();
            }
            catch (Exception ex)
            {
                PpHelper.OutputLogDebug(ex);
                optView = null;
            }
            return optView;
        }

        /// <summary>
        /// Builds a fresh view from the current selection only to show its settings; it is not
        /// stored in m_OptimizationView and the current view is left alone.
        /// </summary>
        private void pvOptimizeSetting()
        {
            OptimizationView optView = pvGetOptimizationViewByCurrentSelectedNode();
            if (optView != null)
            {
                optView.ShowSetting();
            }
        }

        /// <summary>
        /// Returns the move that runs before mvInst. If mvInst is the path's first move, or the
        /// path has no move, it takes the last move of the procedure found by FindPathBefore.
        /// Otherwise it scans this path. Example: path moves A, B, C with mvInst = C gives B.
        /// Returns null when nothing precedes.
        /// </summary>
        private LgMoveInstruction GetPreviousLgMoveInstruction(LgTask lgTask, TreeNode node, LgPath path, LgMoveInstruction mvInst)
        {
            LgMoveInstruction preLgMvInst = null;
            RsMoveInstruction preMvInst = null;
            // find previous move
            RsMoveInstruction firstMvInst = path.GetFristMoveInstruction();
            // Reference comparison against the wrapped RsMoveInstruction decides whether the
            // section starts at the very beginning of its path.
            if (firstMvInst == null || firstMvInst == mvInst.MoveInstruction)
            {
                RsPathProcedure preProcedure = ListViewHelper.FindPathBefore(lgTask, node);
                if (preProcedure != null)
                {
                    LgPath lgPath = new LgPath(preProcedure);
                    // we only get the last move instruction
                    preMvInst = lgPath.GetLastMoveInstruction();
                }
            }
            else
            {
                // Keeps the last move seen before the match; if mvInst never matches, the loop
                // runs to the end and the path's final move is returned.
                foreach (Object isntruction in path.Path.Instructions)
                {
                    RsMoveInstruction preMv = isntruction as RsMoveInstruction;
                    if (preMv != null)
                    {
                        if (preMv == mvInst.MoveInstruction)
                        {
                            break;
                        }
                        preMvInst = preMv;
                    }
                }

            }
            if (preMvInst != null)
            {
                preLgMvInst = new LgMoveInstruction(preMvInst);
            }
            return preLgMvInst;
        }

        /// <summary>
        /// Same lookup as GetPreviousLgMoveInstruction but returns joints directly. A joint target
        /// always gives true with bAbsJoint set, whatever the array length. A robtarget gives true
        /// only for exactly six configuration joints and leaves bAbsJoint false.
        /// </summary>
        private bool GetPreviousJoint(LgTask lgTask, TreeNode node, LgPath path, LgMoveInstruction mvInst,
            out double[] preJoint, out bool bAbsJoint)
        {
            preJoint = null;
            bAbsJoint = false;
            bool bGotValue = false;
            RsMoveInstruction preMvInst = null;
            // find previous move
            RsMoveInstruction firstMvInst = path.GetFristMoveInstruction();
            // When the section starts the path, the predecessor comes from the preceding procedure
            // in the tree rather than from this path.
            if (firstMvInst == null || firstMvInst == mvInst.MoveInstruction)
            {
                RsPathProcedure preProcedure = ListViewHelper.FindPathBefore(lgTask, node);
                if (preProcedure != null)
                {
                    LgPath lgPath = new LgPath(preProcedure);
                    // we only get the last move instruction
                    preMvInst = lgPath.GetLastMoveInstruction();
                }
            }
            else
            {
                foreach (Object isntruction in path.Path.Instructions)
                {
                    RsMoveInstruction mvIsnt = isntruction as RsMoveInstruction;
                    if (mvIsnt != null)
                    {
                        if (mvIsnt == mvInst.MoveInstruction)
                        {
                            break;
                        }
                        preMvInst = mvIsnt;
                    }
                }
            }
            // preJoint may be assigned even when false is returned, for example a robtarget
            // yielding fewer than six values, so callers should test the return value first.
            if (preMvInst != null)
            {
                LgMoveInstruction preLgMvInst = new LgMoveInstruction(preMvInst);
                if (preLgMvInst.HasJointPos)
                {
                    preJoint = preLgMvInst.JointTarget.GetRobotAxes(true).GetAxisValues();
                    bAbsJoint = true;
                    bGotValue = true;
                }
                else if (preLgMvInst.HasToPoint)
                {
                    preJoint = preLgMvInst.ToPoint.RobTarget.ConfigurationData.GetJointValues();
                    if (preJoint != null && preJoint.Length == 6)
                    {
                        bGotValue = true;
                    }
                }
            }
            return bGotValue;
        }

        /// <summary>
        /// Reads the joints at the end of the part's path-before procedure. It walks that procedure
        /// backwards and stops at the first move instruction found, that is, the last one in
        /// program order. Any exception is logged and reported as false.
        /// </summary>
        private bool GetPathBeforeJoint(LgTask lgTask, TreeNode node, out double[] absJoint)
        {
            absJoint = null;
            bool bGotValue = false;
            try
            {
                LgPartProcedure lgPartProc = GetLgPartProcedureFromNode(node);
                // No part procedure or an empty PathBeforeName means there is nothing to read, so
                // false is returned with absJoint null.
                if (lgPartProc != null && !string.IsNullOrEmpty(lgPartProc.PathBeforeName))
                {
                    RsPathProcedure preProcedure = lgTask.FindPathProcedure(lgPartProc.PathBeforeName);
                    for (int i = preProcedure.Instructions.Count - 1; i >= 0; i--)
                    {
                        var mvInst = preProcedure.Instructions[i] as RsMoveInstruction;
                        if (mvInst != null)
                        {
                            LgMoveInstruction lgMvInst = new LgMoveInstruction(mvInst);
                            if (lgMvInst.HasJointPos)
                            {
                                absJoint = lgMvInst.JointTarget.GetRobotAxes(true).GetAxisValues();
                                bGotValue = true;
                                break;
                            }
                            else if (lgMvInst.HasToPoint)
                            {
                                absJoint = lgMvInst.ToPoint.RobTarget.ConfigurationData.GetJointValues();
                                // A robtarget result counts only with exactly six joint values;
                                // otherwise the loop still stops here and returns false.
                                if (absJoint != null && absJoint.Length == 6)
                                {
                                    bGotValue = true;
                                }
                                break;
                            }
                            else
                            {
                                // A last move with neither joint target nor ToPoint ends the
                                // search with false instead of looking further back.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bGotValue = false;
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: GetPathBeforeJoint: ", ex.Message);
            }
            return bGotValue;
        }

        /// <summary>
        /// Looks only inside this path. preMvInst takes every entry before mvInst, with null for
        /// non-moves, so only the entry directly before is used. True is returned only when it is a
        /// move with a joint target.
        /// </summary>
        private bool GetPreviousAbsoluteJoint(LgPath path, LgMoveInstruction mvInst, out double[] absJoint)
        {
            absJoint = null;
            bool bGotValue = false;
            RsMoveInstruction preMvInst = null;
            // find previous move
            foreach (Object isntruction in path.Path.Instructions)
            {
                RsMoveInstruction mvIsnt = isntruction as RsMoveInstruction;
                if (mvIsnt != null && mvIsnt == mvInst.MoveInstruction)
                {
                    break;
                }
                preMvInst = mvIsnt;
            }

            if (preMvInst != null)
            {
                LgMoveInstruction preLgMvInst = new LgMoveInstruction(preMvInst);
                if (preLgMvInst.HasJointPos)
                {
                    absJoint = preLgMvInst.JointTarget.GetRobotAxes(true).GetAxisValues();
                    bGotValue = true;
                }
            }
            return bGotValue;
        }


        /// <summary>
        /// Chooses the robot parameters in rising priority. The active task's tool and work object
        /// come first. The node's collision setting overrides them where its values are non-null,
        /// and the first section move's own tool or wobj overrides both. Example: active tool T0,
        /// setting tool T1, move tool T2 gives T2.
        /// </summary>
        private void SetOptimizationParameters(OptimizationView optView, TreeNode node, LgMoveInstruction lgMvInst)
        {
            Station station = (Station)Project.ActiveProject;
            Mechanism mech = station.ActiveTask.Mechanism;
            RsToolData toolData = station.ActiveTask.ActiveTool;
            RsWorkObject wobj = station.ActiveTask.ActiveWorkObject;
            // The collision set comes only from the node's collision setting and stays null when
            // the node has none.
            CollisionSet collisionSet = null;
            PpCollisionSetting ppCollSetting = GetPpCollisionSettingFromNode(node);
            if (ppCollSetting != null)
            {
                // Null entries in the collision setting keep the active task's value rather than
                // clearing it.
                toolData = ppCollSetting.Tool != null ? ppCollSetting.Tool : toolData;
                wobj = ppCollSetting.WorkObj != null ? ppCollSetting.WorkObj : wobj; ;
                collisionSet = ppCollSetting.Collision;
            }

            // if there is tool data setting in move instruction, we use it.
            if (lgMvInst.HasToolData())
            {
                toolData = lgMvInst.ToolData;
            }

            // if there is workobject data setting in move instruction, we use it.
            if (lgMvInst.HasWobjData())
            {
                wobj = lgMvInst.WorkObject;
            }

            // The mechanism always comes from the active task and is never overridden.
            optView.SetRobotParameters(mech, toolData, wobj, collisionSet);
        }

        #region Function: CreatePartProgram
        private void mnuCreateCalib_Click(object sender, EventArgs e)
        {
            this.ShowSettingCtrl_CreateCalibration();
        }
        private void mnuCreatePart_Click(object sender, EventArgs e)
        {
            this.CreatePartProgram();
        }
        /// <summary>
        /// Creates a part program from the dialog for the selected node's controller and task,
        /// falling back to the top node when nothing is selected. It then repeats the creation for
        /// other chosen tasks and selects the new node. Nothing is created when the dialog fails to
        /// initialize or is cancelled.
        /// </summary>
        public void CreatePartProgram()
        {
            if (m_ActiveProcTree == null)
            {
                return;
            }
            // The popup menu items are cleared before any dialog opens.
            m_Menu.MenuItems.Clear();
            TreeNode node = m_ActiveProcTree.SelectedNode;
            if (node == null)
            {
                m_ActiveProcTree.SelectedNode = m_ActiveProcTree.TopNode;
                node = m_ActiveProcTree.SelectedNode;
            }
            NodeBase nodeBase = (NodeBase)node.Tag;
            // Controller and task are resolved from the indices stored on the node tag, not from
            // the active task.
            LgTask lgTask = new LgTask(((Station)Project.ActiveProject).Irc5Controllers[nodeBase.ControllerIndex].Tasks[nodeBase.TaskIndex]);
            FormPartProperties dialog = new FormPartProperties(ResManager.GetString(cPopUpMenuCreatePart) + ": " + lgTask.Task.Name, new Point(Cursor.Position.X, Cursor.Position.Y), false);
            bool bInit_OK = false;
            TreeNode partCyclesNode = GetPartCyclesNode(nodeBase.ControllerIndex, nodeBase.TaskIndex);
            // Never reassigned, so pvCreatePart receives an empty string and always appends the
            // new part node at the end of its part cycles.
            string nameOfPartBeforeInThePartList = string.Empty;
            // The dialog is seeded with the last existing part's text, or with "Part_" when the
            // task has no parts yet.
            if (partCyclesNode.Nodes.Count > 0)
            {
                TreeNode lastPartNode = partCyclesNode.Nodes[partCyclesNode.Nodes.Count - 1];
                bInit_OK = dialog.Ctrl.InitRsObjects(lgTask, lastPartNode.Text);
            }
            else
            {
                bInit_OK = dialog.Ctrl.InitRsObjects(lgTask, "Part_");
            }
            // Short-circuit evaluation means the dialog is shown only when InitRsObjects
            // succeeded.
            if (bInit_OK && dialog.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                // The dialog's last-used data is stored before creating, so it is recorded even if
                // creation later returns null.
                dialog.Ctrl.UpdatePartProgramLastUsedData();
                String undoStepTitle = lgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuCreatePart) + ": " + dialog.Ctrl.PartName;
                UndoStepStart(undoStepTitle);
                TreeNode newNode = pvCreatePart(partCyclesNode, nameOfPartBeforeInThePartList,
                                                dialog.Ctrl.PartName,
                                                dialog.Ctrl.PathBeforeName,
                                                dialog.Ctrl.PathList,
                                                dialog.Ctrl.PathAfterName,
                                                dialog.Ctrl.ModuleName,
                                                dialog.Ctrl.PartDataDataDescription,
                                                dialog.Ctrl.IncludePartData,
                                                dialog.Ctrl.CollisionSetting);
                // Other tasks are handled only when the primary part was created, and their
                // results are not checked.
                if (newNode != null)
                {
                    // create the same part for other task
                    if (dialog.Ctrl.SelectedOtherTasksCount > 0)
                    {
                        int[] otherTaskIndex = dialog.Ctrl.SelectedOtherTasksIndexList;
                        for (int i = 0; i < otherTaskIndex.Length; i++)
                        {
                            // Each other task gets its own PartCycles node from the same
                            // controller, built from the same dialog values.
                            TreeNode otherPartCyclesNode = this.MainTreeViewNode(nodeBase.ControllerIndex,
                                otherTaskIndex[i], NodeBase.ENodeType.PartCycles);
                            pvCreatePart(otherPartCyclesNode, nameOfPartBeforeInThePartList,
                                                dialog.Ctrl.PartName,
                                                dialog.Ctrl.PathBeforeName,
                                                dialog.Ctrl.PathList,
                                                dialog.Ctrl.PathAfterName,
                                                dialog.Ctrl.ModuleName,
                                                dialog.Ctrl.PartDataDataDescription,
                                                dialog.Ctrl.IncludePartData,
                                                dialog.Ctrl.CollisionSetting);
                        }
                    }                    

                    m_ActiveProcTree.SelectedNode = newNode;
                }
                UndoStepEnd(undoStepTitle, false);
            }
            // The dialog is disposed whether it was confirmed or cancelled.
            dialog.Dispose();
        }
        /// <summary>
        /// Finds or creates the part procedure, sets its collision setting, part data, and
        /// path-before and path-after names. It then creates its paths under a new tree node,
        /// inserts that node and saves the part cycles. Returns null when no procedure is obtained
        /// or the part data declaration cannot be created; in the second case the procedure has
        /// already been obtained but no node is added.
        /// </summary>
        private TreeNode pvCreatePart(TreeNode PartCyclesNode, string nameOfPartBeforeInThePartList,
            string PartName, string PathBeforeName, string[] PathList, string PathAfterName, string ModuleName,
            PpGenericDataDescription PartDataDescription, bool IncludePartData, PpCollisionSetting CollisionSetting)
        {
            TreeNode newPartNode = null;
            NodeBase nodeBase = (NodeBase)PartCyclesNode.Tag;
            LgTask lgTask = new LgTask(((Station)Project.ActiveProject).Irc5Controllers[nodeBase.ControllerIndex].Tasks[nodeBase.TaskIndex]);
            RsPathProcedure partProcedure = lgTask.FindPartProcedure(PartName, ModuleName, true);
            if (partProcedure != null)
            {
                LgPartProcedure lgPartProc = new LgPartProcedure(partProcedure);
                // A null collision setting leaves whatever the procedure already had.
                if (CollisionSetting != null)
                {
                    lgPartProc.CollisionSetting = CollisionSetting;
                }
                if (IncludePartData)
                {
                    // An existing partdata declaration with the described name is updated in
                    // place; otherwise a new one is created in the given module.
                    LgGenericDataDeclaration partData = new LgGenericDataDeclaration(lgTask.Task, "partdata", PartDataDescription.DataName);
                    if (partData.GenericDataDeclaration != null)
                    {
                        partData.Update(PartDataDescription, ModuleName);
                    }
                    else
                    {
                        partData = new LgGenericDataDeclaration(lgTask.Task, PartDataDescription, ModuleName, true);
                        // Both operands are evaluated with & on booleans; IncludePartData is
                        // already true in this branch, so only the null declaration decides the
                        // early return.
                        if (partData.GenericDataDeclaration == null & IncludePartData == true)
                        {
                            return newPartNode;
                        }
                    }
                    if (partData.GenericDataDeclaration != null & IncludePartData == true)
                    {
                        lgPartProc.PartDataName = partData.GenericDataDeclaration.Name;
                    }
                    else
                    {
                        lgPartProc.PartDataName = string.Empty;
                    }
                }
                else
                {
                    lgPartProc.PartDataName = string.Empty;
                }

                // Empty names leave the procedure's current path-before and path-after names
                // unchanged rather than clearing them.
                if (PathBeforeName != string.Empty)
                {
                    lgPartProc.PathBeforeName = PathBeforeName;
                }
                if (PathAfterName != string.Empty)
                {
                    lgPartProc.PathAfterName = PathAfterName;
                }

                // The new node takes its controller, task and view list indices from the part
                // cycles node it is added under.
                NodePartCycle nodePartCycle = new NodePartCycle(nodeBase.ControllerIndex, nodeBase.TaskIndex, nodeBase.PathViewListIndex, partProcedure);
                nodePartCycle.NodeText = PartName;
                newPartNode = new TreeNode(nodePartCycle.NodeText, nodePartCycle.ImageIndex, nodePartCycle.ImageIndex);
                newPartNode.Tag = nodePartCycle;
                newPartNode.EnsureVisible();
                // Each listed path is created under the new part node with the same module name,
                // before the node is placed into the tree.
                for (int i = 0; i < PathList.Length; i++)
                {
                    CreatePathProcedure(lgTask.Task, PathList[i], newPartNode, nodePartCycle.NodeType, nodePartCycle.ControllerIndex, nodePartCycle.TaskIndex, nodePartCycle.PathViewListIndex, true, ModuleName);
                }

                TreeNode insertAfterThisNode = null;
                if (nameOfPartBeforeInThePartList != string.Empty)
                {
                    for (int i = 0; i < PartCyclesNode.Nodes.Count; i++)
                    {
                        if (PartCyclesNode.Nodes[i].Text == nameOfPartBeforeInThePartList)
                        {
                            insertAfterThisNode = PartCyclesNode.Nodes[i];
                            break;
                        }
                    }
                }
                // Insertion after the matching node is used only when it is not the last child,
                // since Add gives the same order. Example: parts P1, P2, P3 with P2 matched
                // inserts at index 2; P3 matched falls through to Add.
                if (insertAfterThisNode != null && insertAfterThisNode.Index < PartCyclesNode.Nodes.Count - 1)
                {
                    PartCyclesNode.Nodes.Insert(insertAfterThisNode.Index + 1, newPartNode);
                }
                else
                {
                    PartCyclesNode.Nodes.Add(newPartNode);
                }
                // Part cycles are saved from the tree node after the insert, so the order saved is
                // the tree order.
                lgTask.SavePartCycles(PartCyclesNode);
            }
            return newPartNode;
        }

        #endregion    
          
        #region Function: CreateProcessPath
        private void mnuCreateProcessPath_Click(object sender, EventArgs e)
        {
            this.CreateProcessPath();
        }
        /// <summary>
        /// Adds one process path without a dialog. A selected part cycle gets a name derived from
        /// its module. A selected path gets a name based on its own text, or on its text plus "_"
        /// when it is not the last path of its part. The part cycles are saved afterwards.
        /// </summary>
        public void CreateProcessPath()
        {
            m_Menu.MenuItems.Clear();
            TreeNode node = m_ActiveProcTree.SelectedNode;
            NodeBase nodeBase = (NodeBase)node.Tag;
            RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[nodeBase.ControllerIndex].Tasks[nodeBase.TaskIndex];
            LgTask lgTask = new LgTask(rsTask);
            string pathName;
            TreeNode partCyclesNode = null;
            // The module is looked up from the selected node's text and is used only to derive a
            // valid name.
            string moduleName = lgTask.GetModuleNameOfPath(m_ActiveProcTree.SelectedNode.Text);
            if (nodeBase.NodeType == NodeBase.ENodeType.PartCycle)
            {
                partCyclesNode = node.Parent;
                pathName = lgTask.GetValidPathName(moduleName);
            }
            else
            {
                // A selected path sits two levels below the part cycles node, under its part
                // cycle.
                partCyclesNode = node.Parent.Parent;
                if (node.Index == node.Parent.Nodes.Count - 1)
                {
                    pathName = lgTask.GetValidPathName(nodeBase.NodeText, moduleName);
                }
                else
                {
                    pathName = lgTask.GetValidPathName(nodeBase.NodeText + "_", moduleName);
                }
            }
            String undoStepTitle = rsTask.Name + " " + ResManager.GetString(cPopUpMenuCreateProcessPath) + ": " + pathName;
            UndoStepStart(undoStepTitle);
            // The new procedure is built under the selected node with that node's type, the false
            // flag and an empty module name.
            TreeNode newPath = CreatePathProcedure(rsTask, pathName, m_ActiveProcTree.SelectedNode, nodeBase.NodeType, nodeBase.ControllerIndex, nodeBase.TaskIndex, nodeBase.PathViewListIndex, false, string.Empty);
            // Saving after the creation records the new path in the part cycle data.
            lgTask.SavePartCycles(partCyclesNode);
            m_ActiveProcTree.SelectedNode = newPath;
            UndoStepEnd(undoStepTitle, false);
        }

        #endregion    
          
        #region Function: CreateSetupPath
        private void mnuCreateSetupPath_Click(object sender, EventArgs e)
        {
            this.CreateSetupPath();
        }
        /// <summary>
        /// Creates a setup path from the path dialog. When the selection is not a setup cycle or
        /// the setup cycles node, it works on that task's setup cycles node. The same path is then
        /// created in each other chosen task, and the undo step opens only after OK.
        /// </summary>
        public void CreateSetupPath()
        {
            if (m_ActiveProcTree == null)
            {
                return;
            }
            m_Menu.MenuItems.Clear();

            TreeNode tNode = m_ActiveProcTree.SelectedNode;
            if (this.SelectedBrowserNode.NodeType != NodeBase.ENodeType.SetupCycle &&
                this.SelectedBrowserNode.NodeType != NodeBase.ENodeType.SetupCycles)
            {
                tNode = GetSetupCyclesNode(this.SelectedBrowserNode.ControllerIndex, this.SelectedBrowserNode.TaskIndex);
            }
            NodeBase nodeBase = tNode.Tag as NodeBase;
            LgTask lgTask = new LgTask(Helper.GetStation().Irc5Controllers[nodeBase.ControllerIndex].Tasks[nodeBase.TaskIndex]);
            // The module is looked up by the tree node's Name, and the name is seeded from the
            // node text when a setup cycle is selected.
            string moduleName = lgTask.GetModuleNameOfPath(tNode.Name);
            NodeBase.ENodeType pathType = NodeBase.ENodeType.SetupCycle;
            string pathName;
            if (nodeBase.NodeType == pathType)
            {
                pathName = lgTask.GetValidPathName(nodeBase.NodeText, moduleName);
            }
            else
            {
                pathName = lgTask.GetValidPathName(moduleName);
            }

            FormPathProperties dialog = new FormPathProperties(ResManager.GetString(cPopUpMenuCreateSetupPath) + ": " + lgTask.Task.Name, new Point(Cursor.Position.X, Cursor.Position.Y), false);
            dialog.Ctrl.InitRsObjects(lgTask, pathName, pathType);
            if (dialog.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                String undoStepTitle = lgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuCreateSetupPath) + ": " + dialog.Ctrl.PathName;
                UndoStepStart(undoStepTitle);
                TreeNode newNode = pvCreateSetupOrServicePathFromMenuData(tNode, dialog.Ctrl.PathName, dialog.Ctrl.ModuleName, dialog.Ctrl.MenuDataDescription, dialog.Ctrl.IncludeMenuData, pathType);
                // create for other tasks
                if (dialog.Ctrl.SelectedOtherTasksCount > 0)
                {
                    int[] otherTasksIndex = dialog.Ctrl.SelectedOtherTasksIndexList;
                    for (int i = 0; i < otherTasksIndex.Length; i++)
                    {
                        TreeNode node = this.MainTreeViewNode(nodeBase.ControllerIndex,
                            otherTasksIndex[i], NodeBase.ENodeType.SetupCycles);
                        TreeNode otherTreeNode = null;
                        bool bGotTreeNode = false;
                        // When a setup cycle was the target, the cycle with the same text is
                        // sought under the other task's setup cycles node; otherwise, or when none
                        // matches, the setup cycles node itself is the target.
                        if (nodeBase.NodeType == NodeBase.ENodeType.SetupCycle)
                        {
                            for (int j = 0; j < node.Nodes.Count; j++)
                            {
                                if (tNode.Text == node.Nodes[j].Text)
                                {
                                    otherTreeNode = node.Nodes[j];
                                    bGotTreeNode = true;
                                    break;
                                }
                            }
                        }
                        if (!bGotTreeNode)
                        {
                            otherTreeNode = node;
                        }
                        pvCreateSetupOrServicePathFromMenuData(otherTreeNode, dialog.Ctrl.PathName, dialog.Ctrl.ModuleName, dialog.Ctrl.MenuDataDescription, dialog.Ctrl.IncludeMenuData, pathType);
                    }
                }

                // The primary task's new node is selected after all tasks have been handled.
                m_ActiveProcTree.SelectedNode = newNode;
                UndoStepEnd(undoStepTitle, false);
            }
        }
        #endregion    
          
        #region Function: CreateServicePath
        private void mnuCreateServicePath_Click(object sender, EventArgs e)
        {
            this.CreateServicePath();
        }
        /// <summary>
        /// Mirrors CreateSetupPath with the service cycle node types: it redirects to the task's
        /// service cycles node, seeds the name, shows the dialog and creates the path in this and
        /// the other chosen tasks.
        /// </summary>
        public void CreateServicePath()
        {
            if (m_ActiveProcTree == null)
            {
                return;
            }
            m_Menu.MenuItems.Clear();

            TreeNode tNode = m_ActiveProcTree.SelectedNode;
            if (this.SelectedBrowserNode.NodeType != NodeBase.ENodeType.ServiceCycle &&
                this.SelectedBrowserNode.NodeType != NodeBase.ENodeType.ServiceCycles)
            {
                tNode = GetServiceCyclesNode(this.SelectedBrowserNode.ControllerIndex, this.SelectedBrowserNode.TaskIndex);
            }
            NodeBase nodeBase = tNode.Tag as NodeBase;
            LgTask lgTask = new LgTask(Helper.GetStation().Irc5Controllers[nodeBase.ControllerIndex].Tasks[nodeBase.TaskIndex]);
            NodeBase.ENodeType pathType = NodeBase.ENodeType.ServiceCycle;
            string pathName = string.Empty;
            string moduleName = lgTask.GetModuleNameOfPath(tNode.Name);
            if (nodeBase.NodeType == pathType)
            {
                pathName = lgTask.GetValidPathName(nodeBase.NodeText, moduleName);
            }
            else
            {
                pathName = lgTask.GetValidPathName(moduleName);
            }

            FormPathProperties dialog = new FormPathProperties(ResManager.GetString(cPopUpMenuCreateServicePath) + ": " + lgTask.Task.Name, new Point(Cursor.Position.X, Cursor.Position.Y), false);
            dialog.Ctrl.InitRsObjects(lgTask, pathName, pathType);
            if (dialog.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                String undoStepTitle = lgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuCreateServicePath) + ": " + dialog.Ctrl.PathName;
                UndoStepStart(undoStepTitle);

                TreeNode newNode = pvCreateSetupOrServicePathFromMenuData(tNode, dialog.Ctrl.PathName, dialog.Ctrl.ModuleName, dialog.Ctrl.MenuDataDescription, dialog.Ctrl.IncludeMenuData, pathType);
                // create for other tasks
                if (dialog.Ctrl.SelectedOtherTasksCount > 0)
                {
                    int[] otherTasksIndex = dialog.Ctrl.SelectedOtherTasksIndexList;
                    for (int i = 0; i < otherTasksIndex.Length; i++)
                    {
                        TreeNode node = this.MainTreeViewNode(nodeBase.ControllerIndex,
                            otherTasksIndex[i], NodeBase.ENodeType.ServiceCycles);
                        TreeNode otherTreeNode = null;
                        bool bGotTreeNode = false;
                        // A service cycle is matched by text under each other task's service
                        // cycles node, with that node as the fallback target.
                        if (nodeBase.NodeType == NodeBase.ENodeType.ServiceCycle)
                        {
                            for (int j = 0; j < node.Nodes.Count; j++)
                            {
                                if (tNode.Text == node.Nodes[j].Text)
                                {
                                    otherTreeNode = node.Nodes[j];
                                    bGotTreeNode = true;
                                    break;
                                }
                            }
                        }
                        if (!bGotTreeNode)
                        {
                            otherTreeNode = node;
                        }
                        pvCreateSetupOrServicePathFromMenuData(otherTreeNode, dialog.Ctrl.PathName, dialog.Ctrl.ModuleName, dialog.Ctrl.MenuDataDescription, dialog.Ctrl.IncludeMenuData, pathType);
                    }
                }

                // Selection and closing of the undo step happen only after the other tasks have
                // been handled.
                m_ActiveProcTree.SelectedNode = newNode;
                UndoStepEnd(undoStepTitle, false);
            }
        }
        #endregion    
    }
}
