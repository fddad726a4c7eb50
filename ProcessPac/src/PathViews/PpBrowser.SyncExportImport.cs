/*
 * Handles the path browser's context-menu commands for one process tree: creating service paths,
 * opening the synchronize-to-RAPID dialog, exporting a path or part to an XML path file, and
 * importing a part from one. Each command starts from m_ActiveProcTree.SelectedNode, whose
 * NodeBase tag supplies the controller and task indices that pick the RsTask in the active
 * station. Commands that change the station wrap their work in UndoStepStart and UndoStepEnd with
 * the same text. pvCreateSetupOrServicePathFromMenuData is the shared step that creates a setup or
 * service procedure and links its menu data; both service-path creation and part import call it.
 * The file dialog helpers keep the last used export and import folders in the caller's fields
 * through a ref parameter or direct assignment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Collections;
using System.IO;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.OtherForms;
using ProcessPac.TreeViewForms;
using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewNodeData;
using ProcessPac.PathImportExport;

namespace ProcessPac.PathViews
{
    public partial class PpBrowser : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Creates a service path in the selected task and then in every other task picked in the
        /// path properties control, all inside one undo step. pathNode is only the initial name
        /// given to InitRsObjects; the name, module, menu data and task list used afterwards are
        /// all read from PathDlg.Ctrl. The node created in the selected task becomes the new
        /// selection.
        /// </summary>
        public void CreateServicePath(string pathNode)
        {
            if (null == m_ActiveProcTree)
                return;

            // The context menu is rebuilt on each opening, so its items are cleared before the
            // command runs.
            m_Menu.MenuItems.Clear();

            // Service paths are always created under the service cycles
            TreeNode SelectedTreeNode = m_ActiveProcTree.SelectedNode;
            // A service path must sit under a single service cycle or under the service cycles
            // group. Any other selection, such as a setup cycle, is redirected to that task's
            // service cycles node.
            if (SelectedBrowserNode.NodeType != NodeBase.ENodeType.ServiceCycle &&
                SelectedBrowserNode.NodeType != NodeBase.ENodeType.ServiceCycles)
            {
                SelectedTreeNode = GetServiceCyclesNode(SelectedBrowserNode.ControllerIndex, SelectedBrowserNode.TaskIndex);
            }

            // nbSelNode comes from the node that will receive the path, so after a redirect it
            // describes the service cycles group and not the originally clicked node.
            NodeBase nbSelNode = SelectedTreeNode.Tag as NodeBase;
            LgTask lgTask = new LgTask(Helper.GetStation().Irc5Controllers[nbSelNode.ControllerIndex].Tasks[nbSelNode.TaskIndex]);
            NodeBase.ENodeType NewNodeType = NodeBase.ENodeType.ServiceCycle;

            lgTask.GetModuleNameOfPath(SelectedTreeNode.Name);
            string PathName = pathNode;

            FormPathProperties PathDlg = new FormPathProperties(ResManager.GetString(cPopUpMenuCreateServicePath) + ": " + lgTask.Task.Name,
                new Point(Control.MousePosition.X, Control.MousePosition.Y), false);
            PathDlg.Ctrl.InitRsObjects(lgTask, PathName, NewNodeType);

            // UndoStepStart and UndoStepEnd get the same string. Any change between them,
            // including those made in the other tasks, belongs to this one step.
            string UndoInfoText = lgTask.Task.Name + " " + ResManager.GetString(cPopUpMenuCreateServicePath) + ": " + PathDlg.Ctrl.PathName;
            UndoStepStart(UndoInfoText);

            // The selected task always uses the module name "CalibData". The other tasks below use
            // the module chosen in the control.
            TreeNode CreatedNode = pvCreateSetupOrServicePathFromMenuData(SelectedTreeNode, PathDlg.Ctrl.PathName, "CalibData",
                PathDlg.Ctrl.MenuDataDescription, PathDlg.Ctrl.IncludeMenuData, NewNodeType);

            // Create the path in the other selected tasks too
            if (PathDlg.Ctrl.SelectedOtherTasksCount > 0)
            {
                int[] OtherTaskIndexList = PathDlg.Ctrl.SelectedOtherTasksIndexList;
                for (int i = 0; i < OtherTaskIndexList.Length; i++)
                {
                    // For each additional task index, the path goes under the service cycles group
                    // of that task on the same controller.
                    TreeNode ServiceCyclesNode = MainTreeViewNode(nbSelNode.ControllerIndex, OtherTaskIndexList[i],
                        NodeBase.ENodeType.ServiceCycles);
                    TreeNode ParentNode = null;
                    bool Found = false;

                    // If the receiving node is a single service cycle, the loop looks for a cycle
                    // with the same text in the other task. Example: the path is created under
                    // "Clean" in task 0, and task 1 also has a "Clean" child, so task 1 gets the
                    // path under its "Clean" node. With no match, or when the group itself was
                    // selected, Found stays false and the group node is used.
                    if (nbSelNode.NodeType == NodeBase.ENodeType.ServiceCycle)
                    {
                        for (int j = 0; j < ServiceCyclesNode.Nodes.Count; j++)
                        {
                            if (SelectedTreeNode.Text == ServiceCyclesNode.Nodes[j].Text)
                            {
                                ParentNode = ServiceCyclesNode.Nodes[j];
                                Found = true;
                                break;
                            }
                        }
                    }

                    if (false == Found)
                        ParentNode = ServiceCyclesNode;

                    pvCreateSetupOrServicePathFromMenuData(ParentNode, PathDlg.Ctrl.PathName, PathDlg.Ctrl.ModuleName,
                        PathDlg.Ctrl.MenuDataDescription, PathDlg.Ctrl.IncludeMenuData, NewNodeType);
                }
            }

            // The selection is set only after every task has been handled, so it points to the
            // node in the first task and not the last one created.
            m_ActiveProcTree.SelectedNode = CreatedNode;
            UndoStepEnd(UndoInfoText, false);
        }

        /// <summary>
        /// Returns the NodeType stored in the node's tag, or Invalid when no node is given. The tag
        /// is cast directly, so a non-null node must carry a NodeBase.
        /// </summary>
        private NodeBase.ENodeType GetNodeTypeFromNode(TreeNode node)
        {
            if (null != node)
            {
                NodeBase NB = (NodeBase)node.Tag;
                return NB.NodeType;
            }

            return NodeBase.ENodeType.Invalid;
        }

        /// <summary>
        /// Creates a setup or service procedure under SelectedTreeNode with CreatePathProcedure,
        /// using that node's type and indices. It then looks the procedure up by name and stores
        /// the menudata declaration name on the path. Returns whatever tree node
        /// CreatePathProcedure produced. The data-name step runs only when the procedure can be
        /// found afterwards.
        /// </summary>
        private TreeNode pvCreateSetupOrServicePathFromMenuData(TreeNode SelectedTreeNode, string PathName, 
            string ModuleName, PpGenericDataDescription MenuDataDescription, bool IncludeMenuData, NodeBase.ENodeType NewNodeType)
        {
            // Create selected Setup or Service node
            NodeBase nbSelNode = (NodeBase)SelectedTreeNode.Tag;
            LgTask lgTask = new LgTask(((Station)Project.ActiveProject).Irc5Controllers[nbSelNode.ControllerIndex].Tasks[nbSelNode.TaskIndex]);

            TreeNode CreatedNode = CreatePathProcedure(lgTask.Task, PathName,
                SelectedTreeNode, nbSelNode.NodeType, nbSelNode.ControllerIndex, nbSelNode.TaskIndex,
                nbSelNode.PathViewListIndex, false, ModuleName);

            // Add menu data name
            RsPathProcedure CreatedPath = lgTask.FindPathProcedure(PathName);
            if(null != CreatedPath)
            {
                LgPath lgPath = new LgPath(CreatedPath);
                // FoundName stays empty when menu data is excluded or no declaration is resolved,
                // so in those cases an empty data name is written to the path.
                string FoundName = string.Empty;

                if(true == IncludeMenuData)
                {
                    // The first attempt builds the declaration from the full description in the
                    // given module. If that yields no declaration, the code falls back to finding
                    // an existing menudata declaration by the description's DataName.
                    LgGenericDataDeclaration Lg_MenuData = new LgGenericDataDeclaration(lgTask.Task, 
                        MenuDataDescription, ModuleName, false);

                    if (null == Lg_MenuData.GenericDataDeclaration)
                    {
                        Lg_MenuData = new LgGenericDataDeclaration(lgTask.Task, 
                            "menudata", MenuDataDescription.DataName);
                    }

                    if (null != Lg_MenuData.GenericDataDeclaration)
                    {
                        FoundName = Lg_MenuData.GenericDataDeclaration.Name;
                    }
                }

                // Only SetupCycle writes SetupDataName; every other type passed here, including
                // ServiceCycle, writes ServiceDataName.
                if (NewNodeType == NodeBase.ENodeType.SetupCycle)
                    lgPath.SetupDataName = FoundName;
                else
                    lgPath.ServiceDataName = FoundName;
            }

            return CreatedNode;
        }

        /// <summary>
        /// Event handler for menu, Show Service Cycle position.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void mnuSyncToVC_Click(object sender, System.EventArgs e)
        {
            // A menu click passes true, so the sync setting is read from the clicked robot, part
            // or path, and not always from the task.
            SynchronizeToVC(true);
        }

        /// <summary>
        /// Opens the synchronize-to-RAPID dialog modally for the selected node's controller and
        /// task. The initial sync setting and the visibility of the keep-present check box come
        /// from pvGetObjectSyncAsInlineDataSetting.
        /// </summary>
        internal void SynchronizeToVC(bool fromMenu)
        {
            m_Menu.MenuItems.Clear();

            NodeBase nbSelNode = (NodeBase)m_ActiveProcTree.SelectedNode.Tag;

            Station ws = (Station)ABB.Robotics.RobotStudio.Project.ActiveProject;
            RsTask rsTask = ws.Irc5Controllers[nbSelNode.ControllerIndex].Tasks[nbSelNode.TaskIndex];
            LgController lgController = new LgController(ws.Irc5Controllers[nbSelNode.ControllerIndex]);

            bool HaveKeepPresentCheckBox;
            // sync can be -1 when no matching part or path procedure is found. That value is
            // passed to the dialog unchanged.
            int sync = pvGetObjectSyncAsInlineDataSetting(fromMenu, nbSelNode, out HaveKeepPresentCheckBox);

            Simulation.UISynchronizeToVC UISyncCtrl = new ProcessPac.Simulation.UISynchronizeToVC("Synchronize to RAPID", new Point(Control.MousePosition.X, Control.MousePosition.Y),
                lgController, rsTask, sync, HaveKeepPresentCheckBox, this.ilNodes);

            // The tab control is disabled while the modal dialog is open, so the browser cannot
            // change the selection under it. It is enabled again once ShowDialog returns.
            tabContrl.Enabled = false;
            UISyncCtrl.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow);
            tabContrl.Enabled = true;
        }

        /// <summary>
        /// Chooses where the sync-as-inline-data setting comes from. A robot node, or any call not
        /// made from the menu, uses the task-level setting and shows the keep-present check box. A
        /// part cycle uses its part procedure. Every other node type uses the path procedure named
        /// by the node text. Both procedure lookups return -1 when nothing is found, and in those
        /// cases the check box is hidden.
        /// </summary>
        private int pvGetObjectSyncAsInlineDataSetting(bool fromMenu, NodeBase nbSelNode, out bool ShowKeepPresentCheckBox)
        {
            LgTask lgTask = new LgTask(nbSelNode.RsData);

            if( (nbSelNode.NodeType == NodeBase.ENodeType.Robot) ||
                (false == fromMenu) )
            {
                ShowKeepPresentCheckBox = true;
                return lgTask.SyncAsInlineDataSetting;
            }
            else if(nbSelNode.NodeType == NodeBase.ENodeType.PartCycle)
            {
                ShowKeepPresentCheckBox = false;
                RsPathProcedure rsPartProcecdure = lgTask.FindPartProcedure(nbSelNode.NodeText, false);
                if (null != rsPartProcecdure)
                {
                    LgPartProcedure lgPart = new LgPartProcedure(rsPartProcecdure);
                    return lgPart.SyncAsInlineDataSetting;
                }
                return -1;
            }
            else
            {
                ShowKeepPresentCheckBox = false;
                RsPathProcedure rsPathProc = lgTask.FindPathProcedure(nbSelNode.NodeText);
                if (null != rsPathProc)
                {
                    LgPath lgPath = new LgPath(rsPathProc);
                    return lgPath.SyncAsInlineDataSetting;
                }
                return -1;
            }
        }

        /// <summary>
        /// Event handler for menu, Export Path.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void mnuExport_Part_Path_Click(object sender, System.EventArgs e)
        {
            // Exports the selected path, or all paths of a selected part, together with the
            // procedures they call, to an XML path file. The sequence is: the export control is
            // filled from the node, a save dialog chooses the file, the export dialog is
            // confirmed, a description is built and a PpPathFile saves it. Any exception in that
            // sequence is reported, not propagated.
            m_Menu.MenuItems.Clear();

            // is it path or part?
            string HeaderText = ResManager.GetString(cMenuExportPath);

            TreeNode SelectedTreeNode = m_ActiveProcTree.SelectedNode;
            NodeBase nb = (NodeBase)SelectedTreeNode.Tag;
            LgController lgCtrl = new LgController(((ABB.Robotics.RobotStudio.Stations.Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nb.ControllerIndex]);
            LgTask lgTask = new LgTask(lgCtrl.Controller.Tasks[nb.TaskIndex]);

            // The header text used by both dialogs and by the messages switches to the part
            // wording only for part cycle nodes.
            if (NodeBase.ENodeType.PartCycle == nb.NodeType)
                HeaderText = ResManager.GetString(cMenuExportPart);

            try
            {
                // Create form to get filename and other export settings
                string InitFileName = "";
                FormExportPath PathDlg = new FormExportPath(HeaderText);
                // UpdateControl returning false means the selection cannot be exported, and the
                // else branch reports an invalid selection.
                if (PathDlg.Ctrl.UpdateControl(SelectedTreeNode, out InitFileName))
                {
                    // The controller's HOME folder is offered as a place in the save dialog only
                    // if it exists on disk.
                    string userProjDir = Path.Combine(lgCtrl.BaseDirectory, "HOME");

                    // _lastUsedExportDirectory is updated by reference only when a file is
                    // accepted. An empty result means the user cancelled or picked a read-only
                    // file, and the export then ends silently.
                    string fileName = GetUserSelectedFileName(HeaderText, PathDlg.Ctrl.InitialFileName,
                        ref _lastUsedExportDirectory, userProjDir, "Path file (*.xml)|*.xml");

                    if (fileName.Length > 0)
                    {
                        // The chosen path is split and pushed back into the export control before
                        // it is shown, so the dialog displays the folder and name picked in the
                        // save dialog.
                        PathDlg.Ctrl.FilePath = Path.GetDirectoryName(fileName);
                        PathDlg.Ctrl.FileName = Path.GetFileName(fileName);

                        if (PathDlg.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            // Generate description
                            PpXmlRapidDescription xmlFileDesc = new PpXmlRapidDescription(PathDlg.Ctrl);

                            // Add Path to be exported in the description object
                            if (null != xmlFileDesc.PartDescription) // is part ?
                            {
                                // For a part, each procedure name listed in its part cycle is
                                // looked up in the task. Names with no procedure are skipped
                                // without a message.
                                for (int i = 0; i < xmlFileDesc.PartDescription.PartCycle.ProcNames.Count; i++)
                                {
                                    RsPathProcedure rsPathProc = lgTask.FindPathProcedure(xmlFileDesc.PartDescription.PartCycle.ProcNames[i]);
                                    if (null != rsPathProc)
                                        xmlFileDesc.AddPath(rsPathProc);
                                }
                            }
                            else if (null != xmlFileDesc.PathDescription) // is path ?
                            {
                                RsPathProcedure rsPathProc = lgTask.FindPathProcedure(xmlFileDesc.PathDescription.PathName);
                                if (null != rsPathProc)
                                    xmlFileDesc.AddPath(rsPathProc);
                            }

                            // Handle Called Procedures
                            if (null != xmlFileDesc.CalledProcedureDescriptionsA)
                            {
                                // The same matrix, built from two zero vectors, is passed for
                                // every called procedure added below.
                                Matrix4 matFromWObjUser = new Matrix4(new Vector3(), new Vector3());

                                foreach (PpProcedureDescription procDesc in xmlFileDesc.CalledProcedureDescriptionsA)
                                {
                                    RsPathProcedure rsPathProc = lgTask.FindPathProcedure(procDesc.ProcName);
                                    if (null != rsPathProc)
                                    {
                                        LgPath lgPath = new LgPath(rsPathProc);

                                        // Get generic data
                                        if (lgPath.HasValidMenuDataName() == true)
                                        {
                                            string genDataName = String.Empty;
                                            // Only setup and service paths carry a menu data name.
                                            // For any other path type genDataName stays empty and
                                            // no menu data description is attached.
                                            if (lgPath.PathType == NodeBase.ENodeType.SetupCycle)
                                                genDataName = lgPath.SetupDataName;
                                            else if (lgPath.PathType == NodeBase.ENodeType.ServiceCycle)
                                                genDataName = lgPath.ServiceDataName;

                                            if (genDataName != String.Empty)
                                            {
                                                RsGenericDataDeclaration menuData = lgTask.FindGenericDataByTypeAndName(
                                                    "menudata", genDataName);
                                                if (null != menuData)
                                                    procDesc.MenuDataDescription = new PpGenericDataDescription(menuData);
                                            }
                                        }

                                        // The called procedure is added whether or not menu data
                                        // was found. Only procedures missing from the task are
                                        // left out.
                                        xmlFileDesc.AddPath(procDesc, rsPathProc, matFromWObjUser);
                                    }
                                }
                            }

                            // And finally, save
                            PpPathFile pathFile = new PpPathFile(xmlFileDesc);
                            // Nothing is written to disk until the whole description has been
                            // assembled.
                            pathFile.Save(fileName);
                        }
                    }
                }
                else
                {
                    // This message includes the task name in its title; the message shown for
                    // exceptions below does not.
                    ArrayList ErrorMessage = new ArrayList();
                    ErrorMessage.Add(ResManager.GetString("MSG_FailedToExport"));
                    ErrorMessage.Add(ResManager.GetString("MSG_InvalidSelection"));

                    new UserMessage(lgTask.Task.Name + " " + HeaderText, ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialogs, from the description classes or from Save all end here.
                // The exception text is appended to the fixed two-line message.
                ArrayList ErrorMessage = new ArrayList();
                ErrorMessage.Add(ResManager.GetString("MSG_FailedToExport"));
                ErrorMessage.Add(ResManager.GetString("MSG_InvalidSelection"));
                ErrorMessage.Add(ex.Message);

                new UserMessage(HeaderText, ErrorMessage);
            }
        }

        #region file name dialog boxes

        /// <summary>
        /// Creates and displays a SaveFileDialog to specify output file.
        /// </summary>

        /// <returns>String representing the specified filename. Returns empty string if "Cancel" was chosen 
        /// or the file selected is read-only.</returns>

        public static string GetUserSelectedFileName(string HeaderText, string InitFileName,
            ref string lastUsedDir,
            string UserFolderPlace, string Filter)
        {
            // Builds the would-be full path from the last folder and the initial name plus ".xml".
            // If it reaches 260 characters, the name is shortened so the total is 259. Example: a
            // 270-character path gives Diff = 270 - 260 + 1 = 11, and 11 characters are cut from
            // the name. The cut assumes the folder leaves room for it; if Diff exceeds the name
            // length, Substring throws. lastUsedDir must be non-null for Path.Combine.
            string inFileAndPath = Path.Combine(lastUsedDir, InitFileName + ".xml");

            if (inFileAndPath.Length >= 260)
            {
                int Diff = inFileAndPath.Length - 260 + 1; // +1 just to be sure
                InitFileName = InitFileName.Substring(0, InitFileName.Length - Diff);
            }

            ProcessPac.Common.ShellSaveFileDialog sfd = new ProcessPac.Common.ShellSaveFileDialog();

            pvAddDirectoriesForSavedFilePath(sfd, HeaderText, lastUsedDir, UserFolderPlace, Filter);

            // The dialog is shown again only when the user declines to replace an existing
            // writable file. Cancel, a new file name, a read-only file and a confirmed replace all
            // leave the loop or the method.
            while (true)
            {
                DialogResult res = sfd.ShowDialog();
                if (res == DialogResult.Cancel)
                {
                    return "";
                }

                // A name that does not exist yet is accepted at once, without any overwrite
                // question.
                if (!File.Exists(sfd.FileName))
                {
                    break; // New file name was entered
                }

                // A read-only target ends the whole selection with an empty result rather than
                // reopening the dialog.
                if((File.GetAttributes(sfd.FileName) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    ArrayList Array = new ArrayList();
                    Array.Add(sfd.FileName + " " + ResManager.GetString("MSG_MayBeReadOnlyOrOpenByOtherApplication"));
                    Array.Add(ResManager.GetString("MSG_SelectAnotherFile"));
                    new UserMessage(HeaderText, Array);

                    return "";
                }

                res = MessageBox.Show(sfd.FileName + "  " + ResManager.GetString("MSG_AlreadyExists") + "\r\n" +
                    ResManager.GetString("MSG_DoYouWantToReplaceIt"),
                    HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    break; // File was replaced
                }
            }

            // The remembered folder is updated only for an accepted file, so cancelling keeps the
            // previous folder for the next call.
            lastUsedDir = Path.GetDirectoryName(sfd.FileName);
            return sfd.FileName;
        }

        /// <summary>
        /// Prepares an open dialog for XML path files. The initial folder is the last used import
        /// folder if it still exists; otherwise it is the station's folder when the project has
        /// been saved. The places list is the station folder, the controller folder if it exists,
        /// and the user project directory, in that order.
        /// </summary>
        public static void pvAddDirectoriesForSelectFilePath(ProcessPac.Common.ShellOpenFileDialog ofd, string title,
            string lastUsedImportDir, string controllerHomeRsDir, string filter)
        {
            ofd.Title = title;
            ofd.DefaultExt = "xml";
            ofd.SetFilter(filter);

            System.Collections.Generic.List<string> userDirectories = new System.Collections.Generic.List<string>(5);

            // Get last used directory, standard project and other directories
            string StationDir = "";
            if (Project.ActiveProject != null && Project.ActiveProject.FileInfo != null)
            {
                StationDir = Project.ActiveProject.FileInfo.DirectoryName;
            }

            // Get initial directory
            if (!String.IsNullOrEmpty(lastUsedImportDir) && Directory.Exists(lastUsedImportDir))
            {
                ofd.InitialDirectory = lastUsedImportDir;
            }
            else if (!String.IsNullOrEmpty(StationDir))
            {
                ofd.InitialDirectory = StationDir;
            }

            // Add places: 
            userDirectories.Add(StationDir);

            if (Directory.Exists(controllerHomeRsDir))
                userDirectories.Add(controllerHomeRsDir);

            userDirectories.Add(ProcessPac.Common.AppConfiguration.UserProjectDirectory);
            ofd.SetPlaces(userDirectories.ToArray());
        }

        /// <summary>
        /// Mirrors pvAddDirectoriesForSelectFilePath for a save dialog: same title, extension,
        /// filter, initial-folder choice and places order.
        /// </summary>
        public static void pvAddDirectoriesForSavedFilePath(ProcessPac.Common.ShellSaveFileDialog sfd, string title,
            string lastUsedImportDir, string controllerHomeRsDir, string filter)
        {
            sfd.Title = title;
            sfd.DefaultExt = "xml";
            sfd.SetFilter(filter);

            System.Collections.Generic.List<string> userDirectories = new System.Collections.Generic.List<string>(5);

            // Get last used directory, standard project and other directories
            string StationDir = "";
            if (Project.ActiveProject != null && Project.ActiveProject.FileInfo != null)
            {
                StationDir = Project.ActiveProject.FileInfo.DirectoryName;
            }

            // Get initial directory
            if (!String.IsNullOrEmpty(lastUsedImportDir) && Directory.Exists(lastUsedImportDir))
            {
                sfd.InitialDirectory = lastUsedImportDir;
            }
            else if (!String.IsNullOrEmpty(StationDir))
            {
                sfd.InitialDirectory = StationDir;
            }

            // Add places: 
            userDirectories.Add(StationDir);

            if (Directory.Exists(controllerHomeRsDir))
                userDirectories.Add(controllerHomeRsDir);

            userDirectories.Add(ProcessPac.Common.AppConfiguration.UserProjectDirectory);
            sfd.SetPlaces(userDirectories.ToArray());
        }

        #endregion

        /// <summary>
        /// Event handler for menu, Import Path.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void mnuImport_Part_Click(object sender, System.EventArgs e)
        {
            // Imports a part from an XML path file into the selected task. The sequence is: choose
            // a file, validate its type, version and mechanism, confirm the import dialog, check
            // templates, confirm automatic service path creation, then create data, called paths,
            // the part and its instructions. UndoInfoText stays empty until the undo step opens,
            // so the catch block knows whether the step must be closed.
            string UndoInfoText = "";
            try
            {
                m_Menu.MenuItems.Clear();

                TreeNode SelectedTreeNode = m_ActiveProcTree.SelectedNode;
                NodeBase nb = (NodeBase)SelectedTreeNode.Tag;
                LgController lgCtrl = new LgController(((ABB.Robotics.RobotStudio.Stations.Station)ABB.Robotics.RobotStudio.Project.ActiveProject).Irc5Controllers[nb.ControllerIndex]);
                LgTask lgTask = new LgTask(lgCtrl.Controller.Tasks[nb.TaskIndex]);

                // Get initial folder
                string userProjDir = Path.Combine(lgCtrl.BaseDirectory, "HOME");

                ProcessPac.Common.ShellOpenFileDialog ofd = new ProcessPac.Common.ShellOpenFileDialog();
                pvAddDirectoriesForSelectFilePath(ofd, ResManager.GetString(cMenuImportPart), _lastUsedImportDirectory, 
                        userProjDir, "Path file (*.xml)|*.xml");

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // The import folder is remembered as soon as a file is chosen, even if the
                    // file is later rejected.
                    _lastUsedImportDirectory = Path.GetDirectoryName(ofd.FileName); 

                    PpPathFile pathFile = new PpPathFile();
                    // The file is read before its type is known. The checks below decide whether
                    // its XmlRapidDescription can be used.
                    pathFile.Import(ofd.FileName); // Imports the PathFile anyway. Convert to XmlRapidDescription if correct type

                    // Get valid import version
                    string FindPartName = string.Empty;
                    PpXmlRapidDescription fileInfo;

                    // Only part files of version 1 or later are accepted; any other file type or
                    // version 0 is rejected with the invalid-file message.
                    if (pathFile.FileType == (int)PpPathFile.eFileType.Part &&
                        pathFile.XmlRapidDescription.FileVersion >= 1)
                    {
                        // The file's mechanism type must equal the task mechanism's type compared
                        // as an integer. Otherwise the import stops before any dialog is shown.
                        if (pathFile.XmlRapidDescription.MechanismType != (int)lgTask.Task.Mechanism.MechanismType)
                        {
                            ArrayList Array = new ArrayList();
                            Array.Add(ResManager.GetString("MSG_NotAbleToImport"));
                            Array.Add(ResManager.GetString("MSG_SelectedFileNotAValidFile"));

                            new UserMessage(lgTask.Task.Name + " " + ResManager.GetString(cMenuImportPart), Array);
                            return;
                        }

                        if (nb.NodeType == NodeBase.ENodeType.PartCycle)
                        {
                            // When a part cycle is selected, its text is kept as FindPartName for
                            // pvCreatePart, and its parent becomes the node the part is created
                            // under.
                            FindPartName = SelectedTreeNode.Text;
                            SelectedTreeNode = SelectedTreeNode.Parent; // part are under the service cycle
                        }
                    }
                    else
                    {
                        ArrayList Array = new ArrayList();
                        Array.Add(ResManager.GetString("MSG_NotAbleToImport"));
                        Array.Add(ResManager.GetString("MSG_SelectedFileNotAValidFile"));

                        new UserMessage(lgTask.Task.Name + " " + ResManager.GetString(cMenuImportPart), Array);
                        return;
                    }

                    fileInfo = pathFile.XmlRapidDescription;

                    // Get filename and other import settings
                    string InitFileName = "";
                    FormImportPath PathDlg = new FormImportPath(ResManager.GetString(cMenuImportPart));
                    // UpdateControl fills the import dialog from the task, the file description
                    // and the file's RAPID names. If it returns false, the file is reported as
                    // invalid.
                    if (PathDlg.UpdateControl(lgTask, fileInfo, NodeBase.ENodeType.PartCycle, pathFile.RapidNames, out InitFileName))
                    {
                        if (PathDlg.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            // Check, all templates present?
                            ArrayList Array = new ArrayList();
                            // The list starts with the heading lines and is passed to
                            // AllTemplatesPresent, so anything it adds follows them. The blank and
                            // closing lines are appended only when the check fails.
                            Array.Add(ResManager.GetString("MSG_NotAbleToImport"));
                            Array.Add(ResManager.GetString("MSG_FollowingTemplatesAreMissing"));
                            Array.Add(" ");

                            if (false == fileInfo.AllTemplatesPresent(lgTask.Task, Array))
                            {
                                Array.Add(" ");
                                Array.Add(ResManager.GetString("MSG_AddMissingTemplatesAndTryToImportAgain"));

                                new UserMessage(lgTask.Task.Name + " " + ResManager.GetString(cMenuImportPath), Array);
                                // Returning here happens before the undo step opens, so nothing
                                // has to be closed and no station data has been created.
                                return;
                            }

                            // At least one service cycle element is needed to add the paths into the service cycle
                            ArrayList Array1 = new ArrayList();
                            Array1.Add(ResManager.GetString("MSG_PathWillBeCreatedAutomatically"));
                            Array1.Add(ResManager.GetString("MSG_AndAddToServiceNode"));

                            Array1.Add(" ");
                            // ServicePathsToCreate returns true when service paths will be created
                            // automatically. Only then is the user asked to confirm, with the list
                            // joined one entry per line.
                            if (true == fileInfo.ServicePathsToCreate(lgTask.Task, Array1))
                            {
                                Array1.Add(" ");
                                Array1.Add(ResManager.GetString("MSG_PressCancelToAbortImport"));

                                string Message = string.Empty;
                                for (int i = 0; i < Array1.Count; i++)
                                {
                                    Message += Array1[i].ToString() + "\r\n";
                                }

                                if (MessageBox.Show(Message, InterfaceHelper.TextApplicationName + " " + lgTask.Task.Name,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                {
                                    // Cancel aborts before any station change and before the undo
                                    // step opens.
                                    return; // Abort import
                                }
                            }

                            // Do import
                            int NoOfErrors = 0;

                            // The undo text uses the part name chosen in the dialog, not the name
                            // stored in the file.
                            UndoInfoText = lgTask.Task.Name + " " + ResManager.GetString(cMenuImportPart) + ": " + PathDlg.PartName;
                            UndoStepStart(UndoInfoText);

                            // Update PartData name from file dialog
                            if (PathDlg.IncludePartData && fileInfo.PartDescription.PartDataDescription != null)
                            {
                                // The file's part data name is replaced in pathFile.RapidNames by
                                // the name chosen in the dialog. This happens before any data is
                                // created, so every later call that takes pathFile.RapidNames gets
                                // the updated list.
                                pathFile.RapidNames.UpdateRapidList(fileInfo.PartDescription.PartDataDescription.DataName,
                                    PathDlg.PartDataDescription.DataName);
                            }

                            // First generic data
                            if (fileInfo.GenericDataDescriptions != null)
                            {
                                GenericData.CreateGenericData cGenData = new GenericData.CreateGenericData(lgTask.Task);
                                // Part data
                                if (PathDlg.IncludePartData && fileInfo.PartDescription.AdvPartDataDescription != null)
                                {
                                    // The advanced part data is created only when the user
                                    // included part data and the file holds it, with the last
                                    // argument fixed to false.
                                    cGenData.CreateNew(fileInfo.PartDescription.AdvPartDataDescription, false, pathFile.RapidNames, false);
                                }

                                // Others
                                for (int i = 0; i < fileInfo.GenericDataDescriptions.List.Count; i++)
                                {
                                    // The dialog's create-new choice applies to all other data
                                    // types. The type is compared in lower case, so an entry typed
                                    // "MenuData" or "PartData" is also always reused.
                                    bool CreateNew = PathDlg.CreateNewProgramData;
                                    if (fileInfo.GenericDataDescriptions.List[i].DataType.ToLower() == "menudata")
                                        CreateNew = false; // Always reuse existing menu data
                                    if (fileInfo.GenericDataDescriptions.List[i].DataType.ToLower() == "partdata")
                                        CreateNew = false; // Always reuse existing part data

                                    cGenData.CreateNew(fileInfo.GenericDataDescriptions.List[i], false, pathFile.RapidNames, CreateNew);
                                }
                            }

                            // Create called paths B
                            if (null != fileInfo.CalledProcedureDescriptionsB)
                            {
                                // Called procedures of list B are created before those of list A.
                                // Each one must be a complete path whose name IsValidPathName
                                // accepts for its module; any other entry is skipped.
                                foreach (PpProcedureDescription procDesc in fileInfo.CalledProcedureDescriptionsB)
                                {
                                    if (true == procDesc.IsCompletePath && 
                                        lgTask.IsValidPathName(String.Empty, procDesc.ProcName, procDesc.ModuleName))
                                    {
                                        // The target is the task's service cycles node unless the
                                        // description says setup cycle. If the chosen group node
                                        // is not found, the procedure is skipped.
                                        TreeNode CorrectMainTreeViewNode = MainTreeViewNode(nb.ControllerIndex, nb.TaskIndex,
                                            NodeBase.ENodeType.ServiceCycles);

                                        if (NodeBase.ENodeType.SetupCycle == procDesc.PathType)
                                        {
                                            CorrectMainTreeViewNode = MainTreeViewNode(nb.ControllerIndex, nb.TaskIndex,
                                                NodeBase.ENodeType.SetupCycles);
                                        }

                                        if (null != CorrectMainTreeViewNode)
                                        {
                                            Matrix4 matFromWObjUser = new Matrix4(new Vector3(), new Vector3());

                                            pvCreateSetupOrServicePathFromMenuData(CorrectMainTreeViewNode, procDesc.ProcName,
                                                procDesc.ModuleName, procDesc.MenuDataDescription, procDesc.HasMenuDataDescription,
                                                procDesc.PathType);

                                            // Create instructions in called procedure
                                            RsPathProcedure rsPathProc = lgTask.FindPathProcedure(procDesc.ProcName);
                                            // The guard reads ProcedureDescriptions[0], so the
                                            // file must describe at least one procedure. The
                                            // instructions themselves come from procDesc, with
                                            // empty tool and work object names and the zero
                                            // matrix.
                                            if (fileInfo.ProcedureDescriptions[0].InstructionList.Count > 0
                                                && null != rsPathProc)
                                            {
                                                LgPath lgPath = new LgPath(rsPathProc);
                                                lgPath.AddInstructionsFromPathFile(procDesc, string.Empty, string.Empty,
                                                    matFromWObjUser, pathFile.RapidNames, null, ref NoOfErrors,
                                                    PathDlg.CreateNewProgramData, PathDlg.RestoreConfigSetting);
                                            }
                                        }
                                    }
                                }
                            }

                            // Create called paths A
                            if (null != fileInfo.CalledProcedureDescriptionsA)
                            {
                                // List A goes through the same creation steps as list B, after B
                                // has been fully processed.
                                foreach (PpProcedureDescription procDesc in fileInfo.CalledProcedureDescriptionsA)
                                {
                                    if (true == procDesc.IsCompletePath && 
                                        lgTask.IsValidPathName(String.Empty, procDesc.ProcName, procDesc.ModuleName))
                                    {
                                        TreeNode CorrectMainTreeViewNode = MainTreeViewNode(nb.ControllerIndex, nb.TaskIndex,
                                            NodeBase.ENodeType.ServiceCycles);

                                        if (NodeBase.ENodeType.SetupCycle == procDesc.PathType)
                                        {
                                            CorrectMainTreeViewNode = MainTreeViewNode(nb.ControllerIndex, nb.TaskIndex,
                                                NodeBase.ENodeType.SetupCycles);
                                        }

                                        if (null != CorrectMainTreeViewNode)
                                        {
                                            Matrix4 matFromWObjUser = new Matrix4(new Vector3(), new Vector3());

                                            pvCreateSetupOrServicePathFromMenuData(CorrectMainTreeViewNode, procDesc.ProcName,
                                                procDesc.ModuleName, procDesc.MenuDataDescription, procDesc.HasMenuDataDescription,
                                                procDesc.PathType);

                                            // Create instructions in called procedure
                                            RsPathProcedure rsPathProc = lgTask.FindPathProcedure(procDesc.ProcName);
                                            if (fileInfo.ProcedureDescriptions[0].InstructionList.Count > 0
                                                && null != rsPathProc)
                                            {
                                                LgPath lgPath = new LgPath(rsPathProc);
                                                lgPath.AddInstructionsFromPathFile(procDesc, string.Empty, string.Empty,
                                                    matFromWObjUser, pathFile.RapidNames, null, ref NoOfErrors,
                                                    PathDlg.CreateNewProgramData, PathDlg.RestoreConfigSetting);
                                            }
                                        }
                                    }
                                }
                            }

                            // Create new part
                            TreeNode NewSelectedTreeNode = pvCreatePart(SelectedTreeNode, FindPartName, PathDlg.PartName,
                                fileInfo.PartDescription.PathBeforeName, PathDlg.PathList, fileInfo.PartDescription.PathAfterName,
                                PathDlg.ModuleName, PathDlg.PartDataDescription, PathDlg.IncludePartData, null);

                            // Create instructions in added procedures
                            if (NewSelectedTreeNode != null)
                            {
                                // pvCreatePart returns the new part node, whose children name the
                                // part's procedures; a null result skips instruction creation and
                                // leaves the selection as it is. The child at position i receives
                                // ProcedureDescriptions[i]: the second child, for example, gets
                                // the file's second procedure description.
                                for (int i = 0; i < NewSelectedTreeNode.Nodes.Count; i++)
                                {
                                    RsPathProcedure rsPathProc = lgTask.FindPathProcedure(NewSelectedTreeNode.Nodes[i].Text);
                                    // Instructions are added only to procedures that are still
                                    // empty, so a procedure that already has instructions, such as
                                    // an existing one reused by the part, is left unchanged.
                                    if (fileInfo.ProcedureDescriptions[0].InstructionList.Count > 0 &&
                                        null != rsPathProc &&
                                        0 == rsPathProc.Instructions.Count)
                                    {
                                        LgPath lgPath = new LgPath(rsPathProc);
                                        // Unlike the called paths, the part's procedures get the
                                        // tool, work object and reference chosen in the import
                                        // dialog.
                                        lgPath.AddInstructionsFromPathFile(fileInfo.ProcedureDescriptions[i],
                                            PathDlg.ToolName, PathDlg.WorkObjectName, PathDlg.Reference, pathFile.RapidNames,
                                            null, ref NoOfErrors, PathDlg.CreateNewProgramData, PathDlg.RestoreConfigSetting);
                                    }
                                }

                                m_ActiveProcTree.SelectedNode = NewSelectedTreeNode;
                            }

                            // The undo step closes only on this path; the earlier returns all
                            // happen before it opens.
                            UndoStepEnd(UndoInfoText, false);
                        }
                    }
                    else
                    {
                        ArrayList Array = new ArrayList();
                        Array.Add(ResManager.GetString("MSG_NotAbleToImport"));
                        Array.Add(ResManager.GetString("MSG_SelectedFileNotAValidFile"));

                        new UserMessage(lgTask.Task.Name + " " + ResManager.GetString(cMenuImportPart), Array);
                    }
                }
            }
            catch (Exception ex)
            {
                // A non-empty UndoInfoText means UndoStepStart has run, so the step is closed
                // before the error is shown. Changes made up to the failure stay inside that step.
                if (UndoInfoText != "")
                    UndoStepEnd(UndoInfoText, false);

                ArrayList ErrorMessage = new ArrayList();
                ErrorMessage.Add(ResManager.GetString("MSG_NotAbleToImport"));
                ErrorMessage.Add(ResManager.GetString("MSG_SelectedFileNotAValidFile"));
                ErrorMessage.Add(ex.Message);

                new UserMessage(ResManager.GetString(cMenuImportPart), ErrorMessage);
            }
        }
    }
}
