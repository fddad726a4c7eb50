/*
 * Hosts the path editing panel: a toolbar docked on top and five item list views that share one
 * set of event handlers. The constructor first builds the designer parts, then the timers, item
 * views, speed box, name label and a hidden blank tool window, and only then the toolbar, which
 * fills those already created controls. Toolbar buttons are built from resource string Ids and
 * images from the il_ToolBar list, and most of them feed the one cmd_ExecuteCommand handler. Tool
 * windows and their hosted controls are tracked in two lookup tables, and disposal tears these
 * down before the components container is released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ABB.Robotics;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ABB.Robotics.RobotStudio.Environment;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

using ProcessPac.OtherControls;
using ProcessPac.Simulation;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.SimulationLog;

using Window = ABB.Robotics.RobotStudio.Environment.Window;

namespace ProcessPac.PathViews
{
    public partial class PathView : UserControl
    {
        #region Designer Component
        /// <summary>
        /// Collects the five item list views built in BuildControls; the constructor lays them out
        /// below the toolbar through this object.
        /// </summary>
        public PathItemLists ItemLists;
        private System.ComponentModel.IContainer components;
        private ItemListView m_ItemView;
        private System.Windows.Forms.ContextMenu m_Menu;
        private ToolBarControl m_ToolStrip;
        private ToolWindow m_twBlankWindow;
        private RobotConfigurationTools.ucSetRobotConfig m_ucSetRobConfForm;
        private EditForms.ucEditInst m_ucEditInst;
        private ModifyUserControls.ucEditTarget m_ucEditTarget;
        private EditForms.ucEditAxesValues m_ucEditAxesValues;
        private ModifyUserControls.ucEditRefVector m_ucEditRefVector;
        private CreateForms.ucAddWeld m_ucCreateWeld;
        private CreateForms.ucCreateProcInst m_ucCreateProcInst;
        private CreateForms.ucCreateAirInst m_ucCreateAirInst;
        private CreateForms.ucCreateCutHole m_ucCreateCutHole;
        private CreateForms.ucCreateCutRectangle m_ucCreateCutRectangle;
        private CreateForms.ucCreateCutSlot m_ucCreateCutSlot;
        private CreateForms.ucCreateCutHexagon m_ucCreateCutHexagon;
        private CreateForms.ucCreateCut2DShape m_ucCreateCut2DShape;
        private CreateForms.ucCreateAbsInst m_ucCreateAbsInst;
        private CreateForms.ucCreateActionInst m_ucCreateActionInst;
        private CreateForms.ucCreateProcCall m_ucCreateProcCall;
        private CreateUserControls.ucCreateSearch m_ucCreateSearch;
        private CreateForms.ucCreateMultiMoveSection m_ucCreateMultiMoveSection;
        private CreateForms.ucImportPathSection m_ucImportPathSection;
        private OtherForms.ucItemInfo m_ucItemInfo;
        private ModifyUserControls.ucModifyRcsPos m_ucModifyRcsPos;
        private ModifyUserControls.ucModifyRcsRot m_ucModifyRcsRot;
        private EditForms.ucModifyOffset m_ucModifyOffset;
        private ModifyUserControls.ucModifyTargetPos m_ucModifyTargetPos;
        private ModifyUserControls.ucModifyStickOut m_ucModifyStickOut;
        private ModifyUserControls.ucModifyExtAxes m_ucModifyExtAxes;
        private ModifyUserControls.ucConvertToProcess m_ucConvertToProcess;
        private UserControls.Edit.ucOptimizeTargets m_ucOptimizeTargets;
        private UserControls.Edit.ucModifySelectedTargets m_ucModifySelectedTargets;
        /// <summary>
        /// Static, so a single value is shared by every PathView instance rather than kept per
        /// view.
        /// </summary>
        private static int _toolWindowID = 0;
        eToolWindowShownHiddenOperator _ToolWindowShowHideType;
        private IndicatorObject m_ToolIndicator;
        private IndicatorObject _cutTemplateIndicator;
        private List<ToolWindow> _allCreatedToolWindows = new List<ToolWindow>();
        private ToolBarConfigSetting m_ActiveConfigSetting;
        private System.Windows.Forms.ImageList il_ToolBar;
        /// <summary>
        /// Static, so one flag is shared by every PathView instance.
        /// </summary>
        public static bool MouseButtenRightPressed;

        /// <summary>
        /// Together with _userControlToToolWindow this forms a two-way lookup between each tool
        /// window and its hosted control; CleanUpUIResource disposes the controls through this
        /// table and then clears both tables together.
        /// </summary>
        private Dictionary<ToolWindow, CommonUCInterface> _toolWindowToUserControl =
            new Dictionary<ToolWindow, CommonUCInterface>();

        private Dictionary<CommonUCInterface, ToolWindow> _userControlToToolWindow =
            new Dictionary<CommonUCInterface, ToolWindow>();

        private List<TemporaryGraphic> _SelectionIndicators = new List<TemporaryGraphic>();

        #endregion

        public event PathViewEventHandler UserModify;

        /// <summary>
        /// Starts at -1, set in the constructor.
        /// </summary>
        private int _ControllerIndex;
        private string undoNameLastSimulation;
        public bool UndoActive;
        /// <summary>
        /// Looked up by name in this assembly's embedded resources; ToolBarAddExecTools takes the
        /// MoveTo button image from it.
        /// </summary>
        System.Resources.ResourceManager m_Icons = new ResourceManager("ProcessPac.Resources.ppImages", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Nine fixed values in ascending order, from 0.01 up to 0.2.
        /// </summary>
        private double[] _AppDepOffsetArray = new double[] { 0.01, 0.02, 0.03, 0.04, 0.05, 0.075, 0.1, 0.15, 0.2 };

        private ToolTip m_PathViewToolTip;
        private System.Windows.Forms.ComboBox m_MoveToSpeed;
        private System.Windows.Forms.Label m_SelectedObjectName;
        private bool _EnableReSize = true;

        private string _lastUsedImportDirectory = "";
        private string _lastUsedExportDirectory = "";

        private bool _StopButtonActive = false;

        /// <summary>
        /// Created in BuildControls with a 100 ms interval and left stopped.
        /// </summary>
        private Timer _StartOperationTimer;
        /// <summary>
        /// Created in BuildControls with a 2000 ms interval and also left stopped.
        /// </summary>
        private Timer _StartSimulationTimer;

        bool _RetrySimulationStart = false;
        bool _RetrySimulationNextTick = false;
        private string _StartOperationId;

        private ucSimulationResult _SimulationResultLog;

        private bool _SimulationLogEnabled = false;
        private bool _SimulationViewerEnabled = false;
        private bool _AutoJumpToEnabled = false;
        CommandBarButton cbAutoViewCenterOn;

        private Guid _SimulationIoGuid = Guid.Empty;

        /// <summary>
        /// Holds the Enabled state while the view is hidden; because it starts at true, the first
        /// time the view becomes visible it is enabled.
        /// </summary>
        private bool _PreviousPathStatus = true;

        /// <summary>
        /// Six weights: zero for the first three entries and one for the last three.
        /// </summary>
        private double[] _OptimizeSpinAngleAxesWeight = new double[] { 0, 0, 0, 1, 1, 1 };
        private double[] _PivotToolTowardsPresentPositionInitData = new double[] { 3, 25, 0 };

        private TreeNode _pathProcessNode = null;
        private bool _isEditProcessSection = false;
        private List<PathItem> _pathItemListToConvert = new List<PathItem>();

        private bool _isDisableUndoStep = false;

        #region Constructor
        public PathView()
        {
            // Order matters here: BuildControls creates the tooltip, speed box and name label that
            // InitToolStrip fills in, and ItemLists.Show needs the toolbar height, so it can run
            // only once the toolbar exists.
            InitializeComponent();
            m_Menu.MenuItems.Clear();
            BuildControls();
            InitToolStrip();
            ItemLists.Show(m_ToolStrip.Height, this.Width);
            _ControllerIndex = -1;
            // The toolbar starts disabled, and nothing in this constructor enables it again.
            m_ToolStrip.Enabled = false;
            Layout += PathView_Layout;
            VisibleChanged += PathView_VisibleChanged;
        }

        private void PathView_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding saves Enabled and showing restores it, so the view keeps its state across a
            // hide: Enabled false, then hide, then show gives Enabled false again.
            if (Visible)
            {
                MainClass.OutputLog("PathView", "To Visible");
                Enabled = _PreviousPathStatus;
            }
            else
            {
                MainClass.OutputLog("PathView", "To Invisible");
                _PreviousPathStatus = Enabled;
            }
        }

        /// <summary>
        /// Designer-style setup that places the item view at (3, 52) with a size of 618 by 56. It
        /// also loads the image list from the resource stream; the 36 key assignments give indexes
        /// 0 to 35, which is the range the toolbar builders index into.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathView));
            this.m_Menu = new System.Windows.Forms.ContextMenu();
            this.m_ItemView = new ItemListView();
            this.il_ToolBar = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_ItemView
            // 
            this.m_ItemView.ActiveIndex = -1;
            this.m_ItemView.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_ItemView.IsActive = false;
            this.m_ItemView.Location = new System.Drawing.Point(3, 52);
            this.m_ItemView.Name = "m_ItemView";
            this.m_ItemView.Size = new System.Drawing.Size(618, 56);
            this.m_ItemView.TabIndex = 9;
            this.m_ItemView.TaskName = "";
            // 
            // il_ToolBar
            // 
            this.il_ToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_ToolBar.ImageStream")));
            this.il_ToolBar.TransparentColor = System.Drawing.Color.Transparent;
            this.il_ToolBar.Images.SetKeyName(0, "");
            this.il_ToolBar.Images.SetKeyName(1, "");
            this.il_ToolBar.Images.SetKeyName(2, "");
            this.il_ToolBar.Images.SetKeyName(3, "");
            this.il_ToolBar.Images.SetKeyName(4, "");
            this.il_ToolBar.Images.SetKeyName(5, "");
            this.il_ToolBar.Images.SetKeyName(6, "");
            this.il_ToolBar.Images.SetKeyName(7, "");
            this.il_ToolBar.Images.SetKeyName(8, "");
            this.il_ToolBar.Images.SetKeyName(9, "");
            this.il_ToolBar.Images.SetKeyName(10, "");
            this.il_ToolBar.Images.SetKeyName(11, "");
            this.il_ToolBar.Images.SetKeyName(12, "");
            this.il_ToolBar.Images.SetKeyName(13, "");
            this.il_ToolBar.Images.SetKeyName(14, "");
            this.il_ToolBar.Images.SetKeyName(15, "");
            this.il_ToolBar.Images.SetKeyName(16, "");
            this.il_ToolBar.Images.SetKeyName(17, "");
            this.il_ToolBar.Images.SetKeyName(18, "");
            this.il_ToolBar.Images.SetKeyName(19, "");
            this.il_ToolBar.Images.SetKeyName(20, "");
            this.il_ToolBar.Images.SetKeyName(21, "");
            this.il_ToolBar.Images.SetKeyName(22, "");
            this.il_ToolBar.Images.SetKeyName(23, "");
            this.il_ToolBar.Images.SetKeyName(24, "");
            this.il_ToolBar.Images.SetKeyName(25, "");
            this.il_ToolBar.Images.SetKeyName(26, "");
            this.il_ToolBar.Images.SetKeyName(27, "");
            this.il_ToolBar.Images.SetKeyName(28, "");
            this.il_ToolBar.Images.SetKeyName(29, "");
            this.il_ToolBar.Images.SetKeyName(30, "");
            this.il_ToolBar.Images.SetKeyName(31, "");
            this.il_ToolBar.Images.SetKeyName(32, "");
            this.il_ToolBar.Images.SetKeyName(33, "");
            this.il_ToolBar.Images.SetKeyName(34, "");
            this.il_ToolBar.Images.SetKeyName(35, "");
            // 
            // PathView
            // 
            this.Controls.Add(this.m_ItemView);
            this.Name = "PathView";
            this.Size = new System.Drawing.Size(624, 136);
            this.ResumeLayout(false);
        }

        private void BuildControls()
        {
            // Layout is suspended while the child controls are added, then resumed with a layout
            // pass at the end.
            SuspendLayout();

            // Passing components makes the container own the timer, so Dispose releases it; Stop
            // after Enabled false leaves it idle until something starts it.
            _StartOperationTimer = new Timer(components)
                                       {
                                           Enabled = false, 
                                           Interval = 100
                                       };
            _StartOperationTimer.Stop();
            _StartOperationTimer.Tick += _StartOperationTimer_Tick;

            // A two second interval; like the operation timer, this one stays idle until it is
            // started elsewhere.
            _StartSimulationTimer = new Timer(components)
                                        {
                                            Enabled = false,
                                            Interval = 2000
                                        };
            _StartSimulationTimer.Stop();
            _StartSimulationTimer.Tick += _StartSimulationTimer_Tick;

            // Has to exist before the item views are registered in its List.
            ItemLists = new PathItemLists();

            m_ItemView.SetViewActive += ItemView_SetViewActive;
            m_ItemView.ReActivateView += ItemView_ReActivateView;
            m_ItemView.ShowMenu += ItemView_ShowMenu;
            m_ItemView.TargetSelected += ItemView_TargetSelected;
            m_ItemView.ItemDoubleClick += ItemView_ItemDoubleClick;
            m_ItemView.AnyClick += ItemView_AnyClick;
            m_ItemView.UpdateToolbar += ItemView_UpdateToolbar;
            // m_ItemView is added first and the four numbered views follow, so the list order is
            // m_ItemView, then ItemView_1 to ItemView_4.
            ItemLists.List.Add(m_ItemView);
            // Each extra view copies m_ItemView's size and gets the same seven handlers, so a
            // handler can tell which view raised an event only from its sender.
            for (int i = 1; i <= 4; i++)
            {
                ItemListView lv = new ItemListView(i);
                lv.Name = "ItemView_" + i.ToString();
                Controls.Add(lv);
                lv.Anchor = m_ItemView.Anchor;
                lv.Size = m_ItemView.Size;
                lv.SetViewActive += ItemView_SetViewActive;
                lv.ReActivateView += ItemView_ReActivateView;
                lv.ShowMenu += ItemView_ShowMenu;
                lv.TargetSelected += ItemView_TargetSelected;
                lv.ItemDoubleClick += ItemView_ItemDoubleClick;
                lv.AnyClick += ItemView_AnyClick;
                lv.UpdateToolbar += ItemView_UpdateToolbar;
                // This second assignment replaces the anchor copied from m_ItemView, so the
                // numbered views anchor top-left while m_ItemView keeps AnchorStyles.None.
                lv.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                ItemLists.List.Add(lv);
            }

            m_MoveToSpeed = new ComboBox();

            m_SelectedObjectName = new Label();
            // A fixed width of 250; if the command bar has not placed the label, InitToolStrip
            // gives it a fixed location.
            m_SelectedObjectName.Width = 250;

            m_PathViewToolTip = new ToolTip();
            m_PathViewToolTip = new ToolTip(this.components);

            // A hidden placeholder window docked to the right of the host; VisibleLocked is set
            // after it has been docked.
            m_twBlankWindow = new ToolWindow("PathViewBlankWindow", new EmptyControl(), "Blank");
            m_twBlankWindow.Visible = false;
            UIEnvironment.Windows.AddDocked(m_twBlankWindow, DockStyle.Right);
            m_twBlankWindow.VisibleLocked = true;

            ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            // clean up the UI resources before other objects are destroyed when closing the form and RobotStudio
            CleanUpUIResource();

            // components owns the image list and both timers, so they are released here, after the
            // tool windows are gone.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        // delete all tool windows and user controls and reset the lookup tables
        private void CleanUpUIResource()
        {
            // The tool indicator goes first; after that, each tracked window is removed from the
            // graphics before its control is disposed.
            ToolIndicatorRemove();

            foreach (var w in _toolWindowToUserControl)
            {
                ToolWindow window = w.Key;
                // The window is removed even when its entry holds a null control; a null entry
                // only skips the Dispose call.
                GraphicHelper.RemoveWindowsByObject(window);

                if (_toolWindowToUserControl.ContainsKey(window))
                {
                    CommonUCInterface ucItem = _toolWindowToUserControl[window];
                    if (ucItem != null)
                    {
                        ucItem.Dispose();
                    }
                }
            }

            // The blank window is not in the lookup table, so it has to be removed on its own.
            GraphicHelper.RemoveWindowsByObject(m_twBlankWindow);

            // The clearing happens after the loop, because changing a Dictionary while it is being
            // enumerated throws InvalidOperationException.
            _toolWindowToUserControl.Clear();
            _userControlToToolWindow.Clear();
        }


        #endregion

        #region Menu / Toolbar

        private void InitToolStrip()
        {
            // RemoveAll drops any tooltip texts set earlier before the toolbar is rebuilt, and the
            // other tooltip delays follow from AutomaticDelay 500.
            m_PathViewToolTip.RemoveAll();
            m_PathViewToolTip.AutomaticDelay = 500;
            m_PathViewToolTip.Active = true;
            // The order of the calls below sets the left-to-right order of the groups on the
            // toolbar, with separators between the groups.
            m_ToolStrip = new ToolBarControl();
            CommandBar cb = m_ToolStrip.CommandBar;

            ToolBarAddViewCenter(cb);
            cb.Controls.Add(new CommandBarSeparator());
            ToolBarAddCreateTools(cb);
            ToolBarAddShapesTools(cb);
            ToolBarAddEditTools(cb);

            cb.Controls.Add(new CommandBarSeparator());
            ToolBarAddConfigTools(cb);

            cb.Controls.Add(new CommandBarSeparator());
            ToolBarAddExecTools(cb);
            ToolBarAddSimulationSettingTools(cb);

            cb.Controls.Add(new CommandBarSeparator());
            ToolBarAddMoveSpeedTool(cb);

            cb.Controls.Add(new CommandBarSeparator());
            ToolBarAddSelectedObjectName(cb);

            cb.Controls.Add(new CommandBarSeparator());
            Controls.Add(m_ToolStrip);
            // An X below 10 is taken to mean the command bar has not positioned the control, so
            // the speed box and label fall back to the fixed points 584 and 667 on the same row.
            if (m_MoveToSpeed.Location.X < 10)
            {
                m_MoveToSpeed.Location = new Point(584, 2);
            }
            if (m_SelectedObjectName.Location.X < 10)
            {
                m_SelectedObjectName.Location = new Point(667, 2);
            }
            
            // Docked to the top across the client width with a height of 24; ItemLists.Show in the
            // constructor uses this height to place the item views.
            m_ToolStrip.Location = new Point(0, 0);
            m_ToolStrip.Size = new Size(ClientRectangle.Width, 24);
            m_ToolStrip.Dock = DockStyle.Top;
        }

        private void ToolBarAddViewCenter(CommandBar cb)
        {
            AddCommandBarButtonById(cb, "PathView_Toolbar_SetViewCenter", "PathView_Toolbar_SetViewCenter_Help", "ViewViewCenter");
        }

        private void ToolBarAddCreateTools(CommandBar cb)
        {
            // Every entry in this menu passes true, so each caption ends in "..."; the first entry
            // uses image 9 and the others use image 8.
            CommandBarPopup CreateDropDown = new CommandBarPopup("PathView_Create", ResManager.GetString("PathView_Create"));
            CreateDropDown.HelpText = ResManager.GetString("PathView_Create_ToolTip");
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_Cutting", 9, true);
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_Cutting_Instruction", 8, true);
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_Air_Instruction", 8, true);
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_AbsJoint_Instruction", 8, true);
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_Action_Instruction", 8, true);
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_Procedure_Call", 8, true);
            AddCommandBarPopUpButtonById(CreateDropDown, "PathView_Create_Search_Instruction", 8, true);
            cb.Controls.Add(CreateDropDown);
        }

        private void ToolBarAddShapesTools(CommandBar cb)
        {
            CommandBarPopup ShapesDropDown = new CommandBarPopup("PathView_Shapes",
                ResManager.GetString("PathView_Shapes"));
            ShapesDropDown.HelpText = ResManager.GetString("PathView_Shapes_ToolTip");
            // The shape entries use images 30 to 35, one image per entry.
            AddCommandBarPopUpButtonById(ShapesDropDown, "PathView_Create_CutHole_Instruction", 30, true);
            AddCommandBarPopUpButtonById(ShapesDropDown, "PathView_Create_CutWristHole_Instruction", 31, true);
            AddCommandBarPopUpButtonById(ShapesDropDown, "PathView_Create_CutRectangle_Instruction", 32, true);
            AddCommandBarPopUpButtonById(ShapesDropDown, "PathView_Create_CutSlot_Instruction", 33, true);
            AddCommandBarPopUpButtonById(ShapesDropDown, "PathView_Create_CutHexagon_Instruction", 34, true);
            AddCommandBarPopUpButtonById(ShapesDropDown, "PathView_Create_Cut2DShape_Instruction", 35, true);
            cb.Controls.Add(ShapesDropDown);
        }

        private void ToolBarAddEditTools(CommandBar cb)
        {
            CommandBarPopup EditDropDown = new CommandBarPopup("PathView_Edit",
                ResManager.GetString("PathView_Edit"));
            EditDropDown.HelpText = ResManager.GetString("PathView_Edit_Tooltip");
            // Image index -1 leaves these entries without an image; the two conversion entries
            // pass false, so only their captions have no "..." suffix.
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Edit_Instruction", -1, true);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Edit_Target", -1, true);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Edit_JointTarget", -1, true);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Edit_RefVect", -1, true);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Convert_Joint_To_Linear", -1, false);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Convert_Linear_To_Joint", -1, false);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Edit_SelectedInstructions", -1, true);
            AddCommandBarPopUpButtonById(EditDropDown, "PathView_Edit_SelectedTargets", -1, true);
            cb.Controls.Add(EditDropDown);
        }

        private void ToolBarAddConfigTools(CommandBar cb)
        {
            CommandBarPopup ConfigDropDown = new CommandBarPopup("PathView_Edit_Config",
                ResManager.GetString("PathView_Edit_Config"));
            ConfigDropDown.HelpText = ResManager.GetString("PathView_Edit_Config_ToolTip");
            // The check entry uses image 24 and has no "...", while the set entry uses image 5 and
            // gets "...".
            AddCommandBarPopUpButtonById(ConfigDropDown, "PathView_Edit_Config_Check", 24, false);
            AddCommandBarPopUpButtonById(ConfigDropDown, "PathView_Edit_Config_Set", 5, true);
            cb.Controls.Add(ConfigDropDown);
            // These three buttons are built without a handler and are not added to any bar here;
            // ToolBarConfigSetting receives them along with il_ToolBar.
            CommandBarButton cbArmConfig = AddCommandBarButtonById("PathView_Button_Edit_Config_Arm");
            CommandBarButton cbWristConfig = AddCommandBarButtonById("PathView_Button_Edit_Config_Wrist");
            CommandBarButton cbToolConfig = AddCommandBarButtonById("PathView_Button_Edit_Config_Tool");
            m_ActiveConfigSetting = new ToolBarConfigSetting(il_ToolBar, cbArmConfig, cbWristConfig, cbToolConfig);
        }

        private void ToolBarAddExecTools(CommandBar cb)
        {
            //Adjust the MoveTo button
            CommandBarButton cbMoveTo = CommandBarButton.FromID("MoveToMoveInstruction");
            // A host command is fetched by its Id, and only its image is replaced, with one taken
            // from the ppImages resources.
            cbMoveTo.Image = (Image) m_Icons.GetObject("ExecuteMoveInstruction");

            AddCommandBarButtonById(cb, "PathView_Button_Execute_JumpTo",
                "PathView_Button_Execute_JumpTo_Help", "JumpToTarget");

            AddCommandBarButtonById(cb, "PathView_Button_Execute_MoveTo",
                "PathView_Button_Execute_MoveTo_Help", "MoveToMoveInstruction");
            // The host's MoveTo command is placed right after the button built from the
            // PathView_Button_Execute_MoveTo Id.
            cb.Controls.Add(cbMoveTo);

            AddCommandBarButtonById(cb, "PathView_Button_Execute_Simulate",
                "PathView_Button_Execute_Simulate_Help", "MoveAlongPathProcedure");

            AddCommandBarButtonById(cb, "PathView_Button_Execute_Stop",
                "PathView_Button_Execute_Stop_Help", "SimulationStop");
        }

        private void ToolBarAddSimulationSettingTools(CommandBar cb)
        {
            CommandBarPopup SimulationSettingDropDown = new CommandBarPopup("PathView_Simulation_Setting",
                ResManager.GetString("PathView_Simulation_Setting"));
            SimulationSettingDropDown.HelpText = ResManager.GetString("PathView_Simulation_Setting_ToolTip");
            // All three entries start unchecked; only the auto view-center button is kept in a
            // field, and its Id is a plain literal, so its caption comes from a resource entry
            // with exactly that name.
            CommandBarButton useSimulationLog = AddCommandBarPopUpButtonById(SimulationSettingDropDown,
                "PathView_Simulation_Setting_Use_Log", -1, false);
            CommandBarButton useSimulationViewer = AddCommandBarPopUpButtonById(SimulationSettingDropDown,
                "PathView_Simulation_Setting_Use_Viewer", -1, false);
            cbAutoViewCenterOn = AddCommandBarPopUpButtonById(SimulationSettingDropDown,
                "Auto View-Center On", -1, false);
            useSimulationLog.DefaultChecked = false;
            useSimulationViewer.DefaultChecked = false;
            cbAutoViewCenterOn.DefaultChecked = false;
            cbAutoViewCenterOn.DefaultEnabled = true;
            cb.Controls.Add(SimulationSettingDropDown);
        }

        private void ToolBarAddMoveSpeedTool(CommandBar cb)
        {
            // DropDownList lets the user only pick one of the five entries; typed text is not
            // possible.
            m_MoveToSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            m_MoveToSpeed.Width = 75;
            // 
            //Add the Combobox:
            // 
            CommandBarCustomControl MoveToSpeed = new CommandBarCustomControl("MoveToSpeed", m_MoveToSpeed);
            m_MoveToSpeed.Items.Add(ResManager.GetString("Speed_Slowest"));
            m_MoveToSpeed.Items.Add(ResManager.GetString("Speed_Slow"));
            m_MoveToSpeed.Items.Add(ResManager.GetString("Speed_Normal"));
            m_MoveToSpeed.Items.Add(ResManager.GetString("Speed_Fast"));
            m_MoveToSpeed.Items.Add(ResManager.GetString("Speed_Fastest"));
            // Index 2 is the third entry, Speed_Normal, which becomes the default selection.
            m_MoveToSpeed.SelectedIndex = 2;
            m_PathViewToolTip.SetToolTip(m_MoveToSpeed, ResManager.GetString("Tooltip_MoveToSpeedControl"));
            cb.Controls.Add(MoveToSpeed);
        }

        private void ToolBarAddSelectedObjectName(CommandBar cb)
        {
            m_SelectedObjectName.Text = string.Empty;
            // The object initializer sets HelpText to the same resource text that is used for the
            // label's tooltip.
            CommandBarCustomControl cbSelectedObjectName =
                new CommandBarCustomControl("SelectedObjectName", m_SelectedObjectName) {
                    HelpText = ResManager.GetString("Tooltip_SelectObjectName")
                };
            m_PathViewToolTip.SetToolTip(m_SelectedObjectName, ResManager.GetString("Tooltip_SelectObjectName"));
            cb.Controls.Add(cbSelectedObjectName);
        }

        /// <summary>
        /// The caption comes from the resource entry named by Id, with "..." appended when
        /// bringUpDialg is true; for example, "PathView_Edit_Target" with true gives that entry's
        /// text plus "...". An ImageIndex of -1 means no image, and any other value indexes
        /// il_ToolBar. Every button made here is enabled by default and routed to
        /// cmd_ExecuteCommand.
        /// </summary>
        private CommandBarButton AddCommandBarPopUpButtonById(CommandBarPopup PopUp, string Id, int ImageIndex, bool bringUpDialg)
        {
            string Text = ResManager.GetString(Id);
            if (bringUpDialg)
                Text += "...";
            CommandBarButton cb = new CommandBarButton(Id, Text);
            if (ImageIndex != -1)
            {
                System.Drawing.Bitmap myImage = (System.Drawing.Bitmap)il_ToolBar.Images[ImageIndex];
                cb.Image = myImage;
            }
            cb.DefaultEnabled = true;
            cb.ExecuteCommand += cmd_ExecuteCommand;
            PopUp.Controls.Add(cb);
            return cb;
        }

        /// <summary>
        /// The same pattern for a top-level button: caption and help text come from resource Ids,
        /// and the image comes from il_ToolBar by index without a -1 check. The button is then
        /// wired to cmd_ExecuteCommand and appended to cb.
        /// </summary>
        private CommandBarButton AddCommandBarButtonById(CommandBar cb, string Id, string HelpId, int ImageIndex)
        {
            CommandBarButton cbButton = new CommandBarButton(Id, ResManager.GetString(Id));
            System.Drawing.Bitmap myImage = (System.Drawing.Bitmap)il_ToolBar.Images[ImageIndex];
            cbButton.Image = myImage;
            cbButton.HelpText = ResManager.GetString(HelpId);
            cbButton.DefaultEnabled = true;
            cbButton.ExecuteCommand += cmd_ExecuteCommand;
            cb.Controls.Add(cbButton);
            return cbButton;
        }

        /// <summary>
        /// Creates a captioned button only; no image, handler or parent is set, so where the button
        /// goes is left to the caller.
        /// </summary>
        private CommandBarButton AddCommandBarButtonById(string Id)
        {
            CommandBarButton cbButton = new CommandBarButton(Id, ResManager.GetString(Id));
            return cbButton;
        }

        #endregion

    }
}
