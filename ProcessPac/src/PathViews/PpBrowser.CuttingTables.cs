/*
 * Context-menu handlers and property dialogs for a process tree: reloading default templates,
 * deleting process templates, and editing cutting parameter tables and their table rules. Most
 * handlers read the selected node's Tag for a controller and task index, resolve the RobotStudio
 * task, and make the change between UndoStepStart and UndoStepEnd so it forms one undo step.
 * Changes are saved through LgTask and, where a target directory exists, also written as files
 * under the controller's base directory. State shared across calls includes the m_ActiveProcTree
 * selection, the m_Menu items, and the reusable modeless forms m_ProcessProperties and
 * m_CuttingTableRuleProperties, which their Disposed handlers set back to null. The
 * _udActiveTableName field decides which table node gets the localized "active" suffix in its
 * label.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using ProcessPac.ObjectLogic;

using ProcessPac.TreeViewNodeData;
using ProcessPac.ppSupport;

using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.Controllers.IOSystemDomain;


using ProcessPac.TreeViewForms;
using ProcessPac.Resources;
using ProcessPac.OtherForms;
using ProcessPac.InstTemplates;

using static ProcessPac.PathViews.CommonFormInterface;
using static ProcessPac.PathViews.CommonUCInterface;

using ProcessPac.WELSAVO;

namespace ProcessPac.PathViews
{
	#region ProcessPac specific usercontrol base class...
	public partial class PpBrowser : System.Windows.Forms.UserControl
	{
        #region ProcessPac members...
        public void EditGenData()
        {
            // Clears the shared context menu before acting, as the other menu handlers here do.
            m_Menu.MenuItems.Clear();
            // A direct cast, so a Tag of another type throws; the node's controller and task
            // indexes then select the task in the active station.
            NodeBase nodeBase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            RsTask task = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nodeBase.ControllerIndex].Tasks[nodeBase.TaskIndex];
            // The dialog opens at the current cursor position.
            FormEditGenDataList m_EditGenDatas = new FormEditGenDataList(ResManager.GetString(cPopUpMenuEditGenData),
                                                                new Point(Control.MousePosition.X, Control.MousePosition.Y));

            /* Event handling for edit general data. */
            m_EditGenDatas.EditGenData += new CommonFormEventGenData(editGenData_UserModify);

            // Binds the dialog to the selected task before it is shown modally.
            m_EditGenDatas.ActivateControl(task);

            // ShowDialog blocks until the user closes the form. A form shown modally is not
            // disposed on close, so Dispose releases it here.
            m_EditGenDatas.ShowDialog(UIEnvironment.MainWindow);
            m_EditGenDatas.Dispose();
        }

        /// <summary>
        /// A Start action opens the named undo step and an End action closes it; any other action
        /// value is ignored. Ctrl_CreateGenData differs: it treats every non-Start action as End.
        /// </summary>
        private void editGenData_UserModify(object r, PathViewEventData e)
        {
            if (e.Action == (int)PathViews.PathViewEventData.eAction.Start)
                UndoStepStart(e.UndoStepName);
            else if (e.Action == (int)PathViews.PathViewEventData.eAction.End)
                UndoStepEnd(e.UndoStepName,false);
        }

        private void mnuImportCuttingParamtersTable_Click(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            ImportCuttingParamTable(m_ActiveProcTree.SelectedNode);
        }

        /// <summary>
        /// Reimports default templates into the selected task after the user confirms. Each
        /// category (action instructions, move instructions, process definitions) is imported in
        /// this order: first the controller-specific directory with the flag true, then the Arc set
        /// when it applies, then the Common set with the flag false.
        /// </summary>
        private void mnuReloadTmpl_Click(object sender, System.EventArgs e)
        {
            NodeBase nodeBase;
            RsIrc5Controller robContr;
            RsTask task;
            ProcessPac.ObjectLogic.LgTask tskLg;

            // Uses as, not a direct cast, but the result is used without a null check.
            nodeBase = m_ActiveProcTree.SelectedNode.Tag as NodeBase;
            robContr = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nodeBase.ControllerIndex];
            task = robContr.Tasks[nodeBase.TaskIndex];
            tskLg = new LgTask(task);

            // Stays a default instance if no controller or task below matches the node's indexes.
            PpRsTaskInfo ppRsTaskInfo = new PpRsTaskInfo();
            // Finds the task info for the node's controller and task index in the virtual
            // controller list.
            foreach (PpRsControllerInfo ppRsControllerInfo in MainClass.myVc.RsVirtControllers.List)
            {
                if (ppRsControllerInfo.ControllerIndex == nodeBase.ControllerIndex)
                {
                    for (int i = 0; i < ppRsControllerInfo.TaskInfoList.Count; i++)
                    {
                        // The inner break keeps the first task with a matching index.
                        if (ppRsControllerInfo.TaskInfoList[i].TaskIndex == nodeBase.TaskIndex)
                        {
                            ppRsTaskInfo = ppRsControllerInfo.TaskInfoList[i];
                            break;
                        }
                    }
                    // The outer break stops after the first matching controller, whether or not
                    // one of its tasks matched.
                    break;
                }
            }

            LgController lgController = new LgController(robContr);

            // The prompt names the template location. If the details directory for an empty name
            // starts with BaseDirectory + "\INTERNAL", the text shows SYSTEM/INTERNAL/RS/;
            // otherwise it shows SYSTEM/HOME/RS/. Only Yes proceeds; No and Cancel both leave the
            // task unchanged.
            if (MessageBox.Show(
                ResManager.GetString("MSG_AutoLoadTemplate_I")+"\r\n"+
                ResManager.GetString("MSG_AutoLoadTemplate_II")+"\r\n" +
                ResManager.GetString("MSG_AutoLoadTemplate_III") + ":\r\n" +
                (AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "").StartsWith(lgController.BaseDirectory+"\\INTERNAL") ? "SYSTEM/INTERNAL/RS/" : "SYSTEM/HOME/RS/") +
                "\r\nRobotStudio/ProcessPac/",
                lgController.ShortName() + " Autoloading templates",
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {

                ControllerInstructions contInstrs = new ControllerInstructions(task);
                
                // Imports from the controller-specific directory first, before the shared Arc and
                // Common directories.
                contInstrs.ImportActionInstructionsFromDir(AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ActionInstructionDescriptions"));
                // The Arc set is added when the task's robot process is arc welding or its
                // mechanism is a TCP positioner; otherwise only the controller-specific and Common
                // sets load.
                if (ppRsTaskInfo.RobotProcess.Type == ProcessType.ArcWelding || 
                    ppRsTaskInfo.MechanismType == MechanismType.TCPPositioner)  
                {
                    contInstrs.ImportActionInstructionsFromDir(System.IO.Path.Combine(AppSettings.cActionInstructionDirectory, "Arc"));
                }
                contInstrs.ImportActionInstructionsFromDir(System.IO.Path.Combine(AppSettings.cActionInstructionDirectory, "Common"));

                // These attribute names are passed as the ignore list to each move instruction
                // import below.
                string[] ignoreAttributes = {"Process_","SearchType"};
                // Only this first, controller-specific import passes true; the Arc and Common
                // imports after it pass false.
                contInstrs.ImportMoveInstructionsFromDir(AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "MoveInstructionDescriptions"), ignoreAttributes, true);
                if (ppRsTaskInfo.RobotProcess.Type == ProcessType.ArcWelding ||
                    ppRsTaskInfo.MechanismType == MechanismType.TCPPositioner)
                {
                    contInstrs.ImportMoveInstructionsFromDir(System.IO.Path.Combine(AppSettings.cMoveInstructionDirectory, "Arc"), ignoreAttributes, false);
                }
                contInstrs.ImportMoveInstructionsFromDir(System.IO.Path.Combine(AppSettings.cMoveInstructionDirectory, "Common"), ignoreAttributes, false);

                // Follows the same pattern for process definitions: true for the
                // controller-specific directory, false for the shared ones.
                tskLg.ImportRsProcessDefinitionsFromDir(AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ProcessDefinitions"), true);
                if (ppRsTaskInfo.RobotProcess.Type == ProcessType.ArcWelding ||
                    ppRsTaskInfo.MechanismType == MechanismType.TCPPositioner)
                {
                    tskLg.ImportRsProcessDefinitionsFromDir(System.IO.Path.Combine(AppSettings.cProcessDefinitionsDirectory, "Arc"), false);
                }
                tskLg.ImportRsProcessDefinitionsFromDir(System.IO.Path.Combine(AppSettings.cProcessDefinitionsDirectory, "Common"), false);

                //Update LsCutInstructionDefinitions.xml file
                AppSettings.LoadCutInstructionDataRange(AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ProcessDefinitions"), true);

                // Set only after every import in the Yes branch has run.
                tskLg.DefaultTemplatesInstalled = true;

            }
        }

        /// <summary>
        /// Dispatches on the selected node's type. ProcessTemplates imports a process and
        /// SearchTemplates imports search templates; any other node type only clears the menu.
        /// </summary>
        private void mnuImportProcessTmpl_Click(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            NodeBase nodeBase = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            if (nodeBase.NodeType == NodeBase.ENodeType.ProcessTemplates)
            {
                pvImportProcessPacProcess(m_ActiveProcTree.SelectedNode);
            }
            else if (nodeBase.NodeType == NodeBase.ENodeType.SearchTemplates)
            {
                pvImportSearchTemplates(m_ActiveProcTree.SelectedNode);
            }
        }

        private void mnuDeleteProcessTmpl_Click(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            TreeNode tnRemove = m_ActiveProcTree.SelectedNode;
            // A direct cast, so this handler expects a process node to be selected.
            NodeProcess nodeProcess = (NodeProcess)tnRemove.Tag;
            RsTask task = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nodeProcess.ControllerIndex].Tasks[nodeProcess.TaskIndex];
            UserMessage message = new UserMessage(nodeProcess.NodeText, UserMessage.eType.DeletePpProcess);
            // Nothing is deleted unless the user answers Yes.
            if(message.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                string UndoStepName = task.Name + " : " + ResManager.GetString(cPopUpMenuDelete)+" " + nodeProcess.NodeText;
                // The template deletion and the tree-node removal share one undo step.
                UndoStepStart(UndoStepName);
                LgTask tskObjectLogic = new LgTask(task);
                tskObjectLogic.DeletePpProcessTempate(nodeProcess.NodeText); 
                // Selection moves to the parent before the node is removed, so the tree keeps a
                // valid selected node. The Remove call then runs on the parent's child collection.
                m_ActiveProcTree.SelectedNode = tnRemove.Parent;
                m_ActiveProcTree.SelectedNode.Nodes.Remove(tnRemove);
                UndoStepEnd(UndoStepName,false);
            }
        }

        /// <summary>
        /// Deletes the selected cutting parameter table, but never the last one under its parent.
        /// After removal, the remaining tables are saved from the parent's children. Any exception
        /// is logged as a warning instead of being passed to the caller.
        /// </summary>
        private void mnuDeleteCuttingParamTable_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_Menu.MenuItems.Clear();
                TreeNode tnRemove = m_ActiveProcTree.SelectedNode;
                NodeCuttingParamTable nodeCuttingParamTable = (NodeCuttingParamTable)tnRemove.Tag;
                RsTask task = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nodeCuttingParamTable.ControllerIndex].Tasks[nodeCuttingParamTable.TaskIndex];

                // Selecting the parent first makes the count checks below apply to the number of
                // sibling tables.
                m_ActiveProcTree.SelectedNode = tnRemove.Parent;

                // Deletion is offered only with more than one table. For example, with two tables
                // one can be removed; with the single table left, the else branch shows the
                // cannot-delete message instead.
                if (m_ActiveProcTree.SelectedNode != null && m_ActiveProcTree.SelectedNode.Nodes.Count > 1)
                {
                    UserMessage message = new UserMessage(nodeCuttingParamTable.NodeText, UserMessage.eType.DeletePpProcess);
                    if (message.ShowDeleteMessageYesNo(MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                    {
                        string UndoStepName = task.Name + " : " + ResManager.GetString(cPopUpMenuDelete) + " " + nodeCuttingParamTable.NodeText;
                        UndoStepStart(UndoStepName);

                        LgTask tskObjectLogic = new LgTask(task);
                        // Selects the parent again, the same node already selected above.
                        m_ActiveProcTree.SelectedNode = tnRemove.Parent;
                        m_ActiveProcTree.SelectedNode.Nodes.Remove(tnRemove);
                        // Saves the whole remaining set from the parent's children, so the removed
                        // table drops out of the stored list.
                        tskObjectLogic.SaveCuttingParamTables(m_ActiveProcTree.SelectedNode);

                        UndoStepEnd(UndoStepName, false);
                    }
                }
                else if (m_ActiveProcTree.SelectedNode.Nodes.Count <= 1)
                {
                    MessageBox.Show(nodeCuttingParamTable.NodeText + " : " + ppText.DEFAULT_LASER_TABLE_CANNOTBEDELETED);
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the output log as warnings, and the tree keeps whatever
                // state it reached.
                MainClass.OutputLog(LogMessageSeverity.Warning, "Cutting PowerPac", " : " + ex.Message);
            }
        }
        private void mnuShowProcessProperties_Click(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            ShowProcessProperties();
        }

        /// <summary>
        /// Shows the process properties form for the selected process node. The form is created and
        /// wired once, placed at the cursor only on creation, and reused until it is disposed.
        /// </summary>
        private void ShowProcessProperties()
        {

            NodeProcess nodeProcess = (NodeProcess)m_ActiveProcTree.SelectedNode.Tag;
            LgTask tskLgObject = new LgTask(nodeProcess.ControllerIndex, nodeProcess.TaskIndex);

            // The Disposed handler sets the field back to null, so the next call builds and wires
            // a new form.
            if (m_ProcessProperties == null)
            {
                m_ProcessProperties = new FormProcessProperties(ResManager.GetString(cPopUpMenuProerties));

                m_ProcessProperties.Disposed += new EventHandler(m_ProcessProperties_Disposed);

                m_ProcessProperties.ApplyPressed += new CommonFormEventPressed(m_ProcessProperties_ApplyPressed);
                m_ProcessProperties.CancelPressed += new CommonFormEventPressed(m_ProcessProperties_CancelPressed);
                m_ProcessProperties.OKPressed += new CommonFormEventPressed(m_ProcessProperties_OkPressed);
                m_ProcessProperties.Ctrl.CreateGenData += new CommonUCEventGenData(Ctrl_CreateGenData);

                int x, y;

                x = Control.MousePosition.X;
                y = Control.MousePosition.Y;

                m_ProcessProperties.Location = new Point(x, y);
            }

            // FormVisible tracks whether the form is showing, so Show and AddOwnedForm run only
            // when it is hidden and ownership is never added twice.
            if (!m_ProcessProperties.FormVisible)
            {
                m_ProcessProperties.Show();
                UIEnvironment.MainWindow.AddOwnedForm(m_ProcessProperties);
                m_ProcessProperties.FormVisible = true;
            }

            // The contents are refreshed on every call, so selecting another process and opening
            // properties again updates a form that is already visible.
            m_ProcessProperties.UpdateControl(tskLgObject.Task, nodeProcess.Process, true);
        }
        
        /// <summary>
        /// Any action other than Start closes the named undo step.
        /// </summary>
        private void Ctrl_CreateGenData(object r, PathViewEventData e)
        {
            if (e.Action == (int)PathViews.PathViewEventData.eAction.Start)
                UndoStepStart(e.UndoStepName);
            else
                UndoStepEnd(e.UndoStepName,false);
        }
        
        /// <summary>
        /// Reverses the show steps: it drops main-window ownership, deactivates the control, hides
        /// the form and clears the flag. The form is not disposed, so ShowProcessProperties can
        /// reuse it.
        /// </summary>
        private void ProcessProperties_Hide()
        {
            if (m_ProcessProperties != null && m_ProcessProperties.FormVisible)
            {
                UIEnvironment.MainWindow.RemoveOwnedForm(m_ProcessProperties);
                m_ProcessProperties.DeactivateControl();
                m_ProcessProperties.Hide();
                m_ProcessProperties.FormVisible = false;
            }
        }
        /// <summary>
        /// Same hide sequence for the table rule form; the form object stays alive for reuse.
        /// </summary>
        private void tableRuleProperties_Hide()
        {
            if (m_CuttingTableRuleProperties != null && m_CuttingTableRuleProperties.FormVisible)
            {
                UIEnvironment.MainWindow.RemoveOwnedForm(m_CuttingTableRuleProperties);
                m_CuttingTableRuleProperties.DeactivateControl();
                m_CuttingTableRuleProperties.Hide();
                m_CuttingTableRuleProperties.FormVisible = false;
            }
        }

        /// <summary>
        /// Adds one child node per table under nodeTables; each child inherits the parent's
        /// controller, task and path view indexes. The table whose name equals _udActiveTableName
        /// gets the localized active text in parentheses; for example, an active table "T1" shows
        /// as "T1(" + active text + ")". Label editing is turned off and the same image is used for
        /// the normal and selected states.
        /// </summary>
        private void loadCuttingTableNodes(TreeNode nodeTables, CuttingParamTableList cuttingParmTableList)
        {
            NodeBase nodeTablesTag = (NodeBase)nodeTables.Tag;
            foreach (CuttingParamTable paramTable in cuttingParmTableList)
            {
                NodeCuttingParamTable node = new NodeCuttingParamTable(
                    nodeTablesTag.ControllerIndex, nodeTablesTag.TaskIndex,
                    nodeTablesTag.PathViewListIndex, paramTable);
                // Check if name is equal to _udActiveTableName
                if (_udActiveTableName == paramTable.Name)
                {
                    node.NodeText = node.NodeText + "(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")";
                }
                node.AllowLabelEdit = false;
                TreeNode tnodeChild = new TreeNode(node.NodeText, node.ImageIndex, node.ImageIndex);
                tnodeChild.Tag = node;
                nodeTables.Nodes.Add(tnodeChild);
            }
        }
        /// <summary>
        /// Rebuilds the node label from the table name, which drops any earlier suffix, and adds
        /// the active suffix back if the name is the active one. It then saves every sibling table
        /// through the parent node. A .mod file is written only when the sender is a
        /// FormCuttingParamTable.
        /// </summary>
        private void m_CuttingParamTableProperties_ApplyPressed(object sender, System.EventArgs e)
        {
            NodeCuttingParamTable nodeParamTable = (NodeCuttingParamTable)m_ActiveProcTree.SelectedNode.Tag;

            // Because the label is reset to the plain name first, the comparison below tests the
            // plain name, and the suffix is never added twice.
            nodeParamTable.NodeText = nodeParamTable.ParamTable.Name;
            // Check if name is equal to _udActiveTableName
            if (nodeParamTable.NodeText == _udActiveTableName)
            {
                nodeParamTable.NodeText = nodeParamTable.NodeText + "(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")";
            }
            m_ActiveProcTree.SelectedNode.Text = nodeParamTable.NodeText;
            LgTask task = new LgTask(nodeParamTable.ControllerIndex, nodeParamTable.TaskIndex);
            task.SaveCuttingParamTables(m_ActiveProcTree.SelectedNode.Parent);

            FormCuttingParamTable form = sender as FormCuttingParamTable;
            if (form != null)
            {
                SaveCuttingParamTableToControllerDirectory(form.Ctrl.CuttingParameterTable, ParamTableFormat.mod);
            }
        }

        /// <summary>
        /// Does the same work as the Apply handler above; this handler does not hide the form.
        /// </summary>
        private void m_CuttingParamTableProperties_OkPressed(object sender, System.EventArgs e)
        {
            NodeCuttingParamTable nodeParamTable = (NodeCuttingParamTable)m_ActiveProcTree.SelectedNode.Tag;

            nodeParamTable.NodeText = nodeParamTable.ParamTable.Name;
            // Check if name is equal to _udActiveTableName
            if (nodeParamTable.NodeText == _udActiveTableName)
            {
                nodeParamTable.NodeText = nodeParamTable.NodeText + "(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")";
            }
            m_ActiveProcTree.SelectedNode.Text = nodeParamTable.NodeText;
            LgTask task = new LgTask(nodeParamTable.ControllerIndex, nodeParamTable.TaskIndex);
            task.SaveCuttingParamTables(m_ActiveProcTree.SelectedNode.Parent);

            FormCuttingParamTable form = sender as FormCuttingParamTable;
            if (form != null)
            {
                SaveCuttingParamTableToControllerDirectory(form.Ctrl.CuttingParameterTable, ParamTableFormat.mod);
            }
        }

        /// <summary>
        /// The file name comes from the table name of the selected node, without the active
        /// suffix. If the store directory is missing, the save is silently skipped. A null table
        /// is ignored.
        /// </summary>
        private void SaveCuttingParamTableToControllerDirectory(CuttingParamTable cuttingParamTable, ParamTableFormat format)
        {
            if (cuttingParamTable == null)
                return;
            NodeCuttingParamTable prNodeIndex = (NodeCuttingParamTable)m_ActiveProcTree.SelectedNode.Tag;

            // The controller is taken as the parent of the selected node's task.
            RsIrc5Controller rsC = (RsIrc5Controller)(new LgTask(prNodeIndex.ControllerIndex, prNodeIndex.TaskIndex)).Task.Parent;
            LgController lgC = new LgController(rsC);
            string myStorePath = System.IO.Path.Combine(lgC.BaseDirectory, ppText.DirTableModFiles);
            // For example, a table named "Steel" with the mod format becomes "Steel.mod" in the
            // DirTableModFiles folder under the controller's base directory. The content comes
            // from the cuttingParamTable argument, while the name comes from the selected node's
            // table.
            string fileName = System.IO.Path.Combine(myStorePath, (prNodeIndex.ParamTable.Name + "." + format.ToString()));
            if (System.IO.Directory.Exists(myStorePath))
            {
                cuttingParamTable.Save(fileName);
            }
        }

        /// <summary>
        /// Replaces the children of the selected node, which must be a cutting tables node given
        /// the cast below, with currentTableList. It then saves the list to the task, writes each
        /// table as a .mod file and sets the active table on the virtual controller. Everything
        /// runs inside one undo step.
        /// </summary>
        private void ApplyModifiesInTableListEditer(CuttingParamTableList currentTableList, string udActiveTableName)
        {
            string UndoStepName = "ApplyModifiesInTableListEditer";
            UndoStepStart(UndoStepName);

            // Set before the nodes are rebuilt, so loadCuttingTableNodes marks the new active
            // table.
            _udActiveTableName = udActiveTableName;
            // Clearing first keeps the reload from duplicating nodes.
            m_ActiveProcTree.SelectedNode.Nodes.Clear();

            loadCuttingTableNodes(m_ActiveProcTree.SelectedNode, currentTableList);

            NodeCuttingParamTables prNodeIndex = (NodeCuttingParamTables)m_ActiveProcTree.SelectedNode.Tag;
            LgTask task = new LgTask(prNodeIndex.ControllerIndex, prNodeIndex.TaskIndex);
            // Saves from the rebuilt children, so the stored list matches currentTableList.
            task.SaveCuttingParamTables(m_ActiveProcTree.SelectedNode);

            RsIrc5Controller rsC = (RsIrc5Controller)task.Task.Parent;
            LgController lgC = new LgController(rsC);
            string myStorePath = System.IO.Path.Combine(lgC.BaseDirectory, ppText.DirTableModFiles);
            // Add all tables to table folder for next install
            foreach (CuttingParamTable paramTable in currentTableList)
            {
                // Each table is written under its plain Name, without the active suffix, as in
                // SaveCuttingParamTableToControllerDirectory.
                string fileName = System.IO.Path.Combine(myStorePath, (paramTable.Name + "." + ParamTableFormat.mod.ToString()));

                // Checked for each table; if the directory is missing, every write is skipped
                // without notice.
                if (System.IO.Directory.Exists(myStorePath))
                {
                    paramTable.Save(fileName);
                }
            }
            // A failure to set the active table is logged as an error and does not stop the undo
            // step from being closed.
            try
            {
                MainClass.myVc.SetActiveTable(prNodeIndex.ControllerIndex, _udActiveTableName);
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: ApplyModifiesInTableListEditer: ", ex.Message);
            }


            UndoStepEnd(UndoStepName, false);
        }

        /// <summary>
        /// Commits the list form's tables and chosen active table without closing the form.
        /// </summary>
        private void m_FormCuttingParamTablesList_ApplyPressed(object sender, System.EventArgs e)
        {
            FormCuttingParamTablesList form = sender as FormCuttingParamTablesList;

            CuttingParamTableList currentTableList = form.ParamTableList;

            string updata = form.Ctrl.UpdataActiveTableName;

            ApplyModifiesInTableListEditer(currentTableList, updata);
        }

        /// <summary>
        /// Only hides the form; edits that were not applied are not saved.
        /// </summary>
        private void m_CuttingTableRuleProperties_CancelPressed(object r, System.EventArgs e)
        {
            tableRuleProperties_Hide();
        }

        /// <summary>
        /// Applies the form's edits to the rule and saves it from the selected rule node. It then
        /// serializes the rule as LsTableRules to an XML file under the LsCuttingParamTables
        /// details directory, when that directory exists.
        /// </summary>
        private void m_CuttingTableRuleProperties_ApplyPressed(object r, System.EventArgs e)
        {
            string UndoStepName = m_CuttingTableRuleProperties.Text;
            UndoStepStart(UndoStepName);

            m_CuttingTableRuleProperties.ApplyChanges();

            NodeCuttingTableRule tableRuleTag = (NodeCuttingTableRule)m_ActiveProcTree.SelectedNode.Tag;

            LgTask task = new LgTask(tableRuleTag.ControllerIndex, tableRuleTag.TaskIndex);

            task.SaveCuttingTableRule(m_ActiveProcTree.SelectedNode);

            // Resolves the controller as the parent of the task the node refers to.
            LgController lgC = new LgController((RsIrc5Controller)((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[tableRuleTag.ControllerIndex].Tasks[tableRuleTag.TaskIndex].Parent);
            // Saving table to XML (for next install)
            string fileDirectory = AppSettings.GetRSDirectoryToLoadXmlDetails(lgC.BaseDirectory, "LsCuttingParamTables");
            if (System.IO.Directory.Exists(fileDirectory))
            {
                ppSupport.PpHelper.writeXmlFile(
                    fileDirectory + "\\" + ResManager.GetString("FileName_TableRuleXml"),
                    typeof(LsTableRules), tableRuleTag.TableRule);
            }
            UndoStepEnd(UndoStepName, false);
        }

        /// <summary>
        /// Same as the Apply handler, except the form is hidden right after its changes are applied
        /// and before the rule is saved.
        /// </summary>
        private void m_CuttingTableRuleProperties_OkPressed(object r, System.EventArgs e)
        {
            string UndoStepName = m_CuttingTableRuleProperties.Text;
            UndoStepStart(UndoStepName);

            m_CuttingTableRuleProperties.ApplyChanges();
            tableRuleProperties_Hide();

            NodeCuttingTableRule tableRuleTag = (NodeCuttingTableRule)m_ActiveProcTree.SelectedNode.Tag;

            LgTask task = new LgTask(tableRuleTag.ControllerIndex, tableRuleTag.TaskIndex);

            task.SaveCuttingTableRule(m_ActiveProcTree.SelectedNode);

            LgController lgC = new LgController((RsIrc5Controller)((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[tableRuleTag.ControllerIndex].Tasks[tableRuleTag.TaskIndex].Parent);
            // Saving table to XML (for next install)
            string fileDirectory = AppSettings.GetRSDirectoryToLoadXmlDetails(lgC.BaseDirectory, "LsCuttingParamTables");
            if (System.IO.Directory.Exists(fileDirectory))
            {
                ppSupport.PpHelper.writeXmlFile(
                    fileDirectory + "\\" + ResManager.GetString("FileName_TableRuleXml"),
                    typeof(LsTableRules), tableRuleTag.TableRule);
            }

            UndoStepEnd(UndoStepName, false);
        }

        private void m_ProcessProperties_CancelPressed(object r, System.EventArgs e)
        {
            ProcessProperties_Hide();
        }

        /// <summary>
        /// Applies the form's changes inside one undo step named after the form's title; the form
        /// stays open.
        /// </summary>
        private void m_ProcessProperties_ApplyPressed(object r, System.EventArgs e)
        {
            string UndoStepName = m_ProcessProperties.Text;
            UndoStepStart(UndoStepName);
            
            m_ProcessProperties.Ctrl.ApplyChanges();
            
            UndoStepEnd(UndoStepName, false);
        }

        private void m_ProcessProperties_OkPressed(object r, System.EventArgs e)
        {
            string UndoStepName = m_ProcessProperties.Text;
            UndoStepStart(UndoStepName);
            
            // Changes are applied before the form is hidden, so the hide step does not drop them.
            m_ProcessProperties.Ctrl.ApplyChanges();
            ProcessProperties_Hide();

            UndoStepEnd(UndoStepName, false);
        }

        /// <summary>
        /// Clearing the field lets ShowCuttingTableRulesProperties build a new form next time.
        /// </summary>
        private void m_CuttingTableRule_Disposed(object sender, System.EventArgs e)
        {
            m_CuttingTableRuleProperties = null;
        }

        /// <summary>
        /// Clearing the field lets ShowProcessProperties build a new form next time.
        /// </summary>
        private void m_ProcessProperties_Disposed(object sender, System.EventArgs e)
        {
            m_ProcessProperties = null;
        }

        private void mnuShowCuttingParamtersTablesList_Click(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            ShowCuttingParamtersTablesList();
        }
        /// <summary>
        /// Opens the cutting tables list as a modal dialog. A new form is created on each call and
        /// disposed in the finally block. Before the dialog opens, the saved table rules are copied
        /// into the parameter groups of each saved table.
        /// </summary>
        public void ShowCuttingParamtersTablesList()
        {
            NodeCuttingParamTables nodeTables =
                (NodeCuttingParamTables)m_ActiveProcTree.SelectedNode.Tag;

            LgTask tskLgObject = new LgTask(nodeTables.ControllerIndex, nodeTables.TaskIndex);

            FormCuttingParamTablesList formTables = null;
            try
            {
                if (formTables == null)
                {
                    formTables = new FormCuttingParamTablesList(ResManager.GetString(cPopUpMenuProerties));
                    formTables.ApplyPressed += new CommonFormEventPressed(m_FormCuttingParamTablesList_ApplyPressed);
                    formTables.Ctrl.CreateGenData += new CommonUCEventGenData(Ctrl_CreateGenData);

                    int x = Control.MousePosition.X;
                    int y = Control.MousePosition.Y;

                    formTables.Location = new Point(x, y);

                    formTables.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                }
                // The controller comes from the parent of the selected task.
                LgController lgController = new LgController((RsIrc5Controller)tskLgObject.Task.Parent);
                LsTableRules tableRuleTag = tskLgObject.SavedCuttingTableRule;
                CuttingParamTables tables = tskLgObject.SavedCuttingParamTables;

                // Group 0 gets no rule; group j+1 gets rule j, and the loop stops at whichever
                // list runs out first. For example, with 4 groups and 2 rules, j runs 0 and 1:
                // groups 1 and 2 get rules 0 and 1, and group 3 is left as it was.
                if (tableRuleTag != null && tables != null)
                {
                    for (int i = 0; i < tables.tableList.Count; i++)
                    {
                        CuttingParamTable table = tables.tableList[i];
                        for (int j = 0; j < table.CuttingParamGroups.Count - 1 && j < tableRuleTag.rules.Count; j++)
                        {
                            // Only the rule's description text is passed to the group.
                            table.CuttingParamGroups[j + 1].setRule(tableRuleTag.rules[j]. RuleDescription());
                        }
                    }
                }
                // The form gets the tables, the current active name and the controller base
                // directory.
                formTables.UpdateControl(tables.tableList, _udActiveTableName, lgController.BaseDirectory);
                // Only OK commits the list on close; the Apply button commits earlier through
                // m_FormCuttingParamTablesList_ApplyPressed.
                if (formTables.ShowDialog(UIEnvironment.MainWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    // This undo step wraps the one that ApplyModifiesInTableListEditer opens
                    // itself.
                    string UndoStepName = formTables.Text;
                    UndoStepStart(UndoStepName);

                    CuttingParamTableList currentTableList = formTables.ParamTableList;

                    string updata = formTables.Ctrl.UpdataActiveTableName;

                    ApplyModifiesInTableListEditer(currentTableList, updata);

                    UndoStepEnd(UndoStepName, false);
                }

            }
            catch (Exception exc)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: ShowCuttingParamtersTablesList: ", exc.Message);
            }
            finally
            {
                // The handlers are detached and the form disposed on every exit path, including
                // after a logged exception.
                formTables.ApplyPressed -= new CommonFormEventPressed(m_FormCuttingParamTablesList_ApplyPressed);
                formTables.Ctrl.CreateGenData -= new CommonUCEventGenData(Ctrl_CreateGenData);
                formTables.Dispose();
            }
        }

        private void mnuShowCuttingTableRulesProperties_Click(object sender, System.EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            ShowCuttingTableRulesProperties();
        }
        /// <summary>
        /// Works like ShowProcessProperties for the table rule form: one reusable modeless form,
        /// wired once, shown and owned only when hidden, and refreshed with the selected rule on
        /// each call. Any exception is logged as an error.
        /// </summary>
        private void ShowCuttingTableRulesProperties()
        {
        	try
        	{
                // A direct cast, so a non-rule node causes an exception that the catch below logs.
                NodeCuttingTableRule tableRuleInfo =
                    (NodeCuttingTableRule)m_ActiveProcTree.SelectedNode.Tag;

                LgTask tskLgObject = new LgTask(tableRuleInfo.ControllerIndex, tableRuleInfo.TaskIndex);

                if (m_CuttingTableRuleProperties == null)
                {
                    m_CuttingTableRuleProperties = new FormCuttingTableRule(ResManager.GetString(cPopUpMenuProerties));

                    m_CuttingTableRuleProperties.Disposed += new EventHandler(m_CuttingTableRule_Disposed);

                    m_CuttingTableRuleProperties.ApplyPressed += new CommonFormEventPressed(m_CuttingTableRuleProperties_ApplyPressed);
                    m_CuttingTableRuleProperties.CancelPressed += new CommonFormEventPressed(m_CuttingTableRuleProperties_CancelPressed);
                    m_CuttingTableRuleProperties.OKPressed += new CommonFormEventPressed(m_CuttingTableRuleProperties_OkPressed);
                    m_CuttingTableRuleProperties.Ctrl.CreateGenData += new CommonUCEventGenData(Ctrl_CreateGenData);

                    int x, y;

                    x = Control.MousePosition.X;
                    y = Control.MousePosition.Y;

                    m_CuttingTableRuleProperties.Location = new Point(x, y);
                }
                if (!m_CuttingTableRuleProperties.FormVisible)
                {
                    m_CuttingTableRuleProperties.Show();
                    UIEnvironment.MainWindow.AddOwnedForm(m_CuttingTableRuleProperties);
                    m_CuttingTableRuleProperties.FormVisible = true;
                }
                // Runs on every call, so the form always shows the rule of the node selected now.
                m_CuttingTableRuleProperties.UpdateControl(tableRuleInfo.TableRule);
            }
        	catch (Exception exc)
        	{
                MainClass.OutputLog(LogMessageSeverity.Error, "PpBrowser: ShowCuttingTableRulesProperties: ", exc.Message);
            }
        }

        /// <summary>
        /// Clears the shared menu before opening the selected table's properties, like the other
        /// menu handlers.
        /// </summary>
        private void mnuShowCuttingParamtersTableProperties_Click(object sender, EventArgs e)
        {
            m_Menu.MenuItems.Clear();
            ShowCuttingParamtersTableProperties();
        }
    }
    #endregion

    #endregion
}
