using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using static ProcessPac.ppSupport.AppSettings;
using static ProcessPac.TreeViewNodeData.NodeBase;

// ReSharper disable ConvertToLocalFunction
// ReSharper disable EmptyGeneralCatchClause
// ReSharper disable LoopCanBeConvertedToQuery
// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace
// ReSharper disable TryCastAlwaysSucceeds

namespace ProcessPac.PathViews
{
    public partial class PpBrowser : UserControl
    {
        /// <summary>
        /// Constant identifiers for the template category nodes and the popup menu entries of the
        /// browser; the private ones are referenced only inside this class, while those marked
        /// internal can also be used by other types in the assembly.
        /// </summary>
        private const string cNodeTextTmpls = "BROWSER_TEMPLATES";
        private const string cNodeTextProcessTmpls = "BROWSER_PROCESS_TEMPLATES";
        private const string cNodeTextCuttingParamTableTmpls = "BROWSER_CUTTING_PARAM_TABLE_TEMPLATES";
        private const string cNodeTextCuttingParamTableRuleTeml = "BROWSER_CUTTING_PARAM_TABLE_RULE_TEMPLATES";
        private const string cPopUpMenuSaveCuttingParamTable = "BROWSER_POPUPMENU_SAVE_CUTTING_PARAM_TABLE";
        private const string cLsCuttingFlag = "IsLsCutting";
        private const string cMNameLsCutTable = "LsTable";
        private const string cNodeTextGeometryTmpls = "BROWSER_GEOMETRY_TEMPLATES";
        private const string cNodeTextSearchTmpls = "BROWSER_SEARCH_TEMPLATES";
        private const string cNodeTextToolTmpls = "BROWSER_TOOL_PROPERTIES";
        /// <summary>
        /// Internal rather than private, so other classes in the assembly can refer to these
        /// part-cycle, setup, service and calibration identifiers.
        /// </summary>
        internal const string cNodeTextPartCycles = "BROWSER_PART_CYCLES";
        internal const string cNodeTextSetupProcedures = "BROWSER_SETUP_PROCEDURES";
        internal const string cNodeTextSeviceProcedures = "BROWSER_SERVICE_PROCEDURES";
        internal const string cNodeTextCalibrations = "BRW_NODE_CALIBRATIONS";
        private const string cPopUpMenuProerties = "BROWSER_POPUPMENU_PROPERTIES";
        private const string cPopUpMenuScreenShot = "BROWSER_POPUPMENU_SREENSHOT";
        private const string cPopUpMenuRefresh = "BROWSER_POPUPMENU_REFRESH";
        private const string cPopUpMenuImportProcessTmpl = "BROWSER_POPUPMENU_IMPORT_PROC_TMPL";
        private const string cPopUpMenuSaveProcessTmpl = "BROWSER_POPUPMENU_SAVE_PROC_TMPL";
        private const string cPopUpMenuImportActionInstruction = "BROWSER_POPUPMENU_IMPORT_ACTION_INSTRUCTION";
        private const string cPopUpMenuImportMoveInstruction = "BROWSER_POPUPMENU_IMPORT_MOVE_INSTRUCTION";
        private const string cPopUpMenuImportProcessDefinition = "BROWSER_POPUPMENU_IMPORT_PROCESS_DEFINITION";
        private const string cPopUpMenuLoadEmptyProgram = "BROWSER_POPUPMENU_LOAD_EMPTY_PROGRAM_IN_VC";
        private const string cPopUpMenuEditGenData = "BROWSER_EDIT_GEN_DATA";
        private const string cPopUpMenuSetMainAsEntryPoint = "BROWSER_POPUPMENU_SET_ENTRY_POINT_TO_MAIN";
        private const string cPopUpMenuReloadTmpl = "BROWSER_POPUPMENU_RELOAD_TMPL";
        private const string cPopUpMenuCopyProcessTmpl = "BROWSER_POPUPMENU_COPY_PROC_TMPL";
        private const string cPopUpMenuCreatePart = "BROWSER_POPUPMENU_CREATE_PART";
        private const string cPopUpMenuCreateProcessPath = "BROWSER_POPUPMENU_CREATE_PROCESS_PATH";
        private const string cPopUpMenuCreateSetupPath = "BROWSER_POPUPMENU_CREATE_SETUP_PATH";
        private const string cPopUpMenuCreateServicePath = "BROWSER_POPUPMENU_CREATE_SERVICE_PATH";
        private const string cPopUpMenuOpenPath = "BROWSER_POPUPMENU_OPEN_PATH";
        private const string cPopUpMenuClosePath = "BROWSER_POPUPMENU_CLOSE_PATH";
        private const string cPopUpMenuRename = "BROWSER_POPUPMENU_RENAME";
        private const string cPopUpMenuDelete = "BROWSER_POPUPMENU_DELETE";
        private const string cPopUpMenuShowPath = "BROWSER_POPUPMENU_SHOW_PATH";
        private const string cPopUpMenuHidePath = "BROWSER_POPUPMENU_HIDE_PATH";
        private const string cPopUpMenuPathVisible = "BROWSER_POPUPMENU_PATH_VISIBLE";
        private const string cPopUpMenuExecute = "BROWSER_POPUPMENU_EXECUTE";
        internal const string cPopUpMenuSyncToVC = "Menu_Synchronize_To_VC";
        private const string cPopUpMenuSetAsEntryPoint = "BROWSER_POPUPMENU_SET_AS_ENTRY_POINT";
        private const string cPopUpMenuOptimizePath = "BROWSER_POPUPMENU_OPTIMIZE_PATH";
        private const string cMenuExportPart = "PTH_MENU_EXPORT_PART";
        private const string cMenuImportPart = "PTH_MENU_IMPORT_PART";
        private const string cMenuExportPath = "PTH_MENU_EXPORT_PATH";
        private const string cMenuImportPath = "PTH_MENU_IMPORT_PATH";

        /// <summary>
        /// Controls and components built by InitializeComponent; the constructor reads tabContrl
        /// and m_MenuStrip, so they must exist before any other setup runs.
        /// </summary>
        private TabControl tabContrl;
        private TabPage Contrl1;
        private ImageList ilNodes;
        private IContainer components;
        /// <summary>
        /// Timers whose Tick handlers are detached again in DeactivateControl.
        /// </summary>
        private Timer tiDoRefreshOperations;
        private Timer tiDataChangeSupervision;
        private MenuStrip m_MenuStrip;

        /// <summary>
        /// State for undo handling, drag and drop, mouse, menu and data supervision shared by the
        /// event handlers of this control.
        /// </summary>
        private string _ActiveUndoStepName = string.Empty;
        private bool _DataSupervisionActive;
        private bool _DragActive;
        private TreeNode _DropDestNode;
        private bool _MenuSystemActive = true;
        private bool _MouseIsDown;
        /// <summary>
        /// Records of object changes, each with a controller and task index; pvQuickRefresh reads
        /// them to refresh only the task trees that have a recorded change.
        /// </summary>
        private PpObjectChangedDatas _ObjectChangedDatas = new PpObjectChangedDatas();
        private bool _UndoActive;
        private string _lastUsedExportDirectory = "";
        private string _lastUsedImportDirectory = "";
        private string _selectedPart = string.Empty;
        private string _udActiveTableName = string.Empty;
        /// <summary>
        /// Recreated empty on every AddControllerTabs call and cleared in DeactivateControl.
        /// </summary>
        private ArrayList _SelectedPathNodes;
        /// <summary>
        /// Used as a set of procedure names already shown in the current task's tree: only the keys
        /// matter, each value is an empty string, and it is cleared at the start of each task's
        /// build or quick refresh.
        /// </summary>
        private Hashtable _AddedPathProcedures;

        private ContextMenu m_Menu;
        private PathView m_PathView;
        /// <summary>
        /// Holds sync ident labels per controller and task; sized by the station's controller count
        /// in AddControllerTabs and cleared and refilled per controller in pvRefreshTreeView.
        /// </summary>
        public ProcessPac.ppSupport.PpSyncIdentLabelList SyncIdentLabelList = null;
        private ToolTip m_ToolTip;
        /// <summary>
        /// Tree view of the currently selected controller tab; DeactivateControl sets it to null,
        /// which is why the selection properties check it before use.
        /// </summary>
        public TreeView m_ActiveProcTree;
        public bool FormIsActive = false;
        public PpGenericDataDescriptions PpGenericDataDescriptions = new PpGenericDataDescriptions();

        private FormTableChecking m_tableChecking;
        private FormToolProperties m_ToolProperties;
        private FormProcessProperties m_ProcessProperties;
        private FormCuttingTableRule m_CuttingTableRuleProperties;
        private FormWobj m_FormCalibWobj;
        private Optimization.OptimizationView m_OptimizationView;
        private TreeNode m_seletedPathNode;
        private GraphicControl m_gcOriginal;
        private TreeNode trCalibrations;
        private TreeNode _trCalibProc;

        /// <summary>
        /// The order matters: InitializeComponent creates the controls, the tab control is shrunk
        /// by the menu strip height so both fit, and AddControllerTabs builds the trees and selects
        /// the first tab.
        /// </summary>
        public PpBrowser()
        {
            InitializeComponent();
            tabContrl.Size = new Size(Width, Height - m_MenuStrip.Height);
            AddControllerTabs();
            // Relies on AddControllerTabs having set m_ActiveProcTree with a selected node; that
            // node's back color is stored as the default color for tree nodes.
            ppSupport.AppSettings.TreeNodeDefaultBackColor = m_ActiveProcTree.SelectedNode.BackColor;
            m_Menu.Popup += m_Menu_Popup;
            // The calibration check view is WPF. Where WPF can't be loaded the browser is built
            // without its target data.
            try
            {
                // Subscribing goes through a separate method so that the calibration UI type is
                // only resolved when that method is compiled, which lets the filtered catch below
                // absorb a missing assembly or type.
                pvSubscribeVerifyCalibInstruction();
            }
            catch (Exception ex) when (ex is System.IO.FileNotFoundException || ex is TypeLoadException)
            {
            }
        }

        /// <summary>
        /// NoInlining keeps the reference to the calibration UI type out of the constructor's body;
        /// if the JIT inlined it, the load failure would surface while compiling the constructor,
        /// outside the try block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void pvSubscribeVerifyCalibInstruction()
        {
            // Hooks a static event, so ReceiveTargetData receives point data raised by the
            // calibration check view.
            Calibration.UI.UCVerifyCalibInstruction.Pointsdata += ReceiveTargetData;
        }

        /// <summary>
        /// Returns the Tag of the selected node in the active tree cast to NodeBase, or null when
        /// there is no active tree or nothing is selected.
        /// </summary>
        public NodeBase SelectedBrowserNode
        {
            get
            {
                if (m_ActiveProcTree is null) return null;
                if (m_ActiveProcTree.SelectedNode is null) return null;
                return (NodeBase)m_ActiveProcTree.SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Controller index of the selected node, or -1 when no node is selected.
        /// </summary>
        public int SelectedControllerIndex
        {
            get
            {
                if (SelectedBrowserNode is null) return -1;
                return SelectedBrowserNode.ControllerIndex;
            }
        }

        /// <summary>
        /// Task index of the selected node, or -1 when no node is selected.
        /// </summary>
        public int SelectedTaskIndex
        {
            get
            {
                if (SelectedBrowserNode is null) return -1;
                return SelectedBrowserNode.TaskIndex;
            }
        }

        /// <summary>
        /// Wraps the station's RsTask at the selected controller and task indexes in a new LgTask;
        /// returns null when the station has no controller collection or the controller has no task
        /// collection. The direct cast throws if the active project is not a Station.
        /// </summary>
        public LgTask CurrentLgTask
        {
            get
            {
                var stat = (Station)Project.ActiveProject;
                if (stat.Irc5Controllers != null)
                {
                    var tasks = stat.Irc5Controllers[SelectedControllerIndex].Tasks;
                    if (tasks != null) return new LgTask(tasks[SelectedTaskIndex]);
                }

                return null;
            }
        }

        /// <summary>
        /// Rebuilds the whole browser: it restarts object change supervision, resets the selection
        /// and procedure collections, clears tabs and menu items, then for a Station adds one tab
        /// per virtual controller. Each tab's Tag holds the controller index and the tree is named
        /// after it. A tree gets its handlers and is placed on its tab only when pvRefreshTreeView
        /// reports at least one task, so a controller without tasks gets an empty tab, which
        /// pvQuickRefresh skips.
        /// </summary>
        private void AddControllerTabs()
        {
            InitObjectChangeSupervision();
            _SelectedPathNodes = new ArrayList();
            _AddedPathProcedures = new Hashtable();
            tabContrl.TabPages.Clear();
            tabContrl.ShowToolTips = true;
            m_Menu.MenuItems.Clear();
            if (Project.ActiveProject is Station)
            {
                var stat = (Station)Project.ActiveProject;
                // Sized from the station's controller count, while the loop below walks the
                // virtual controller list; each controller's label list is indexed by
                // ControllerIndex.
                SyncIdentLabelList = new ppSupport.PpSyncIdentLabelList(stat.Irc5Controllers.Count);
                for (var i = 0; i <= MainClass.myVc.RsVirtControllers.List.Count - 1; i++)
                {
                    var RsControllerInfo = MainClass.myVc.RsVirtControllers.List[i];
                    var tp = new TabPage(RsControllerInfo.ShortName);
                    tp.BorderStyle = BorderStyle.None;
                    // Tooltips are cleared on each pass; the tab text shown on hover comes from
                    // ToolTipText with ShowToolTips enabled above.
                    m_ToolTip.RemoveAll();
                    tp.ToolTipText = RsControllerInfo.ToolTipText;
                    tp.Location = new Point(0, 0);
                    tp.Size = new Size(tabContrl.ClientRectangle.Width, tabContrl.ClientRectangle.Height);
                    tp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    tp.Tag = RsControllerInfo.ControllerIndex;
                    tabContrl.TabPages.Add(tp);
                    var tv = new TreeView();
                    tv.Name = "ControllerIndex_" + RsControllerInfo.ControllerIndex;
                    if (pvRefreshTreeView(RsControllerInfo, tv))
                    {
                        tv.Location = new Point(0, 0);
                        tv.BorderStyle = BorderStyle.None;
                        tv.Size = new Size(tp.ClientRectangle.Width, tp.ClientRectangle.Height);
                        tv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        tv.AfterLabelEdit += ActiveProcTree_AfterLabelEdit;
                        tv.MouseDown += m_ActiveProcTree_MouseDown;
                        tv.MouseUp += m_ActiveProcTree_MouseUp;
                        tv.AfterSelect += m_ActiveProcTree_AfterSelect;
                        tv.KeyDown += m_ActiveProcTree_KeyDown;
                        tv.ItemDrag += m_ActiveProcTree_ItemDrag;
                        tv.DragEnter += m_ActiveProcTree_DragEnter;
                        tv.DragDrop += m_ActiveProcTree_DragDrop;
                        tv.DragOver += m_ActiveProcTree_DragOver;
                        tv.AllowDrop = true;
                        tv.GotFocus += m_ActiveProcTree_GotFocus;
                        tv.DoubleClick += m_ActiveProcTree_DoubleClick;
                        // Starts each tree with only its first root node expanded.
                        tv.CollapseAll();
                        tv.Nodes[0].Expand();
                        tp.Controls.Add(tv);
                    }
                }
            }

            // Assigning SelectedIndex raises a change event only when the value differs, so when
            // the first tab is already selected the active tree is set directly.
            if (tabContrl.SelectedIndex == 0)
                SetActiveProcTree(0);
            else
                tabContrl.SelectedIndex = 0;
            tabContrl.Enabled = true;
        }

        /// <summary>
        /// Fills one controller's tree: for each task it wraps the RsTask, resets that task's sync
        /// labels and the shown-procedure set, and adds a robot node or an external-axis node by
        /// mechanism type; other mechanism types add no node. It then loads the cut instruction
        /// data range once, while CutInstDataChecker is null, and installs the default templates
        /// once per task. Returns true and shows the path nodes only when the controller has at
        /// least one task.
        /// </summary>
        private bool pvRefreshTreeView(WELSAVO.PpRsControllerInfo RsControllerInfo, TreeView tv)
        {
            SyncIdentLabelList.ClearLabelList(RsControllerInfo.ControllerIndex);
            tv.Nodes.Clear();
            var ircCtrl = ((Station)Project.ActiveProject).Irc5Controllers[RsControllerInfo.ControllerIndex];
            for (var i = 0; i <= RsControllerInfo.TaskInfoList.Count - 1; i++)
            {
                var RsTaskInfo = RsControllerInfo.TaskInfoList[i];
                RsTask rsT = ircCtrl.Tasks[RsTaskInfo.TaskIndex];
                var lgT = new LgTask(rsT);
                // Runs before anything else reads the task, so the task is tidied up before the
                // tree is built from it.
                lgT.RemovePrivateKeyIfProcCallInstructionsNotUsed();
                SyncIdentLabelList.InitLabelList(RsControllerInfo.ControllerIndex, RsTaskInfo.TaskIndex);
                _AddedPathProcedures.Clear();
                // Stores the path view list index and the controller and task indexes on the
                // wrapper for later lookups of this task.
                lgT.PathViewListIndex = RsTaskInfo.PathViewIndex;
                lgT.ControllerIndex = RsControllerInfo.ControllerIndex;
                lgT.TaskIndex = RsTaskInfo.TaskIndex;
                tv.ImageList = ilNodes;
                if (RsTaskInfo.MechanismType == MechanismType.Robot)
                    pvAddRobotNode(tv, RsControllerInfo.ControllerIndex, RsTaskInfo.TaskIndex,
                        RsTaskInfo.PathViewIndex);
                else if (RsTaskInfo.MechanismType == MechanismType.ExternalAxis)
                    pvAddExAxesNode(tv, RsControllerInfo.ControllerIndex, RsTaskInfo.TaskIndex,
                        RsTaskInfo.PathViewIndex);
                var ctrl = new LgController(ircCtrl);
                // CutInstDataChecker is shared state, so the data range is loaded from the first
                // controller's ProcessDefinitions directory and later controllers reuse it.
                if (CutInstDataChecker is null)
                    LoadCutInstructionDataRange(
                        GetRSDirectoryToLoadXmlDetails(ctrl.BaseDirectory, "ProcessDefinitions"), true);
                // Templates are imported only while the task's DefaultTemplatesInstalled flag is
                // false; the flag is set after all imports, so if an import throws it stays false
                // and the import runs again on the next build.
                if (lgT.DefaultTemplatesInstalled == false)
                {
                    // Import templates from harddisk
                    var ctrlInstr = new InstTemplates.ControllerInstructions(rsT);
                    // Each import group reads the controller's own description directory first,
                    // then the Arc subfolder only for process type 1 or external axis tasks, then
                    // Common; only the first call of each group passes true.
                    ctrlInstr.ImportActionInstructionsFromDir(
                        GetRSDirectoryToLoadXmlDetails(ctrl.BaseDirectory, "ActionInstructionDescriptions"));
                    if (RsTaskInfo.RobotProcess.Type == 1 | RsTaskInfo.MechanismType == MechanismType.ExternalAxis)
                        ctrlInstr.ImportActionInstructionsFromDir(Path.Combine(cActionInstructionDirectory, "Arc"));
                    ctrlInstr.ImportActionInstructionsFromDir(Path.Combine(cActionInstructionDirectory, "Common"));
                    // Passed unchanged to every move-instruction import of this task as the tag
                    // filter.
                    string[] skipTagFilter = { "Process_", "SearchType" };
                    ctrlInstr.ImportMoveInstructionsFromDir(
                        GetRSDirectoryToLoadXmlDetails(ctrl.BaseDirectory, "MoveInstructionDescriptions"),
                        skipTagFilter, true);
                    if (RsTaskInfo.RobotProcess.Type == 1 | RsTaskInfo.MechanismType == MechanismType.ExternalAxis)
                        ctrlInstr.ImportMoveInstructionsFromDir(Path.Combine(cMoveInstructionDirectory, "Arc"),
                            skipTagFilter, false);
                    ctrlInstr.ImportMoveInstructionsFromDir(Path.Combine(cMoveInstructionDirectory, "Common"),
                        skipTagFilter, false);
                    lgT.ImportRsProcessDefinitionsFromDir(
                        GetRSDirectoryToLoadXmlDetails(ctrl.BaseDirectory, "ProcessDefinitions"),
                        true);
                    if (RsTaskInfo.RobotProcess.Type == 1 | RsTaskInfo.MechanismType == MechanismType.ExternalAxis)
                        lgT.ImportRsProcessDefinitionsFromDir(Path.Combine(cProcessDefinitionsDirectory, "Arc"),
                            false);
                    lgT.ImportRsProcessDefinitionsFromDir(Path.Combine(cProcessDefinitionsDirectory, "Common"), false);
                    lgT.DefaultTemplatesInstalled = true;
                }
            }

            // A false result makes AddControllerTabs leave the tree off its tab page.
            if (RsControllerInfo.TaskInfoList.Count > 0)
            {
                ShowPathNodes(tv);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refreshes the robot task trees inside one undo step named after the application; with
        /// UseSavedPartCyclesData every robot task is refreshed, otherwise only tasks that have an
        /// entry in the change records. Errors are logged, and the finally block always closes the
        /// undo step, passing whether any task refresh asked for undo handling.
        /// </summary>
        private void pvQuickRefresh(bool UseSavedPartCyclesData)
        {
            var UndoStepped = false;
            var UndoName = InterfaceHelper.TextApplicationName + " Refresh ALL";
            UndoStepStart(UndoName, true);
            try
            {
                HideModalForms(true);
                for (var i = 0; i <= MainClass.myVc.RsVirtControllers.List.Count - 1; i++)
                {
                    // Each tab page holds its tree view, if any, as its first control, in the
                    // same order as the controller list.
                    if (tabContrl.TabPages[i].Controls.Count == 0) continue;
                    // Safe to cast because AddControllerTabs adds nothing but the tree view to a
                    // tab page.
                    var tv = (TreeView)tabContrl.TabPages[i].Controls[0];
                    for (var n = 0; n <= tv.Nodes.Count - 1; n++)
                    {
                        var Nb = (NodeBase)tv.Nodes[n].Tag;
                        if (Nb.NodeType == NodeBase.ENodeType.Robot)
                        {
                            if (UseSavedPartCyclesData)
                            {
                                var DoUndoHandling = false;
                                pvTreeViewQuickRefresh(tv.Nodes[n], true, out DoUndoHandling);
                                if (DoUndoHandling) UndoStepped = true;
                            }
                            else
                            {
                                // Only the first matching change record matters: for records (0,1)
                                // and (1,0) and a tree on controller 0 with robot nodes for tasks
                                // 0 and 1, only task 1 is refreshed, and once.
                                for (var c = 0; c <= _ObjectChangedDatas.List.Count - 1; c++)
                                {
                                    if (_ObjectChangedDatas.List[c].ControllerIndex == Nb.ControllerIndex &&
                                        _ObjectChangedDatas.List[c].TaskIndex == Nb.TaskIndex)
                                    {
                                        var DoUndoHandling = false;
                                        pvTreeViewQuickRefresh(tv.Nodes[n], false, out DoUndoHandling);
                                        // Both branches stop the scan; the only difference is
                                        // whether the undo step is marked as having had undo
                                        // handling.
                                        if (DoUndoHandling == false) break;
                                        UndoStepped = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "Refresh error (pvQuickRefresh)", ex.Message);
            }
            finally
            {
                UndoStepEnd(UndoName, UndoStepped);
            }
        }


        /// <summary>
        /// Brings one robot task node in line with the station: it refreshes or closes the task's
        /// open path view, rebuilds tool templates, follows renames of part cycle and path
        /// procedures, rebinds or drops nodes whose objects are gone, and adds procedures missing
        /// from the setup and service categories. ClearUndoBuffer becomes true only when a part
        /// cycle procedure was re-found by name.
        /// </summary>
        private void pvTreeViewQuickRefresh(TreeNode TaskNode, bool UseSavedPartCyclesData,
            out bool ClearUndoBuffer)
        {
            ClearUndoBuffer = false;
            try
            {
                var Nb = (NodeBase)TaskNode.Tag;
                var lgT = new LgTask(Nb.RsData);
                lgT.RemovePrivateKeyIfProcCallInstructionsNotUsed();
                // The shown-procedure set is shared by all categories of this task, so it is
                // cleared once and filled as each category is walked.
                _AddedPathProcedures.Clear();
                if (!(m_PathView is null))
                {
                    // An open view is refreshed while its open paths are still valid; otherwise it
                    // is closed, so it never shows paths that no longer exist.
                    if (m_PathView.ItemLists.List[Nb.PathViewListIndex].HasOpenNodes)
                    {
                        var il = m_PathView.ItemLists.List[Nb.PathViewListIndex];
                        if (il.OpenPathsValid)
                            il.RefreshItemList(false);
                        else
                            m_PathView.CloseView(Nb.PathViewListIndex, false, 0);
                    }
                }

                for (var i = 0; i <= TaskNode.Nodes.Count - 1; i++)
                {
                    var NbSub = (NodeBase)TaskNode.Nodes[i].Tag;
                    if (NbSub.NodeType == ENodeType.Templates)
                    {
                        for (var c = 0; c <= TaskNode.Nodes[i].Nodes.Count - 1; c++)
                        {
                            var ToolNb = (NodeBase)TaskNode.Nodes[i].Nodes[c].Tag;
                            if (ToolNb.NodeType == ENodeType.ToolTemplates)
                                AddToolTemplates(TaskNode.Nodes[i].Nodes[c], Nb.ControllerIndex, Nb.TaskIndex,
                                    Nb.PathViewListIndex);
                        }
                    }
                    else if (NbSub.NodeType == ENodeType.PartCycles)
                    {
                        var CallSavePartCycles = false;
                        var PartCyclesNode = TaskNode.Nodes[i];
                        for (var c = 0; c <= PartCyclesNode.Nodes.Count - 1; c++)
                        {
                            var PartProcNode = PartCyclesNode.Nodes[c];
                            var PartCyclesNb = (NodePartCycle)PartProcNode.Tag;
                            if (PartCyclesNb.LgPartCycleProc.PathValid)
                            {
                                // When the procedure was renamed in the station, the node text
                                // follows the new name, the part data name is updated, and the
                                // part cycles are marked for saving.
                                if (PartCyclesNb.NodeText != PartCyclesNb.LgPartCycleProc.Path.Name)
                                {
                                    PartProcNode.Text = PartCyclesNb.LgPartCycleProc.Path.Name;
                                    PartCyclesNb.NodeText = PartProcNode.Text;
                                    var d = new LgPartProcedure(PartCyclesNb.LgPartCycleProc.Path);
                                    d.SetPartDataName();
                                    CallSavePartCycles = true;
                                }
                            }
                            else
                            {
                                // Path object has been renamed or what...
                                var objPP = lgT.FindPartProcedure(PartProcNode.Text, false);
                                if (!(objPP is null))
                                {
                                    // Rebinds the node to the procedure found by the node's text,
                                    // since the old reference is no longer valid.
                                    PartCyclesNb.LgPartCycleProc = new LgPath(objPP);
                                    // Undo buffer will be cleared if programmer has performed rename operation
                                    // on any object
                                    ClearUndoBuffer = true;
                                }
                            }

                            if (PartCyclesNb.LgPartCycleProc.PathValid)
                            {
                                ArrayList delNodesList = new ArrayList();
                                // Part and path names are recorded here so the setup and service
                                // branch below can see which task procedures are already shown.
                                if (_AddedPathProcedures.Contains(PartProcNode.Text) == false)
                                    _AddedPathProcedures.Add(PartProcNode.Text, string.Empty);
                                for (var n = 0; n <= PartProcNode.Nodes.Count - 1; n++)
                                {
                                    var PathNode = PartProcNode.Nodes[n];
                                    var PathNb = (NodePath)PathNode.Tag;
                                    if (PathNb.LgPath.PathValid)
                                    {
                                        if (PathNb.NodeText != PathNb.LgPath.Path.Name)
                                        {
                                            PathNode.Text = PathNb.LgPath.Path.Name;
                                            PathNb.NodeText = PathNode.Text;
                                            CallSavePartCycles = true;
                                        }

                                        // A valid path is updated and its node redrawn; open paths
                                        // are passed false as the second argument.
                                        PathNb.LgPath.UpdatePath();
                                        PathNb.UpdateTreeNode(PathNode, !PathNb.PathIsOpen, true);
                                        if (_AddedPathProcedures.Contains(PathNode.Text) == false)
                                            _AddedPathProcedures.Add(PathNode.Text, string.Empty);
                                    }
                                    else
                                    {
                                        delNodesList.Add(PathNode);
                                    }
                                }

                                // Invalid path nodes are collected first and removed after the
                                // loop, because removing while indexing would shift the later
                                // nodes and skip some.
                                if (delNodesList.Count > 0)
                                {
                                    CallSavePartCycles = true;
                                    for (var n = 0; n <= delNodesList.Count - 1; n++) PartProcNode.Nodes.Remove((TreeNode)delNodesList[n]);
                                }
                            }
                            else
                            {
                                // A part cycle procedure that stays invalid after the lookup is
                                // not walked, but still causes the cycles to be saved from the
                                // tree.
                                CallSavePartCycles = true;
                            }
                        }


                        // Saved data that is null or names a part or path procedure the task no
                        // longer has is replaced by saving the tree; valid saved data that differs
                        // from the tree replaces the tree, after closing the path view if its
                        // selected node lies under the part cycles node.
                        if (UseSavedPartCyclesData)
                        {
                            // --------------------------------------------------------------------------------
                            // INSTANT UNDO SUPPORT, QUICK REFRESH with involved undo not exectuted after undo 
                            // (refresh will be done automatically)
                            // --------------------------------------------------------------------------------
                            var SavedPartCycles = lgT.SavedPartCycles;
                            if (pvSavedPartCyclesValid(SavedPartCycles, lgT) == false)
                                CallSavePartCycles = true;
                            else if (pvPartCyclesInAccordance(SavedPartCycles, PartCyclesNode) == false)
                            {
                                if (!(m_PathView is null))
                                {
                                    if (pvIsNodeAChildNode(PartCyclesNode,
                                        m_PathView.ItemLists.List[Nb.PathViewListIndex].SelectedBrowserNode))
                                        m_PathView.CloseView(Nb.PathViewListIndex, false, 0);
                                }

                                _AddedPathProcedures.Clear();
                                // The shown-procedure set is cleared as well, since the part cycle
                                // nodes are rebuilt from the saved cycles.
                                PartCyclesNode.Nodes.Clear();
                                if (!(SavedPartCycles is null))
                                    AddPartCycles(SavedPartCycles.Cycles, PartCyclesNode, Nb.ControllerIndex,
                                        Nb.TaskIndex, Nb.PathViewListIndex);
                            }
                        }

                        // Writes the current part cycle tree as the task's saved part cycles
                        // whenever a rename, removal or invalid entry was found above.
                        if (CallSavePartCycles) lgT.SavePartCycles(PartCyclesNode);
                    }
                    else if (NbSub.NodeType == ENodeType.ServiceCycles | NbSub.NodeType == ENodeType.SetupCycles)
                    {
                        // Setup and service categories hold path nodes directly, without a part
                        // level.
                        var ProcNode = TaskNode.Nodes[i];
                        ArrayList delNodesList = new ArrayList();
                        for (var c = 0; c <= ProcNode.Nodes.Count - 1; c++)
                        {
                            var PathNode = ProcNode.Nodes[c];
                            var PathNb = (NodePath)PathNode.Tag;
                            if (PathNb.LgPath.PathValid)
                            {
                                if (PathNb.NodeText != PathNb.LgPath.Path.Name)
                                {
                                    PathNode.Text = PathNb.LgPath.Path.Name;
                                    PathNb.NodeText = PathNode.Text;
                                    // After a rename the menu data name is reset, with argument 1
                                    // for the setup category and 2 for the service category.
                                    if (NbSub.NodeType == ENodeType.SetupCycles)
                                        PathNb.LgPath.SetMenuDataName(1);
                                    else
                                        PathNb.LgPath.SetMenuDataName(2);
                                }

                                if (_AddedPathProcedures.Contains(PathNode.Text) == false)
                                    _AddedPathProcedures.Add(PathNode.Text, string.Empty);
                            }
                            else
                            {
                                delNodesList.Add(PathNode);
                            }
                        }

                        if (delNodesList.Count > 0)
                            for (var c = 0; c <= delNodesList.Count - 1; c++)
                                ProcNode.Nodes.Remove((TreeNode)delNodesList[c]);
                        // Equal counts are taken to mean nothing is missing: a task with five
                        // procedures, three shown under part cycles and two under service, gives 5
                        // = 5 and skips the scan. Names shown only under a category later in the
                        // loop are not yet in the set.
                        if (_AddedPathProcedures.Count != lgT.Task.PathProcedures.Count)
                        {
                            for (var c = 0; c <= lgT.Task.PathProcedures.Count - 1; c++)
                            {
                                if (_AddedPathProcedures.Contains(lgT.Task.PathProcedures[c].Name) == false)
                                {
                                    var objPProc = lgT.Task.PathProcedures[c];
                                    var PathNb = new NodePath(NbSub.ControllerIndex, NbSub.TaskIndex,
                                        NbSub.PathViewListIndex, objPProc);
                                    if (NbSub.NodeType == ENodeType.SetupCycles)
                                    {
                                        // The setup category only adopts procedures whose path
                                        // type is SetupCycle; the service category adopts any
                                        // remaining procedure, clearing its service data name when
                                        // the menu data name is not valid.
                                        if (PathNb.LgPath.PathType == ENodeType.SetupCycle)
                                        {
                                            var PathNode = new TreeNode(PathNb.NodeText);
                                            PathNb.UpdateTreeNode(PathNode, true);
                                            PathNode.Tag = PathNb;
                                            ProcNode.Nodes.Add(PathNode);
                                            // Adding the name at once keeps it from being added
                                            // again in the same scan and by a later category.
                                            _AddedPathProcedures.Add(PathNode.Text, string.Empty);
                                        }
                                    }
                                    else
                                    {
                                        if (PathNb.LgPath.HasValidMenuDataName() == false)
                                            PathNb.LgPath.ServiceDataName = string.Empty;
                                        var PathNode = new TreeNode(PathNb.NodeText);
                                        PathNb.UpdateTreeNode(PathNode, true);
                                        PathNode.Tag = PathNb;
                                        ProcNode.Nodes.Add(PathNode);
                                        _AddedPathProcedures.Add(PathNode.Text, string.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and ClearUndoBuffer keeps whatever value it had reached
                // before the exception.
                MainClass.OutputLog("Refresh error (pvTreeViewQuickRefresh)", ex.Message);
            }
        }


        /// <summary>
        /// Returns false for null data or when any saved part name or path name can no longer be
        /// found in the task; saved data with no cycles counts as valid.
        /// </summary>
        private bool pvSavedPartCyclesValid(PpPartCycles SavedPartCycles, LgTask lgTask)
        {
            if (SavedPartCycles is null) return false;
            var cl = SavedPartCycles.Cycles;
            for (var i = 0; i <= cl.Count - 1; i++)
            {
                if (lgTask.FindPartProcedure(cl[i].PartName, false) is null) return false;
                var cpNames = cl[i].ProcNames;
                for (var n = 0; n <= cpNames.Count - 1; n++)
                {
                    var PathName = cpNames[n];
                    if (lgTask.FindPathProcedure(PathName) is null) return false;
                }
            }

            return true;
        }

        private bool pvPartCyclesInAccordance(PpPartCycles SavedPartCycles, TreeNode PartCyclesNode)
        {
            // Check if PartCycles represented in tree is the same
            // as PartCycles represented in saved XML data
            if (SavedPartCycles is null) return false;
            // The comparison is by position: counts must match per level, and each path node's
            // text must equal the saved name at the same index, so a saved cycle [A, B] against
            // tree nodes [B, A] is not in accordance. Only path node texts are compared, not the
            // part nodes' texts.
            if (PartCyclesNode.Nodes.Count != SavedPartCycles.Cycles.Count) return false;
            for (var i = 0; i <= SavedPartCycles.Cycles.Count - 1; i++)
            {
                var TreeCycle = PartCyclesNode.Nodes[i];
                var SavedCycle = SavedPartCycles.Cycles[i];
                if (TreeCycle.Nodes.Count != SavedCycle.ProcNames.Count) return false;
                if (SavedCycle.ProcNames.Count > 0)
                    for (var c = 0; c <= SavedCycle.ProcNames.Count - 1; c++)
                        if (TreeCycle.Nodes[c].Text != SavedCycle.ProcNames[c])
                            return false;
            }

            return true;
        }

        /// <summary>
        /// Releases the control's resources: it cleans up the forms, restores visibility, stops
        /// data supervision and detaches the timer and undo event handlers. It then clears the
        /// change records and selection list and drops the active tree, after which
        /// SelectedBrowserNode returns null.
        /// </summary>
        public void DeactivateControl()
        {
            CleanUpUsedForms();
            RestoreVisibility();
            DeactDataChangeSupervision();
            tiDataChangeSupervision.Tick -= tiDataChangeSupervision_Tick;
            tiDoRefreshOperations.Tick -= tiDoRefreshOperations_Tick;
            Project.UndoContext.Redone -= UndoContext_Redone;
            Project.UndoContext.Undone -= UndoContext_Undone;
            if (!(_ObjectChangedDatas is null)) _ObjectChangedDatas.Clear();
            if (!(_SelectedPathNodes is null)) _SelectedPathNodes.Clear();
            m_ActiveProcTree = null;
        }
    }
}
