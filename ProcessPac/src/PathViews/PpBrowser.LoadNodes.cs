/*
 * Builds the PpBrowser tree nodes for one robot task of the active station, and handles imports of
 * instruction descriptions, process definitions and cutting parameter tables. Each loader looks up
 * its task by controller and task index, wraps it in LgTask, and tags every TreeNode with a
 * NodeBase subclass that carries those indices so later handlers can find the task again. Several
 * loaders pass the filled parent node back to LgTask for saving once their children are attached.
 * Import handlers open a multi-select file dialog, disable the tab control while importing, wrap
 * the work in an undo step with a progress bar, and report each failed file without stopping the
 * rest. ReceiveTargetData answers a calibration-verify event by selecting the top node in each
 * tab's tree before showing the create-calibration settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.WELSAVO;
using ProcessPac.Calibration.Data;
using ProcessPac.Calibration.UI;
using ProcessPac.Common;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.ppSupport;
using ProcessPac.TreeViewNodeData;
using TreeView = System.Windows.Forms.TreeView;

namespace ProcessPac.PathViews
{
  public partial class PpBrowser : UserControl
  {
    /// <summary>
    /// Builds the root node for one task with three child branches in fixed order: part cycles,
    /// setup procedures, service procedures. The root is added to the tree view only after its
    /// children are attached.
    /// </summary>
    private void pvAddExAxesNode(
      TreeView tv,
      int ContrIndex,
      int TaskIndex,
      int PathViewListIndex)
    {
      RsTask task = (((Station) Project.ActiveProject).Irc5Controllers[ContrIndex]).Tasks[TaskIndex];
      LgTask lgTask = new LgTask(task);
      lgTask.StorePathProceduresCount();
      lgTask.ValidateGoHomepath();
      // This is a shared field, so anything recorded for a previously loaded task is discarded
      // whenever a new robot node is built.
      this._AddedPathProcedures = new Hashtable();
            NodeBase nodeBase = new NodeBase(NodeBase.ENodeType.Robot, ContrIndex, TaskIndex, PathViewListIndex);
      // Example: task "T_ROB1" with MechUnitsAsText "ROB_1" gives the label "T_ROB1 (ROB_1)".
      nodeBase.NodeText = task.Name + " (" + lgTask.MechUnitsAsText + ")";
      TreeNode node1 = new TreeNode(nodeBase.NodeText, nodeBase.ImageIndex, nodeBase.ImageIndex);
      node1.Tag = nodeBase;
      nodeBase = new NodeBase(NodeBase.ENodeType.PartCycles, ContrIndex, TaskIndex, PathViewListIndex);
      nodeBase.NodeText = ResManager.GetString("BROWSER_PART_CYCLES");
      TreeNode treeNode1 = new TreeNode(nodeBase.NodeText, nodeBase.ImageIndex, nodeBase.ImageIndex);
      treeNode1.Tag = nodeBase;
      PpPartCycles partCycles = lgTask.SavedPartCycles;
      // The part cycles branch is still added when no saved cycles exist; it just stays empty. The
      // setup and service branches always run their loaders.
      if (partCycles != null)
        this.AddPartCycles(partCycles.Cycles, treeNode1, ContrIndex, TaskIndex, PathViewListIndex);
      node1.Nodes.Add(treeNode1);
            nodeBase = new NodeBase(NodeBase.ENodeType.SetupCycles, ContrIndex, TaskIndex, PathViewListIndex);
      nodeBase.NodeText = ResManager.GetString("BROWSER_SETUP_PROCEDURES");
      TreeNode treeNode2 = new TreeNode(nodeBase.NodeText, nodeBase.ImageIndex, nodeBase.ImageIndex);
      treeNode2.Tag = nodeBase;
      this.AddSetupCycles(treeNode2, ContrIndex, TaskIndex, PathViewListIndex);
      node1.Nodes.Add(treeNode2);
            nodeBase = new NodeBase(NodeBase.ENodeType.ServiceCycles, ContrIndex, TaskIndex, PathViewListIndex);
      nodeBase.NodeText = ResManager.GetString("BROWSER_SERVICE_PROCEDURES");
      TreeNode treeNode3 = new TreeNode(nodeBase.NodeText, nodeBase.ImageIndex, nodeBase.ImageIndex);
      treeNode3.Tag = nodeBase;
      this.AddServiceCycles(treeNode3, ContrIndex, TaskIndex, PathViewListIndex);
      node1.Nodes.Add(treeNode3);
      tv.Nodes.Add(node1);
    }

    /// <summary>
    /// Loads the cutting table rule from the controller's LsCuttingParamTables directory and adds
    /// one node for it under templatesNode. Nothing is added if the directory is missing, if
    /// reading yields null, or if the data is not an LsTableRules.
    /// </summary>
    private void pvLoadCuttingTalbeRule(
      TreeNode templatesNode,
      int ControllerIndex,
      int TaskIndex,
      int PathViewListIndex,
      PpRsTaskInfo TaskInfo)
    {
      RsTask rsTask = (((Station) Project.ActiveProject).Irc5Controllers[ControllerIndex]).Tasks[TaskIndex];
      LgTask lgTask = new LgTask(rsTask);
      LgController lgController = new LgController((RsIrc5Controller)rsTask.Parent);
      LsTableRules lsTableRules = null;
      string getRsDirectoryToLoadXmlDetails = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "LsCuttingParamTables");
      if (Directory.Exists(getRsDirectoryToLoadXmlDetails))
      {
        // The file name comes from the resource strings and is joined to the directory with a
        // backslash.
        string str = getRsDirectoryToLoadXmlDetails + "\\" + ResManager.GetString("FileName_TableRuleXml");
        object Data = null;
        PpHelper.ReadXmlFile(str, typeof (LsTableRules), out Data);
        if (Data != null)
          lsTableRules = Data as LsTableRules;
      }
      if (lsTableRules == null)
        return;
      NodeBase nodeBase = new NodeCuttingTableRule(ControllerIndex, TaskIndex, PathViewListIndex, lsTableRules);
      nodeBase.NodeText = ResManager.GetString("BROWSER_CUTTING_PARAM_TABLE_RULE_TEMPLATES");
      TreeNode treeNode = new TreeNode(nodeBase.NodeText, nodeBase.ImageIndex, nodeBase.ImageIndex);
      treeNode.Tag = nodeBase;
      templatesNode.Nodes.Add(treeNode);
      // The node is attached to the tree before LgTask is handed it for saving.
      lgTask.SaveCuttingTableRule(treeNode);
    }

    /// <summary>
    /// Handles the target event from the calibration verify control by selecting the top node of
    /// every tab's tree, then opening the create-calibration settings with the event's calibration
    /// and name. Any exception, including a failed cast when a tab's first control is not a
    /// TreeView, is logged as an error rather than thrown.
    /// </summary>
    public void ReceiveTargetData(object sender, UCVerifyCalibInstruction.TargetEventArgs e)
    {
      try
      {
        CalibrationInfo calibration = new CalibrationInfo();
        CalibrationInfo calib = e.Calib;
        string calibName = e.CalibName;
        for (int index = 0; index < this.tabContrl.TabPages.Count; ++index)
        {
          TabPage tabPage = this.tabContrl.TabPages[index];
          // Each tab page holds its TreeView, if any, as its first control.
          if (tabPage.Controls.Count == 0) continue;
          // The field is overwritten on each pass, so after the loop it holds the tree of the last
          // tab that has a control, not necessarily the visible tab.
          this.m_ActiveProcTree = (TreeView) tabPage.Controls[0];
          this.m_ActiveProcTree.SelectedNode = this.m_ActiveProcTree.TopNode;
        }
        this.ShowSettingCtrl_CreateCalibration(calib, calibName);
      }
      catch (Exception ex)
      {
        MainClass.OutputLog(LogMessageSeverity.Error, "Create Calibration", ex.Message);
      }
    }

    /// <summary>
    /// Adds one node per stored calibration under CalibsNode, with child nodes for its targets and
    /// work objects. It returns silently when the task has no machining data structure or no
    /// calibration data. All loading runs inside one undo step that is closed in the finally block,
    /// even on an exception.
    /// </summary>
    private void pvLoadCalibrations(
      TreeNode CalibsNode,
      int ControllerIndex,
      int TaskIndex,
      int PathViewListIndex,
      PpRsTaskInfo TaskInfo)
    {
      RsTask rsTask = (((Station) Project.ActiveProject).Irc5Controllers[ControllerIndex]).Tasks[TaskIndex];
      LgTask lgTask = new LgTask(rsTask);
      new LgController((RsIrc5Controller)rsTask.Parent);
      PpMachiningDataStructure dataStructure = lgTask.MachiningDataStructure;
      if (dataStructure == null)
        return;
      PpCalibDatas calibDatas = dataStructure.CalibDatas;
      if (calibDatas == null)
        return;
      string undoStepName = UserMessage.GetUndoStepName(lgTask.Task.Name, "load calibration", CalibsNode.Text);
      this.UndoStepStart(undoStepName, false);
      try
      {
        foreach (PpCalibData list in calibDatas)
        {
          // A calibration is shown only if every stored target name resolves in the task. One
          // missing target skips the whole calibration with a warning, and a calibration with no
          // targets passes.
          bool flag = true;
          foreach (PpCalibTarget target in list.Targets)
          {
            if (lgTask.FindTarget(target.TargetName) == null)
            {
              flag = false;
              break;
            }
          }
          if (!flag)
          {
                        MainClass.OutputLog(LogMessageSeverity.Warning, undoStepName, list.CalibDataName + ResManager.GetString("_FAILED"));
          }
          else
          {
            NodeBase nodeBase1 = new NodeCalibration(ControllerIndex, TaskIndex, PathViewListIndex, list.ProcNames, list.CalibDataName, list.pictureName, list.partName);
            TreeNode node = new TreeNode(nodeBase1.NodeText, nodeBase1.ImageIndex, nodeBase1.ImageIndex);
            node.Tag = nodeBase1;
            foreach (PpCalibTarget target in list.Targets)
            {
              // Targets are looked up again here because the first pass only checked that they
              // exist.
              RsTarget rsTarget = lgTask.FindTarget(target.TargetName);
              if (rsTarget != null)
              {
                NodeBase nodeBase2 = new NodeCalibPoint(ControllerIndex, TaskIndex, PathViewListIndex, rsTarget, target.TargetType);
                TreeNode treeNode = new TreeNode(nodeBase2.NodeText, nodeBase2.ImageIndex, nodeBase2.ImageIndex);
                treeNode.Tag = nodeBase2;
                // UpdateTreeNode runs after the Tag is set and before the node is attached.
                nodeBase2.UpdateTreeNode(treeNode);
                node.Nodes.Add(treeNode);
              }
            }
            // This is overwritten for each added calibration, so after the loop it holds the
            // target count of the last calibration added.
            lgTask.CalibTargetsNum = list.Targets.Count;
            // Work objects that are not found are left out without a warning, unlike missing
            // targets. A stored calibration path name (calibration name, "__", work object name,
            // as the create panel names it) stands for its work object.
            foreach (string name in list.WObjNames)
            {
              // Example: "Cal1__wobj0" yields "wobj0". A name without "__" is used whole, because
              // Split then returns a single element.
              RsWorkObject rsWorkObject = lgTask.FindWorkObject(name.Split(new[] { "__" }, StringSplitOptions.None).Last());
              if (rsWorkObject != null)
              {
                NodeBase nodeBase2 = new NodeCalibWOBJ(ControllerIndex, TaskIndex, PathViewListIndex, rsWorkObject);
                TreeNode treeNode = new TreeNode(nodeBase2.NodeText, nodeBase2.ImageIndex, nodeBase2.ImageIndex);
                treeNode.Tag = nodeBase2;
                nodeBase2.UpdateTreeNode(treeNode);
                node.Nodes.Add(treeNode);
              }
            }
            CalibsNode.Nodes.Add(node);
            // Points at the parent node once any calibration is added; it is left untouched when
            // none is added.
            trCalibration = CalibsNode;
          }
        }
        // Saving runs once, after the loop, even if no calibration was added. It is skipped when
        // an exception is thrown.
        lgTask.SaveMachiningDataStructure(CalibsNode);
      }
      catch (Exception ex)
      {
        MainClass.OutputLog(LogMessageSeverity.Warning, undoStepName, ResManager.GetString("_FAILED") + ex.Message);
      }
      finally
      {
        this.UndoStepEnd(undoStepName, false);
      }
    }

    /// <summary>
    /// Fills cuttingParamTablesNode from two sources in order: the task's saved tables, then the
    /// .mod files in the controller's table directory. A table is added only if it passes
    /// VisitorValid for "GROUP" and its name has not been added yet, so a saved table wins over a
    /// file with the same name.
    /// </summary>
    private void pvLoadCuttingParamTables(
      TreeNode cuttingParamTablesNode,
      int ControllerIndex,
      int TaskIndex,
      int PathViewListIndex,
      PpRsTaskInfo TaskInfo)
    {
      RsTask rsTask = (((Station) Project.ActiveProject).Irc5Controllers[ControllerIndex]).Tasks[TaskIndex];
      LgTask lgTask = new LgTask(rsTask);
      LgController lgController = new LgController((RsIrc5Controller)rsTask.Parent);
      CuttingParamTables savedCuttingParamTables = lgTask.SavedCuttingParamTables;
      // Acts as a set of names already added, each prefixed with "###". Example: after tables A
      // and B it is "###A###B". Checking B tests whether "###A###B###" contains "###B###", which
      // it does, so B is skipped.
      string str1 = string.Empty;
      LsVisitor Visitor = new VisitorValid();
      if (savedCuttingParamTables != null && savedCuttingParamTables.tableList != null)
      {
        for (int index = 0; index < savedCuttingParamTables.tableList.Count; ++index)
        {
          CuttingParamTable table = savedCuttingParamTables.tableList[index];
          if (table.Accept("GROUP", Visitor) && !(str1 + "###").Contains("###" + table.Name + "###"))
          {
            str1 = str1 + "###" + table.Name;
            this.pvAddCuttingParamTableNode(cuttingParamTablesNode, ControllerIndex, TaskIndex, PathViewListIndex, table);
          }
        }
      }
      // When this directory is missing, only the saved tables have been added.
      string path = System.IO.Path.Combine(lgController.BaseDirectory, ResManager.GetString("DirTableModFiles"));
      if (!Directory.Exists(path))
        return;
      foreach (string file in Directory.GetFiles(path, "*.mod", SearchOption.TopDirectoryOnly))
      {
        // The "*.mod" search pattern can also match longer extensions that begin with "mod" on
        // Windows, so this exact, case-insensitive check keeps only true .mod files.
        if (System.IO.Path.GetExtension(file).ToLower() == ".mod")
        {
          CuttingParamTable table = new CuttingParamTable(lgController.BaseDirectory, file);
          if (table.Accept("GROUP", Visitor) && !(str1 + "###").Contains("###" + table.Name + "###"))
          {
            str1 = str1 + "###" + table.Name;
            this.pvAddCuttingParamTableNode(cuttingParamTablesNode, ControllerIndex, TaskIndex, PathViewListIndex, table);
          }
        }
      }
    }

    /// <summary>
    /// Appends one table node, marks it as active when its name equals _udActiveTableName, and
    /// disables label editing. The whole parent node is saved after every single add, so loading n
    /// tables saves n times.
    /// </summary>
    private void pvAddCuttingParamTableNode(
      TreeNode cuttingParamTablesNode,
      int ContrIndex,
      int TaskIndex,
      int PathViewListIndex,
      CuttingParamTable paramTable)
    {
      NodeBase nodeBase = new NodeCuttingParamTable(ContrIndex, TaskIndex, PathViewListIndex, paramTable);
      // The comparison is ordinal and case-sensitive. A null _udActiveTableName would throw here.
      if (this._udActiveTableName.Equals(paramTable.Name))
        nodeBase.NodeText = nodeBase.NodeText + "(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")";
      nodeBase.AllowLabelEdit = false;
      TreeNode treeNode = new TreeNode(nodeBase.NodeText, nodeBase.ImageIndex, nodeBase.ImageIndex);
      treeNode.Tag = nodeBase;
      cuttingParamTablesNode.Nodes.Add(treeNode);
      new LgTask((((Station) Project.ActiveProject).Irc5Controllers[ContrIndex]).Tasks[TaskIndex]).SaveCuttingParamTables(cuttingParamTablesNode);
    }

    /// <summary>
    /// Ensures the default process template exists, then adds a node for each valid template: the
    /// default first, then the rest in sorted order. If the default cannot be provided, no template
    /// nodes are added at all.
    /// </summary>
    private void pvLoadProcessTemplates(
      TreeNode Templates,
      int ControllerIndex,
      int TaskIndex,
      int PathViewListIndex,
      PpRsTaskInfo TaskInfo)
    {
      LgTask lgTask = new LgTask((((Station) Project.ActiveProject).Irc5Controllers[ControllerIndex]).Tasks[TaskIndex]);
      ArrayList processTemplateList = lgTask.GetNamesForAllPpProcesses();
      bool AnyTemplateAdded;
      if (!this.pvLoadDefaultProcessTemplates(lgTask, processTemplateList, TaskInfo, out AnyTemplateAdded))
        return;
      if (AnyTemplateAdded)
        processTemplateList = lgTask.GetNamesForAllPpProcesses();
      processTemplateList.Sort();
      Process process1 = new Process(lgTask.Task, AppSettings.Global.DefaultProcessTemplate);
      if (process1.Valid)
        this.pvAddProcessTemplateNode(Templates, ControllerIndex, TaskIndex, PathViewListIndex, process1);
      for (int index = 0; index < processTemplateList.Count; ++index)
      {
        // The default is skipped here because it was already placed first. The comparison is
        // case-sensitive.
        if ((string) processTemplateList[index] != AppSettings.Global.DefaultProcessTemplate)
        {
          Process process2 = new Process(lgTask.Task, (string) processTemplateList[index]);
          if (process2.Valid)
            this.pvAddProcessTemplateNode(Templates, ControllerIndex, TaskIndex, PathViewListIndex, process2);
        }
      }
    }

    /// <summary>
    /// Returns false only when the default template is missing and cannot be imported, initialised
    /// and validated; any partial template under that name is then deleted. Otherwise it also
    /// imports every XML in the controller's ProcessTemplates directory. TemplateAdded is set when
    /// either step imports something.
    /// </summary>
    private bool pvLoadDefaultProcessTemplates(
      LgTask LgTask,
      ArrayList PpProcessesList,
      PpRsTaskInfo TaskInfo,
      out bool TemplateAdded)
    {
      TemplateAdded = false;
      if (!PpProcessesList.Contains(AppSettings.Global.DefaultProcessTemplate))
      {
        // Deleting first clears any leftover definition under the default name before the import.
        LgTask.DeletePpProcessTempate(AppSettings.Global.DefaultProcessTemplate);
        if (LgTask.ImportRsProcessDefinitions(AppSettings.cProcTemplateRsProcDefDirectory + "\\" + AppSettings.Global.DefaultProcessTemplate + ".xml", false))
        {
          Process process = new Process(LgTask.Task, AppSettings.Global.DefaultProcessTemplate);
          // Init runs only when Valid is true, and Validate only after Init succeeds. Only a
          // validation failure shows a message; a failed import or Init falls silently through to
          // the cleanup below.
          if (process.Valid && process.Init(LgTask.Task))
          {
            if (process.Validate(LgTask.Task))
            {
              MainClass.OutputLog(LogMessageSeverity.Information, LgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportedProcessTemplate") + ":", AppSettings.Global.DefaultProcessTemplate);
              TemplateAdded = true;
            }
            else
              new UserMessage(LgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportingDefaultProcessTemplate"), process.ErrorMessage);
          }
        }
        if (!TemplateAdded)
        {
          // Removes whatever the failed import left behind before reporting failure.
          LgTask.DeletePpProcessTempate(AppSettings.Global.DefaultProcessTemplate);
          return false;
        }
      }
      LgController lgController = new LgController((RsIrc5Controller)LgTask.Task.Parent);
      string rsDirectoryToLoadXmlDetails = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ProcessTemplates");
      if (Directory.Exists(rsDirectoryToLoadXmlDetails))
      {
        foreach (string file in Directory.GetFiles(rsDirectoryToLoadXmlDetails, "*.xml", SearchOption.TopDirectoryOnly))
        {
          ArcProcessProperties arcProcessProperties = new ArcProcessProperties(file);
          if (arcProcessProperties != null)
            this.PpGenericDataDescriptions = arcProcessProperties.GenericDataDescriptions;
          // Files whose properties have an empty name are skipped without a message.
          if (arcProcessProperties.Name != string.Empty && LgTask.ImportPpProcessTemplateFile(arcProcessProperties) != null)
          {
            TemplateAdded = true;
            MainClass.OutputLog(LogMessageSeverity.Information, LgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportedProcessTemplate") + ":", System.IO.Path.GetFileNameWithoutExtension(file));
          }
        }
      }
      return true;
    }

    /// <summary>
    /// The tab control is disabled for the whole dialog and import. The places list holds the
    /// controller's action instruction directory, if it exists, and the user project directory.
    /// Each selected file is imported in turn; a failure shows a message box, and the loop goes on
    /// to the next file.
    /// </summary>
    private void ImportActionInstructionDescription(
      RsIrc5Controller Controller,
      RsTask Task)
    {
      this.tabContrl.Enabled = false;
      ShellOpenFileDialog shellOpenFileDialog = new ShellOpenFileDialog();
      shellOpenFileDialog.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_ACTION_INSTRUCTION") + ": " + Task.Name;
      shellOpenFileDialog.InitialDirectory = AppSettings.cActionInstructionDirectory;
      shellOpenFileDialog.DefaultExt = "xml";
      shellOpenFileDialog.SetFilter("ActionInstructionDescriptions (*.xml)|*.xml");
      shellOpenFileDialog.MultiSelect = true;
            LgController lgController = new LgController(Controller);
      List<string> stringList = new List<string>(5);
      string instructionDirectory = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ActionInstructionDescriptions");
      if (Directory.Exists(instructionDirectory))
        stringList.Add(instructionDirectory);
      stringList.Add(AppConfiguration.UserProjectDirectory);
      shellOpenFileDialog.SetPlaces(stringList.ToArray());
      if (shellOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        string undoStepName = Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_ACTION_INSTRUCTION");
        this.UndoStepStart(undoStepName);
        GraphicHelper.StartProgressBar();
        ControllerInstructions controllerInstructions = new ControllerInstructions(Task);
        string[] fileNames = shellOpenFileDialog.FileNames.ToArray<string>();
        for (int index = 0; index < fileNames.Length; ++index)
        {
          if (!controllerInstructions.ImportActionInstruction(fileNames[index]))
            MessageBox.Show(ResManager.GetString("MSG_NotAbleToImport") + ": " + System.IO.Path.GetFileNameWithoutExtension(fileNames[index]) + "\r\n" + ResManager.GetString("MSG_SeeOutputWindowForMoreInformation"), InterfaceHelper.TextApplicationName + " " + undoStepName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        // The undo step is closed before the progress bar stops. Both happen only when the dialog
        // returned OK.
        this.UndoStepEnd(undoStepName, false);
        GraphicHelper.StopProgressBar();
      }
      this.tabContrl.Enabled = true;
    }

    /// <summary>
    /// Same flow as the action instruction import, except that the places list starts with the
    /// global move instruction directory.
    /// </summary>
    private void ImportMoveInstructionDescription(
      RsIrc5Controller Controller,
      RsTask Task)
    {
      this.tabContrl.Enabled = false;
      ShellOpenFileDialog shellOpenFileDialog = new ShellOpenFileDialog();
      shellOpenFileDialog.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION") + ": " + Task.Name;
      shellOpenFileDialog.InitialDirectory = AppSettings.cMoveInstructionDirectory;
      shellOpenFileDialog.DefaultExt = "xml";
      shellOpenFileDialog.SetFilter("MoveInsrDesc (*.xml)|*.xml");
      shellOpenFileDialog.MultiSelect = true;
            LgController lgController = new LgController(Controller);
      List<string> stringList = new List<string>(5);
      stringList.Add(AppSettings.cMoveInstructionDirectory);
            string instructionDirectory = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "MoveInstructionDescriptions");
      if (Directory.Exists(instructionDirectory))
        stringList.Add(instructionDirectory);
      stringList.Add(AppConfiguration.UserProjectDirectory);
      shellOpenFileDialog.SetPlaces(stringList.ToArray());
      if (shellOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        string undoStepName = Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION");
        this.UndoStepStart(undoStepName);
        GraphicHelper.StartProgressBar();
        ControllerInstructions controllerInstructions = new ControllerInstructions(Task);
        string[] fileNames = shellOpenFileDialog.FileNames.ToArray<string>();
        for (int index = 0; index < fileNames.Length; ++index)
        {
          if (!controllerInstructions.ImportMoveInstruction(fileNames[index]))
            MessageBox.Show(ResManager.GetString("MSG_NotAbleToImport") + ": " + System.IO.Path.GetFileNameWithoutExtension(fileNames[index]) + "\r\n" + ResManager.GetString("MSG_SeeOutputWindowForMoreInformation"), InterfaceHelper.TextApplicationName + " " + undoStepName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        this.UndoStepEnd(undoStepName, false);
        GraphicHelper.StopProgressBar();
      }
      this.tabContrl.Enabled = true;
    }

    /// <summary>
    /// Imports the selected process definition files into the task. Each successful file is logged,
    /// and its cut instruction data range is loaded from the same file. The LgTask is created only
    /// after the dialog returns OK.
    /// </summary>
    private void ImportProcessDefinition(RsIrc5Controller Controller, RsTask Task)
    {
      this.tabContrl.Enabled = false;
      ShellOpenFileDialog shellOpenFileDialog = new ShellOpenFileDialog();
      shellOpenFileDialog.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION") + ": " + Task.Name;
      shellOpenFileDialog.InitialDirectory = AppSettings.cProcessDefinitionsDirectory;
      shellOpenFileDialog.DefaultExt = "xml";
      shellOpenFileDialog.SetFilter("MoveInstructions (*.xml)|*.xml");
      shellOpenFileDialog.MultiSelect = true;
            LgController lgController = new LgController(Controller);
      List<string> stringList = new List<string>(5);
      stringList.Add(AppSettings.cProcessDefinitionsDirectory);
      string getRsDirectoryToLoadXmlDetails = AppSettings.GetRSDirectoryToLoadXmlDetails(lgController.BaseDirectory, "ProcessDefinitions");
      if (Directory.Exists(getRsDirectoryToLoadXmlDetails))
        stringList.Add(getRsDirectoryToLoadXmlDetails);
      stringList.Add(AppConfiguration.UserProjectDirectory);
      shellOpenFileDialog.SetPlaces(stringList.ToArray());
      if (shellOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        LgTask lgTask = new LgTask(Task);
        string[] fileNames = shellOpenFileDialog.FileNames.ToArray<string>();
        string undoStepName = Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION");
        this.UndoStepStart(undoStepName);
        GraphicHelper.StartProgressBar();
        for (int index = 0; index < fileNames.Length; ++index)
        {
          if (lgTask.ImportRsProcessDefinitions(fileNames[index], true))
          {
            MainClass.OutputLog(LogMessageSeverity.Information, Task.Name + " " + ResManager.GetString("OUTPUT_ImportedProcessDefinition"), System.IO.Path.GetFileNameWithoutExtension(fileNames[index]));
            AppSettings.LoadCutInstructionDataRange(fileNames[index], false);
          }
          else
            MessageBox.Show(ResManager.GetString("MSG_NotAbleToImport") + ": " + System.IO.Path.GetFileNameWithoutExtension(fileNames[index]) + "\r\n" + ResManager.GetString("MSG_SeeOutputWindowForMoreInformation"), InterfaceHelper.TextApplicationName + " " + undoStepName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        this.UndoStepEnd(undoStepName, false);
        GraphicHelper.StopProgressBar();
      }
      this.tabContrl.Enabled = true;
    }

    /// <summary>
    /// ParamTables.Tag must be a NodeBase, since its indices locate the task. The dialog accepts
    /// both .mod and .xml tables. Unlike the other imports, the tab control is disabled only after
    /// the dialog returns OK.
    /// </summary>
    private void ImportCuttingParamTable(TreeNode ParamTables)
    {
      NodeBase tag1 = (NodeBase) ParamTables.Tag;
      LgTask lgTask = new LgTask(((((Station) Project.ActiveProject).Irc5Controllers[tag1.ControllerIndex]).Tasks[tag1.TaskIndex]));
      ShellOpenFileDialog shellOpenFileDialog = new ShellOpenFileDialog();
      shellOpenFileDialog.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM");
      LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);
      string paramsfolder = System.IO.Path.Combine(lgController.BaseDirectory, ResManager.GetString("DirTableModFiles")); 
      shellOpenFileDialog.InitialDirectory = paramsfolder;
      shellOpenFileDialog.DefaultExt = "mod";
      shellOpenFileDialog.SetFilter("LsCuttingParamTable(*.mod)|*.mod|LSCuttingParamTable (*.xml)|*.xml");
      shellOpenFileDialog.MultiSelect = true;
      List<string> stringList = new List<string>(5);
      stringList.Add(paramsfolder);
      stringList.Add(AppSettings.cParamTableDirectory);
      stringList.Add(AppConfiguration.UserProjectDirectory);
      shellOpenFileDialog.SetPlaces(stringList.ToArray());
      if (shellOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        string[] fileNames = shellOpenFileDialog.FileNames.ToArray<string>();
        string str = lgTask.Task.Name + " " + ResManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM");
        for (int index = 0; index < fileNames.Length; ++index)
          str = str + ", " + System.IO.Path.GetFileNameWithoutExtension(fileNames[index]);
        this.UndoStepStart(str);
        GraphicHelper.StartProgressBar();
        this.tabContrl.Enabled = false;
        for (int index1 = 0; index1 < fileNames.Length; ++index1)
        {
          CuttingParamTable table = new CuttingParamTable(lgController.BaseDirectory, fileNames[index1]);
          // A table whose name reads as empty is skipped with a warning and adds no node.
          if (table.Name != string.Empty)
          {
            string withoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileNames[index1]);
            // The file name overrides the name stored in the file. Example: Cut2.mod whose content
            // names Cut1 is added as Cut2.
            if (table.Name != withoutExtension)
              table.Name = withoutExtension;
            TreeNode treeNode = null;
            int index2 = 0;
            // Removes the first existing node with the same name, so a reimport replaces the old
            // node and the new one goes at the end. Every child must be tagged with a
            // NodeCuttingParamTable, or the member access after the cast throws.
            while (index2 < ParamTables.Nodes.Count)
            {
              treeNode = ParamTables.Nodes[index2];
              if ((treeNode.Tag as NodeCuttingParamTable).ParamTable.Name.Equals(table.Name))
              {
                ParamTables.Nodes.Remove(treeNode);
                break;
              }
              ++index2;
            }
            // Through pvAddCuttingParamTableNode, each imported table also saves the whole parent
            // node again.
            this.pvAddCuttingParamTableNode(ParamTables, tag1.ControllerIndex, tag1.TaskIndex, tag1.PathViewListIndex, table);
            MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name + " " + ResManager.GetString("OUTPUT_ImportedProcess") + ":", table.Name);
          }
          else
            MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM"), "Name in the file is empty.");
        }
        this.UndoStepEnd(str, false);
        GraphicHelper.StopProgressBar();
        this.tabContrl.Enabled = true;
      }
    }
  }
}
