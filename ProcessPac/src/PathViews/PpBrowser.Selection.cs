/*
 * Handles the browser's context-menu actions on cutting parameter tables and process templates
 * (edit properties, save to a file, copy under a new name) and keeps the station's selection in
 * step with the tree. When a node is activated, ShowActiveNode first clears the previous selection
 * state and fills _SelectedPathNodes according to the node type. ActivateSelectedPathNodes then
 * turns those queued nodes into selected paths and targets, both in the station Selection and in
 * the path view's item list. Static helpers reach the browser instance through MainClass and walk
 * up from the selected node to its PartCycle ancestor to resolve the part procedure and its
 * collision setting. Station changes run between UndoStepStart and UndoStepEnd, and path view
 * edits reach the same undo steps through m_PathView_UserModify.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using static ProcessPac.PathViews.CommonFormInterface;
using static ProcessPac.PathViews.CommonUCInterface;

using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.InstTemplates;
using ProcessPac.TreeViewForms;
using ProcessPac.OtherForms;
using ProcessPac.TreeViewNodeData;
using ProcessPac.ppUserControls;

namespace ProcessPac.PathViews
{
    public partial class PpBrowser : System.Windows.Forms.UserControl
    {
        #region generic Menu event handling

        /// <summary>
        /// Opens a modal properties dialog for the selected cutting parameter table. The selected
        /// node's Tag must be a NodeCuttingParamTable, and its parent must hold the sibling table
        /// nodes. Any exception is written to the log instead of propagating. The finally block
        /// detaches the three handlers and disposes the dialog whether or not it was shown.
        /// </summary>
        void ShowCuttingParamtersTableProperties()
        {
            FormCuttingParamTable m_CuttingParamTableProperties = null;

            try
            {
                // If the cast fails, for example because a node of another type is selected,
                // control goes to the catch block below and the failure is only logged.
                NodeCuttingParamTable nodeCuttingParamTabel = (NodeCuttingParamTable)m_ActiveProcTree.SelectedNode.Tag;

                LgTask lgTask = new LgTask(nodeCuttingParamTabel.ControllerIndex, nodeCuttingParamTabel.TaskIndex);

                if (m_CuttingParamTableProperties == null)
                {
                    m_CuttingParamTableProperties = new FormCuttingParamTable(ResManager.GetString(cPopUpMenuProerties));

                    // The generic-data, Apply and OK handlers are attached before the dialog is
                    // shown and detached in finally, so they only respond while this dialog is
                    // open.
                    m_CuttingParamTableProperties.Ctrl.CreateGenData += new CommonUCEventGenData(Ctrl_CreateGenData);
                    m_CuttingParamTableProperties.ApplyPressed += new CommonFormEventPressed(m_CuttingParamTableProperties_ApplyPressed);
                    m_CuttingParamTableProperties.OKPressed += new CommonFormEventPressed(m_CuttingParamTableProperties_OkPressed);

                    // if dialog box is already created, then the dialog box need not to be initialized again.
                    // Set the location of the dialog box to the mouse position.
                    int locX = System.Windows.Forms.Control.MousePosition.X;
                    int locY = System.Windows.Forms.Control.MousePosition.Y;
                    m_CuttingParamTableProperties.Location = new Point(locX, locY);

                    m_CuttingParamTableProperties.FormBorderStyle = FormBorderStyle.FixedDialog;

                }


                // The dialog receives the names of every table under the same parent node,
                // including the selected table's own name.
                LsArrayList<string> _ExistingTables;
                _ExistingTables = new LsArrayList<string>();
                foreach (TreeNode tnTableNode in m_ActiveProcTree.SelectedNode.Parent.Nodes)
                {
                    NodeCuttingParamTable lgTNodeCuttingParamTable = tnTableNode.Tag as NodeCuttingParamTable;
                    CuttingParamTable cuttingParamTable = lgTNodeCuttingParamTable.ParamTable;
                    _ExistingTables.Add(cuttingParamTable.Name.ToString());
                }

                // Rules saved on the task are copied onto the table's groups before display,
                // shifted by one: rule i goes to group i+1, so group 0 never gets a rule. With 4
                // groups and 5 saved rules, i runs 0..2, groups 1, 2 and 3 get rules 0, 1 and 2,
                // and rules 3 and 4 are not used.
                LsTableRules savedTableRule = lgTask.SavedCuttingTableRule;
                if (savedTableRule != null)
                {
                    for (int i = 0; i < nodeCuttingParamTabel.ParamTable.CuttingParamGroups.Count-1 && i < savedTableRule.rules.Count; i++)
                    {
                        nodeCuttingParamTabel.ParamTable.CuttingParamGroups[i + 1].setRule(savedTableRule.rules[i].RuleDescription());
                    }
                }

                // UpdateControl loads the table and the name list into the dialog. ShowDialog then
                // blocks, with the main window as owner, until the user closes it.
                m_CuttingParamTableProperties.UpdateControl(nodeCuttingParamTabel.ParamTable, _ExistingTables);
                m_CuttingParamTableProperties.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow);
            }
            catch (Exception except)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: ShowCuttingParamtersTableProperties: ", except.Message);
            }
            finally
            {
                // The null check covers a failure that happens before the dialog is constructed,
                // such as the node cast throwing.
                if (m_CuttingParamTableProperties != null)
                {
                    m_CuttingParamTableProperties.Ctrl.CreateGenData -= new CommonUCEventGenData(Ctrl_CreateGenData);
                    m_CuttingParamTableProperties.ApplyPressed -= new CommonFormEventPressed(m_CuttingParamTableProperties_ApplyPressed);
                    m_CuttingParamTableProperties.OKPressed -= new CommonFormEventPressed(m_CuttingParamTableProperties_OkPressed);
                    m_CuttingParamTableProperties.Dispose();
                }
            }

        }

        private void mnuSaveCuttingParamTableList_Click(object sender, EventArgs e)
        {
            // The context menu items are cleared before acting, as in each menu click handler in
            // this file.
            m_Menu.MenuItems.Clear();
            SaveCuttingParamTableList(m_ActiveProcTree.SelectedNode);
        }

        /// <summary>
        /// Resolves the task from the list node's controller and task indexes and passes the whole
        /// tables list node to SaveCuttingParamTables2Station on that task. Unlike the single-table
        /// save, no undo step is opened here.
        /// </summary>
        void SaveCuttingParamTableList(TreeNode CuttingParamTables)
        {
         
            NodeCuttingParamTables nodeCuttingParamTables = (NodeCuttingParamTables)CuttingParamTables.Tag;
            LgTask lgTpwTask = new LgTask(nodeCuttingParamTables.ControllerIndex, nodeCuttingParamTables.TaskIndex);
            lgTpwTask.SaveCuttingParamTables2Station(CuttingParamTables);
        }
        private void mnuSaveCuttingParamTable_Click(object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            SaveCuttingParamTable(m_ActiveProcTree.SelectedNode);
        }

        /// <summary>
        /// Asks the user for a target file and writes the selected table to it inside an undo step.
        /// The start folder is the controller's base directory combined with a folder name read
        /// from resources under the DirTableModFiles key.
        /// </summary>
        void SaveCuttingParamTable(TreeNode CuttingParamTable)
        {
            const string DirTableModFiles = "DirTableModFiles";

            NodeCuttingParamTable nodeCuttingParamTable = (NodeCuttingParamTable)CuttingParamTable.Tag;
            RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[nodeCuttingParamTable.ControllerIndex].Tasks[nodeCuttingParamTable.TaskIndex];
            LgController lgController = new LgController((RsIrc5Controller)rsTask.Parent);
            string startDir = Path.Combine(lgController.BaseDirectory, ResManager.GetString(DirTableModFiles));
            string initialDir = startDir;
            // The filter offers .mod and .xml files, and the table's name is the suggested file
            // name. startDir is passed by reference, so the helper may change it.
            string strFileName = GetUserSelectedFileName(ResManager.GetString("BROWSER_POPUPMENU_SAVE_CUT_PARAM_TABLE_FORM"), nodeCuttingParamTable.ParamTable.Name, ref startDir, initialDir, "Ls Cutting Param Table (*.mod)|*.mod|LS Cutting Param Table (*.xml)|*.xml");

            // An empty file name means the dialog was cancelled, and nothing is saved or recorded.
            if (strFileName.Length > 0)
            {
                string undoText = rsTask.Name + " : " + ResManager.GetString("BROWSER_POPUPMENU_SAVE_CUT_PARAM_TABLE_FORM");
                UndoStepStart(undoText);

                nodeCuttingParamTable.ParamTable.Save(strFileName);

                UndoStepEnd(undoText, false);
            }
        }

        private void mnuSaveProcessTmpl_Click(object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            SaveProcessTemplate(m_ActiveProcTree.SelectedNode);
        }

        /// <summary>
        /// Follows the same flow as SaveCuttingParamTable, but for a process node. The initial
        /// folder comes from AppSettings under the controller's ProcessTemplates location, only
        /// .xml is offered, and the process is saved together with its task.
        /// </summary>
        void SaveProcessTemplate(TreeNode Template)
        {
            NodeProcess nodeProcess = (NodeProcess)Template.Tag;
            RsTask rsTask = ((Station)Project.ActiveProject).Irc5Controllers[nodeProcess.ControllerIndex].Tasks[nodeProcess.TaskIndex];
            LgController lgController = new LgController((RsIrc5Controller)rsTask.Parent);

            string initialDir = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ProcessTemplates");
            string startDir = AppSettings.cProcTemplateDirectory;

            string strFileName = GetUserSelectedFileName(ResManager.GetString("BROWSER_POPUPMENU_SAVE_PROC_TMPL_FORM"),
                                                         nodeProcess.NodeText, ref startDir, initialDir,
                                                         "ProcessDefinitions (*.xml)|*.xml");

            if (strFileName.Length > 0)
            {
                string undoText = rsTask.Name + " : " + ResManager.GetString("BROWSER_POPUPMENU_SAVE_PROC_TMPL_FORM");
                UndoStepStart(undoText);

                nodeProcess.Process.Save(rsTask, strFileName);

                UndoStepEnd(undoText, false);
            }
        }

        private void mnuCopyCuttingParamTable_Click(object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            CreateCuttingParamTableCopy(m_ActiveProcTree.SelectedNode);
        }

        /// <summary>
        /// Copies the selected cutting parameter table under a name the user confirms and adds a
        /// tree node for the copy under the original's parent. If validation or the copy fails, an
        /// invalid-name message is shown.
        /// </summary>
        void CreateCuttingParamTableCopy(TreeNode selectedTableNode)
        {
            NodeCuttingParamTable nodeCuttingParamTable = (NodeCuttingParamTable)selectedTableNode.Tag;

            Station actStation = (Station)Project.ActiveProject;

            LgTask lgTask = new LgTask(nodeCuttingParamTable.RsData);
            // initial suggested name
            string newName = "";
            // Suffixes are tried from _1 upward until PpCuttingParamTableValidNewName accepts one.
            // For a table named T with T_1 already taken, the suggestion is T_2. The loop only
            // ends once a valid name is found.
            int i = 0;
            do
            {
                i++;
                newName = nodeCuttingParamTable.ParamTable.Name + "_" + i.ToString();
            } while (lgTask.PpCuttingParamTableValidNewName(newName) == false);

            // show dialog for the user to specify a name
            FormCopyCuttingParamTable dlg = new FormCopyCuttingParamTable(ResManager.GetString(cPopUpMenuCopyProcessTmpl) + ": " + nodeCuttingParamTable.NodeText,
                                             new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y),
                                             newName);

            if (dlg.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
            {
                bool res = false;
                string name = dlg.NewName;
                // The name is validated again because the user may have edited the suggestion in
                // the dialog.
                if (lgTask.PpCuttingParamTableValidNewName(name) == true)
                {
                    string undoText = lgTask.Task.Name + " : " + ResManager.GetString(cPopUpMenuCopyProcessTmpl);
                    UndoStepStart(undoText);

                    // A null copy leaves res false. The undo step still closes, and the user gets
                    // the invalid-name message.
                    CuttingParamTable newTable = nodeCuttingParamTable.ParamTable.Copy(name);
                    if (newTable != null)
                    {
                        pvAddCuttingParamTableNode(selectedTableNode.Parent,
                                            nodeCuttingParamTable.ControllerIndex,
                                            nodeCuttingParamTable.TaskIndex,
                                            nodeCuttingParamTable.PathViewListIndex,
                                            newTable);
                        res = true;
                    }

                    UndoStepEnd(undoText, false);
                }

                // res stays false both for a rejected name and for a failed copy, and both cases
                // raise the same InvalidRapidName message.
                if (res == false)
                {
                    new UserMessage(name, UserMessage.eType.InvalidRapidName);
                }
            }
        }

        private void mnuCopyProcessTmpl_Click(object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            CreateProcessTemplateCopy(m_ActiveProcTree.SelectedNode);
        }

        /// <summary>
        /// Copies a process template the same way, passing the task and a description the user may
        /// edit. The copy gets a new node under the original's parent.
        /// </summary>
        void CreateProcessTemplateCopy(TreeNode Template)
        {
            NodeProcess nodeProcess = (NodeProcess)Template.Tag;

            Station actStation = (Station)Project.ActiveProject;

            LgTask lgTask = new LgTask(nodeProcess.RsData);
            // initial suggested name
            string newName = "";
            // i starts at 1 and is incremented before it is used, so the first candidate is
            // Name_2, then Name_3 and so on. The table copy, by contrast, begins at _1.
            int i = 1;
            do
            {
                i++;
                newName = nodeProcess.NodeText + "_" + i.ToString();
            } while (lgTask.PpProcessValidNewName(newName) == false);



            // show dialog for the user to specify a name
            FormCopyProcess dlg = new FormCopyProcess(ResManager.GetString(cPopUpMenuCopyProcessTmpl) + ": " + nodeProcess.NodeText,
                                             new Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y),
                                             newName, nodeProcess.Process.ArcProcessProperties.Description);


            if (dlg.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
            {
                bool res = false;
                string name = dlg.NewName;
                if (lgTask.PpProcessValidNewName(name) == true)
                {
                    string undoText = lgTask.Task.Name + " : " + ResManager.GetString(cPopUpMenuCopyProcessTmpl);
                    UndoStepStart(undoText);

                    // The description comes from the dialog, which is pre-filled with the source
                    // process's ArcProcessProperties description.
                    Process newProcess = nodeProcess.Process.Copy(lgTask.Task,name, dlg.Description);
                    if( newProcess != null)
                    {
                        pvAddProcessTemplateNode(Template.Parent,
                                            nodeProcess.ControllerIndex,
                                            nodeProcess.TaskIndex,
                                            nodeProcess.PathViewListIndex,
                                            newProcess);
                        res = true;
                    }

                    UndoStepEnd(undoText, false);
                }

                if (res == false)
                {
                    new UserMessage(name, UserMessage.eType.InvalidRapidName);
                }
            }
        }

        #endregion


        #region Selection and Property Editing issue

        /// <summary>
        /// Brings the station and the path view in line with the tree's selected node. Stale UI
        /// state is cleared first, then the node type decides what gets selected. Path-related
        /// types are handed on through _SelectedPathNodes to ActivateSelectedPathNodes. The
        /// selected node must be non-null and carry a NodeBase Tag.
        /// </summary>
        private void ShowActiveNode()
        {
            HideModalForms(false);

            // Make sure LabelEdit is off, to avoid issue in Selection, before changing Selection
            if (m_ActiveProcTree.LabelEdit == true)
            {
                m_ActiveProcTree.LabelEdit = false;
            }

            // Make sure dest node indication is removed
            if (_DropDestNode != null)
            {
                _DropDestNode.BackColor = AppSettings.TreeNodeDefaultBackColor;
                _DropDestNode = null;
            }


            // The pending path node list and the path view's highlighted items both start empty.
            // Node types that queue nothing below therefore leave no path view selection, and
            // ActivateSelectedPathNodes does nothing for them.
            _SelectedPathNodes.Clear();
            ClearSelectedItemsInPathView();

            NodeBase nodeActive = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            NodeBase.ENodeType nodeType = nodeActive.NodeType;
            switch (nodeType)
            {
                case NodeBase.ENodeType.Robot:
                    {
                        Station rsStation = (Station)Project.ActiveProject;

                        // The Robot node's controller and task indexes pick the task. That task
                        // becomes the station's active task, whose mechanism is then read and
                        // selected.
                        RsTask rsTask = rsStation.Irc5Controllers[nodeActive.ControllerIndex].Tasks[nodeActive.TaskIndex];

                        string undoText = InterfaceHelper.TextApplicationName + " Set Selection to Mechanism";
                        // Each selection change here runs in an undo step opened with true as the
                        // second argument, whereas the one-argument UndoStepStart overload passes
                        // false.
                        UndoStepStart(undoText, true);

                        rsStation.ActiveTask = rsTask;
                        Mechanism theRobot = rsStation.ActiveTask.Mechanism;
                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(theRobot);

                        UndoStepEnd(undoText, false);
                    }
                    break;

                case NodeBase.ENodeType.ToolTemplate:
                    {
                        Station rsStation = (Station)Project.ActiveProject;

                        LgTask lgTask = new LgTask(nodeActive.RsData);

                        // Only the first tool data whose name equals the node text is selected.
                        // When nothing matches, nothing is selected and no undo step is opened.
                        var toolList = lgTask.Task.FindDataDeclarationsByType(typeof(RsToolData));
                        foreach (RsToolData rsTool in toolList)
                        {
                            if (rsTool.Name == nodeActive.NodeText)
                            {
                                string undoText = InterfaceHelper.TextApplicationName + " Set Selection to Tool";
                                UndoStepStart(undoText, true);

                                Selection.SelectedObjects.Clear();
                                Selection.SelectedObjects.Add(rsTool);

                                UndoStepEnd(undoText, false);
                                break;
                            }
                        }
                    }
                    break;

                // The three cycle container types make the node's task the active task and then
                // select the task itself.
                case NodeBase.ENodeType.PartCycles:
                case NodeBase.ENodeType.ServiceCycles:
                case NodeBase.ENodeType.SetupCycles:
                    {
                        Station rsStation = (Station)Project.ActiveProject;
                        LgTask lgTask = new LgTask(nodeActive.RsData);

                        string undoText = InterfaceHelper.TextApplicationName + " Set Selection to Task";
                        UndoStepStart(undoText, true);

                        rsStation.ActiveTask = lgTask.Task;

                        Selection.SelectedObjects.Clear();
                        Selection.SelectedObjects.Add(rsStation.ActiveTask);

                        UndoStepEnd(undoText, false);
                    }
                    break;

                case NodeBase.ENodeType.PartCycle:
                    {
                        // A part cycle queues every child node. ActivateSelectedPathNodes later
                        // selects only those that are valid path procedures.
                        TreeNode pcNodeParentNode = m_ActiveProcTree.SelectedNode;
                        for (int i = 0; i < pcNodeParentNode.Nodes.Count; i++)
                        {
                            _SelectedPathNodes.Add(pcNodeParentNode.Nodes[i]);
                        }
                        break;
                    }

                // These types queue only the node itself.
                case NodeBase.ENodeType.ProcessPath:
                case NodeBase.ENodeType.ServiceCycle:
                case NodeBase.ENodeType.SetupCycle:             
                    {
                        TreeNode processPath = m_ActiveProcTree.SelectedNode;
                        _SelectedPathNodes.Add(processPath);
                        break;
                    }

                case NodeBase.ENodeType.ProcessSection:
                    {
                        TreeNode processSection = m_ActiveProcTree.SelectedNode;
                        _SelectedPathNodes.Add(processSection);

                        // Selecting a section also enables the CheckReach ribbon command.
                        MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.CheckReach, true);

                        break;
                    }
            }


            // Runs for every node type; when nothing was queued it returns at once.
            ActivateSelectedPathNodes();
        }

        /// <summary>
        /// Replaces the station Selection with the queued nodes inside one undo step. Sections
        /// select their targets through the path view. Other nodes that have a parent and a valid
        /// path procedure Tag add the path itself plus its path view items. Nothing happens when
        /// the queue is empty or there is no active station.
        /// </summary>
        private void ActivateSelectedPathNodes()
        {
            if (_SelectedPathNodes != null && _SelectedPathNodes.Count > 0)
            {
                string undoText = InterfaceHelper.TextApplicationName + " Activate Path Nodes";

                if ((Station)Project.ActiveProject != null)
                {
                    UndoStepStart(undoText, true);

                    Selection.SelectedObjects.Clear();
                    for (int i = 0; i < _SelectedPathNodes.Count; i++)
                    {
                        TreeNode tn = (TreeNode)_SelectedPathNodes[i];
                        if (tn != null)
                        {
                            // A section contributes its targets through
                            // ShowCurrentSelectedItemsInPathView instead of selecting the whole
                            // path.
                            if (((NodeBase)tn.Tag).NodeType == NodeBase.ENodeType.ProcessSection)
                            {
                                ShowCurrentSelectedItemsInPathView(tn);
                            }
                            else
                            {
                                // Nodes without a parent, which are tree roots, are skipped.
                                if (tn.Parent != null)
                                {
                                    NodeBase nodeBase = (NodeBase)tn.Tag;
                                    if (nodeBase != null && nodeBase.IsPathProcedure == true)
                                    {
                                        NodePath nodePath = (NodePath)tn.Tag;
                                        if (nodePath != null && nodePath.PathValid == true)
                                        {
                                            // The tree node is refreshed from its path before the
                                            // path is added to Selection.
                                            nodePath.UpdateTreeNode(tn, false);

                                            Selection.SelectedObjects.Add(nodePath.LgPath.Path);
                                            AddSelectedItemsInPathViewByPath(tn);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    UndoStepEnd(undoText, false);
                }
            }
        }

        /// <summary>
        /// Clears the path view's highlighted items. It returns without doing anything when the
        /// path view, its item lists or its active view is missing, or when the path view is
        /// hidden.
        /// </summary>
        private void ClearSelectedItemsInPathView()
        {
            if (m_PathView == null || m_PathView.ItemLists == null || m_PathView.ItemLists.ActiveView == null)
            {
                return;
            }

            if (m_PathView.Visible == false)
            {
                return;
            }

            m_PathView.ItemLists.ActiveView.ClearAllSelection();
        }

        /// <summary>
        /// Highlights a process section's move targets in the path view and adds them to the
        /// station Selection. The section's parent node must have a NodePath Tag, and the section
        /// data is looked up by the section node's text.
        /// </summary>
        private void ShowCurrentSelectedItemsInPathView(TreeNode tnProcSection)
        {

            if (tnProcSection == null)
                return;

            string secName = ((NodeBase)tnProcSection.Tag).NodeText;

            PathGenerateData pathGenerateData = null;
            List<LgMoveInstruction> lgMoveInstructions = null;
            if (!((NodePath)(tnProcSection.Parent.Tag)).LgPath.GetProcessSectionInfoByName(secName, out pathGenerateData, out lgMoveInstructions))
            {
                // no process section is assigned in the path procedure
                return;
            }

            // With zero or one move instruction the method returns without selecting anything.
            if (lgMoveInstructions.Count > 1)
            {
                // Process section size must greater than 1


                if (m_PathView == null || m_PathView.ItemLists == null || m_PathView.ItemLists.ActiveView == null)
                {
                    return;
                }

                if (m_PathView.Visible == false)
                {
                    return;
                }

                // isMatch stays true when the path view shows the section itself or its parent
                // path. Otherwise the node shown must contain the section; if that shown node is
                // itself a section, its parent path is used for the check.
                bool isMatch = true;

                // Pathview may shown paths or sections in a task. Only process the sections
                TreeNode passSelectNode = m_PathView.ItemLists.ActiveView.SelectedBrowserNode;

                if (passSelectNode != tnProcSection && passSelectNode != tnProcSection.Parent)
                {
                    if (((NodeBase)passSelectNode.Tag).NodeType == NodeBase.ENodeType.ProcessSection)
                    {
                        if (!IsOneNodeContainAnother(passSelectNode.Parent, tnProcSection))
                        {
                            // Not match
                            isMatch = false;
                        }
                    }
                    else if (!IsOneNodeContainAnother(passSelectNode, tnProcSection))
                    {
                        // Not match
                        isMatch = false;
                    }
                }

                if (isMatch == true)
                {
                    // Determine the index within the list
                    ItemListView ctrItemListView = m_PathView.ItemLists.ActiveView;

                    // The range runs from the list index of the first move's target to the index
                    // of the last move's target. For example, targets at items 4 and 9 select
                    // items 4..9, activate item 9, and add six targets to Selection.
                    int index = ctrItemListView.FindItemIndexByTarget(lgMoveInstructions[0].ToPoint);
                    int lastIndex = ctrItemListView.FindItemIndexByTarget(lgMoveInstructions[lgMoveInstructions.Count - 1].ToPoint);
                    ctrItemListView.SetRangeSelection(index, lastIndex);

                    ctrItemListView.ActivateSpecifedItem(lastIndex);



                    for (int i = index; i <= lastIndex; i++)
                    {
                        // Every item in the range is treated as a PathItem that has a target,
                        // unlike AddSelectedItemsInPathViewByPath, which checks HasTarget first.
                        Selection.SelectedObjects.Add(((PathItem)m_PathView.ItemLists.ActiveView.pnItemList.Controls[i]).LgTarget.Target);
                    }


                }
            }
        }

        /// <summary>
        /// Check if the nodeMayParent contain nodeChild, including the possiblity that nodeMayParent = nodeChild
        /// </summary>
        private bool IsOneNodeContainAnother(TreeNode nodeMayParent, TreeNode nodeChild)
        {
            // Walks from nodeChild up through its parents; reaching nodeMayParent stops the loop
            // with ndTemp non-null. For a chain section → path → part cycle, passing the part
            // cycle returns true after two steps. Passing a sibling path runs past the root and
            // returns false. Either argument being null also gives false.
            if (nodeMayParent == null || nodeChild == null)
            {
                return false;
            }

            TreeNode ndTemp = nodeChild;
            while (ndTemp != null)
            {
                if (ndTemp == nodeMayParent)
                {
                    break;
                }

                ndTemp = ndTemp.Parent;
            }

            if (ndTemp != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends a path's move targets to the path view's existing range selection, so the paths
        /// of a part cycle add up. It returns without change when the path view is missing or
        /// hidden. It also returns when the node the view shows does not contain nodePath; if that
        /// node is a section, its parent path is checked instead.
        /// </summary>
        private void AddSelectedItemsInPathViewByPath(TreeNode nodePath)
        {
            if (m_PathView == null || m_PathView.ItemLists == null || m_PathView.ItemLists.ActiveView == null)
            {
                return;
            }

            if (m_PathView.Visible == false)
            {
                return;
            }

            TreeNode tnSelNode = m_PathView.ItemLists.ActiveView.SelectedBrowserNode;
            if (((NodeBase)tnSelNode.Tag).NodeType == NodeBase.ENodeType.ProcessSection)
            {
                tnSelNode = tnSelNode.Parent;
            }

            if (IsOneNodeContainAnother(tnSelNode, nodePath) == false)
            {
                return;
            }


            NodeBase nodeBase = (NodeBase)nodePath.Tag;
            if (nodeBase != null && nodeBase.IsPathProcedure == true)
            {
                NodePath np = (NodePath)nodePath.Tag;
                if (np != null && np.PathValid == true)
                {
                    int iInstrCount = np.LgPath.Path.Instructions.Count;
                    RsTarget firstTarget = null;
                    RsTarget lastTarget = null;

                    // The first move instruction is found by scanning forward, and the last by
                    // scanning backward without going below j. For instructions [SetDO, MoveL p1,
                    // MoveL p2, WaitTime], j stops at 1 with p1 and k stops at 2 with p2. With a
                    // single move, the first and last targets are the same.
                    int j = 0;
                    for (; j < iInstrCount; j++)
                    {
                        RsMoveInstruction rsmov = np.LgPath.Path.Instructions[j] as RsMoveInstruction;
                        if (rsmov != null)
                        {
                            LgMoveInstruction lgm = new LgMoveInstruction(rsmov);
                            firstTarget = lgm.ToPoint;
                            break;
                        }
                    }

                    int k = iInstrCount - 1;
                    for (; k >= j; k--)
                    {
                        RsMoveInstruction rsmov = np.LgPath.Path.Instructions[k] as RsMoveInstruction;
                        if (rsmov != null)
                        {
                            LgMoveInstruction lgm = new LgMoveInstruction(rsmov);
                            lastTarget = lgm.ToPoint;
                            break;
                        }
                    }

                    // A path with no move instructions leaves firstTarget null, so nothing is
                    // selected.
                    if (firstTarget != null)
                    {
                        // Determine the index within the list
                        ItemListView ctrItemListView = m_PathView.ItemLists.ActiveView;

                        int index = ctrItemListView.FindItemIndexByTarget(firstTarget);
                        int lastIndex = ctrItemListView.FindItemIndexByTarget(lastTarget);

                        ctrItemListView.AppendRangeSelection(index, lastIndex);

                        ctrItemListView.ActivateSpecifedItem(lastIndex);

                        for (int i = index; i <= lastIndex; i++)
                        {
                            // Items without a target are left out of Selection but still lie
                            // inside the highlighted range.
                            if (((PathItem)m_PathView.ItemLists.ActiveView.pnItemList.Controls[i]).HasTarget)
                                Selection.SelectedObjects.Add(((PathItem)m_PathView.ItemLists.ActiveView.pnItemList.Controls[i]).LgTarget.Target);
                        }
                    }
                }
            }
        }
        #endregion

        #region Routines for returning object from active Task-> ActivPartCycle -> active procedure -> current collision setting

        /// <summary>
        /// Static entry point that finds the browser instance through MainClass.BrowserToolWindow
        /// and resolves the part procedure for its selected node. It returns null when the window
        /// or its control is missing, or when the control is not a PpBrowser. It also returns null
        /// when no PartCycle is found from the selected node upward.
        /// </summary>
        static LgPartProcedure GetCurrentLgPartProcedure()
        {
            LgPartProcedure currentLgPartProcedure = null;

            if (MainClass.BrowserToolWindow != null && MainClass.BrowserToolWindow.Control != null)
            {
                PpBrowser ppBrowser = MainClass.BrowserToolWindow.Control as PpBrowser;
                if (ppBrowser != null)
                {
                    currentLgPartProcedure = ppBrowser.GetLgPartProcedureFromNode(ppBrowser.m_ActiveProcTree.SelectedNode);
                }
            }
            return currentLgPartProcedure;
        }

        LgPartProcedure GetLgPartProcedureFromNode(TreeNode node)
        {
            // Walks from the node up through its parents and stops at the first PartCycle it
            // meets. A new LgPartProcedure is built on every call from that cycle's procedure
            // path. Every node visited must carry a NodeBase Tag.
            while (node != null)
            {
                if (((NodeBase)node.Tag).NodeType == NodeBase.ENodeType.PartCycle)
                {
                    NodePartCycle nodePartCycle = node.Tag as NodePartCycle;
                    if (nodePartCycle != null && nodePartCycle.LgPartCycleProc != null)
                    {
                        return new LgPartProcedure(nodePartCycle.LgPartCycleProc.Path);
                    }
                    else
                    {
                        // A PartCycle without a procedure ends the search with null instead of
                        // looking further up.
                        return null;
                    }
                }

                node = node.Parent;
            }


            return null;
        }

        /// <summary>
        /// Uses the same upward walk but returns the part cycle node's displayed text, or an empty
        /// string when no PartCycle lies above the node.
        /// </summary>
        string GetPartProgramNameFromNode(TreeNode node)
        {
            while (node != null)
            {
                if (((NodeBase)node.Tag).NodeType == NodeBase.ENodeType.PartCycle)
                {
                    return node.Text;
                }

                node = node.Parent;
            }


            return String.Empty;
        }


        /// <summary>
        /// Returns the collision setting of the browser's current part procedure, or null when no
        /// part procedure can be resolved.
        /// </summary>
        public static PpCollisionSetting GetCurrentPpCollisionSetting()
        {
            PpCollisionSetting ppCollisionSetting = null;
            LgPartProcedure lgPartProcedure = GetCurrentLgPartProcedure();
            if (lgPartProcedure != null)
            {
                ppCollisionSetting = lgPartProcedure.CollisionSetting;
            }
            return ppCollisionSetting;
        }

        /// <summary>
        /// Node-based variant of GetCurrentPpCollisionSetting that starts from any given tree node.
        /// </summary>
        PpCollisionSetting GetPpCollisionSettingFromNode(TreeNode node)
        {
            PpCollisionSetting ppCollisionSetting = null;
            LgPartProcedure lgPartProcedure = GetLgPartProcedureFromNode(node);
            if (lgPartProcedure != null)
            {
                ppCollisionSetting = lgPartProcedure.CollisionSetting;
            }
            return ppCollisionSetting;
        }

        #endregion

        #region public BrowserUpdate
        // This is a special case. 
        // It may happen that we should bring PathView's content into focus , e.g when ExecuteButton is pressed.
        // PathView may contain some target. The cursor needs to be moved to the selected target.
        // This is problemating, since the focus may necessary to move from Browser UC to PathView UC.
        // This will (under same circumstances) cause lockup.
        // --Use this method to bring focus
        public static void FocusCurrentTreeView()
        {
            // The path view window is activated first and its ShapeData and PathSection ribbon
            // commands are enabled. Focus is then given back to the browser tree, so the tree ends
            // up focused.
            if (MainClass.PathViewToolWindow != null && MainClass.PathViewToolWindow.Visible == true)
            {
                pvActivateWindow(MainClass.PathViewToolWindow);

                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.ShapeData, true);
                MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, true);
            }

            if (MainClass.BrowserToolWindow != null && MainClass.BrowserToolWindow.Visible == true && MainClass.BrowserToolWindow.Control != null)
            {
                PpBrowser ppBrowser = MainClass.BrowserToolWindow.Control as PpBrowser;
                if (ppBrowser != null && ppBrowser.m_ActiveProcTree != null)
                {
                    ppBrowser.m_ActiveProcTree.Focus();

                    // ShowActiveNode applies the tree's current selection to the station and the
                    // path view again after the tree is focused.
                    ppBrowser.ShowActiveNode();
                }
            }
        }


        /// <summary>
        /// Selects the section node named namePathSection under the tree node whose path is rsPath,
        /// opens and activates the path view, and returns focus to the tree. It does nothing when
        /// no such node exists.
        /// </summary>
        public void OpenPathSectionInPathView(RsPathProcedure rsPath, string namePathSection)
        {
            TreeNode ndTemp  = FindTreeNodeByPathSection(rsPath, namePathSection);
            if (ndTemp != null)
            {
                m_ActiveProcTree.SelectedNode = ndTemp;
                pvOpenPathView();
                pvActivateWindow(MainClass.PathViewToolWindow);

                m_ActiveProcTree.Focus();

            }

        }

        TreeNode FindTreeNodeByPathSection(RsPathProcedure rsPath, string namePathSection) 
        {
            // The result stays null when the tree is missing or no ProcessPath node matches
            // rsPath.
            TreeNode ndTemp = null;
            if (m_ActiveProcTree != null)
            {
                // The search runs only through PartCycles, then PartCycle, then ProcessPath, then
                // section nodes under each root node; service and setup cycles are never searched.
                foreach (TreeNode nodeRoot in m_ActiveProcTree.Nodes)
                foreach (TreeNode nodePartCycles in nodeRoot.Nodes)
                {

                    if (GetNodeTypeFromNode(nodePartCycles) == NodeBase.ENodeType.PartCycles)
                    {
                        foreach (TreeNode nodePartCycle in nodePartCycles.Nodes)
                        {
                            if (GetNodeTypeFromNode(nodePartCycle) == NodeBase.ENodeType.PartCycle)
                            {
                                foreach (TreeNode nodeProcessPath in nodePartCycle.Nodes)
                                {
                                    if (GetNodeTypeFromNode(nodeProcessPath) == NodeBase.ENodeType.ProcessPath && ((NodePath)(nodeProcessPath.Tag)).LgPath.Path == rsPath)
                                    {
                                        foreach (TreeNode ndTemp0 in nodeProcessPath.Nodes)
                                        {
                                            if (ndTemp0.Text == namePathSection)
                                            {
                                                ndTemp = ndTemp0;
                                                break;
                                            }
                                        }

                                        // Once the matching path is found the search ends here. It
                                        // returns null if none of that path's children carries the
                                        // section name.
                                        return ndTemp;

                                    }
                                }
                            }
                        }

                    }
                }
            }

            return ndTemp;
        }

        /// <summary>
        /// Reports whether the path behind a node is open. A part cycle counts as open if any child
        /// is open, and a section follows its parent path. Paths and service or setup cycles use
        /// their own flag, and any other type gives false.
        /// </summary>
        bool IsPathOpen(TreeNode Node)
        {
            NodeBase.ENodeType type = ((NodeBase)Node.Tag).NodeType;
            switch (type)
            {
                case NodeBase.ENodeType.PartCycle:
                    for (int index = 0; index < Node.Nodes.Count; index++)
                    {
                        if (GetPathOpenValue(Node.Nodes[index]) == true)
                            return true;
                    }
                    return false;
                case NodeBase.ENodeType.ProcessPath:
                    return GetPathOpenValue(Node);
                case NodeBase.ENodeType.ProcessSection:
                    return GetPathOpenValue(Node.Parent);
                case NodeBase.ENodeType.ServiceCycle:
                case NodeBase.ENodeType.SetupCycle:
                    return GetPathOpenValue(Node);               
            }

            return false;
        }

        /// <summary>
        /// The node's Tag must be a NodePath, since it is cast directly to read PathIsOpen.
        /// </summary>
        bool GetPathOpenValue(TreeNode Node)
        {
            return ((NodePath)Node.Tag).PathIsOpen;
        }
        #endregion

        #region Solve RS modifying issues
        /// <summary>
        /// Maps the path view's start and end events onto this browser's undo steps so that path
        /// and section edits share one step. Start opens a step with the event's append flag. Every
        /// other action closes the step, forcing it closed when the event asks.
        /// </summary>
        private void m_PathView_UserModify(object r, PathViewEventData e)
        {
            // Both Path and Path sections modifications should share the same undostep
            if (e.Action == (int)PathViews.PathViewEventData.eAction.Start)
            {
                UndoStepStart(e.UndoStepName, e.AppendIfPossible);
            }
            else
            {
                UndoStepEnd(e.UndoStepName, false, e.ForceEndUndoStep);
            }
        }

        /// <summary>
        /// Opens an undo step without appending, the same as calling the two-argument overload with
        /// false.
        /// </summary>
        void UndoStepStart(string Name)
        {
            UndoStepStart(Name, false);
        }

        #endregion

    }
}
