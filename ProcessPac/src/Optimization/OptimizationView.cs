/*
 * Shows a tool-orientation optimization for the targets of a set of move instructions as an
 * interactive chart, and writes the accepted result back to those targets. The host first supplies
 * instructions, robot parameters and settings (AddOptimizationTargets, SetRobotParameters,
 * InitParamSetting), then InitDisplaySetting hooks paint and mouse events and starts the first
 * run. Each run copies settings into the shared OptimizationDataManager singleton and has the
 * optimizer fill lists of per-point errors, painted as hatched bars under a delta-angle spline the
 * user can drag or split. Each drag reruns the optimizer. Accept stores the spline and settings
 * and applies result matrices and configuration statuses; Cancel restores the earlier spline.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using ABB.Robotics.Optimization;
using ABB.Robotics.Process.Motion;
using ProcessPac.ppSupport;
using ABB.Robotics.Math;
using ProcessPac.ObjectLogic;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.PathViews;


namespace ProcessPac.Optimization
{
    /// <summary>
    /// Optimization View, includes the graphic chart and a toolbar
    /// </summary>
    public class OptimizationView : UserControl
    {
        /// <summary>
        /// Scale factors computed by CalculateScale. X stretches graph X values into pixel columns;
        /// a positive Y means values are divided to fit the height, and a negative Y means they are
        /// multiplied.
        /// </summary>
        public struct Scale
        {
            public double X;
            public double Y;
        };

        #region Fields 

        /// <summary>
        /// Instruction type that marks the move instruction holding the stored optimization
        /// settings and spline definition; every read and write here uses only the first such
        /// instruction in m_listLgMvInst.
        /// </summary>
        private const int OptInstructionType = 32;

        /// <summary>
        /// Move instructions appended by AddOptimizationTargets; their circ and to points become
        /// the optimized targets.
        /// </summary>
        private List<LgMoveInstruction> m_listLgMvInst = new List<LgMoveInstruction>();
        /// <summary>
        /// One entry per optimized target, built in the same order as manager.OpData.inPoints, so
        /// index i pairs with outPoints[i] in AcceptOptChange, CheckPath and ShowToolIndicators.
        /// </summary>
        private List<LgTarget> m_listLgTarget = new List<LgTarget>();

        /// <summary>
        /// Only used to prefix the message shown when collision checking is refused for lack of a
        /// collision set.
        /// </summary>
        private string m_strPartProgramName;
        //Fields for screen drawing
        private String m_namePathSection;
        /// <summary>
        /// Procedure and section name passed back to the browser so the path view can reopen this
        /// section after Accept or CheckPath.
        /// </summary>
        private RsPathProcedure m_curRsPathProcedure;
        /// <summary>
        /// Only the TO type makes pvPrepareOptimizationData and pvRunOptimization do any work.
        /// </summary>
        private OptimizationType m_OptType = OptimizationType.TO;
        private ToolBarControl m_ToolStrip;
        private ToolTip m_OptViewToolTip;
        private CheckBox m_chkCollision;
        private ProgressBar m_prgOpt;
        /// <summary>
        /// Draws the horizontal zero line across the middle of the graph.
        /// </summary>
        private Pen blackPen = new Pen(Color.Black, 2);
        private Pen errorPen;
        //for the optimizatoin data
        private List<ToolOrientOptResultViewData> m_listTOResultStatic = new List<ToolOrientOptResultViewData>();
        /// <summary>
        /// Dynamic results (wrist flip, large joint change, other) returned by the optimizer next
        /// to the static ones.
        /// </summary>
        private List<ToolOrientOptResultViewData> m_listTOResultDynamic = new List<ToolOrientOptResultViewData>();
        /// <summary>
        /// Filled only by pvRunCollision and cleared when the collision box is unchecked; painted
        /// only while the box is checked.
        /// </summary>
        private List<ToolOrientOptResultViewData> m_listTOResultCollision = new List<ToolOrientOptResultViewData>();
        /// <summary>
        /// Created by SetRobotParameters, and replaced only when a different mechanism is passed,
        /// which discards its earlier results.
        /// </summary>
        private OptimizationToolOrientation m_optimizerToolOrient;
        /// <summary>
        /// Stays false until the first pvRunOptimization finishes. It decides whether targets are
        /// collected again, whether a run goes to a worker thread, whether the graph accepts mouse
        /// edits and whether collision checking is allowed.
        /// </summary>
        private bool m_hasOnceRun = false;
        /// <summary>
        /// Graph points in value units as filled by the optimizer; the hover tooltip shows these
        /// raw X and Y values.
        /// </summary>
        private List<Point> m_listAllActualPoints = new List<Point>();
        /// <summary>
        /// Pixel positions of m_listAllActualPoints, recomputed on every paint from the current
        /// objScale; hit-testing in MouseMove walks this list by index next to the actual list.
        /// </summary>
        private List<Point> m_ListAllRelativePoints = new List<Point>();
        /// <summary>
        /// Cut-path points from the optimizer. Scaling treats the X of the last point as the widest
        /// X, and the legend shows their count as the total.
        /// </summary>
        private List<Point> m_ListCutPath = new List<Point>();
        /// <summary>
        /// Drag state: set on a left press when a spline control point was hit, cleared on mouse
        /// up.
        /// </summary>
        private bool m_bLeftMouseDown = false;
        private bool m_bEnableMovePt = false;
        /// <summary>
        /// Press location, compared on mouse up so that a click without movement does not start a
        /// new run.
        /// </summary>
        private Point m_preMousePt;
        private BezierSpline m_bsplineView = new BezierSpline();
        /// <summary>
        /// Spline definition taken when the view opens and replaced on Accept; Cancel restores the
        /// spline from it.
        /// </summary>
        private String m_strPreBSplineDef = String.Empty;
        /// <summary>
        /// One hatch brush per error type, picked in DrawError and reused for the matching legend
        /// swatch.
        /// </summary>
        private Brush brushStatic1 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Cross, Color.SteelBlue, Color.Red);
        private Brush brushStatic2 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Cross, Color.SteelBlue, Color.OrangeRed);
        private Brush brushStatic3 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Cross, Color.SteelBlue, Color.DarkOrange);
        private Brush brushDynamic5 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedGrid, Color.SteelBlue, Color.Yellow);
        private Brush brushDynamic6 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedGrid, Color.SteelBlue, Color.Khaki);
        private Brush brushCollision = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Cross, Color.SteelBlue, Color.Blue);
        private Brush brushOther = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Cross, Color.SteelBlue, Color.Purple);
        /// <summary>
        /// Points at whichever brush DrawError chose last; it never owns a brush of its own.
        /// </summary>
        private Brush aGradientBrush;
        private Pen borderPen = new Pen(Color.Black, 1);
        private Font fontLegends = new Font(FontFamily.GenericSerif, 8, FontStyle.Bold);
        private ToolTip toolTipPoint = new ToolTip();

        /// <summary>
        /// 3D indicators shown at the spline end points; rebuilt on every graph paint and removed
        /// when the view closes.
        /// </summary>
        private List<IndicatorObject> m_listToolIndicators = new List<IndicatorObject>();

        private Scale objScale;

        /// <summary>
        /// Smallest and largest pixel X of the relative points, set by SetPanelSize; MouseMove and
        /// DrawError read them to treat points at the graph edges differently.
        /// </summary>
        private int startPoint;
        private int endPoint;

        /// <summary>
        /// Keeps InitDisplaySetting from subscribing the paint, resize and mouse handlers twice
        /// when it is called again.
        /// </summary>
        private bool isSubscribedPaintEventHandler = false;
        /// <summary>
        /// Guards the hover search so a mouse move raised while it is running is skipped.
        /// </summary>
        private bool isUpdating = false;
        /// <summary>
        /// Copied from TO_Setting.Step on every paint. It is the expected Y gap between consecutive
        /// error points in one run and the vertical hover tolerance in pixels.
        /// </summary>
        private int step;

        /// <summary>
        /// Windows Forms timer, so its Tick runs on the UI thread; it delays the collision check
        /// until the disabled buttons and progress reset have been shown.
        /// </summary>
        private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        public bool IsActive;

        /// <summary>
        /// Set when the constructor hid the path view window.
        /// </summary>
        public bool HasClosedPathView;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlGraph;
        private PictureBox pbOptimizationGraph;
        private PictureBox pbLegend;
        private Panel pnlGraphScroll;

        #endregion

        #region parameters 

        private Mechanism m_mech; //robot systme

        private RsToolData m_tool;

        private RsWorkObject m_wobj;

        private CollisionSet m_collisionSet;

        /// <summary>
        /// External axis values of the preceding path, passed to the optimizer's kinematics in
        /// InitParamSetting.
        /// </summary>
        private ExternalAxisValues m_preExtAxis;

        /// <summary>
        /// Six joint values used as the starting joints; cloned into manager.prevJoints before each
        /// run and on Accept, so they must be non-null by then.
        /// </summary>
        private double[] m_arrPreJoint;

        /// <summary>
        /// Tells InitParamSetting that JointPathBefore holds valid joints and may replace the
        /// previous joints.
        /// </summary>
        public bool HasSetJointPathBefore = false;

        private bool m_usePathBeforeAsPreJoint = false;

        /// <summary>
        /// Three flags edited in the settings form. Per the mapping in GetCurrentRobotConfig, [0]
        /// is 0 for right and 1 for left, [1] is 0 for above, and [2] selects wrist config 1 (0) or
        /// -1 (1).
        /// </summary>
        private int[] m_arrConfig = new int[3] { 0, 0, 0 };

        /// <summary>
        /// Joints at the end of the preceding path; copied into m_arrPreJoint only when
        /// UsePathBefore is stored and HasSetJointPathBefore is true.
        /// </summary>
        public double[] JointPathBefore = new double[6];
        
        /// <summary>
        /// Step angle copied to TO_Setting.Step before each run and saved with the settings string;
        /// 5 unless a stored setting or the form changes it.
        /// </summary>
        private int m_stepAngle = 5;

        private bool m_enableCollision = false;

        #endregion

        #region Properties

        public OptimizationType CurrentOptimizationType
        {
            get { return m_OptType; }
            set { m_OptType = value; }
        }

        public ExternalAxisValues PreviousExtAxis
        {
            set { m_preExtAxis = value; }
        }

        /// <summary>
        /// Supplied by the host before InitParamSetting; a non-null value is kept there, and a null
        /// one is replaced by stored or zero joints.
        /// </summary>
        public double[] PreviousJointValue
        {
            set { m_arrPreJoint = value; }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// InitializeComponent must come first because InitToolStrip adds the toolbar to the same
        /// Controls collection, and the button lookups below need the toolbar in place.
        /// </summary>
        public OptimizationView(RsPathProcedure rsPath, string namePathSection)
        {
            m_curRsPathProcedure = rsPath;
            m_namePathSection = namePathSection;
            InitializeComponent();
            InitToolStrip();
            // Abort starts disabled and is enabled only when a run begins.
            this.SetEnableComandBarButtonById("OptView_Abort", false);
            // Hides the path view while optimizing; InOptimizationMode is raised around the hide
            // and lowered again after the ribbon commands are disabled.
            if (MainClass.PathViewToolWindow != null && MainClass.PathViewToolWindow.Visible)
            {
                MainClass.InOptimizationMode = true; //to disable others' viewer update.
                MainClass.PathViewToolWindow.Visible = false;
                HasClosedPathView = true;
            }
            // Path section and shape data commands stay disabled on the ribbon while this view is
            // open.
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.PathSection, false);
            MainClass.UpdateRibbonCmdByDirectStatus(MainClass.RibbonCmdId.ShapeData, false);
            MainClass.InOptimizationMode = false;

            // Tick does one deferred job chosen by _timerType, and the handler stops the timer
            // first so each Start gives exactly one tick.
            _timer.Tick += new EventHandler(_Timer_Tick);
            _timer.Enabled = false;
            _timer.Interval = 300;

        }

        #endregion Ctor

        #region ToolBar 

        /// <summary>
        /// Initialize the tool bar to run the optimization
        /// </summary>
        private void InitToolStrip()
        {
            //
            // Create ToolStrip
            //
            m_OptViewToolTip = new ToolTip();
            // One tooltip instance serves the collision check box; it shows after a 500 ms delay.
            m_OptViewToolTip.RemoveAll();
            m_OptViewToolTip.AutomaticDelay = 500;
            m_OptViewToolTip.Active = true;
            m_chkCollision = new CheckBox();
            m_prgOpt = new ProgressBar();

            m_ToolStrip = new ToolBarControl();
            // Buttons and custom controls are added to this command bar in display order, with
            // separators between groups.
            CommandBar strip = m_ToolStrip.CommandBar;

            //Add setting button
            this.AddCommandBarButtonById(strip, "OptView_Setting", "OptView_SettingTip", String.Empty);
            strip.Controls.Add(new CommandBarSeparator());

            //Add run optimization button
            this.AddCommandBarButtonById(strip, "OptView_Run", "OptView_RunTip", String.Empty);
            // Renames Run to Update right away; InitDisplaySetting renames it back to Run before
            // the first run, and the first finished run sets Update again.
            this.SetComandBarButtonTextById("OptView_Run", "OptView_Update", "OptView_UpdateTip");
            strip.Controls.Add(new CommandBarSeparator());

            //Add check box for collision
            this.ToolBarAddCollisionCheckBox(strip);
            strip.Controls.Add(new CommandBarSeparator());
            // Hooked after the check box is placed in the bar, so setting it up above raises no
            // event.
            m_chkCollision.CheckedChanged += new System.EventHandler(this.m_chkCollision_CheckedChanged);

            //Add accept button
            this.AddCommandBarButtonById(strip, "OptView_Accept", "OptView_AcceptTip", String.Empty);
            strip.Controls.Add(new CommandBarSeparator());

            //Add cancel button
            this.AddCommandBarButtonById(strip, "OptView_Cancel", "OptView_CancelTip", String.Empty);
            strip.Controls.Add(new CommandBarSeparator());

            //Add abort button
            this.AddCommandBarButtonById(strip, "OptView_Abort", "OptView_AbortTip", String.Empty);

            //Add progress bar
            this.ToolBarAddProgress(strip);

            strip.Controls.Add(new CommandBarSeparator());


            this.Controls.Add(m_ToolStrip);
            // Fallback placement when the bar left the check box at X <= 0; the offset is 120, or
            // 110 when the localized label does not start with 'C'.
            if (m_chkCollision.Location.X <= 0)
            {
                int x = 120;
                if (ResManager.GetString("OptView_Collision")[0] != 'C') //Chinese language
                {
                    x = 110;
                }
                m_chkCollision.Location = new Point(x, m_chkCollision.Location.Y);
            }
            // Same fallback for the progress bar, placed at a fixed offset of 415.
            if (m_prgOpt.Location.X <= 0)
            {
                m_prgOpt.Location = new Point(415, m_prgOpt.Location.Y);
            }


            // The bar is docked to the top, 24 pixels high, over the full client width.
            m_ToolStrip.Location = new Point(0, 0);
            m_ToolStrip.Size = new Size(this.ClientRectangle.Width, 24);
            m_ToolStrip.Dock = DockStyle.Top;
        }

        /// <summary>
        /// Raised while the collision handler unchecks the box itself, so the CheckedChanged event
        /// that this raises returns at once.
        /// </summary>
        bool _blockEvent = false;

        /// <summary>
        /// Check Collision between robot and other objects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_chkCollision_CheckedChanged(object sender, EventArgs e)
        {
            // Re-entry from the programmatic uncheck below ends here.
            if (_blockEvent)
            {
                return;
            }

            string strMsg = String.Empty;
            // A null collision set blocks any change and shows a message; if the box was being
            // checked, it is cleared again.
            if (m_collisionSet == null)
            {
                _blockEvent = true;
                strMsg = m_strPartProgramName + ": " + ResManager.GetString("MSG_NOCOLLISIONSET_PARTPROGRAM");
            }
            // Collision checking needs the static results of a finished run, so checking the box
            // before the first run is refused.
            if (this.m_chkCollision.Checked && (this.m_hasOnceRun == false))
            {
                _blockEvent = true;
                strMsg = ResManager.GetString("MSG_NEED_STATICERRORINFO");
            }
            if (_blockEvent)
            {
                // Raises CheckedChanged again; _blockEvent makes that call return before anything
                // else runs, and the flag is cleared after the message box closes.
                m_chkCollision.Checked = false;
                MessageBox.Show(strMsg);
                _blockEvent = false;
                return;
            }
            // Disables the toolbar and resets progress, then defers the check by one 300 ms tick
            // so the UI can repaint before the blocking work on the UI thread.
            if (this.m_chkCollision.Checked)
            {
                //Display progress bar
                UpdateControlsStateBeforeRun();

                _timerType = 1;
                _timer.Start();
            }
            else
            {
                // Unchecking drops the collision results in the optimizer and locally, then
                // repaints without the collision bars and re-enables the controls.
                m_optimizerToolOrient.ClearCollisionResult();
                m_listTOResultCollision.Clear();
                ThreadSafeShowOptResult();
            }
        }

        /// <summary>
        /// Chooses the job for the next timer tick: 1 runs the collision check, 2 runs the
        /// optimization.
        /// </summary>
        private int _timerType = 0;

        void _Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            switch(_timerType)
            {
                case 1: pvRunCollision(); break;
                case 2: pvRunOptimization(); break;
            }

        }

        /// <summary>
        /// Locks every button except Abort while a run is in progress. The shared cancel flag is
        /// cleared so that an earlier Abort does not stop the new run.
        /// </summary>
        private void UpdateControlsStateBeforeRun()
        {
            this.SetEnableComandBarButtonById("OptView_Run", false);
            this.SetEnableComandBarButtonById("OptView_Setting", false);
            this.m_chkCollision.Enabled = false;
            this.SetEnableComandBarButtonById("OptView_Accept", false);
            this.SetEnableComandBarButtonById("OptView_Cancel", false);
            this.SetEnableComandBarButtonById("OptView_Abort", true);
            m_prgOpt.Value = 0;
            OptimizationDataManager.OptDataManager.CancelOptimization = false;
        }

        /// <summary>
        /// Mirror of UpdateControlsStateBeforeRun; ThreadSafeShowOptResult calls it after each
        /// shown result.
        /// </summary>
        private void UpdateControlsStateAfterRun()
        {
            this.SetEnableComandBarButtonById("OptView_Run", true);
            this.SetEnableComandBarButtonById("OptView_Setting", true);
            this.m_chkCollision.Enabled = true;
            this.SetEnableComandBarButtonById("OptView_Accept", true);
            this.SetEnableComandBarButtonById("OptView_Cancel", true);
            this.SetEnableComandBarButtonById("OptView_Abort", false);
        }



        /// <summary>
        /// Run the collision checking
        /// </summary>
        private void pvRunCollision()
        {
            // Returns without any work until the optimizer, mechanism and collision set have all
            // been supplied by SetRobotParameters.
            if (m_optimizerToolOrient == null || m_mech == null || m_collisionSet == null)
            {
                return; //Some parameters are not set yet.
            }
            try
            {
                // Runs on the UI thread from the timer tick. The check result replaces
                // m_listTOResultCollision, and the repaint draws its collision ranges because the
                // box is checked.
                m_optimizerToolOrient.CheckCollision(m_collisionSet);
                m_optimizerToolOrient.GetCollisionResultState(out m_listTOResultCollision);
                this.ThreadSafeShowOptResult();
            }
            catch (Exception ex)
            {
                // Errors are only logged, not shown to the user.
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }
        }

        /// <summary>
        /// Add checkbox in tool bar for collision check option
        /// </summary>
        /// <param name="cb"></param>
        private void ToolBarAddCollisionCheckBox(CommandBar cb)
        {
            m_chkCollision.Width = 120;
            m_chkCollision.Text = ResManager.GetString("OptView_Collision");
            // Wraps the check box so it can sit in the command bar next to the buttons.
            CommandBarCustomControl stripItem = new CommandBarCustomControl("CheckCollision", m_chkCollision);
            m_OptViewToolTip.SetToolTip(m_chkCollision, ResManager.GetString("OptView_CollisionTip"));
            cb.Controls.Add(stripItem);
        }

        /// <summary>
        /// Add a progress bar
        /// </summary>
        /// <param name="cb"></param>
        private void ToolBarAddProgress(CommandBar cb)
        {
            m_prgOpt.Width = 150;
            // Progress runs from 0 to 100; UpdateControlsStateBeforeRun and AbortCalculation reset
            // it to 0.
            m_prgOpt.Maximum = 100;
            CommandBarCustomControl stripItem = new CommandBarCustomControl("ProgressOptimization", m_prgOpt);
            cb.Controls.Add(stripItem);
        }

        /// <summary>
        /// Add button into tool bar by id 
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="Id"></param>
        /// <param name="HelpId"></param>
        /// <param name="ImageId"></param>
        /// <returns></returns>
        private CommandBarButton AddCommandBarButtonById(CommandBar cb, string Id, string HelpId, string ImageId)
        {
            // Caption and help text come from the resource manager under the given ids. Each
            // button sends its id to cmd_ExecuteCommand, and the Set* helpers find buttons by that
            // same id.
            CommandBarButton objButton = new CommandBarButton(Id, ResManager.GetString(Id));
            objButton.HelpText = ResManager.GetString(HelpId);
            objButton.DefaultEnabled = true;
            objButton.ExecuteCommand += cmd_ExecuteCommand;
            cb.Controls.Add(objButton);
            return objButton;
        }

        /// <summary>
        /// Control executing based on the button's id which has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmd_ExecuteCommand(object sender, ExecuteCommandEventArgs e)
        {
            string id = e.Id;

            // Ids not listed here are ignored.
            switch (id)
            {
                case ("OptView_Run"): //Run Optimize
                    RunOptimization();
                    break;
                case ("OptView_Setting"):
                    ShowSetting();
                    break;
                case ("OptView_Accept"):
                    AcceptOptChange();
                    break;
                case ("OptView_Cancel"):
                    CancelOptChange();
                    break;
                case ("OptView_Abort"):
                    AbortCalculation();
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Set the text of button in toolbar by the id of button
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="textId"></param>
        private void SetComandBarButtonTextById(string Id, string textId, string helpTextId)
        {
            // Finds the button by the id it was added with in AddCommandBarButtonById.
            CommandBarButton cmdBtn = m_ToolStrip.CommandBar.Controls[Id] as CommandBarButton;
            cmdBtn.Caption = ResManager.GetString(textId);
            cmdBtn.HelpText = ResManager.GetString(helpTextId);
        }

        /// <summary>
        /// Set the button enable to click according to the input value
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="Enable"></param>
        private void SetEnableComandBarButtonById(string Id, bool Enable)
        {
            CommandBarButton cmdBtn = m_ToolStrip.CommandBar.Controls[Id] as CommandBarButton;
            // Skips the assignment when the state already matches.
            if (cmdBtn.DefaultEnabled == Enable) return;
            cmdBtn.DefaultEnabled = Enable;
        }

        /// <summary>
        /// Run the optimization, run a new thread to color the chart
        /// </summary>
        private void RunOptimization()
        {
            // Abort is enabled before data preparation so a long first run can be cancelled.
            this.SetEnableComandBarButtonById("OptView_Abort", true);
            pvPrepareOptimizationData();
            // After the first run, reruns such as a spline drag on mouse up execute synchronously
            // on the calling thread. The first run goes to a worker thread, with controls locked
            // beforehand.
            if (this.m_hasOnceRun)
            {
                pvRunOptimization();
            }
            else
            {
                //Display progress bar
                UpdateControlsStateBeforeRun();
                Thread t = new Thread(this.pvRunOptimization);
                t.Start();
            }
        }

        /// <summary>
        /// Display the optimization settings window 
        /// </summary>
        public void ShowSetting()
        {
            FormOptimizationSetting aForm = new FormOptimizationSetting();
            // The form is seeded with the current config, previous joints, path-before state and
            // step angle.
            aForm.SetSolutionConfig(m_arrConfig);
            aForm.SetPreJoint(m_arrPreJoint, JointPathBefore, HasSetJointPathBefore, m_usePathBeforeAsPreJoint);
            aForm.SetStepAngle(m_stepAngle);

            // Changes are taken only on OK; Cancel leaves every field as it was.
            if (aForm.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                int[] confOld = m_arrConfig.Clone() as int[];
                double[] preOld = m_arrPreJoint.Clone() as double[];
                bool usePathBeforeOld = m_usePathBeforeAsPreJoint;
                int stepAngeOld = m_stepAngle;

                // New values are read from the form before they are serialized below.
                m_arrConfig = aForm.GetSolutionConfig();
                aForm.GetPreJoint(out m_arrPreJoint, out m_usePathBeforeAsPreJoint);
                m_stepAngle = aForm.GetStepAngle();

                // Saves the new settings on the first optimize instruction only, and then leaves
                // the method.
                foreach (LgMoveInstruction lgInstr in m_listLgMvInst)
                {
                    if (lgInstr.InstructionType == OptInstructionType)
                    {
                        String strSetting = OptSettingInfo.GetAttriubteString(this.pvGetOptSettingInfo());
                        lgInstr.OptimizeSettingInfo = strSetting;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// check if two values in an array or two arrays are equal
        /// </summary>
        /// <param name="arr1"></param>
        /// <param name="arr2"></param>
        /// <returns></returns>
        private bool IsTwoArrayEqual(System.Array arr1, System.Array arr2)
        {
            for (int i = 0; i < arr1.Length; i++)
            {
                if (!arr1.GetValue(i).Equals(arr2.GetValue(i)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Get current config data into a RobotConfiguration Structure
        /// </summary>
        private RobotConfiguration GetCurrentRobotConfig()
        {
            // Maps the three flags to arm and wrist configuration. For example, {1, 0, 1} gives
            // ArmConfig -1 and WristConfig -1, and {0, 1, 0} gives ArmConfig 2 and WristConfig 1.
            RobotConfiguration currentRC = new RobotConfiguration();
            if (m_arrConfig[0] == 0) //right
            {
                if (m_arrConfig[1] == 0) //above
                    currentRC.ArmConfig = 1;
                else
                    currentRC.ArmConfig = 2;
            }
            else //[0]==1  //left
            {
                if (m_arrConfig[1] == 0) //above
                    currentRC.ArmConfig = -1;
                else
                    currentRC.ArmConfig = -2;
            }
            currentRC.WristConfig = m_arrConfig[2] == 0 ? 1 : -1;
            return currentRC;
        }

        /// <summary>
        /// Convert RobotConfig Structure to config array
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        private int[] GetConfigArrayFromRobotConfiguration(RobotConfiguration rc)
        {
            // Inverse of GetCurrentRobotConfig. A null configuration gives {0, 0, 0}. ArmConfig
            // values other than ±1 and ±2 leave the first two flags at 0, and any wrist value
            // other than 1 sets the third flag. For example, ArmConfig -2 with WristConfig 1 gives
            // {1, 1, 0}.
            int[] arrTmp = new int[3] { 0, 0, 0 };
            if (rc != null)
            {
                switch (rc.ArmConfig)
                {
                    case (1):
                        arrTmp[0] = 0;
                        arrTmp[1] = 0;
                        break;
                    case (2):
                        arrTmp[0] = 0;
                        arrTmp[1] = 1;
                        break;
                    case (-1):
                        arrTmp[0] = 1;
                        arrTmp[1] = 0;
                        break;
                    case (-2):
                        arrTmp[0] = 1;
                        arrTmp[1] = 1;
                        break;
                }
                if (rc.WristConfig != 1)
                {
                    arrTmp[2] = 1;
                }
            }
            return arrTmp;
        }

        /// <summary>
        /// Create an object to encapsulate config array,previous joint and UsePathBefore values
        /// </summary>
        /// <returns></returns>
        OptSettingInfo pvGetOptSettingInfo()
        {
            // Holds references to the live arrays, so later changes to m_arrPreJoint or
            // m_arrConfig elements show through until the object is serialized.
            OptSettingInfo newSettingInfo = new OptSettingInfo();
            newSettingInfo.PreJointArr = m_arrPreJoint;
            newSettingInfo.UsePathBefore = m_usePathBeforeAsPreJoint;
            newSettingInfo.ConfigArr = m_arrConfig;
            newSettingInfo.StepAngle = m_stepAngle;

            return newSettingInfo;
        }

        /// <summary>
        /// Accept the result, closed the window
        /// </summary>
        private void AcceptOptChange()
        {
            // The accepted spline becomes the new baseline, so a later Cancel in a reopened view
            // restores this curve.
            m_strPreBSplineDef = m_bsplineView.GetSplineDefinition();
            // Stores settings and spline on the first optimize instruction only, so
            // InitParamSetting and InitDisplaySetting can read them back.
            foreach (LgMoveInstruction lgInstr in m_listLgMvInst)
            {
                if (lgInstr.InstructionType == OptInstructionType)
                {
                    String strSetting = OptSettingInfo.GetAttriubteString(this.pvGetOptSettingInfo());
                    lgInstr.OptimizeSettingInfo = strSetting;
                    lgInstr.BSplineInfo = m_strPreBSplineDef;
                    break;
                }
            }
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;

            // Samples the spline at one delta angle per target, so DeltaAngles[i] belongs to
            // m_listLgTarget[i].
            List<double> dgAngles = m_bsplineView.GetDiscreteVaules(m_listLgTarget.Count, false);
            manager.TO_Curve.DeltaAngles = dgAngles.ToArray();
            manager.prevJoints = m_arrPreJoint.Clone() as double[];
            manager.CancelOptimization = false;
            // Progress reporting is switched off for this final recompute of dynamic errors and
            // the handler is restored afterwards, so outPoints reflect the accepted spline without
            // moving the progress bar.
            OptimizationDataManager.ShowProgressHandler hangle = manager.ShowProgress;
            manager.ShowProgress = null;
            m_optimizerToolOrient.UpdateDynamicError();
            manager.ShowProgress = hangle;

            RobotConfiguration newRC = this.GetCurrentRobotConfig();
            Matrix4 preInvMatrix = Matrix4.Identity;
            // Relies on outPoints having the same order and length as m_listLgTarget, since both
            // come from the pvAddTarget sequence.
            for (int i = 0; i < m_listLgTarget.Count; i++)
            {
                LgTarget lgTarget = m_listLgTarget[i];
                ResultPoint resultPt = manager.OpData.outPoints[i];
                // The target takes the optimized matrix first, and its collision flag is cleared
                // so that only this result's error type decides whether it is set again.
                lgTarget.Target.Transform.Matrix = resultPt.CurrentMatrix;
                LgTarget.ClearCollisionFlagForRsTarget(lgTarget.Target);
                switch (resultPt.ErrorType)
                {
                    // Valid points get the solver's configuration marked as user defined; reach,
                    // range and singularity errors mark the target not updated.
                    case (MotionErrorType.None):
                        {
                            lgTarget.SetConfiguration(resultPt.ConfigData, newRC, ConfigurationStatus.UserDefined);
                            break;
                        }
                    case (MotionErrorType.OutsideReach):
                    case (MotionErrorType.OutOfRange):
                    case (MotionErrorType.Singularity):
                        {
                            lgTarget.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.NotUpdated;
                            break;
                        }
                    // Colliding points still receive the solved configuration but keep a collision
                    // flag on the target.
                    case (MotionErrorType.Collision):
                        {
                            lgTarget.SetConfiguration(resultPt.ConfigData, newRC, ConfigurationStatus.UserDefined);
                            LgTarget.SetCollisionFlagToRsTarget(lgTarget.Target);
                            break;
                        }
                    // Dynamic errors are marked ChangedByOptimizer; any other type is marked
                    // ChangedByAddin, the status CheckPath looks for later.
                    case (MotionErrorType.WristFlip):
                    case (MotionErrorType.LargeJointChange):
                        {
                            lgTarget.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.ChangedByOptimizer;
                            break;
                        }
                    default:
                        {
                            lgTarget.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.ChangedByAddin;
                            break;
                        }
                }
            }

            // Reopens the section in the path view and removes the 3D indicators.
            this.pvCloseWindow(true);
        }


        /// <summary>
        /// Undo the optmizing result, closed the window
        /// </summary>
        private void CancelOptChange()
        {
            // Restores the spline saved when the view opened or last accepted, then closes without
            // reopening the path view; target matrices are not touched here.
            m_bsplineView.InitSpline(m_strPreBSplineDef);
            pbOptimizationGraph.Invalidate();
            this.pvCloseWindow(false);
        }

        private void pvCloseWindow(bool bShowResultInPathView)
        {
            // Only Accept reopens the path view; both paths remove the tool indicators.
            if (bShowResultInPathView)
                pvShowResultInPathView();
            RemoveToolIndicators();
        }

        /// <summary>
        /// Display the modified path in the PathView after executing optimization
        /// </summary>
        private void pvShowResultInPathView()
        {
            // Reopening needs the browser tool window to hold a PpBrowser control; otherwise
            // nothing is shown.
            if (MainClass.BrowserToolWindow != null && MainClass.BrowserToolWindow.Control != null)
            {
                var ppBrowser = MainClass.BrowserToolWindow.Control as PpBrowser;
                if (ppBrowser != null)
                {
                    ppBrowser.OpenPathSectionInPathView(m_curRsPathProcedure, m_namePathSection);
                }
            }
        }

        /// <summary>
        /// Abort the optimization calculation
        /// </summary>
        private void AbortCalculation()
        {
            // Sets the shared cancel flag read through OptimizationDataManager, then unlocks the
            // toolbar at once without waiting for the run to return.
            OptimizationDataManager.OptDataManager.CancelOptimization = true;
            this.SetEnableComandBarButtonById("OptView_Abort", false);

            m_prgOpt.Value = 0;
            UpdateControlsStateAfterRun();
            // If the box was checked, this raises CheckedChanged, which clears the collision
            // results and repaints.
            m_chkCollision.Checked = false;
        }

        /// <summary>
        /// Invalidate the optimizationgraph, call DrawOptmizationGraph
        /// </summary>
        private void pvShowOptimizationResult()
        {
            // Both picture boxes repaint through their Paint handlers, which rebuild the scale and
            // relative points from the current lists.
            pbOptimizationGraph.Invalidate();
            pbLegend.Invalidate();
        }

        /// <summary>
        /// When the control has been resized,the graph need to be repainted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_Resize(object sender, EventArgs e)
        {
            // The spline recomputes its parameter values for the new size before the resized
            // control repaints.
            m_bsplineView.UpdateParamValues();
            (sender as Control).Invalidate();
        }


        /// <summary>
        /// To show the tool tip to display point infromation when the mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbOptimizationGraph_MouseMove(object sender, MouseEventArgs e)
        {
            // Finds the first relative point whose pixel column holds the mouse X and whose Y lies
            // within step pixels of the mouse. For example, with objScale.X 4 and a point at X 40,
            // mouse X from 36 to 40 matches in the column; with step 5 and point Y 120, mouse Y
            // from 115 up to 119 matches.
            if (!isUpdating)
            {
                isUpdating = true;

                int x = 0;
                int y = 0;

                if (m_ListAllRelativePoints != null && m_ListAllRelativePoints.Count > 0)
                {
                    for (int i = 0; i < m_ListAllRelativePoints.Count; i++)
                    {
                        //Improved code to track the mouse.

                        if ((objScale.X > 2 && !(e.X > startPoint && e.X <= endPoint) && e.X >= m_ListAllRelativePoints[i].X - ((objScale.X) / 2))
                            || e.X >= m_ListAllRelativePoints[i].X - objScale.X)
                        {
                            if (e.X <= m_ListAllRelativePoints[i].X)
                            {

                                if (m_ListAllRelativePoints[i].Y <= e.Y + step
                                    && m_ListAllRelativePoints[i].Y > e.Y - step )
                                {
                                    x = m_listAllActualPoints[i].X;
                                    y = m_listAllActualPoints[i].Y;

                                    // Shows the raw graph values, not the pixel coordinates.
                                    toolTipPoint.Show("X: " + x.ToString() + " Y: " + y.ToString(), pbOptimizationGraph);
                                    break;
                                }
                            }
                        }
                    }
                }

                isUpdating = false;
            }


            // While a control point is held, the new position is clamped by AdjustMovePoint before
            // it is applied. The optimizer reruns only on mouse up.
            if (m_bLeftMouseDown && m_bEnableMovePt)
            {
                PointF newPoint = e.Location;
                m_bsplineView.AdjustMovePoint(ref newPoint);
                m_bsplineView.SetCurrentControlPoint(newPoint);
                pbOptimizationGraph.Invalidate();
            }
        }

        private void pbOptimizationGraph_MouseLeave(object sender, EventArgs e)
        {
            toolTipPoint.Hide(this);
        }


        /// <summary>
        /// Mouse down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbOptimizationGraph_MouseDown(object sender, MouseEventArgs e)
        {
            // Spline editing is blocked until a first run has produced the graph.
            if (!m_hasOnceRun)
                return;
            m_bLeftMouseDown = (e.Button == System.Windows.Forms.MouseButtons.Left) ? true : false;
            if (m_bLeftMouseDown)
            {
                // A control point is selected when it is within 5 pixels of the click.
                int PearRadius = 5;
                m_bEnableMovePt = m_bsplineView.SelectControlPoint(e.Location, PearRadius);
                if (m_bEnableMovePt)
                {
                    m_preMousePt = e.Location;
                    this.Cursor = Cursors.Hand;
                }
                // All control points are shown while one is selected and hidden after a left click
                // on empty space; a repaint follows only on a change.
                if (m_bsplineView.ShowAllControlPoint != m_bEnableMovePt)
                {
                    m_bsplineView.ShowAllControlPoint = m_bEnableMovePt;
                    pbOptimizationGraph.Invalidate();
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right click on the curve splits it there and shows all control points, which
                // counts as an edit and unlocks Accept and Cancel.
                if (m_bsplineView.CheckPointInCurve(e.Location))
                {
                    if (m_bsplineView.SplitCurve(e.Location))
                    {
                        m_bsplineView.ShowAllControlPoint = true;
                        pbOptimizationGraph.Invalidate();
                        this.SetEnableComandBarButtonById("OptView_Accept", true);
                        this.SetEnableComandBarButtonById("OptView_Cancel", true);
                    }
                }
                else if ((m_bsplineView.ShowAllControlPoint))
                {
                    m_bsplineView.ShowAllControlPoint = false;

                    pbOptimizationGraph.Invalidate();
                }
            }
        }


        /// <summary>
        /// Mouse up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbOptimizationGraph_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_bEnableMovePt)
            {
                // A press and release at the same spot does not rerun; any movement reruns
                // synchronously because a first run has already happened.
                if (!e.Location.Equals(m_preMousePt))
                {
                    RunOptimization();
                    this.SetEnableComandBarButtonById("OptView_Accept", true);
                    this.SetEnableComandBarButtonById("OptView_Cancel", true);
                }
            }
            // Drag state and cursor are reset on every mouse up, drag or not.
            m_bLeftMouseDown = false;
            m_bEnableMovePt = false;
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Paint the result and axis
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbOptimizationGraph_Paint(object sender, PaintEventArgs e)
        {
            Graphics objGraphics = e.Graphics;

            objGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            objGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            objGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // The scale is computed first because DrawOtimizationGraph turns every point into
            // pixels with it.
            CalculateScale();
            DrawAxis(objGraphics);
            DrawOtimizationGraph(objGraphics);
            base.OnPaint(e);
        }

        private void DrawAxis(Graphics objGraphics)
        {

            // The zero line sits at half the picture box height, where GetRelativePointWithScale
            // puts value 0.
            objGraphics.DrawLine(blackPen, new Point(0, pbOptimizationGraph.Height / 2), new Point(pbOptimizationGraph.Width, pbOptimizationGraph.Height / 2));
            objGraphics.DrawRectangle(borderPen, 0, 0, pnlGraph.Width, pnlGraph.Height);
            objGraphics.DrawLine(borderPen, pnlGraph.Width, 0, pnlGraph.Width, pnlGraph.Height);
        }

        /// <summary>
        /// Colorize each point by its error type
        /// </summary>
        private void DrawOtimizationGraph(Graphics objGraphics)
        {
            // Relative points are rebuilt from the current scale first; SetPanelSize and the hover
            // search both depend on them.
            m_ListAllRelativePoints = GetRelativePointWithScale(m_listAllActualPoints);
            SetPanelSize();

            // Step comes from the shared setting that pvPrepareOptimizationData set from
            // m_stepAngle.
            OptimizationSetting opSet = OptimizationDataManager.OptDataManager.TO_Setting;
            step = opSet.Step;

            // Static ranges are painted first, then dynamic ranges, then collision ranges only
            // while the box is checked, and the spline last so it stays on top.
            foreach (ToolOrientOptResultViewData ptResView in m_listTOResultStatic)
            {
                DrawErrorWithRange(objGraphics, ptResView.List_OutsideReach, MotionErrorType.OutsideReach);
                DrawErrorWithRange(objGraphics, ptResView.List_OutOfRange, MotionErrorType.OutOfRange);
                DrawErrorWithRange(objGraphics, ptResView.List_Singularity, MotionErrorType.Singularity);
                DrawErrorWithRange(objGraphics, ptResView.List_Other, MotionErrorType.Other);
            }

            foreach (ToolOrientOptResultViewData ptResView in m_listTOResultDynamic)
            {
                DrawErrorWithRange(objGraphics, ptResView.List_WristFlip, MotionErrorType.WristFlip);
                DrawErrorWithRange(objGraphics, ptResView.List_LargeJointChange, MotionErrorType.LargeJointChange);
                DrawErrorWithRange(objGraphics, ptResView.List_Other, MotionErrorType.Other);
            }

            if (m_chkCollision.Checked)
            {
                foreach (ToolOrientOptResultViewData ptResView in m_listTOResultCollision)
                {
                    DrawErrorWithRange(objGraphics, ptResView.List_Collision, MotionErrorType.Collision);
                }
            }
            DrawDeltaAngleCurve(objGraphics);
        }

        /// <summary>
        /// Set the clipping panel size
        /// </summary>
        private void SetPanelSize()
        {
            //Set minumum and maximum points
            if (m_ListAllRelativePoints != null && m_ListAllRelativePoints.Count > 0)
            {
                // Edge columns used by MouseMove and DrawError.
                startPoint = m_ListAllRelativePoints.Min(p => p.X);
                endPoint = m_ListAllRelativePoints.Max(p => p.X);

                // The scroll panel fills the area next to the legend; setting AutoScrollMinSize to
                // its own size keeps scrollbars off until the graph panel inside grows larger.
                pnlGraphScroll.Size = new Size(this.Width - (pbLegend.Width + 10), this.Height - (m_ToolStrip.Height + 3));
                pnlGraphScroll.AutoScrollMinSize = pnlGraphScroll.Size;

                // A graph wider than the control grows to its last column so the scroll panel can
                // scroll to it; otherwise it fits beside the legend with 20 pixels of margin.
                if (endPoint > this.Width) //If the graph width is wider than the panel width
                {
                    pnlGraph.Width = endPoint;
                }
                else
                {
                    pnlGraph.Width = this.Width - (pbLegend.Width + 20); //Else reduce the graph width and at a more space to the right
                }
                pnlGraph.Height = this.Height - (m_ToolStrip.Height + 6);
            }
        }

        /// <summary>
        /// Method to calculate the scale to fit the points into the picture box
        /// </summary>
        private void CalculateScale()
        {
            // With no points both factors are zero, so GetRelativePointWithScale leaves every
            // coordinate unchanged.
            if (m_listAllActualPoints.Count == 0)
            {
                objScale.X = 0;
                objScale.Y = 0;
                return;
            }

            objScale.X = 1;
            objScale.Y = 1;

            // X is only ever stretched, never shrunk. For example, a 600-pixel-wide box and a last
            // cut X of 150 give 4; if the box is no wider than that X, the factor stays 1.
            if (m_ListCutPath.Count > 0)
            {
                if (pbOptimizationGraph.Width > m_ListCutPath[m_ListCutPath.Count - 1].X)
                {
                    objScale.X = (pbOptimizationGraph.Width / (double)m_ListCutPath[m_ListCutPath.Count - 1].X);
                }
            }

            // The Y factor comes from the larger magnitude of the extremes. For example, minY -80
            // and maxY 50 give diff 80.
            int minY = m_listAllActualPoints.Min(p => p.Y);
            int maxY = m_listAllActualPoints.Max(p => p.Y);

            int diff;

            if (maxY > minY * -1)
            {
                diff = maxY;
            }
            else
            {
                diff = minY * -1;
            }

            // With a 200-pixel height the half is 100. A diff of 250 gives +2.5, so values are
            // divided; a diff of 40 gives -2.5, meaning values are multiplied by 2.5.
            if (diff > pbOptimizationGraph.Height / 2)
            {
                objScale.Y = (diff / (double)(pbOptimizationGraph.Height / 2));
            }
            else
            {
                objScale.Y = -1 * (pbOptimizationGraph.Height / 2 / (double)diff);
            }
        }

        /// <summary>
        /// Calculate relative points to draw the each point
        /// </summary>
        /// <param name="actualPoints">List of points to calculate</param>
        private List<Point> GetRelativePointWithScale(List<Point> actualPoints)
        {
            // Converts value points to pixels using objScale. X is multiplied by the truncated
            // factor. Y is measured from the middle line, with positive values drawn upwards.
            List<Point> resultPoints = new List<Point>();

            //Calculate the point with the scale
            Point relativePoint = new Point();
            foreach (Point actualPoint in actualPoints)
            {
                relativePoint = actualPoint;

                // Above a factor of 2, each point is centred in its column by moving half a column
                // left, and the last cut point moves a full column left to stay inside the box.
                // With a factor of 4.7 (truncated to 4), X 10 becomes 38 and a last X of 150
                // becomes 596. A factor above 1 is only set while m_ListCutPath has points, so the
                // index here is valid.
                if (objScale.X > 2)
                {
                    if (actualPoint.X == m_ListCutPath[m_ListCutPath.Count - 1].X) //if it is the last point
                    {
                        relativePoint.X = (actualPoint.X * (int)objScale.X) - ((int)objScale.X);
                    }
                    else
                    {
                        relativePoint.X = (actualPoint.X * (int)objScale.X) - ((int)(objScale.X / 2)); 
                    }
                }

                else if (objScale.X > 0)
                {
                    relativePoint.X = (actualPoint.X * (int)objScale.X);
                }

                // A positive factor divides: a value of 50 with factor 2.5 and half-height 100
                // lands at 80. A negative factor multiplies: with -2.5, a value of 30 lands at 25
                // and -30 lands at 175.
                if (objScale.Y > 0)
                {
                    if (actualPoint.Y < 0) //present a negative value
                    {
                        relativePoint.Y = (int)((pbOptimizationGraph.Height / 2) + ((actualPoint.Y * -1) / objScale.Y));
                    }
                    else
                    {
                        relativePoint.Y = (int)((pbOptimizationGraph.Height / 2) - (actualPoint.Y / objScale.Y));
                    }
                }
                else if (objScale.Y < 0)
                {
                    if (actualPoint.Y < 0) //present a negative value
                    {
                        relativePoint.Y = (int)((pbOptimizationGraph.Height / 2) + ((actualPoint.Y * -1) * (-1 * objScale.Y)));
                    }
                    else
                    {
                        relativePoint.Y = (int)((pbOptimizationGraph.Height / 2) - (actualPoint.Y * (-1 * objScale.Y)));
                    }
                }

                // A value too tall for the upper half would give a negative pixel Y, which is
                // mirrored to a positive one.
                if (relativePoint.Y < 0)
                {
                    relativePoint.Y = relativePoint.Y * -1;
                }
                resultPoints.Add(relativePoint);
            }
            return resultPoints;
        }

        /// <summary>
        /// Draw the error with area of specified length
        /// </summary>
        /// <param name="objGraphics"></param>
        /// <param name="listError"></param>
        /// <param name="errType"></param>
        private void DrawErrorWithRange(Graphics objGraphics, List<Point> listError, MotionErrorType errType)
        {
            // Splits the error points into runs whose Y rises by exactly step with a non-zero Y,
            // and draws each run as one rectangle. For example, with step 5, Y values 5, 10, 20,
            // 25 draw [5, 10] when 20 breaks the run, then [20, 25] at the end of the list.
            List<Point> errorPoints = new List<Point>();

            for (int pointCounter = 0; pointCounter < listError.Count; pointCounter++)
            {
                if (pointCounter == 0)
                {
                    errorPoints.Add(listError[pointCounter]);
                }

                else if ((listError[pointCounter - 1].Y + step == listError[pointCounter].Y && listError[pointCounter].Y != 0)
                         || errorPoints.Count == 0)
                {
                    errorPoints.Add(listError[pointCounter]);
                    if (pointCounter == (listError.Count - 1))
                    {
                        // The final run is drawn here, because no later point comes to break it.
                        DrawError(objGraphics, GetRelativePointWithScale(errorPoints), errType);
                    }
                }
                else
                {
                    DrawError(objGraphics, GetRelativePointWithScale(errorPoints), errType);
                    errorPoints.Clear();
                    errorPoints.Add(listError[pointCounter]);
                }
            }
        }

        /// <summary>
        /// Draw the error
        /// </summary>
        /// <param name="objGraphics"></param>
        /// <param name="listError">List of points indices with error</param>
        /// <param name="errType">Type of error the list points show</param>
        private void DrawError(Graphics objGraphics, List<Point> listError, MotionErrorType errType)
        {
            // The brush follows the error type, matching the legend swatches; any type not listed
            // uses the purple brush.
            if (errType == (MotionErrorType.OutsideReach))
                aGradientBrush = brushStatic1;
            else if (errType == (MotionErrorType.OutOfRange))
                aGradientBrush = brushStatic2;
            else if (errType == (MotionErrorType.Singularity))
                aGradientBrush = brushStatic3;
            else if (errType == (MotionErrorType.Collision))
                aGradientBrush = brushCollision;
            else if (errType == (MotionErrorType.WristFlip))
                aGradientBrush = brushDynamic5;
            else if (errType == (MotionErrorType.LargeJointChange))
                aGradientBrush = brushDynamic6;
            else
                aGradientBrush = brushOther;
            errorPen = new Pen(aGradientBrush, 2);
            if (listError.Count > 0)
            {
                // The rectangle spans one column to the left of the first point. Its top is the
                // last point's pixel Y, since rising values have smaller pixel Y, and its height
                // is the pixel span of the run. For example, X 40, factor 4 and pixel Y 160 to 140
                // give x 36, y 140, width 4, height 20.
                int startPoint = listError[0].X - (int)objScale.X;
                int minY = listError[listError.Count - 1].Y;
                int scaledScaleX = (int)objScale.X;

                int height = listError[0].Y - listError[listError.Count - 1].Y;
                // A run at the left edge or at the rightmost column gets a half-width bar that
                // starts half a column left, like the centred points.
                if (startPoint < 0 || endPoint == listError[0].X)
                {
                    startPoint = listError[0].X - ((int)objScale.X / 2);
                    scaledScaleX = ((int)(objScale.X / 2));
                }


                objGraphics.DrawRectangle(errorPen, startPoint, minY, scaledScaleX, height);
                objGraphics.FillRectangle(aGradientBrush, startPoint, minY, scaledScaleX, height);
            }
        }

        /// <summary>
        /// Method to draw the legends
        /// </summary>
        private void DrawLegends(Graphics objGraphics)
        {
            // Swatches sit in 20-pixel rows from y 10 down to 110, with literal English labels
            // next to them, and the point total below the framed box.
            int xLegendRect = 12;
            int yLegendRect = 0;
            int wLegend = 20;
            int hLegend = 15;
            int xLegendText = 34;

            objGraphics.FillRectangle(brushStatic1, xLegendRect, yLegendRect + 10, wLegend, hLegend);
            objGraphics.DrawString("Outside Reach", fontLegends, Brushes.Black, xLegendText, yLegendRect + 10);

            objGraphics.FillRectangle(brushStatic2, xLegendRect, yLegendRect + 30, wLegend, hLegend);
            objGraphics.DrawString("Out of Range", fontLegends, Brushes.Black, xLegendText, yLegendRect + 30);

            objGraphics.FillRectangle(brushStatic3, xLegendRect, yLegendRect + 50, wLegend, hLegend);
            objGraphics.DrawString("Singularity", fontLegends, Brushes.Black, xLegendText, yLegendRect + 50);

            objGraphics.FillRectangle(brushDynamic5, xLegendRect, yLegendRect + 70, wLegend, hLegend);
            objGraphics.DrawString("Wrist Flip", fontLegends, Brushes.Black, xLegendText, yLegendRect + 70);

            objGraphics.FillRectangle(brushDynamic6, xLegendRect, yLegendRect + 90, wLegend, hLegend);
            objGraphics.DrawString("Rotate>90deg", fontLegends, Brushes.Black, xLegendText, yLegendRect + 90);

            objGraphics.FillRectangle(brushCollision, xLegendRect, yLegendRect + 110, wLegend, hLegend);
            objGraphics.DrawString("Collision", fontLegends, Brushes.Black, xLegendText, yLegendRect + 110);

            //Show total points
            objGraphics.DrawString("Total: " + m_ListCutPath.Count.ToString() + " Points", fontLegends, Brushes.Black, xLegendText - 25, yLegendRect + 150);

            objGraphics.DrawRectangle(borderPen, xLegendRect - 6, 3, wLegend + 82, yLegendRect + 130);
        }

        /// <summary>
        /// Fits the spline's drawing rectangle to the graph and draws it. Horizontally it runs from
        /// half a column left of the first cut point to the last cut point. Vertically it spans the
        /// points that share the first relative point's column.
        /// </summary>
        private void DrawDeltaAngleCurve(Graphics objGraphics)
        {
            List<Point> listCutPathRelatedPoints = new List<Point>();
            listCutPathRelatedPoints = GetRelativePointWithScale(m_ListCutPath);

            if (m_ListCutPath.Count > 0)
            {
                // Rebuilds the relative points when they were cleared, for example by
                // ClearAllPointsList during a rerun.
                if (m_ListAllRelativePoints.Count == 0) //If refinement occurs
                {
                    m_ListAllRelativePoints = GetRelativePointWithScale(m_listAllActualPoints);
                }

                //Get position of cut point & error point;
                int xCutPoint = m_ListAllRelativePoints[0].X; //Same for cut point & error point
                int yCutPoint = m_ListAllRelativePoints[0].Y; //Same for cut point

                //Loop to get the X & Y of error point
                int tmpCutPointY = yCutPoint; //Tmp cut point
                bool getPointX = true;
                int i = 1; //Start from one again
                // This scans forward while points share the first point's X, so tmpCutPointY ends
                // at the last point of the first column. The scan also stops at the end of the
                // list when every relative point has the same X.
                while (getPointX && i < m_ListAllRelativePoints.Count)
                {
                    if (m_ListAllRelativePoints[i].X == xCutPoint)
                    {
                        //Loop to find the relative point of x of error point
                        tmpCutPointY = m_ListAllRelativePoints[i].Y;
                        i++;
                    }
                    else
                    {
                        getPointX = false; //Not the same point
                    }
                }

                // Half a column left of the first cut point, matching the centring done in
                // GetRelativePointWithScale.
                int startPoint = (int)(listCutPathRelatedPoints[0].X - (objScale.X / 2));

                int endPoint = listCutPathRelatedPoints[listCutPathRelatedPoints.Count - 1].X;


                // The height is the first point's Y minus the last Y in its column, so the curve
                // fills that column's pixel range.
                m_bsplineView.DrawRect = new Rectangle(startPoint, tmpCutPointY, endPoint - startPoint, yCutPoint - tmpCutPointY);
            }
            m_bsplineView.Draw(objGraphics);

            // Indicators are rebuilt on every graph paint, so they follow the spline as it is
            // edited.
            ShowToolIndicators();
        }

        public void RemoveToolIndicators()
        {
            // Each indicator is removed from the scene before the list is emptied.
            foreach (IndicatorObject indicator in m_listToolIndicators)
            {
                indicator.Remove();
            }
            m_listToolIndicators.Clear();
        }
        /// <summary>
        /// Create indicator on the current points in editor based on the curve definition
        /// </summary>
        private void ShowToolIndicators()
        {
            // Clears the old indicators first, and stops when there are no targets or no spline.
            RemoveToolIndicators();
            if (m_bsplineView == null || m_listLgTarget == null || m_listLgTarget.Count <= 0)
            {
                return;
            }
            // Item1 of each entry is a target index. Only the last entry's index is checked
            // against outPoints before any are used.
            List<Tuple<int, double>> pointInfoList = m_bsplineView.GetAllAvailableEndPointsValues();
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            if (pointInfoList.Count <= 0 || pointInfoList[pointInfoList.Count - 1].Item1 >= manager.OpData.outPoints.Count)
            {
                return;
            }
            //draw RCS 
            foreach (Tuple<int, double> pointInfo in pointInfoList)
            {
                // The target takes the optimized matrix just long enough to read its global
                // matrix. Its matrix and configuration status are then restored, so showing
                // indicators does not change the target.
                int index = pointInfo.Item1;
                RsTarget lgTarget = m_listLgTarget[index].Target;
                Matrix4 ptMat = lgTarget.Transform.Matrix;
                ConfigurationStatus status = lgTarget.RobTarget.ConfigurationStatus;
                ResultPoint resultPt = manager.OpData.outPoints[index];
                lgTarget.Transform.Matrix = resultPt.CurrentMatrix;
                Matrix4 worldTMatrix = lgTarget.Transform.GlobalMatrix;
                lgTarget.Transform.Matrix = ptMat;
                lgTarget.RobTarget.ConfigurationStatus = status;

                IndicatorObject targetIndicator = new IndicatorObject(1, false, worldTMatrix, AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 2);
                m_listToolIndicators.Add(targetIndicator);
            }
        }

        #endregion Tooolbar 

        #region Optimization 

        /// <summary>
        /// Prepare the data for optimization
        /// </summary>
        private void pvPrepareOptimizationData()
        {
            // Settings are cloned into the shared manager, so later edits in the view reach the
            // optimizer only at the next preparation.
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;

            manager.config = m_arrConfig.Clone() as int[];
            manager.prevJoints = m_arrPreJoint.Clone() as double[];
            manager.TO_Setting.Step = m_stepAngle;

            m_enableCollision = m_chkCollision.Checked;
            // Targets are collected, and the spline is sampled at one delta angle per target, only
            // for the tool-orientation type.
            if (this.m_OptType == OptimizationType.TO)
            {
                pvPrepareOptOrientData();
                manager.TO_Curve.DeltaAngles = m_bsplineView.GetDiscreteVaules(m_listLgTarget.Count, false).ToArray();
            }
        }

        /// <summary>
        /// Function to be call in the thread using parameter
        /// </summary>
        private void pvRunOptimization()
        {
            // Runs on a worker thread for the first run and on the calling thread afterwards.
            try
            {
                if (this.m_OptType == OptimizationType.TO)
                {
                    pvRunOptOrient();
                }

                // m_hasOnceRun is set only after the result is shown, so on the first run
                // ThreadSafeShowOptResult still sees false and renames Run to Update.
                this.ThreadSafeShowOptResult();
                this.m_hasOnceRun = true;
            }
            catch (System.Exception ex)
            {
                // Errors are logged; the flag then stays unset and the controls stay as they were.
                MainClass.OutputLog(LogMessageSeverity.Error, "Optimize", ex.Message);
            }
        }

        private void ThreadSafeSetProgressValue(int val)
        {
            // Matches the ShowProgressHandler signature; from another thread it re-invokes itself
            // on the progress bar's thread, then sets the value.
            if (m_prgOpt.InvokeRequired)
            {
                OptimizationDataManager.ShowProgressHandler hanle = new OptimizationDataManager.ShowProgressHandler(ThreadSafeSetProgressValue);
                m_prgOpt.Invoke(hanle, new object[] { val });
                return;
            }
            m_prgOpt.Value = val;
        }

        private delegate void VoidTypeParamHandler();
        /// <summary>
        /// Re-invokes itself on the UI thread when called from the worker, so painting and button
        /// updates happen on the control's own thread.
        /// </summary>
        private void ThreadSafeShowOptResult()
        {
            if (this.InvokeRequired)
            {
                VoidTypeParamHandler hanle = new VoidTypeParamHandler(ThreadSafeShowOptResult);
                this.Invoke(hanle);
                return;
            }
            pvShowOptimizationResult();
            UpdateControlsStateAfterRun();
            if (!m_hasOnceRun)
            {
                this.SetComandBarButtonTextById("OptView_Run", "OptView_Update", "OptView_UpdateTip");
            }
        }

        /// <summary>
        /// Prepare the input data for optimization
        /// </summary>
        private void pvPrepareOptOrientData()
        {
            // Returns early without instructions.
            if (m_listLgMvInst.Count == 0)
                return;
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            // Targets are gathered only before the first run; later runs reuse inPoints and
            // m_listLgTarget. InitDisplaySetting clears m_hasOnceRun to force a new collection.
            if (!m_hasOnceRun)
            {	//first time, add in points
                m_listLgTarget.Clear();
                manager.OpData.inPoints.Clear();
                foreach (LgMoveInstruction lgMvInstr in m_listLgMvInst)
                {
                    // The circ point goes in before the to point of the same instruction, and that
                    // order fixes the target indices used everywhere else.
                    if (lgMvInstr.HasCircPoint)
                    {
                        this.pvAddTarget(lgMvInstr.CircPoint, lgMvInstr.MotionType);
                    }
                    if (lgMvInstr.HasToPoint)
                    {
                        this.pvAddTarget(lgMvInstr.ToPoint, lgMvInstr.MotionType);
                    }
                }
            }
        }

        /// <summary>
        /// Reuses the optimize data stored on the target; when there is none, it is created from
        /// the current reference frame and transform with angle 0 and stored back on the target.
        /// The resulting operation point and LgTarget are appended together so their indices stay
        /// aligned.
        /// </summary>
        private double pvAddTarget(RsTarget tagert, MotionType type)
        {
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            LgTarget lgTarget = new LgTarget(tagert);
            TargetOptimizeData getTargetOptimizeData = lgTarget.OptimizationData;
            if (getTargetOptimizeData == null)
            {
                getTargetOptimizeData = new TargetOptimizeData(tagert.ReferenceFrame.Matrix, tagert.Transform.Matrix, 0);
                lgTarget.OptimizationData = getTargetOptimizeData;
            }
            OperationPoint op = new OperationPoint(getTargetOptimizeData.InitRCSMat, type);   
            op.InitMatrix = getTargetOptimizeData.InitTCPMat;
            op.InitExtAxis = tagert.RobTarget.GetExternalAxes(false);
            op.SetCurrentRsTarget(tagert);
            manager.OpData.inPoints.Add(op);
            m_listLgTarget.Add(lgTarget);
            return getTargetOptimizeData.RotationAngle;
        }

        /// <summary>
        /// Run the optimization for tool orientation
        /// </summary>
        private void pvRunOptOrient()
        {
            // The first run parses the whole path. Later runs only recompute dynamic errors for
            // the new spline angles.
            if (m_hasOnceRun)
            {
                m_optimizerToolOrient.UpdateDynamicError();
            }
            else
            {
                m_optimizerToolOrient.ParsePath();
            }
            OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
            // The lists are refilled on the UI thread, because the paint and mouse handlers read
            // them there.
            MethodInvoker refill = delegate
            {
                ClearAllPointsList();
                // Fills the cut path and actual point lists in place and replaces the static and
                // dynamic result lists.
                m_optimizerToolOrient.GetOptResultState(m_ListCutPath, m_listAllActualPoints, out m_listTOResultStatic, out m_listTOResultDynamic);
            };
            if (this.InvokeRequired)
            {
                this.Invoke(refill);
            }
            else
            {
                refill();
            }
        }


        private void ClearAllPointsList()
        {
            // Relative points are cleared too, so DrawDeltaAngleCurve rebuilds them on the next
            // paint.
            m_ListCutPath.Clear();
            m_listAllActualPoints.Clear();
            m_ListAllRelativePoints.Clear();
        }
        #endregion Optimization 

        #region public methods 

        public void SetPartProgramName(string partProgramName)
        {
            m_strPartProgramName = partProgramName;
        }

        /// <summary>
        /// Add the move instructions whose targets are to be optimized
        /// </summary>
        /// <param name="listMvInst"></param>
        public void AddOptimizationTargets(List<LgMoveInstruction> listMvInst)
        {
            // Appends without checking for duplicates, so calling it twice with the same list
            // doubles every target.
            this.m_listLgMvInst.AddRange(listMvInst);
        }

        public void SetRobotParameters(Mechanism robot, RsToolData tool, RsWorkObject wobj, CollisionSet cs)
        {
            // A new optimizer is created only when the mechanism reference changes; tool, work
            // object and collision set are always replaced. It must be called before
            // InitParamSetting, which passes tool and work object to the optimizer.
            if (robot != m_mech)
            {
                m_mech = robot;
                m_optimizerToolOrient = new OptimizationToolOrientation(robot);
            }
            m_tool = tool;
            m_wobj = wobj;
            m_collisionSet = cs;

        }

        /// <summary>
        /// Validates the path without showing the graph, then updates only targets marked
        /// ChangedByAddin. It returns true on success and false after logging an exception.
        /// </summary>
        public bool CheckPath()
        {
            bool ret = false;
            try
            {
                // Preparation collects targets only when m_hasOnceRun is false, which fixes the
                // index pairing with outPoints used below.
                this.pvPrepareOptimizationData();
                m_optimizerToolOrient.ValidatePath();
                OptimizationDataManager manager = OptimizationDataManager.OptDataManager;
                RobotCollisionDetector rbDetector = null;
                if (m_mech != null && m_collisionSet != null)
                {
                    rbDetector = new RobotCollisionDetector(m_mech, m_collisionSet);
                }
                RobotConfiguration newRC = this.GetCurrentRobotConfig();
                for (int i = 0; i < m_listLgTarget.Count; i++)
                {
                    LgTarget lgTarget = m_listLgTarget[i];
                    if (lgTarget.Target.RobTarget.ConfigurationStatus == ConfigurationStatus.ChangedByAddin)
                    {
                        ResultPoint resultPt = manager.OpData.outPoints[i];
                        LgTarget.ClearCollisionFlagForRsTarget(lgTarget.Target);
                        switch (resultPt.ErrorType)
                        {
                            // A valid result gets the solved configuration. When a collision set
                            // exists and the first joint value is above -9e8, the robot is also
                            // checked for collision at those joints.
                            case (MotionErrorType.None):
                                {
                                    lgTarget.SetConfiguration(resultPt.ConfigData, newRC, ConfigurationStatus.UserDefined);
                                    if (rbDetector != null)
                                    {//for jump to check
                                        if (resultPt.Joints[0] > -9e8)
                                        {
                                            if (rbDetector.RobotJumpToCollisionCheck(resultPt.Joints))
                                            {
                                                LgTarget.SetCollisionFlagToRsTarget(lgTarget.Target);
                                            }
                                        }
                                    }
                                    break;
                                }
                            case (MotionErrorType.OutsideReach):
                            case (MotionErrorType.OutOfRange):
                            case (MotionErrorType.Singularity):
                                {
                                    lgTarget.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.NotUpdated;
                                    break;
                                }
                            case (MotionErrorType.WristFlip):
                            case (MotionErrorType.LargeJointChange):
                                {
                                    lgTarget.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.ChangedByOptimizer;
                                    break;
                                }
                            // Unlike AcceptOptChange, a Collision result has no own case here and
                            // keeps ChangedByAddin.
                            default:
                                {
                                    lgTarget.Target.RobTarget.ConfigurationStatus = ConfigurationStatus.ChangedByAddin;
                                    break;
                                }
                        }
                    }

                }
                pvShowResultInPathView();
                ret = true;
            }
            catch (System.Exception ex)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "Check Path", ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Loads settings in priority order. First come those stored on the first optimize
        /// instruction, and the config is used only when it has exactly three entries. Otherwise
        /// the config comes from the to point of the first instruction. Previous joints come last
        /// and are filled only when the host has not set them.
        /// </summary>
        public void InitParamSetting()
        {
            OptSettingInfo newSettingInfo = null;

            foreach (LgMoveInstruction lgInstr in m_listLgMvInst)
            {
                if (lgInstr.InstructionType == OptInstructionType)
                {
                    newSettingInfo = OptSettingInfo.GetObjectFromAttrString(lgInstr.OptimizeSettingInfo);
                    break;
                }
            }
            if (newSettingInfo != null && newSettingInfo.ConfigArr != null && newSettingInfo.ConfigArr.Length == 3)
            {
                m_arrConfig = newSettingInfo.ConfigArr;
                // The step angle is taken only together with a valid stored config.
                m_stepAngle = newSettingInfo.StepAngle;
            }
            else if (m_listLgMvInst.Count > 0)
            {
                //Get Config data form the first target;
                LgMoveInstruction lgInstr = m_listLgMvInst[0];
                if (lgInstr.HasToPoint)
                {
                    LgTarget lgTarget = new LgTarget(lgInstr.ToPoint);
                    m_arrConfig = GetConfigArrayFromRobotConfiguration(lgTarget.ConfigSetting);
                }
            }


            //PreJointArr
            if (m_arrPreJoint == null)
            {
                // Stored joints are used only with exactly six values; otherwise the start is six
                // zeros.
                if (newSettingInfo != null && newSettingInfo.PreJointArr != null && newSettingInfo.PreJointArr.Length == 6)
                {
                    m_arrPreJoint = newSettingInfo.PreJointArr;
                }
                else
                {
                    m_arrPreJoint = new double[6];
                }
            }

            //UsePathBefore
            if (newSettingInfo != null && newSettingInfo.UsePathBefore)
            {
                m_usePathBeforeAsPreJoint = newSettingInfo.UsePathBefore;
                // The stored path-before choice overrides the previous joints only when the host
                // has supplied JointPathBefore.
                if (m_usePathBeforeAsPreJoint && this.HasSetJointPathBefore)
                {
                    m_arrPreJoint = this.JointPathBefore.Clone() as double[];
                }
            }

            // Rebuilds the optimizer's kinematics with the current tool, work object and previous
            // external axes; it is skipped when SetRobotParameters has not yet created an
            // optimizer.
            if (m_optimizerToolOrient != null)
            {
                m_optimizerToolOrient.NewKinmetic(m_tool, m_wobj, m_preExtAxis);
            }

        }

        /// <summary>
        /// Sets up the graph and starts a fresh first run. It must follow InitParamSetting, because
        /// RunOptimization clones m_arrPreJoint.
        /// </summary>
        public void InitDisplaySetting()
        {
            //Subscribe the repaint event here
            if (!isSubscribedPaintEventHandler)
            {
                isSubscribedPaintEventHandler = true;

                this.Resize += new System.EventHandler(this.OptimizationView_Resize);

                //Set panel's size
                SetPanelSize();

                //Set the panel dock style
                pbOptimizationGraph.Dock = DockStyle.Fill;
                pbOptimizationGraph.BackColor = Color.White;

                pbLegend.Dock = DockStyle.Left;

                pbLegend.BackColor = Color.White;


                pbOptimizationGraph.Resize += new System.EventHandler(this.Control_Resize);
                pbLegend.Resize += new System.EventHandler(this.Control_Resize);

                //Initiate drawing panel and subscribe event handlers
                pbOptimizationGraph.Paint += new PaintEventHandler(this.pbOptimizationGraph_Paint);
                pbLegend.Paint += new PaintEventHandler(this.pbLegend_Paint);

                pbOptimizationGraph.MouseMove += new MouseEventHandler(this.pbOptimizationGraph_MouseMove);
                pbOptimizationGraph.MouseLeave += new EventHandler(this.pbOptimizationGraph_MouseLeave);

                pbOptimizationGraph.MouseDown += new MouseEventHandler(this.pbOptimizationGraph_MouseDown);
                pbOptimizationGraph.MouseUp += new MouseEventHandler(this.pbOptimizationGraph_MouseUp);
            }
            // The graph panel is resized and the spline's drawing area reset on every call, not
            // only on the first.
            pnlGraph.Width = this.Width - pnlGraph.Left;
            pnlGraph.Height = this.Height - pnlGraph.Top;

            Rectangle rtDraw = new Rectangle(pbOptimizationGraph.Left, pbOptimizationGraph.Top, pbOptimizationGraph.Width, pbOptimizationGraph.Height);
            m_bsplineView.DrawRect = rtDraw;



            // Loads the spline stored on the first optimize instruction, or an empty definition
            // when none exists; this also becomes the baseline Cancel restores.
            m_strPreBSplineDef = String.Empty;
            foreach (LgMoveInstruction lgInstr in m_listLgMvInst)
            {
                if (lgInstr.InstructionType == OptInstructionType)
                {
                    m_strPreBSplineDef = lgInstr.BSplineInfo;
                    break;
                }
            }
            m_bsplineView.InitSpline(m_strPreBSplineDef);

            // The caption goes back to Run, Accept is disabled and m_hasOnceRun is cleared, so the
            // next run collects targets again on a worker thread.
            this.SetComandBarButtonTextById("OptView_Run", "OptView_Run", "OptView_RunTip");
            this.SetEnableComandBarButtonById("OptView_Accept", false);
            m_hasOnceRun = false;
            this.RunOptimization();
        }

        private void OptimizationView_Resize(object sender, EventArgs e)
        {
            // Keeps the scroll viewport next to the legend when the control is resized.
            pnlGraphScroll.Size = new Size(this.Width - (pbLegend.Width + 10), this.Height - (m_ToolStrip.Height + 3));
            pnlGraphScroll.AutoScrollMinSize = pnlGraphScroll.Size;
        }

        private void pbLegend_Paint(object sender, PaintEventArgs e)
        {
            Graphics objGraphics = e.Graphics;

            objGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            objGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            objGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // The legend has no data dependency besides the cut path count.
            DrawLegends(objGraphics);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Pens, brushes and the font are released together with the designer components.
            if (disposing && (components != null))
            {
                components.Dispose();
                blackPen.Dispose();
                errorPen.Dispose();
                brushStatic1.Dispose();
                brushStatic2.Dispose();
                brushStatic3.Dispose();
                brushDynamic5.Dispose();
                brushDynamic6.Dispose();
                brushCollision.Dispose();
                brushOther.Dispose();
                aGradientBrush.Dispose();
                fontLegends.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Layout: pnlGraphScroll scrolls pnlGraph, which holds the graph picture box; the legend
        /// picture box sits beside it. InitDisplaySetting later docks both boxes and resizes the
        /// panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlGraph = new System.Windows.Forms.Panel();
            this.pbOptimizationGraph = new System.Windows.Forms.PictureBox();
            this.pbLegend = new System.Windows.Forms.PictureBox();
            this.pnlGraphScroll = new System.Windows.Forms.Panel();
            this.pnlGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOptimizationGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLegend)).BeginInit();
            this.pnlGraphScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGraph
            // 
            this.pnlGraph.BackColor = System.Drawing.SystemColors.Window;
            this.pnlGraph.Controls.Add(this.pbOptimizationGraph);
            this.pnlGraph.Location = new System.Drawing.Point(3, 1);
            this.pnlGraph.Name = "pnlGraph";
            this.pnlGraph.Size = new System.Drawing.Size(100, 172);
            this.pnlGraph.TabIndex = 2;
            // 
            // pbOptimizationGraph
            // 
            this.pbOptimizationGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbOptimizationGraph.Location = new System.Drawing.Point(16, 18);
            this.pbOptimizationGraph.Name = "pbOptimizationGraph";
            this.pbOptimizationGraph.Size = new System.Drawing.Size(3, 105);
            this.pbOptimizationGraph.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbOptimizationGraph.TabIndex = 0;
            this.pbOptimizationGraph.TabStop = false;
            // 
            // pbLegend
            // 
            this.pbLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLegend.Location = new System.Drawing.Point(15, 28);
            this.pbLegend.Name = "pbLegend";
            this.pbLegend.Size = new System.Drawing.Size(109, 170);
            this.pbLegend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbLegend.TabIndex = 1;
            this.pbLegend.TabStop = false;
            // 
            // pnlGraphScroll
            // 
            this.pnlGraphScroll.AutoScroll = true;
            this.pnlGraphScroll.Controls.Add(this.pnlGraph);
            this.pnlGraphScroll.Location = new System.Drawing.Point(116, 25);
            this.pnlGraphScroll.Name = "pnlGraphScroll";
            this.pnlGraphScroll.Size = new System.Drawing.Size(120, 174);
            this.pnlGraphScroll.TabIndex = 3;
            // 
            // OptimizationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlGraphScroll);
            this.Controls.Add(this.pbLegend);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "OptimizationView";
            this.Size = new System.Drawing.Size(465, 200);
            this.pnlGraph.ResumeLayout(false);
            this.pnlGraph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOptimizationGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLegend)).EndInit();
            this.pnlGraphScroll.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
