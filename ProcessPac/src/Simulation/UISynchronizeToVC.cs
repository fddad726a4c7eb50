/*
 * Shows a controller's RAPID tasks as a checkable tree and, on confirmation, synchronizes the
 * checked part cycles, process paths, setup procedures, service procedures and calibrations of
 * each checked task to the virtual controller. The constructor stores its inputs, creates the
 * controls, lays them out and sets the checkbox states; the tree itself is filled only when the
 * tree control raises Load. The tree builders share the tree control's current-node cursor: each
 * CreateChildNode is paired with a SelectParentNode so the cursor climbs back to the node the
 * caller expects. On OK, or after the inline-settings sub-dialog returns OK, the checked nodes are
 * gathered by type, the form closes and each checked task is synchronized. A timer and a simulator
 * state handler share two retry flags to restart a stopped simulation after a delay.
 */
namespace ProcessPac.Simulation
{
    using ABB.Robotics.RobotStudio;
    using ABB.Robotics.RobotStudio.Environment;
    using ABB.Robotics.RobotStudio.Stations;
    using ProcessPac;
    using ProcessPac.ObjectLogic;
    using ProcessPac.PathViews;
    using ProcessPac.ppSupport;
    using ProcessPac.TreeViewForms;
    using ProcessPac.TreeViewNodeData;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.TreeListView.Tree;

    public class UISynchronizeToVC : CommonFormInterface
    {
        private LgController _lgContr;
        /// <summary>
        /// True when turning on the inline robtarget/jointtarget checkbox may open the FormSyncToVC
        /// sub-dialog; LoadControls and the keep-present checkbox handler keep it the inverse of
        /// that checkbox.
        /// </summary>
        private bool m_grInlineSetting;
        private ImageList _ilNodes;
        /// <summary>
        /// -1 keeps the present inline setting; SynchronizeAndSimulate sets it to 0 when neither
        /// inline checkbox is checked, and the sub-dialog can replace it with its own value.
        /// </summary>
        private int _syncAsInlineDataSetting = -1;
        private bool _showKeepPresentCheckBox;
        /// <summary>
        /// The task whose nodes start checked; every other task's nodes start unchecked.
        /// </summary>
        private RsTask _selectedRsTaskInCuttingBrowser;
        /// <summary>
        /// When true, the next Running state change starts the restart timer; it is cleared on
        /// every Running change.
        /// </summary>
        private bool _RetrySimulationStart;
        /// <summary>
        /// Set on the first timer tick that finds the simulator stopped, so a restart only happens
        /// on a later tick.
        /// </summary>
        private bool _RetrySimulationNextTick;
        /// <summary>
        /// One-shot restart timer, owned by components so Dispose releases it along with the
        /// tooltip.
        /// </summary>
        private Timer _StartSimulationTimer;
        private IContainer components;
        private Button m_OK;
        private Button m_Cancel;
        private TreeViewListControl tvListControlSynch;
        private CheckBox m_KeepSyncAsInlineSetting;
        private CheckBox m_VcInRcMode;
        private CheckBox m_ChkInlineRobJointTargets;
        private ToolTip m_ToolTip;

        /// <summary>
        /// Order matters: InitializeComponent creates the controls that BuildControls positions and
        /// LoadControls sets. LoadControls reads LgContr.RealControllerMode, so a null LgContr
        /// fails here even though AddContents and the OK handler check for null.
        /// </summary>
        public UISynchronizeToVC(string Header, Point StartLocation, LgController LgContr, RsTask selectedRsTaskInCuttingBrowser, int SyncAsInlineDataSetting, bool ShowKeepPresentCheckBox, ImageList ilNodes)
        {
            base.FormHeader = Header;
            base.StartLocation = StartLocation;
            this._lgContr = LgContr;
            this._selectedRsTaskInCuttingBrowser = selectedRsTaskInCuttingBrowser;
            this._ilNodes = ilNodes;
            this._syncAsInlineDataSetting = SyncAsInlineDataSetting;
            this._showKeepPresentCheckBox = ShowKeepPresentCheckBox;
            this.InitializeComponent();
            this.BuildControls();
            this.LoadControls();
        }

        /// <summary>
        /// Works as a one-shot timer by stopping itself on every tick. While the simulator is not
        /// stopped it returns without rearming; the first stopped tick only rearms with a 5000 ms
        /// wait, and a later stopped tick logs and restarts the simulation.
        /// </summary>
        private void _StartSimulationTimer_Tick(object sender, EventArgs e)
        {
            this._StartSimulationTimer.Stop();
            bool flag = false;
            if (Simulator.State != SimulationState.Stopped)
            {
                return;
            }
            if (!this._RetrySimulationNextTick)
            {
                this._RetrySimulationNextTick = true;
                this._StartSimulationTimer.Interval = 5000;
                this._StartSimulationTimer.Start();
                return;
            }
            try
            {
                MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("TOPMENU_ARCWELD_APPNAME") + ": ", ResManager.GetString("OUTPUT_SimulationReStarted"));
                // Subscribed before Start so the Running transition reaches
                // Simulator_StateChanged, which stops the progress bar.
                Simulator.StateChanged += new EventHandler(this.Simulator_StateChanged);
                // Pauses 100 ms and pumps pending window messages before starting the simulation.
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
                Simulator.Start();
                flag = true;
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("OUTPUT_AWPPSimulateAllOpenPaths"), exception.Message);
            }
            finally
            {
                // flag is only set after Start returns, so on any exception the progress bar is
                // stopped and the state handler removed again.
                if (!flag)
                {
                    GraphicHelper.StopProgressBar();
                    Simulator.StateChanged -= new EventHandler(this.Simulator_StateChanged);
                }
            }
        }

        /// <summary>
        /// Depth-first pre-order flattening of the subtree, and despite the name every node, leaf
        /// or not, is added. Example: root R with children A (child B) and C gives R, A, B, C.
        /// </summary>
        private static void AddParentNodes(System.Collections.Generic.IList<Node> nodesWithChildren, Node parentNode)
        {
            nodesWithChildren.Add(parentNode);
            foreach (Node node in parentNode.Nodes)
            {
                AddParentNodes(nodesWithChildren, node);
            }
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so a failure mid-build leaves a partly built
        /// tree. With no controller nothing is built, SelectRootNode then dereferences a null
        /// selection and that exception is logged here.
        /// </summary>
        private void AddContents()
        {
            try
            {
                if (this._lgContr != null)
                {
                    this.CreateTreeByController();
                }
                // Leaves the controller root selected after building, since building moves the
                // cursor through the tree.
                this.tvListControlSynch.SelectedNode = this.SelectRootNode();
            }
            catch (Exception exception)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, exception.Message, exception.Message);
            }
        }

        /// <summary>
        /// Stacks the controls from y = 4: the tree, a 5-pixel gap, the three checkboxes each
        /// advanced by its own height, then the buttons; the client height is the sum plus the
        /// helper's bottom border.
        /// </summary>
        private void BuildControls()
        {
            this.SuspendLayout();
            base.Text = base.FormHeader;
            InterfaceHelper.FormSettings(this, 3);
            int x = 4;
            int y = 4;
            this.tvListControlSynch.Location = new Point(x, y);
            this.tvListControlSynch.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            y += this.tvListControlSynch.Height + 5;
            this.m_VcInRcMode.Location = new Point(x, y);
            this.m_VcInRcMode.Text = ResManager.GetString("Label_EnableRCMode");
            this.m_ToolTip.SetToolTip(this.m_VcInRcMode, ResManager.GetString("Tooltip_EnableRCMode"));
            y += this.m_VcInRcMode.Height;
            this.m_KeepSyncAsInlineSetting.Location = new Point(x, y);
            this.m_KeepSyncAsInlineSetting.Text = ResManager.GetString("Label_KeepSyncAsInlineSetting");
            this.m_ToolTip.SetToolTip(this.m_KeepSyncAsInlineSetting, ResManager.GetString("Tooltip_KeepSyncAsInlineSetting"));
            y += this.m_KeepSyncAsInlineSetting.Height;
            this.m_ChkInlineRobJointTargets.Location = new Point(x, y);
            this.m_ChkInlineRobJointTargets.Text = ResManager.GetString("Label_InlineRobJointTargets");
            this.m_ToolTip.SetToolTip(this.m_ChkInlineRobJointTargets, ResManager.GetString("Tooltip_InlineRobJointTargets"));
            y += this.m_ChkInlineRobJointTargets.Height;
            // With the designer values (client width 510, OK 70, Cancel 66) Cancel lands at x =
            // 510 - 66 - 70 - 40 = 334 and OK directly to its left at 264.
            this.m_Cancel.Location = new Point((base.ClientSize.Width - this.m_Cancel.Width) - this.m_OK.Width - 40, y);
            this.m_OK.Location = new Point(this.m_Cancel.Left - this.m_OK.Width, this.m_Cancel.Top);
            y += this.m_OK.Height;
            // Shrinks the width by OK.Width + 40; with the same numbers 510 - 70 - 40 = 400, so
            // Cancel's right edge (334 + 66) meets the new client edge.
            base.ClientSize = new Size((base.ClientSize.Width - this.m_OK.Width) - 40, y + InterfaceHelper.BottomBorder);
            // Minimum and maximum height are both the current height, so the form can only be
            // resized horizontally, up to 0x640 pixels wide.
            base.MinimumSize = new Size(this.m_OK.Width + this.m_Cancel.Width + 10, base.Height);
            base.MaximumSize = new Size(0x640, base.Height);
            // Offsets the requested start point up and left by a quarter of the form's size before
            // the helper adjusts it.
            base.Location = PpHelper.AdjustedFormStartLocation(base.StartLocation.X - (base.Width / 4), base.StartLocation.Y - (base.Height / 4), base.Width, base.Height);
            InterfaceHelper.DefineButton(this, this.m_Cancel, 4, 10);
            InterfaceHelper.DefineButton(this, this.m_OK, 0x100, 10);
            this._StartSimulationTimer = new Timer(this.components);
            this._StartSimulationTimer.Enabled = false;
            this._StartSimulationTimer.Stop();
            // 0x7d0 is 2000 ms; Simulator_StateChanged resets the interval to this same value.
            this._StartSimulationTimer.Interval = 0x7d0;
            this._StartSimulationTimer.Tick += new EventHandler(this._StartSimulationTimer_Tick);
            base.ResumeLayout(true);
        }

        /// <summary>
        /// Assigning Checked = true raises the keep-present CheckedChanged handler, which also
        /// disables and clears the inline checkbox; assigning false while already unchecked raises
        /// nothing, so the inline checkbox keeps its enabled default.
        /// </summary>
        private void LoadControls()
        {
            this.m_VcInRcMode.Checked = this._lgContr.RealControllerMode;
            this.m_KeepSyncAsInlineSetting.Enabled = this._showKeepPresentCheckBox;
            // The keep-present box starts checked only when the caller asked to keep the present
            // setting (-1) and the box is shown.
            if ((this._syncAsInlineDataSetting == -1) && this._showKeepPresentCheckBox)
            {
                this.m_KeepSyncAsInlineSetting.Checked = true;
                this.m_grInlineSetting = false;
            }
            else
            {
                this.m_KeepSyncAsInlineSetting.Checked = false;
                this.m_grInlineSetting = true;
            }
        }

        /// <summary>
        /// Adds four group nodes under the task node in the order part cycles, setup, service,
        /// calibrations. Each group builder leaves the cursor on its group node, and the following
        /// SelectParentNode brings it back to the task node for the next group.
        /// </summary>
        private void CreateChildNodesOfTask(RsTask task)
        {
            LgTask lgTask = new LgTask(task);
            this.CreateTreeByPartCycle(lgTask, lgTask.SavedPartCycles);
            this.tvListControlSynch.SelectParentNode();
            this.CreateTreeBySetup(task);
            this.tvListControlSynch.SelectParentNode();
            this.CreateTreeByService(task);
            this.tvListControlSynch.SelectParentNode();
            this.CreateTreeByCallibration(lgTask);
            this.tvListControlSynch.SelectParentNode();
        }

        private void CreateTreeByCallibration(LgTask lgTask)
        {
            // Group and children take the task's check state, so a task's calibrations are all
            // checked or all unchecked at first.
            NodeDetails nodeDetails = this.GetNodeObject(ResManager.GetString("BRW_NODE_CALIBRATIONS"), this.GetSyncToRapidTreeItemCheckState(lgTask.Task), true, false, NodeBase.ENodeType.CalibrationList);
            this.tvListControlSynch.CreateChildNode(nodeDetails);
            this.tvListControlSynch.ExpandAll();
            // Without machining data the calibration group is added with no children.
            if (lgTask.MachiningDataStructure != null)
            {
                foreach (PpCalibData data in lgTask.MachiningDataStructure.CalibDatas)
                {
                    // The calibration name is the node text that SynchronizeCallibrationToVC later
                    // passes to SyncCalibrationToVC.
                    nodeDetails = this.GetNodeObject(data.CalibDataName, this.GetSyncToRapidTreeItemCheckState(lgTask.Task), true, false, NodeBase.ENodeType.Calibration);
                    this.tvListControlSynch.CreateChildNode(nodeDetails);
                    this.tvListControlSynch.ExpandAll();
                    this.tvListControlSynch.SelectParentNode();
                }
            }
        }

        private void CreateTreeByController()
        {
            // The controller root is always unchecked; its System type has no case in
            // GetBaseImageIndex, so it gets the fallback icon.
            NodeDetails nodeDetails = this.GetNodeObject(this._lgContr.Controller.Name, CheckState.Unchecked, true, false, NodeBase.ENodeType.System);
            this.tvListControlSynch.CreateRootNode(nodeDetails);
            foreach (RsTask task in this._lgContr.Controller.Tasks)
            {
                this.CreateTreeByTask(task);
            }
        }

        /// <summary>
        /// A null collection yields an empty part-cycles group; otherwise each cycle node gets its
        /// process paths as children.
        /// </summary>
        private void CreateTreeByPartCycle(LgTask lgTask, PpPartCycles savedPartCycles)
        {
            NodeDetails nodeDetails = this.GetNodeObject(ResManager.GetString("BROWSER_PART_CYCLES"), this.GetSyncToRapidTreeItemCheckState(lgTask.Task), true, false, NodeBase.ENodeType.PartCycles);
            this.tvListControlSynch.CreateChildNode(nodeDetails);
            this.tvListControlSynch.ExpandAll();
            if (savedPartCycles != null)
            {
                foreach (PpCycle cycle in savedPartCycles.Cycles)
                {
                    nodeDetails = this.GetNodeObject(cycle.PartName, this.GetSyncToRapidTreeItemCheckState(lgTask.Task), true, false, NodeBase.ENodeType.PartCycle);
                    this.tvListControlSynch.CreateChildNode(nodeDetails);
                    this.tvListControlSynch.ExpandAll();
                    this.CreateTreeByProcessPath(lgTask, nodeDetails, cycle.ProcNames);
                    this.tvListControlSynch.SelectParentNode();
                }
            }
        }

        /// <summary>
        /// Resolves each process name of the cycle in the task; names not found or whose procedure
        /// is not a ProcessPath are skipped without a node. Path nodes are leaves, so the cursor is
        /// moved straight back to the cycle node.
        /// </summary>
        private void CreateTreeByProcessPath(LgTask lgTask, NodeDetails nodeDetails, PpCycleProcNames cycleProcNames)
        {
            for (int i = 0; i < cycleProcNames.Count; i++)
            {
                RsPathProcedure procedure = lgTask.FindPathProcedure(cycleProcNames[i]);
                if (procedure != null)
                {
                    LgPath path = new LgPath(procedure);
                    if (path.PathType == NodeBase.ENodeType.ProcessPath)
                    {
                        nodeDetails = this.GetNodeObject(path.Path.DisplayName, this.GetSyncToRapidTreeItemCheckState(lgTask.Task), true, false, NodeBase.ENodeType.ProcessPath);
                        this.tvListControlSynch.CreateChildNode(nodeDetails);
                        this.tvListControlSynch.SelectParentNode();
                    }
                }
            }
        }

        /// <summary>
        /// Scans every path procedure of the task and keeps only those classified as SetupCycle;
        /// the cast assumes every element is an RsPathProcedure.
        /// </summary>
        private void CreateTreeBySetup(RsTask task)
        {
            NodeDetails nodeDetails = this.GetNodeObject(ResManager.GetString("BROWSER_SETUP_PROCEDURES"), this.GetSyncToRapidTreeItemCheckState(task), true, false, NodeBase.ENodeType.SetupCycles);
            this.tvListControlSynch.CreateChildNode(nodeDetails);
            this.tvListControlSynch.ExpandAll();
            foreach (object obj2 in task.PathProcedures)
            {
                LgPath path = new LgPath((RsPathProcedure)obj2);
                if (path.PathType == NodeBase.ENodeType.SetupCycle)
                {
                    nodeDetails = this.GetNodeObject(path.Path.DisplayName, this.GetSyncToRapidTreeItemCheckState(task), true, false, NodeBase.ENodeType.SetupCycle);
                    this.tvListControlSynch.CreateChildNode(nodeDetails);
                    this.tvListControlSynch.ExpandAll();
                    this.tvListControlSynch.SelectParentNode();
                }
            }
        }

        /// <summary>
        /// Same scan as CreateTreeBySetup, keeping only procedures classified as ServiceCycle.
        /// </summary>
        private void CreateTreeByService(RsTask task)
        {
            NodeDetails nodeDetails = this.GetNodeObject(ResManager.GetString("BROWSER_SERVICE_PROCEDURES"), this.GetSyncToRapidTreeItemCheckState(task), true, false, NodeBase.ENodeType.ServiceCycles);
            this.tvListControlSynch.CreateChildNode(nodeDetails);
            this.tvListControlSynch.ExpandAll();
            foreach (object obj2 in task.PathProcedures)
            {
                LgPath path = new LgPath((RsPathProcedure)obj2);
                if (path.PathType == NodeBase.ENodeType.ServiceCycle)
                {
                    nodeDetails = this.GetNodeObject(path.Path.DisplayName, this.GetSyncToRapidTreeItemCheckState(task), true, false, NodeBase.ENodeType.ServiceCycle);
                    this.tvListControlSynch.CreateChildNode(nodeDetails);
                    this.tvListControlSynch.ExpandAll();
                    this.tvListControlSynch.SelectParentNode();
                }
            }
        }

        /// <summary>
        /// The task node's type Robot is what GetSelectedNodesSychAndSimulate and GetRobotNode look
        /// for; its text is the task name SynchronizeToVC uses to look the task up again.
        /// </summary>
        private void CreateTreeByTask(RsTask task)
        {
            NodeDetails nodeDetails = this.GetNodeObject(task.Name, this.GetSyncToRapidTreeItemCheckState(task), true, false, NodeBase.ENodeType.Robot);
            this.tvListControlSynch.CreateChildNode(nodeDetails);
            this.tvListControlSynch.ExpandAll();
            this.CreateChildNodesOfTask(task);
            this.tvListControlSynch.SelectParentNode();
        }

        /// <summary>
        /// Walks up through parents until a node typed Robot (compared case-insensitively) is
        /// found. If none is on the way up, the topmost ancestor is returned. Example: process
        /// path, then part cycle, then part-cycles group, then the task node.
        /// </summary>
        private void GetRobotNode(Node nodeItem, out Node robotNode)
        {
            if (!nodeItem.NodeType.Equals(NodeBase.ENodeType.Robot.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                robotNode = nodeItem;
                if (nodeItem.Parent != null)
                {
                    this.GetRobotNode(nodeItem.Parent, out robotNode);
                }
            }
            else
            {
                robotNode = nodeItem;
            }
        }

        /// <summary>
        /// Null gives Indeterminate; only the task chosen by the caller starts Checked.
        /// </summary>
        private CheckState GetSyncToRapidTreeItemCheckState(RsTask rsTask)
        {
            if (rsTask == null)
            {
                return CheckState.Indeterminate;
            }
            if (rsTask != this._selectedRsTaskInCuttingBrowser)
            {
                return CheckState.Unchecked;
            }
            return CheckState.Checked;
        }

        /// <summary>
        /// Both check states get the same initial value. NodeType is stored as the enum's name
        /// string, which later string comparisons depend on.
        /// </summary>
        private NodeDetails GetNodeObject(string nodeName, CheckState checkState, bool keepAsSelected, bool allowEdit, NodeBase.ENodeType nodeType)
        {
            NodeDetails details = new NodeDetails();
            details.NodeName = nodeName;
            details.CheckState1 = checkState;
            details.CheckState2 = checkState;
            details.KeepAsSelected = keepAsSelected;
            // Invalid types get no icon; every other type indexes _ilNodes.
            if (nodeType != NodeBase.ENodeType.Invalid)
            {
                details.Icon = this._ilNodes.Images[this.GetBaseImageIndex(nodeType)];
            }
            details.AllowEdit = allowEdit;
            details.NodeType = nodeType.ToString();
            return details;
        }

        /// <summary>
        /// Maps a node type to an index into the image list supplied by the caller, which must hold
        /// an image at each returned index or the lookup in GetNodeObject throws. Types without a
        /// case, such as System, fall back to 4, the same as Robot.
        /// </summary>
        private int GetBaseImageIndex(NodeBase.ENodeType NodeType)
        {
            switch (NodeType)
            {
                case NodeBase.ENodeType.Robot:
                    return 4;

                case NodeBase.ENodeType.Templates:
                    return 3;

                case NodeBase.ENodeType.ProcessTemplates:
                    return 3;

                case NodeBase.ENodeType.ProcessTemplate:
                    return 2;

                case NodeBase.ENodeType.GeometryTemplates:
                    return 11;

                case NodeBase.ENodeType.GeometryTemplate:
                    return 10;

                case NodeBase.ENodeType.SearchTemplates:
                    return 7;

                case NodeBase.ENodeType.SearchSequence:
                    return 6;

                case NodeBase.ENodeType.SearchTemplate:
                    return 6;

                case NodeBase.ENodeType.ToolTemplates:
                    return 3;

                case NodeBase.ENodeType.ToolTemplate:
                    return 3;

                case NodeBase.ENodeType.PartCycles:
                    return 1;

                case NodeBase.ENodeType.PartCycle:
                    return 0;

                case NodeBase.ENodeType.ProcessPath:
                    return 12;

                case NodeBase.ENodeType.ProcessSection:
                    return 20;

                case NodeBase.ENodeType.ServiceCycles:
                    return 8;

                case NodeBase.ENodeType.ServiceCycle:
                    return 12;

                case NodeBase.ENodeType.SetupCycles:
                    return 9;

                case NodeBase.ENodeType.SetupCycle:
                    return 12;

                case NodeBase.ENodeType.CalibrationList:
                    return 30;

                case NodeBase.ENodeType.Calibration:
                    return 0x1d;

                case NodeBase.ENodeType.CalibrationPoint:
                    return 0x1c;

                case NodeBase.ENodeType.CalibWobj:
                    return 0x1f;

                case NodeBase.ENodeType.CalibPath:
                    return 12;
            }
            return 4;
        }

        /// <summary>
        /// Flattens the whole tree from the root and filters it by node type. Robot nodes count
        /// when not Unchecked, so Indeterminate tasks are included; every other kind must be fully
        /// Checked. The lists are not split by task: SynchronizeToVC hands every list to every
        /// checked task.
        /// </summary>
        private void GetSelectedNodesSychAndSimulate()
        {
            Node node = this.SelectRootNode();
            System.Collections.Generic.List<Node> nodesWithChildren = new System.Collections.Generic.List<Node>();
            AddParentNodes(nodesWithChildren, node);
            System.Collections.Generic.List<Node> checkedRobotSynch = nodesWithChildren.FindAll(delegate (Node t)
            {
                return (t.NodeType == NodeBase.ENodeType.Robot.ToString()) && (t.CheckState1 != CheckState.Unchecked);
            });
            System.Collections.Generic.List<Node> checkedPartSynch = nodesWithChildren.FindAll(delegate (Node t)
             {
                 return (t.NodeType == NodeBase.ENodeType.PartCycle.ToString()) && (t.CheckState1 == CheckState.Checked);
             });
            System.Collections.Generic.List<Node> checkedProcessSynch = nodesWithChildren.FindAll(delegate (Node t)
            {
                return (t.NodeType == NodeBase.ENodeType.ProcessPath.ToString()) && (t.CheckState1 == CheckState.Checked);
            });
            System.Collections.Generic.List<Node> checkedSetupSynch = nodesWithChildren.FindAll(delegate (Node t)
            {
                return (t.NodeType == NodeBase.ENodeType.SetupCycle.ToString()) && (t.CheckState1 == CheckState.Checked);
            });
            System.Collections.Generic.List<Node> checkedServiceSynch = nodesWithChildren.FindAll(delegate (Node t)
            {
                return (t.NodeType == NodeBase.ENodeType.ServiceCycle.ToString()) && (t.CheckState1 == CheckState.Checked);
            });
            System.Collections.Generic.List<Node> checkedCallibrationSynch = nodesWithChildren.FindAll(delegate (Node t)
            {
                return (t.NodeType == NodeBase.ENodeType.Calibration.ToString()) && (t.CheckState1 == CheckState.Checked);
            });
            // The form is closed before synchronizing; the nodes needed afterwards are already
            // held in the lists.
            base.Close();
            this.SynchronizeToVC(checkedRobotSynch, checkedPartSynch, checkedProcessSynch, checkedSetupSynch, checkedServiceSynch, checkedCallibrationSynch);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.tvListControlSynch = new TreeViewListControl();
            this.m_KeepSyncAsInlineSetting = new System.Windows.Forms.CheckBox();
            this.m_VcInRcMode = new System.Windows.Forms.CheckBox();
            this.m_ChkInlineRobJointTargets = new System.Windows.Forms.CheckBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(23, 562);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(70, 27);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            this.m_OK.Click += new System.EventHandler(this.m_OK_Click);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(107, 562);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(66, 27);
            this.m_Cancel.TabIndex = 2;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // tvListControlSynch
            // 
            this.tvListControlSynch.Location = new System.Drawing.Point(22, 12);
            this.tvListControlSynch.Name = "tvListControlSynch";
            this.tvListControlSynch.SelectedNode = null;
            this.tvListControlSynch.Size = new System.Drawing.Size(465, 457);
            this.tvListControlSynch.TabIndex = 3;
            this.tvListControlSynch.Load += new System.EventHandler(this.tvListControlSynch_Load);
            // 
            // m_KeepSyncAsInlineSetting
            // 
            this.m_KeepSyncAsInlineSetting.AutoSize = true;
            this.m_KeepSyncAsInlineSetting.Location = new System.Drawing.Point(22, 509);
            this.m_KeepSyncAsInlineSetting.Name = "m_KeepSyncAsInlineSetting";
            this.m_KeepSyncAsInlineSetting.Size = new System.Drawing.Size(194, 17);
            this.m_KeepSyncAsInlineSetting.TabIndex = 7;
            this.m_KeepSyncAsInlineSetting.Text = "Keep present Sync as Inline Setting";
            this.m_KeepSyncAsInlineSetting.UseVisualStyleBackColor = true;
            this.m_KeepSyncAsInlineSetting.CheckedChanged += new System.EventHandler(this.m_KeepSyncAsInlineSetting_CheckedChanged);
            // 
            // m_VcInRcMode
            // 
            this.m_VcInRcMode.AutoSize = true;
            this.m_VcInRcMode.Location = new System.Drawing.Point(22, 486);
            this.m_VcInRcMode.Name = "m_VcInRcMode";
            this.m_VcInRcMode.Size = new System.Drawing.Size(107, 17);
            this.m_VcInRcMode.TabIndex = 6;
            this.m_VcInRcMode.Text = "Enable RC Mode";
            this.m_VcInRcMode.UseVisualStyleBackColor = true;
            // 
            // m_ChkInlineRobJointTargets
            // 
            this.m_ChkInlineRobJointTargets.AutoSize = true;
            this.m_ChkInlineRobJointTargets.Location = new System.Drawing.Point(22, 532);
            this.m_ChkInlineRobJointTargets.Name = "m_ChkInlineRobJointTargets";
            this.m_ChkInlineRobJointTargets.Size = new System.Drawing.Size(211, 17);
            this.m_ChkInlineRobJointTargets.TabIndex = 8;
            this.m_ChkInlineRobJointTargets.Text = "Inline robtarget/jointtarget sync settings";
            this.m_ChkInlineRobJointTargets.UseVisualStyleBackColor = true;
            this.m_ChkInlineRobJointTargets.CheckedChanged += new System.EventHandler(this.m_ChkInlineRobJointTargets_CheckedChanged);
            // 
            // UISynchronizeToVC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 601);
            this.ControlBox = false;
            this.Controls.Add(this.m_ChkInlineRobJointTargets);
            this.Controls.Add(this.m_KeepSyncAsInlineSetting);
            this.Controls.Add(this.m_VcInRcMode);
            this.Controls.Add(this.tvListControlSynch);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "UISynchronizeToVC";
            this.Text = "Synchronize to VC";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Acts only when the inline box is being checked and the inline dialog is allowed. The
        /// form hides while FormSyncToVC is modal: OK adopts its results and synchronizes; cancel
        /// shows the form again and clears the box, which re-enters this handler as a no-op.
        /// </summary>
        private void m_ChkInlineRobJointTargets_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_grInlineSetting && this.m_ChkInlineRobJointTargets.Checked)
            {
                this.Visible = false;
                FormSyncToVC vc = new FormSyncToVC(base.FormHeader, base.StartLocation, this._lgContr, this._syncAsInlineDataSetting, this._showKeepPresentCheckBox, this.m_KeepSyncAsInlineSetting.Checked);
                if (vc.ShowDialog(UIEnvironment.MainWindow) == System.Windows.Forms.DialogResult.OK)
                {
                    // Clearing keep-present runs its handler, which re-enables the inline box and
                    // sets m_grInlineSetting.
                    this.m_KeepSyncAsInlineSetting.Checked = false;
                    this._lgContr.UpdateSyncRefOnly = vc.UpdateSyncRefOnly;
                    this._syncAsInlineDataSetting = vc.SyncAsInlineDataSetting;
                    this.SynchronizeAndSimulate();
                }
                else
                {
                    this.Visible = true;
                    this.m_ChkInlineRobJointTargets.Checked = false;
                }
            }
        }

        /// <summary>
        /// Keeps the two inline checkboxes mutually exclusive: keep-present disables and clears the
        /// inline box and blocks the sub-dialog.
        /// </summary>
        private void m_KeepSyncAsInlineSetting_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_KeepSyncAsInlineSetting.Checked)
            {
                this.m_ChkInlineRobJointTargets.Enabled = false;
                this.m_ChkInlineRobJointTargets.Checked = false;
                this.m_grInlineSetting = false;
            }
            else
            {
                this.m_ChkInlineRobJointTargets.Enabled = true;
                this.m_grInlineSetting = true;
            }
        }

        private void m_OK_Click(object sender, EventArgs e)
        {
            // Without a controller the click does nothing and the form stays open.
            if ((this._lgContr == null) || (this._lgContr.Controller == null))
            {
                return;
            }
            foreach (RsTask task in this._lgContr.Controller.Tasks)
            {
                // Every task's entry point is set to main before synchronizing.
                MainClass.myVc.SetEntryPointToMain(task);
            }
            this.Visible = true;
            this.SynchronizeAndSimulate();
        }

        /// <summary>
        /// Wraps the whole synchronization in the progress bar and copies the RC-mode checkbox to
        /// the controller first. Example: with neither box checked the setting becomes 0; with
        /// keep-present checked it stays as passed in, for example -1.
        /// </summary>
        private void SynchronizeAndSimulate()
        {
            GraphicHelper.StartProgressBar();
            this._lgContr.RealControllerMode = this.RealControllerMode;
            if ((!this.m_ChkInlineRobJointTargets.Checked && !this.m_KeepSyncAsInlineSetting.Checked))
            {
                this._syncAsInlineDataSetting = 0;
            }
            this.GetSelectedNodesSychAndSimulate();
            GraphicHelper.StopProgressBar();
        }

        /// <summary>
        /// Climbs from the current selection to the topmost node; the do-while also returns the
        /// selection itself when it is already the root. A null selection throws.
        /// </summary>
        private Node SelectRootNode()
        {
            Node selectedNode = this.tvListControlSynch.SelectedNode;
            do
            {
                if (selectedNode.Parent != null)
                {
                    selectedNode = selectedNode.Parent;
                }
            }
            while (selectedNode.Parent != null);
            return selectedNode;
        }

        /// <summary>
        /// On Running it stops the progress bar, resets the restart interval to 2000 ms and starts
        /// the timer only if a retry was requested. On Stopped it unsubscribes; removing with a new
        /// delegate works because delegates compare equal by target and method.
        /// </summary>
        private void Simulator_StateChanged(object sender, EventArgs e)
        {
            if (Simulator.State == SimulationState.Running)
            {
                GraphicHelper.StopProgressBar();
                this._StartSimulationTimer.Interval = 0x7d0;
                if (this._RetrySimulationStart)
                {
                    this._StartSimulationTimer.Start();
                }
                this._RetrySimulationStart = false;
            }
            else if (Simulator.State == SimulationState.Stopped)
            {
                Simulator.StateChanged -= new EventHandler(this.Simulator_StateChanged);
            }
        }

        /// <summary>
        /// Each checked calibration node's text is used as the calibration name in the given task.
        /// </summary>
        private void SynchronizeCallibrationToVC(LgTask lgTask, PpObjectsToSyncronize syncObjectList, System.Collections.Generic.List<Node> checkedCallibrationSynch)
        {
            foreach (Node node in checkedCallibrationSynch)
            {
                lgTask.SyncCalibrationToVC(node.Text, false, 0);
            }
        }

        /// <summary>
        /// Each checked part node is synchronized in this task with the shared object list. When
        /// the setting is not -1 it is first assigned to the part procedure through an
        /// LgPartProcedure wrapper. DoEvents keeps the UI responsive between parts.
        /// </summary>
        private void SynchronizePartToVC(LgTask lgTask, PpObjectsToSyncronize syncObjectList, System.Collections.Generic.List<Node> checkedPartSynch)
        {
            bool skipRefsIfInRapidSync = false;
            foreach (Node node in checkedPartSynch)
            {
                if (this._syncAsInlineDataSetting != -1)
                {
                    RsPathProcedure procedure = lgTask.FindPartProcedure(node.Text, false);
                    if (procedure != null)
                    {
                        LgPartProcedure procedure2 = new LgPartProcedure(procedure)
                        {
                            SyncAsInlineDataSetting = this._syncAsInlineDataSetting
                        };
                    }
                }
                if (!lgTask.SyncPartProcedureToVC(node.Text, null, node, syncObjectList, skipRefsIfInRapidSync))
                {
                    Node node2;
                    this.GetRobotNode(node.Parent.Parent.Parent, out node2);
                    if ((node2 != null) && node2.Text.Equals(lgTask.Task.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name + " " + ResManager.GetString("Menu_Synchronize_To_VC"), "Part Cycle: " + node.Text + " " + ResManager.GetString("OUTPUT_FAILED"));
                    }
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Process paths are synchronized one by one with the controller's reference-only flag and
        /// the inline setting; a path not found in the task still goes to
        /// SyncSinglePathProcedureToVC.
        /// </summary>
        private void SynchronizeProcessToVC(LgTask lgTask, PpObjectsToSyncronize syncObjectList, System.Collections.Generic.List<Node> checkedProcessSynch)
        {
            foreach (Node node in checkedProcessSynch)
            {
                RsPathProcedure procedure = lgTask.FindPathProcedure(node.Text);
                if (procedure != null)
                {
                    LgPath path = new LgPath(procedure)
                    {
                        SyncAsInlineDataSetting = this._syncAsInlineDataSetting
                    };
                }
                if (!lgTask.SyncSinglePathProcedureToVC(node.Text, string.Empty, this._lgContr.UpdateSyncRefOnly, this._syncAsInlineDataSetting))
                {
                    Node node2;
                    this.GetRobotNode(node, out node2);
                    // The lists hold nodes of all tasks, so a failure is logged only when the node
                    // sits under the task being synchronized.
                    if ((node2 != null) && node2.Text.Equals(lgTask.Task.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name + " " + ResManager.GetString("Menu_Synchronize_To_VC"), "Path: " + node.Text + " " + ResManager.GetString("OUTPUT_FAILED"));
                    }
                }
            }
        }

        /// <summary>
        /// Setup and service nodes go through the same task call and both add to the shared object
        /// list; only the log text differs.
        /// </summary>
        private void SynchronizeServiceToVC(LgTask lgTask, PpObjectsToSyncronize syncObjectList, System.Collections.Generic.List<Node> checkedServiceSynch)
        {
            foreach (Node node in checkedServiceSynch)
            {
                if (!lgTask.SyncSetupOrServiceProcedureToVC(node.Text, syncObjectList))
                {
                    MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name + " " + ResManager.GetString("Menu_Synchronize_To_VC"), "Service Cycle: " + node.Text + " " + ResManager.GetString("OUTPUT_FAILED"));
                }
                Application.DoEvents();
            }
        }

        private void SynchronizeSetupToVC(LgTask lgTask, PpObjectsToSyncronize syncObjectList, System.Collections.Generic.List<Node> checkedSetupSynch)
        {
            foreach (Node node in checkedSetupSynch)
            {
                if (!lgTask.SyncSetupOrServiceProcedureToVC(node.Text, syncObjectList))
                {
                    MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name + " " + ResManager.GetString("Menu_Synchronize_To_VC"), "Setup Cycle: " + node.Text + " " + ResManager.GetString("OUTPUT_FAILED"));
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// For each checked task node the task is looked up again by the node's text, and a new
        /// LgTask carries the current inline setting.
        /// </summary>
        private void SynchronizeToVC(System.Collections.Generic.List<Node> checkedRobotSynch, System.Collections.Generic.List<Node> checkedPartSynch, System.Collections.Generic.List<Node> checkedProcessSynch, System.Collections.Generic.List<Node> checkedSetupSynch, System.Collections.Generic.List<Node> checkedServiceSynch, System.Collections.Generic.List<Node> checkedCallibrationSynch)
        {
            foreach (Node node in checkedRobotSynch)
            {
                ABB.Robotics.RobotStudio.Stations.RsTask rsTask = this._lgContr.Controller.Tasks[node.Text];
                LgTask lgTask = new LgTask(rsTask)
                {
                    SyncAsInlineDataSetting = this._syncAsInlineDataSetting
                };
                PpObjectsToSyncronize syncObjectList = new PpObjectsToSyncronize();
                this.SynchronizePartToVC(lgTask, syncObjectList, checkedPartSynch);
                // Process paths get their own list, which is never passed to SyncronizeObjectList;
                // parts, setup, service and calibrations share syncObjectList.
                PpObjectsToSyncronize synchronize2 = new PpObjectsToSyncronize();
                this.SynchronizeProcessToVC(lgTask, synchronize2, checkedProcessSynch);
                this.SynchronizeSetupToVC(lgTask, syncObjectList, checkedSetupSynch);
                this.SynchronizeServiceToVC(lgTask, syncObjectList, checkedServiceSynch);
                this.SynchronizeCallibrationToVC(lgTask, syncObjectList, checkedCallibrationSynch);
                // The shared list is synchronized once per task after all item calls, and one
                // success or failure message is logged per task.
                if (!lgTask.SyncronizeObjectList(syncObjectList, this._lgContr.UpdateSyncRefOnly, this._syncAsInlineDataSetting))
                {
                    MainClass.OutputLog(LogMessageSeverity.Error, lgTask.Task.Name + " " + ResManager.GetString("Menu_Synchronize_To_VC"), ": " + node.Text + " " + ResManager.GetString("OUTPUT_FAILED"));
                }
                else
                {
                    MainClass.OutputLog(LogMessageSeverity.Information, lgTask.Task.Name, ": " + ResManager.GetString("Menu_Synchronize_To_VC") + ": " + ResManager.GetString("OUTPUT_SUCCEED"));
                }
            }
        }

        /// <summary>
        /// The tree is filled here rather than in the constructor, once the tree control has
        /// loaded.
        /// </summary>
        private void tvListControlSynch_Load(object sender, EventArgs e)
        {
            this.AddContents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Read by SynchronizeAndSimulate and copied to the controller; it mirrors the RC-mode
        /// checkbox.
        /// </summary>
        public bool RealControllerMode
        {
            get
            {
                if (this.m_VcInRcMode.Checked)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
