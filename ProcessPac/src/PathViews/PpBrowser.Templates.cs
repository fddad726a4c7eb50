/*
 * Builds the template branches of the browser tree for one controller task and drives the
 * calibration setup editor. Process and search templates come from XML files picked in a
 * multi-select shell dialog. Each import batch runs inside one undo step, with a progress bar
 * shown and the tab control disabled, and then the tree branch is extended or rebuilt. Geometry,
 * tool and search template leaves carry NodeBase tags holding the controller, task and path view
 * list indices. For calibration, the current view is saved in m_gcOriginal before the editor opens
 * and is restored before each screenshot; when the user presses Create, the calibration path nodes
 * are added under the calibration node and the calibration list structure is saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Text;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.Math;

using ProcessPac;
using ProcessPac.Common;
using ProcessPac.GenericData;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.TreeViewNodeData;
using ProcessPac.CreateUserControls;
using ProcessPac.CreateForms;
using ProcessPac.InstTemplates;
using ProcessPac.Calibration.Data;
using ProcessPac.Calibration;
using ProcessPac.PpSettingCtrl;

namespace ProcessPac.PathViews
{
    public partial class PpBrowser : UserControl
    {
        /// <summary>
        /// Lets the user pick one or more process template XML files and imports each one into the
        /// task that owns the Templates node, replacing any child node with the same name. The
        /// Templates node's Tag must be a NodeBase; its controller and task indices select the task
        /// in the active station.
        /// </summary>
        private void pvImportProcessPacProcess(TreeNode Templates)
        {
            NodeBase nb = (NodeBase)Templates.Tag;
            // The direct cast throws if the active project is not a Station, and the node's
            // indices must still match the station's controller and task lists.
            RsTask Task = ((Station)Project.ActiveProject).Irc5Controllers[nb.ControllerIndex].Tasks[nb.TaskIndex];
            ObjectLogic.LgTask lgTask = new ObjectLogic.LgTask(Task);

            ShellOpenFileDialog sof = new ShellOpenFileDialog();
            sof.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM");
            sof.InitialDirectory = AppSettings.cProcTemplateDirectory;
            sof.DefaultExt = "xml";
            sof.SetFilter("ProcessTemplate (*.xml)|*.xml");
            sof.MultiSelect = true;

            ObjectLogic.LgController lgController = new ObjectLogic.LgController((RsIrc5Controller)lgTask.Task.Parent);
            // Shortcut places offered in the dialog, in order: the global template directory, the
            // controller's ProcessTemplates directory only when it exists, then the user project
            // directory.
            List<string> lPlaces = new List<string>(5);
            lPlaces.Add(AppSettings.cProcTemplateDirectory);

            string procTmpltDir = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ProcessTemplates");
            if (Directory.Exists(procTmpltDir))
                lPlaces.Add(procTmpltDir);

            lPlaces.Add(AppConfiguration.UserProjectDirectory);
            sof.SetPlaces(lPlaces.ToArray());
            if (sof.ShowDialog() == DialogResult.OK)
            {
                string[] fileNames = sof.FileNames.ToArray<string>();
                // The undo label names the task, the action and every selected file: for task T1
                // with files a.xml and b.xml it reads "T1 <action>, a, b".
                string undoStepStr = lgTask.Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM");
                for (int i = 0; i < fileNames.Length; i++)
                {
                    undoStepStr += ", " + Path.GetFileNameWithoutExtension(fileNames[i]);
                }

                // UndoStepStart here is paired with UndoStepEnd in the finally block, so the whole
                // batch of files becomes a single undo step.
                UndoStepStart(undoStepStr);
                GraphicHelper.StartProgressBar();
                try
                {
                    // The tabs are disabled while importing so the tree cannot be edited partway
                    // through the batch. They are re-enabled after the undo step closes, even when an
                    // import throws.
                    this.tabContrl.Enabled = false;
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        // Each file is parsed into ArcProcessProperties. An empty Name skips the
                        // file and writes an error to the output log, and the loop moves on to the
                        // next file.
                        ArcProcessProperties apProc = new ArcProcessProperties(fileNames[i]);
                        if (apProc.Name != string.Empty)
                        {
                            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileNames[i]);
                            // The file name takes precedence over the name stored inside the file,
                            // so a template saved as Weld2.xml with the internal name Weld1 is
                            // imported and shown as Weld2.
                            if (apProc.Name != fileNameWithoutExt)
                            {
                                apProc.Name = fileNameWithoutExt;
                            }

                            TreeNode tn = null;
                            // Removes only the first child whose text equals the name, so a
                            // re-import replaces the old node instead of adding a duplicate. The
                            // removal happens before the import runs, whatever the import then
                            // returns.
                            for (int j = 0; j < Templates.Nodes.Count; j++)
                            {
                                tn = Templates.Nodes[j];
                                if (tn.Text == apProc.Name)
                                {
                                    Templates.Nodes.Remove(tn);
                                    break;
                                }
                            }

                            // A null result means nothing was imported for this file, so neither a
                            // tree node nor an information log entry is added.
                            Process process = lgTask.ImportPpProcessTemplateFile(apProc);
                            if (process != null)
                            {
                                pvAddProcessTemplateNode(Templates, nb.ControllerIndex, nb.TaskIndex, nb.PathViewListIndex, process);
                                MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportedProcess") + ":", apProc.Name);
                            }
                        }
                        else
                        {
                            MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROC_TMPL_FORM"), "Name in the file is empty.");
                        }
                    }
                }
                finally
                {
                    // Running in finally, the undo end and the progress bar stop happen even when
                    // an import throws partway through the batch.
                    UndoStepEnd(undoStepStr, false);
                    GraphicHelper.StopProgressBar();
                    this.tabContrl.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Adds a process template to the browser tree.
        /// </summary>
        /// <param name="processTemplatesNode">The root node where the process template should be added.</param>
        /// <param name="ContrIndex">Controller index.</param>
        /// <param name="TaskIndex">Task index.</param>
        /// <param name="PathViewListIndex">The path view list index.</param>
        /// <param name="Process">The process template.</param>
        private void pvAddProcessTemplateNode(TreeNode processTemplatesNode, int ContrIndex, int TaskIndex, int PathViewListIndex, Process Process)
        {
            RsTask Task = ((Station)Project.ActiveProject).Irc5Controllers[ContrIndex].Tasks[TaskIndex];
            // SetRsProcessDefinitionsToPrivate is applied against the owning task before the node
            // is built, so every process added as a template node has gone through this call.
            Process.SetRsProcessDefinitionsToPrivate(Task);

            NodeProcess np = new NodeProcess(ContrIndex, TaskIndex, PathViewListIndex, Process);
            // Label editing is off, so template nodes cannot be renamed in the tree. The import
            // replacement logic matches on node text.
            np.AllowLabelEdit = false;

            // The same image index is used for the normal and selected states.
            TreeNode tn = new TreeNode(np.NodeText, np.ImageIndex, np.ImageIndex);
            tn.Tag = np;

            processTemplatesNode.Nodes.Add(tn);
        }

        /// <summary>
        /// Appends six fixed geometry template leaves in the order Circle, Rectangle, Slot,
        /// Hexagon, Free form, then the localized path-from-edges entry. Existing children are not
        /// cleared, so calling it twice on the same node adds the set twice. All six share node
        /// type and indices and differ only in NodeText.
        /// </summary>
        private void AddGeometryTemplates(TreeNode weldTemplatesNode, int ContrIndex, int TaskIndex, int PathViewListIndex)
        {
            NodeBase nb = new NodeBase(NodeBase.ENodeType.GeometryTemplate, ContrIndex, TaskIndex, PathViewListIndex);
            nb.NodeText = "Circle";
            nb.AllowLabelEdit = false;
            TreeNode tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
            tn.Tag = nb;
            weldTemplatesNode.Nodes.Add(tn);

            nb = new NodeBase(NodeBase.ENodeType.GeometryTemplate, ContrIndex, TaskIndex, PathViewListIndex);
            nb.NodeText = "Rectangle";
            nb.AllowLabelEdit = false;
            tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
            tn.Tag = nb;
            weldTemplatesNode.Nodes.Add(tn);

            nb = new NodeBase(NodeBase.ENodeType.GeometryTemplate, ContrIndex, TaskIndex, PathViewListIndex);
            nb.NodeText = "Slot";
            nb.AllowLabelEdit = false;
            tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
            tn.Tag = nb;
            weldTemplatesNode.Nodes.Add(tn);

            nb = new NodeBase(NodeBase.ENodeType.GeometryTemplate, ContrIndex, TaskIndex, PathViewListIndex);
            nb.NodeText = "Hexagon";
            nb.AllowLabelEdit = false;
            tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
            tn.Tag = nb;
            weldTemplatesNode.Nodes.Add(tn);

            nb = new NodeBase(NodeBase.ENodeType.GeometryTemplate, ContrIndex, TaskIndex, PathViewListIndex);
            nb.NodeText = "Free form";
            nb.AllowLabelEdit = false;
            tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
            tn.Tag = nb;
            weldTemplatesNode.Nodes.Add(tn);

            nb = new NodeBase(NodeBase.ENodeType.GeometryTemplate, ContrIndex, TaskIndex, PathViewListIndex);
            // The last entry's text comes from the resources and follows the UI language, while
            // the first five are fixed English strings.
            nb.NodeText = ResManager.GetString("WeldTemp_PathFromEdges");
            nb.AllowLabelEdit = false;
            tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
            tn.Tag = nb;
            weldTemplatesNode.Nodes.Add(tn);
        }

        /// <summary>
        /// Imports a search sequence template
        /// </summary>
        /// <param name="Templates"></param>
        private void pvImportSearchTemplates(TreeNode Templates)
        {
            // As with the process import, the Templates node's Tag must be a NodeBase whose
            // indices select the task in the active station.
            NodeBase nb = (NodeBase)Templates.Tag;
            RsTask Task = ((Station)Project.ActiveProject).Irc5Controllers[nb.ControllerIndex].Tasks[nb.TaskIndex];
            ObjectLogic.LgTask lgTask = new ObjectLogic.LgTask(Task);

            ObjectLogic.LgController lgController = new ObjectLogic.LgController((RsIrc5Controller)Task.Parent);

            ShellOpenFileDialog sof = new ShellOpenFileDialog();
            sof.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_SEARCH_TMPL_FORM");
            // The initial directory stays empty unless a project with file info is open. The same
            // value is then passed as the first dialog place.
            string initialDir = "";
            if (Project.ActiveProject != null && Project.ActiveProject.FileInfo != null)
                initialDir = AppSettings.cSearchTemplateDirectory;
            sof.InitialDirectory = initialDir;
            sof.DefaultExt = "xml";
            sof.SetFilter("SearchDefinitions (*.xml)|*.xml");
            sof.MultiSelect = true;

            List<string> lPlaces = new List<string>(5);
            lPlaces.Add(initialDir);
            string processDefDir = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "SearchTemplates");
            if (Directory.Exists(processDefDir))
                lPlaces.Add(processDefDir);

            lPlaces.Add(AppConfiguration.UserProjectDirectory);
            sof.SetPlaces(lPlaces.ToArray());

            if (sof.ShowDialog() == DialogResult.OK)
            {
                string[] fileNames = sof.FileNames.ToArray<string>();
                // Unlike the process import, this undo label holds only the task name and the
                // action, without the file names.
                string undoStepStr = lgTask.Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_SEARCH_TMPL_FORM");

                UndoStepStart(undoStepStr);
                GraphicHelper.StartProgressBar();
                this.tabContrl.Enabled = false;

                for (int i = 0; i < fileNames.Length; i++)
                {
                    // Files are imported in selection order. A file whose import returns false is
                    // skipped without a log entry, and the loop continues.
                    if (lgTask.ImportRsProcessDefinitions(fileNames[i], true))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Information, undoStepStr, Path.GetFileNameWithoutExtension(fileNames[i]));
                    }
                }

                // The branch is rebuilt from all of the task's process definitions, not only the
                // new ones, because pvAddSearchTemplatesNodes clears the node before filling it.
                pvAddSearchTemplatesNodes(Templates, nb.ControllerIndex, nb.TaskIndex, nb.PathViewListIndex);
                // EnsureVisible expands the Templates node and scrolls the tree so that each
                // rebuilt sequence node can be seen.
                for (int i = 0; i < Templates.Nodes.Count; i++)
                    Templates.Nodes[i].EnsureVisible();

                UndoStepEnd(undoStepStr, false);
                GraphicHelper.StopProgressBar();
                this.tabContrl.Enabled = true;
            }
        }

    /// <summary>
    /// 创建标定点位的设定控件
    /// </summary>
        public void ShowSettingCtrl_CreateCalibration()
        {
            //保存原始视图
            GraphicControl gc = PpHelper.GetMainGraphicControl();
            // Without a main graphic control, the editor is not opened.
            if (gc == null)
                return;
            // A fresh GraphicControl keeps a copy of the current view settings. SreenShotForCalib
            // copies them back before every capture, so this copy must exist before the capture
            // button can be used.
            m_gcOriginal = new GraphicControl();
            GraphicControl.CopySettings(gc, this.m_gcOriginal);
          
            
            // Precondition: the active tree's selected node carries a NodeBase tag, and its
            // indices pick the task.
            NodeBase nb = m_ActiveProcTree.SelectedNode.Tag as NodeBase;
            RsTask Task = (Project.ActiveProject as Station).Irc5Controllers[nb.ControllerIndex].Tasks[nb.TaskIndex];
            ObjectLogic.LgTask lgTask = new ObjectLogic.LgTask(Task);

            // GetCalibrationListNode returns null when the task branch has no calibration list
            // node, and that value is passed on to the editor.
            TreeNode tn = GetCalibrationListNode(lgTask.ControllerIndex, lgTask.TaskIndex);
            CreateCalibEditor createCalibEditor = new CreateCalibEditor(lgTask, tn);
            // Create finishes the editor, capture takes a view screenshot, and a part selection
            // stores the part name in _selectedPart. The Create and capture handlers are detached
            // again in CreateCalibEditorDispose.
            createCalibEditor._btnCreate.Click += new EventHandler(CreateCalibEditorDispose);
            createCalibEditor.button_capture.Click += new EventHandler(SreenShotForCalib);
            createCalibEditor.comboBox_part.SelectedIndexChanged += new EventHandler(UpdateSelectedPart);

            createCalibEditor.UpdateControls();               
            ToolControlServices.ShowToolControl(createCalibEditor, null, null);
        }

        /// <summary>
        /// Wraps _trCalibProc. The overload that takes a CalibrationInfo stores the calibration
        /// node it creates here.
        /// </summary>
        public TreeNode TnCalibProc
        {
            get { return _trCalibProc; }
            set { _trCalibProc = value; }
        }

        /// <summary>
        /// 创建标定点位的设定控件
        /// </summary>
        public void ShowSettingCtrl_CreateCalibration(CalibrationInfo cal,string CalibName)
        {
            //保存原始视图
            GraphicControl gc = PpHelper.GetMainGraphicControl();
            if (gc == null)
                return;
            // Saves the current view exactly as the parameterless overload does, so a later
            // capture restores this state.
            m_gcOriginal = new GraphicControl();
            GraphicControl.CopySettings(gc, this.m_gcOriginal);
            
            NodeBase nb = m_ActiveProcTree.SelectedNode.Tag as NodeBase;
            RsTask Task = (Project.ActiveProject as Station).Irc5Controllers[nb.ControllerIndex].Tasks[nb.TaskIndex];
            ObjectLogic.LgTask lgTask = new ObjectLogic.LgTask(Task);
            TreeNode tn = GetCalibrationListNode(lgTask.ControllerIndex, lgTask.TaskIndex);
            // This editor instance is only used to build the calibration node from cal and
            // CalibName; this overload never shows it.
            CreateCalibEditor createCalibEditor = new CreateCalibEditor();
            #region 创建标定树           
            TnCalibProc = createCalibEditor.creatCalibNode(cal, CalibName, lgTask,tn);
            TreeNode treeNode = TnCalibProc;
            // CalibTargetsNum records how many target infos cal holds; for example, 8 entries give
            // 8.
            lgTask.CalibTargetsNum = cal.AllTargetInfos.Count;
        
            // The new calibration node goes under the task's calibration list node, which is also
            // kept in trCalibrations and later in trCalibration.
            trCalibrations = tn;
            trCalibrations.Nodes.Add(treeNode);
            #endregion
            // Only a node tagged NodeCalibration goes on to these steps, in order: save the list
            // structure, create the service path, open the selected node, run the air instruction
            // step, and refresh the target views.
            if (treeNode.Tag is NodeCalibration)
            {
                // The save runs after the node was added to the list, so the saved structure
                // already includes the new calibration.
                lgTask.SaveMachiningDataStructure(trCalibrations);
                    CreateServicePath(CalibName);

                    pvOpenSelectedNode();
                    // The air instruction control is registered with the path view before
                    // OnFinished(cal) runs on it, and the target data views are refreshed
                    // afterwards.
                    ucCreateAirInst uc = new ucCreateAirInst();
                    m_PathView.pvSetOpenUC(uc);
                    uc.OnFinished(cal);

                    m_PathView.pvUpdateTargetDataViews();
                    trCalibration = trCalibrations;
            }
        }
        /// <summary>
        /// 修改下拉列表选择项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateSelectedPart(object sender, EventArgs e)
        {
            // Expects the sender to be a ComboBox with a selected item, and keeps that item's
            // ToString text as the selected part.
            var cb = sender as ComboBox;
            _selectedPart = cb.SelectedItem.ToString();
        }

        //截取视图
        private void SreenShotForCalib(object sender, EventArgs e)
        {
            GraphicControl gc = PpHelper.GetMainGraphicControl();
            if (gc == null)
                return;
            // Restores the view saved when the editor was opened, so every capture starts from the
            // same view settings wherever the user has moved the view since.
            GraphicControl.CopySettings(this.m_gcOriginal,gc);
            var bt = sender as Button;
            TreeNode nj = null;
            CreateCalibEditor cl = null;
            if (bt != null)
            {
                // The capture button sits two container levels below the CreateCalibEditor, which
                // supplies the calibration node to capture.
                cl = bt.Parent.Parent as CreateCalibEditor;
                nj = cl.TnCalibProc;
            }
      
            if (nj != null&&cl!=null)
            {
                // After the capture, the node is written back to the editor, and the editor's
                // picture is updated from strPictureCalibPtsName.
                startUpCalibScreenShot(nj);
                cl.TnCalibProc = nj;
                cl.updatePic(strPictureCalibPtsName);
            }

        }

        /// <summary>
        /// 创建完成标定点位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateCalibEditorDispose(object sender, EventArgs e)
        {
            var bt = sender as Button;
            TreeNode tg = null;
            if (bt != null)
            {
                var createCalibEditor = bt.Parent.Parent as CreateCalibEditor;
                if (createCalibEditor != null)
                {
                    // Removing the handler with a new delegate works because delegates for the
                    // same method and target compare equal, so the handlers attached when the
                    // editor was shown are detached here.
                    createCalibEditor._btnCreate.Click -= new EventHandler(CreateCalibEditorDispose);
                    createCalibEditor.button_capture.Click -= new EventHandler(SreenShotForCalib);
                }
                 // The calibration node to extend is carried in the Create button's Tag.
                 tg = bt.Tag as TreeNode;
            }
            // The tool control is closed first, whether or not a node was found in the Tag.
            ToolControlServices.CloseActiveToolControl();
            if (tg!= null)
            {
                AddCalibPath2SetupPathTreeNode(tg);
            }
           
        }

        /// <summary>
        /// 添加生成路径到树目录
        /// </summary>
        /// <param name="tg"></param>
        private void AddCalibPath2SetupPathTreeNode(TreeNode tg)
        {
            NodeCalibration ncs = tg.Tag as NodeCalibration;
            // Nodes whose tag is not a NodeCalibration are left unchanged.
            if (ncs == null) return;
            else
            {
                NodeBase.ENodeType type = NodeBase.ENodeType.CalibPath;
                LgTask lgTask3 = NodeBase.GetLgTask(ncs);
                // Each calibration procedure becomes a CalibPath child in the order
                // LgCalibrationProcs holds them, and its path takes the task's path color.
                foreach (LgPath p in ncs.LgCalibrationProcs)
                {
                    RsPathProcedure path = p.Path;
                    NodePath np = new NodePath(type, ncs.ControllerIndex, ncs.TaskIndex, lgTask3.PathViewListIndex, path);
                    TreeNode tnPath = new TreeNode(np.NodeText);
                    bool imagesInStationFolder = true;
                    // UpdateTreeNode fills the node's text and images, with images taken from the
                    // station folder.
                    np.UpdateTreeNode(tnPath, imagesInStationFolder);
                    tnPath.Tag = np;
                    tg.Nodes.Add(tnPath);
                    p.Color = lgTask3.PathColor;

                }
                // Saved from the calibration list only after all path nodes are added, so the
                // saved structure holds the complete list.
                lgTask3.SaveMachiningDataStructure(tg.Parent);
            }
         


        }
        /// <summary>
        /// Returns the first child of the task's branch whose tag is a NodeCalibrationList, or null
        /// if there is none. The branch is found only through m_ActiveProcTree.Nodes[taskIndex], so
        /// the top-level order of the active tree must follow task order; controllerIndex is not
        /// used.
        /// </summary>
        public TreeNode GetCalibrationListNode(int controllerIndex, int taskIndex)
        {
            foreach (TreeNode node in m_ActiveProcTree.Nodes[taskIndex].Nodes)
            {
                NodeBase nb = node.Tag as NodeBase;
                if (nb is NodeCalibrationList)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the default search templates.
        /// </summary>
        /// <param name="LgTask"></param>
        /// <returns></returns>
        private bool pvLoadDefaultSearchTemplates(LgTask LgTask)
        {
            // Tries each name in the default search template list as a file in the search template
            // directory. Returns true if at least one import succeeded; an empty list gives false.
            // With names A and B where only A imports, count is 1 and the result is true.
            int count = 0;
            for (int i = 0; i < AppSettings.Global.DefaultSearchTemplates.Count; i++)
            {
                string sTemplateName = AppSettings.Global.DefaultSearchTemplates[i];
                // The path is built as directory + backslash + name + ".xml", so a name "Std"
                // becomes <directory>\Std.xml.
                string fileName = AppSettings.cSearchTemplateDirectory + "\\" + sTemplateName + ".xml";

                if (LgTask.ImportRsProcessDefinitions(fileName, true))
                {
                    count++;
                    MainClass.OutputLog(LogMessageSeverity.Information,
                                        LgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportedDefaultSearchTemplate") + ":",
                                        sTemplateName);
                }
            }

            if (count > 0) return true;
            return false;
        }

        /// <summary>
        /// Loads the default navigator search templates.
        /// </summary>
        /// <param name="LgTask"></param>
        /// <returns></returns>
        private bool pvLoadDefaultNavigatorSearchTemplates(LgTask LgTask)
        {
            // Differs from pvLoadDefaultSearchTemplates in one way: a name already among the
            // task's process definitions is not imported again but still counts. The result is
            // therefore true when every default is already present.
            int count = 0;
            for (int i = 0; i < AppSettings.Global.DefaultNavigatorSearchTemplates.Count; i++)
            {
                string defTempl = AppSettings.Global.DefaultNavigatorSearchTemplates[i];
                // A definition that is already in the task counts as loaded without touching its
                // file.
                if (!LgTask.Task.ProcessDefinitions.Contains(defTempl))
                {
                    string fileName = AppSettings.cSearchTemplateDirectory + "\\" + defTempl + ".xml";

                    if (LgTask.ImportRsProcessDefinitions(fileName, true))
                    {
                        count++;
                        MainClass.OutputLog(LogMessageSeverity.Information,
                                            LgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportedDefaultSearchTemplate") + ":",
                                            defTempl);
                    }
                }
                else
                {
                    count++;
                }
            }

            if (count > 0) return true;
            return false;
        }

        /// <summary>
        /// Adds search templates to the tree.
        /// </summary>
        /// <param name="searchTemplatesNode"></param>
        /// <param name="ContrIndex"></param>
        /// <param name="TaskIndex"></param>
        /// <param name="PathViewListIndex"></param>
        private void pvAddSearchTemplatesNodes(TreeNode searchTemplatesNode, int ContrIndex, int TaskIndex, int PathViewListIndex)
        {
            // Clears the branch first, so each call rebuilds it from the task's current process
            // definitions and leaves no stale sequence nodes.
            searchTemplatesNode.Nodes.Clear();

            ObjectLogic.LgTask LgTask = new ObjectLogic.LgTask(ContrIndex, TaskIndex);
            if (LgTask.Task.ProcessDefinitions.Count > 0)
            {
                for (int i = 0; i < LgTask.Task.ProcessDefinitions.Count; i++)
                {
                    LgPpProcessDefinition lgProcessDefinition = new LgPpProcessDefinition(LgTask.Task.ProcessDefinitions[i]);
                    int SearchInstructionType = lgProcessDefinition.SearchInstructionType;
                    // Definitions whose SearchInstructionType is -1 are skipped and get no tree
                    // node.
                    if (SearchInstructionType != -1)
                    {
                        // SetToPrivate is applied only to definitions that have a search type.
                        lgProcessDefinition.SetToPrivate();

                        PpSearchSequence searchSeq = new PpSearchSequence(lgProcessDefinition.ProcessDefinition.Name, SearchInstructionType);
                        for (int j = 0; j < lgProcessDefinition.ProcessDefinition.ProcessTemplates.Count; j++)
                        {
                            RsProcessTemplate rsProcTem = lgProcessDefinition.ProcessDefinition.ProcessTemplates[j];
                            // Only the joint-motion instruction template of each process template
                            // is used. Process templates without one add nothing to the sequence.
                            RsInstructionTemplate rsInstrTemplate = rsProcTem.GetTemplate(MotionType.Joint);
                            if (rsInstrTemplate != null)
                            {
                                LgInstructionTemplate lgInstructionTemplate = new LgInstructionTemplate(rsInstrTemplate);
                                if (lgInstructionTemplate.HasArgument("Result"))
                                {
                                    // HasResultArgument follows only the first process template (j
                                    // == 0); later templates do not change it.
                                    if (j == 0) searchSeq.HasResultArgument = true;
                                    RsInstructionArgument rsArg = lgInstructionTemplate.InstructionTemplate.InstructionArguments["Result"];
                                    if (rsArg != null)
                                    {
                                        // A Result value of peSearchResult is rewritten to peDisp
                                        // on the template itself before the declaration check, so
                                        // the pose data looked up or created is peDisp.
                                        if (rsArg.Value == "peSearchResult")
                                            rsArg.Value = "peDisp";
                                        // When the task declares no pose data of that name, a copy
                                        // of the first default generic data of type pose is
                                        // created under the argument's name. If creation fails, an
                                        // error is logged and the template is still added.
                                        if (!LgTask.DataDeclared(rsArg.Value, "pose", true, true))
                                        {
                                            CreateGenericData cgd = new CreateGenericData(LgTask.Task);
                                            PpGenericDataDescription genericDataDesc = AppSettings.DefaultRapidData.GenericRapidDatas.CopyFirstGenericDataByDataType("pose");
                                            genericDataDesc.DataName = rsArg.Value;
                                            if (!cgd.CreateNew(genericDataDesc, true))
                                            {
                                                MainClass.OutputLog(LogMessageSeverity.Error, LgTask.Task.Name + "  "
                                                    + lgInstructionTemplate.InstructionTemplate.Name, ": "
                                                    + ResManager.GetString("MSG_FailedToCreateResultVariable"));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (j == 0) searchSeq.HasResultArgument = false;
                                }
                                // Each usable process template becomes one search template entry,
                                // in process template order.
                                PpSearchTemplate sTempl = new PpSearchTemplate(rsProcTem.Name, lgInstructionTemplate, MotionType.Joint, SearchInstructionType);
                                searchSeq.Templates.Add(sTempl);
                            }
                        }

                        // A sequence without any usable template produces no node.
                        if (searchSeq.Templates.Count > 0)
                        {
                            NodeBase nb2 = new NodeBase(NodeBase.ENodeType.SearchSequence, ContrIndex, TaskIndex, PathViewListIndex);
                            nb2.NodeText = searchSeq.ToString();
                            TreeNode tn2 = new TreeNode(nb2.NodeText, nb2.ImageIndex, nb2.ImageIndex);
                            tn2.Tag = nb2;

                            // One child node per search template, with its text taken from the
                            // template's ToString, under the sequence node.
                            for (int j = 0; j < searchSeq.Templates.Count; j++)
                            {
                                PpSearchTemplate searchTemplate = searchSeq.Templates[j];
                                NodeBase nb3 = new NodeBase(NodeBase.ENodeType.SearchTemplate, ContrIndex, TaskIndex, PathViewListIndex);
                                nb3.NodeText = searchTemplate.ToString();
                                TreeNode tn3 = new TreeNode(nb3.NodeText, nb3.ImageIndex, nb3.ImageIndex);
                                tn3.Tag = nb3;

                                tn2.Nodes.Add(tn3);
                            }

                            searchTemplatesNode.Nodes.Add(tn2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the search type of the move instruction behind the template's joint-motion
        /// instruction template. Returns -1 when there is no joint instruction template or when the
        /// task has no move instruction description with that name.
        /// </summary>
        private int SearchInstructionType(RsTask Task, RsProcessTemplate ProcTemplate)
        {
            ObjectLogic.LgTask lgTask = new ObjectLogic.LgTask(Task);

            RsInstructionTemplate rsInstrTemplate = ProcTemplate.GetTemplate(MotionType.Joint);
            if (rsInstrTemplate == null) return -1;

            RsMoveInstructionDescription moveInstrDesc = lgTask.GetRsMoveInstructionDescription(rsInstrTemplate.Name);
            if (moveInstrDesc == null) return -1;

            LgPpMoveInstructionDescription pmMoveInstrDesc = new LgPpMoveInstructionDescription(moveInstrDesc);
            return pmMoveInstrDesc.SearchType;
        }

        /// <summary>
        /// Adds tool templates to the tree.
        /// </summary>
        /// <param name="toolTemplatesNode"></param>
        private void AddToolTemplates(TreeNode toolTemplatesNode, int ContrIndex, int TaskIndex, int PathViewListIndex)
        {
            // Clears the branch first, then adds one leaf per tool data declared in the task,
            // named after the tool data.
            toolTemplatesNode.Nodes.Clear();

            foreach (RsToolData rstd in ((Station)Project.ActiveProject).Irc5Controllers[ContrIndex].Tasks[TaskIndex]
                .FindDataDeclarationsByType(typeof(RsToolData)))
            {
                // Only robot-held tool data becomes a tool template; any other tool data is
                // skipped.
                if (rstd.RobotHold)
                {
                    NodeBase nb = new NodeBase(NodeBase.ENodeType.ToolTemplate, ContrIndex, TaskIndex, PathViewListIndex);
                    nb.NodeText = rstd.Name;
                    TreeNode tn = new TreeNode(nb.NodeText, nb.ImageIndex, nb.ImageIndex);
                    tn.Tag = nb;

                    toolTemplatesNode.Nodes.Add(tn);
                }
            }
        }
    }
}
