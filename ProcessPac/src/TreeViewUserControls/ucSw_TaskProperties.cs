/*
 * Shows and edits the settings of one robot task in a property panel: the application process, the
 * default move-to-home procedure, the calibration and process data modules, the default path color
 * and, for arc-weld tasks only, the process-blocking flags. ActivateControl wraps the task in an
 * LgTask and fills every control from it and from MainClass.myVc. It then wires the change
 * handlers and sets _ControlActivated, so that only later user edits call SendApplyEnabled.
 * ApplySelections writes the control values back to the LgTask and the blocking setting, so
 * ActivateControl must run before it.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.WELSAVO;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.TreeViewNodeData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessPac.TreeViewUserControls
{
    /// <summary>
    /// Bookkeeping record for one combo box; the constructor starts ListFilled and TextChanged as
    /// false.
    /// </summary>
    internal class ComboBoxTagInfo
    {
        public ComboBoxTagInfo(int Index, int LastSelectedIndex, int InstructionType)
        {
            this.Index = Index;
            this.LastSelectedIndex = LastSelectedIndex;
            this.ListFilled = false;
            this.TextChanged = false;
            this.InstructionType = InstructionType;
        }
        public int Index;                   // the index in the comboBox.Items
        public int LastSelectedIndex;
        public bool ListFilled;             // has the comboBox list been fille
        public bool TextChanged;            // is it the text part that has changed ?
        public int InstructionType;
        /// <summary>
        /// Starts at -1, which is outside any valid list index, until something sets it.
        /// </summary>
        public int ModifyControlIndex = -1;
    }
    /// <summary>
    /// Pairs an instruction name with a MotionType; ToString returns only the name, so a list
    /// control holding these items displays the instruction name.
    /// </summary>
    internal class PpActiveMotionType
    {
        public PpActiveMotionType(string InstructionName, MotionType MotionType)
        {
            this.InstructionName = InstructionName;
            this.MotionType = MotionType;
        }
        public override string ToString()
        {
            return InstructionName;
        }
        public string InstructionName;
        public MotionType MotionType;
    }

    /// <summary>
    /// Summary description for ucTaskProperties.
    /// </summary>
    public class ucTaskProperties : ProcessPac.PathViews.CommonUCInterface
    {
        private Label m_lbMoveHomeProc;
        private ComboBox m_MoveHomeProc;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Wrapper for the task being shown. ActivateControl creates a new one on each call, and
        /// DeactivateControl and Dispose clear it, so ApplySelections relies on a preceding
        /// ActivateControl.
        /// </summary>
        private LgTask _lgTask;

        private ComboBox m_CalibrationModule;
        private ComboBox m_ProcDataModule;
        private Label m_lbCalibrationModule;
        private Label m_lbProcDataModule;
        private Label m_lbPathColor;
        private ColorDialog m_ColorDialog;
        private Label m_PathColor;
        private Label m_lbApplicationProcess;
        private Label m_ApplicationProcess;

        private GroupBox m_grAwBlocking;
        private CheckBox m_BlockWeaving;
        private CheckBox m_BlockWelding;
        private CheckBox m_BlockAll;
        private CheckBox m_BlockTracking;

        /// <summary>
        /// False while controls are filled from code. Every handler checks it, so filling the lists
        /// and checkboxes does not request Apply, and clicks on the color swatch are ignored until
        /// activation finishes.
        /// </summary>
        private bool _ControlActivated;

        /// <summary>
        /// Blocking flags last read from or written to myVc. It is null for tasks that are not
        /// arc-weld, which makes ApplySelections skip the blocking update.
        /// </summary>
        private PpArcWeldBlocking _ArcWeldBlocking;

        public ucTaskProperties()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent and replaces the designer texts and positions with
            // resource strings and a computed layout.
            BuildControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Drops the task reference so the control no longer holds the station task after
                // disposal.
                _lgTask = null;

                if (components != null) 
				{
					components.Dispose();
				}
            }
            base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbMoveHomeProc = new System.Windows.Forms.Label();
            this.m_MoveHomeProc = new System.Windows.Forms.ComboBox();
            this.m_CalibrationModule = new System.Windows.Forms.ComboBox();
            this.m_ProcDataModule = new System.Windows.Forms.ComboBox();
            this.m_lbCalibrationModule = new System.Windows.Forms.Label();
            this.m_lbProcDataModule = new System.Windows.Forms.Label();
            this.m_lbPathColor = new System.Windows.Forms.Label();
            this.m_ColorDialog = new System.Windows.Forms.ColorDialog();
            this.m_PathColor = new System.Windows.Forms.Label();
            this.m_lbApplicationProcess = new System.Windows.Forms.Label();
            this.m_ApplicationProcess = new System.Windows.Forms.Label();
            this.m_grAwBlocking = new System.Windows.Forms.GroupBox();
            this.m_BlockAll = new System.Windows.Forms.CheckBox();
            this.m_BlockTracking = new System.Windows.Forms.CheckBox();
            this.m_BlockWeaving = new System.Windows.Forms.CheckBox();
            this.m_BlockWelding = new System.Windows.Forms.CheckBox();
            this.m_grAwBlocking.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lbMoveHomeProc
            // 
            this.m_lbMoveHomeProc.AutoSize = true;
            this.m_lbMoveHomeProc.Location = new System.Drawing.Point(0, 41);
            this.m_lbMoveHomeProc.Name = "m_lbMoveHomeProc";
            this.m_lbMoveHomeProc.Size = new System.Drawing.Size(166, 13);
            this.m_lbMoveHomeProc.TabIndex = 0;
            this.m_lbMoveHomeProc.Text = "Default Move to Home Procedure";
            // 
            // m_MoveHomeProc
            // 
            this.m_MoveHomeProc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MoveHomeProc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_MoveHomeProc.Location = new System.Drawing.Point(0, 57);
            this.m_MoveHomeProc.Name = "m_MoveHomeProc";
            this.m_MoveHomeProc.Size = new System.Drawing.Size(270, 21);
            this.m_MoveHomeProc.TabIndex = 1;
            this.m_MoveHomeProc.SelectedIndexChanged += new System.EventHandler(this.m_MoveHomeProc_SelectedIndexChanged);
            // 
            // m_CalibrationModule
            // 
            this.m_CalibrationModule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CalibrationModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_CalibrationModule.FormattingEnabled = true;
            this.m_CalibrationModule.Location = new System.Drawing.Point(0, 97);
            this.m_CalibrationModule.Name = "m_CalibrationModule";
            this.m_CalibrationModule.Size = new System.Drawing.Size(270, 21);
            this.m_CalibrationModule.TabIndex = 2;
            // 
            // m_ProcDataModule
            // 
            this.m_ProcDataModule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ProcDataModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ProcDataModule.FormattingEnabled = true;
            this.m_ProcDataModule.Location = new System.Drawing.Point(0, 137);
            this.m_ProcDataModule.Name = "m_ProcDataModule";
            this.m_ProcDataModule.Size = new System.Drawing.Size(270, 21);
            this.m_ProcDataModule.TabIndex = 3;
            // 
            // m_lbCalibrationModule
            // 
            this.m_lbCalibrationModule.AutoSize = true;
            this.m_lbCalibrationModule.Location = new System.Drawing.Point(0, 81);
            this.m_lbCalibrationModule.Name = "m_lbCalibrationModule";
            this.m_lbCalibrationModule.Size = new System.Drawing.Size(120, 13);
            this.m_lbCalibrationModule.TabIndex = 4;
            this.m_lbCalibrationModule.Text = "Calibration Data Module";
            // 
            // m_lbProcDataModule
            // 
            this.m_lbProcDataModule.AutoSize = true;
            this.m_lbProcDataModule.Location = new System.Drawing.Point(0, 121);
            this.m_lbProcDataModule.Name = "m_lbProcDataModule";
            this.m_lbProcDataModule.Size = new System.Drawing.Size(109, 13);
            this.m_lbProcDataModule.TabIndex = 5;
            this.m_lbProcDataModule.Text = "Process Data Module";
            // 
            // m_lbPathColor
            // 
            this.m_lbPathColor.AutoSize = true;
            this.m_lbPathColor.Location = new System.Drawing.Point(29, 161);
            this.m_lbPathColor.Name = "m_lbPathColor";
            this.m_lbPathColor.Size = new System.Drawing.Size(93, 13);
            this.m_lbPathColor.TabIndex = 6;
            this.m_lbPathColor.Text = "Default Path Color";
            // 
            // m_ColorDialog
            // 
            this.m_ColorDialog.Color = System.Drawing.Color.Cyan;
            // 
            // m_PathColor
            // 
            this.m_PathColor.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_PathColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_PathColor.Location = new System.Drawing.Point(3, 161);
            this.m_PathColor.Name = "m_PathColor";
            this.m_PathColor.Size = new System.Drawing.Size(20, 20);
            this.m_PathColor.TabIndex = 7;
            this.m_PathColor.Click += new System.EventHandler(this.m_PathColor_Click);
            // 
            // m_lbApplicationProcess
            // 
            this.m_lbApplicationProcess.AutoSize = true;
            this.m_lbApplicationProcess.Location = new System.Drawing.Point(3, 0);
            this.m_lbApplicationProcess.Name = "m_lbApplicationProcess";
            this.m_lbApplicationProcess.Size = new System.Drawing.Size(59, 13);
            this.m_lbApplicationProcess.TabIndex = 8;
            this.m_lbApplicationProcess.Text = "Application";
            // 
            // m_ApplicationProcess
            // 
            this.m_ApplicationProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ApplicationProcess.BackColor = System.Drawing.SystemColors.Window;
            this.m_ApplicationProcess.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_ApplicationProcess.Location = new System.Drawing.Point(0, 13);
            this.m_ApplicationProcess.Name = "m_ApplicationProcess";
            this.m_ApplicationProcess.Size = new System.Drawing.Size(267, 21);
            this.m_ApplicationProcess.TabIndex = 9;
            this.m_ApplicationProcess.Text = "Arc Welding";
            this.m_ApplicationProcess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_grAwBlocking
            // 
            this.m_grAwBlocking.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grAwBlocking.Controls.Add(this.m_BlockAll);
            this.m_grAwBlocking.Controls.Add(this.m_BlockTracking);
            this.m_grAwBlocking.Controls.Add(this.m_BlockWeaving);
            this.m_grAwBlocking.Controls.Add(this.m_BlockWelding);
            this.m_grAwBlocking.Location = new System.Drawing.Point(3, 195);
            this.m_grAwBlocking.Name = "m_grAwBlocking";
            this.m_grAwBlocking.Size = new System.Drawing.Size(264, 114);
            this.m_grAwBlocking.TabIndex = 10;
            this.m_grAwBlocking.TabStop = false;
            this.m_grAwBlocking.Text = "Arc Welding Process Blocking";
            // 
            // m_BlockAll
            // 
            this.m_BlockAll.AutoSize = true;
            this.m_BlockAll.Location = new System.Drawing.Point(8, 88);
            this.m_BlockAll.Name = "m_BlockAll";
            this.m_BlockAll.Size = new System.Drawing.Size(146, 17);
            this.m_BlockAll.TabIndex = 3;
            this.m_BlockAll.Text = "Execute without  Process";
            this.m_BlockAll.UseVisualStyleBackColor = true;
            // 
            // m_BlockTracking
            // 
            this.m_BlockTracking.AutoSize = true;
            this.m_BlockTracking.Location = new System.Drawing.Point(8, 65);
            this.m_BlockTracking.Name = "m_BlockTracking";
            this.m_BlockTracking.Size = new System.Drawing.Size(98, 17);
            this.m_BlockTracking.TabIndex = 2;
            this.m_BlockTracking.Text = "Block Tracking";
            this.m_BlockTracking.UseVisualStyleBackColor = true;
            // 
            // m_BlockWeaving
            // 
            this.m_BlockWeaving.AutoSize = true;
            this.m_BlockWeaving.Location = new System.Drawing.Point(8, 42);
            this.m_BlockWeaving.Name = "m_BlockWeaving";
            this.m_BlockWeaving.Size = new System.Drawing.Size(99, 17);
            this.m_BlockWeaving.TabIndex = 1;
            this.m_BlockWeaving.Text = "Block Weaving";
            this.m_BlockWeaving.UseVisualStyleBackColor = true;
            // 
            // m_BlockWelding
            // 
            this.m_BlockWelding.AutoSize = true;
            this.m_BlockWelding.Location = new System.Drawing.Point(8, 19);
            this.m_BlockWelding.Name = "m_BlockWelding";
            this.m_BlockWelding.Size = new System.Drawing.Size(95, 17);
            this.m_BlockWelding.TabIndex = 0;
            this.m_BlockWelding.Text = "Block Welding";
            this.m_BlockWelding.UseVisualStyleBackColor = true;
            // 
            // ucTaskProperties
            // 
            this.Controls.Add(this.m_grAwBlocking);
            this.Controls.Add(this.m_ApplicationProcess);
            this.Controls.Add(this.m_lbApplicationProcess);
            this.Controls.Add(this.m_PathColor);
            this.Controls.Add(this.m_lbPathColor);
            this.Controls.Add(this.m_lbProcDataModule);
            this.Controls.Add(this.m_lbCalibrationModule);
            this.Controls.Add(this.m_ProcDataModule);
            this.Controls.Add(this.m_CalibrationModule);
            this.Controls.Add(this.m_MoveHomeProc);
            this.Controls.Add(this.m_lbMoveHomeProc);
            this.Name = "ucTaskProperties";
            this.Size = new System.Drawing.Size(270, 320);
            this.m_grAwBlocking.ResumeLayout(false);
            this.m_grAwBlocking.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Stacks the controls top to bottom using a running y. Each label sits directly above its
        /// control, with a 4 px gap after each control. With the designer heights of 13 and 21, the
        /// application label is at y 0, its box at 13, and the home label at 13 + 21 + 4 = 38.
        /// </summary>
        void BuildControls()
        {
            // Read text strings from resource file.
            m_lbApplicationProcess.Text = ResManager.GetString("TaskProperty_Application");
            m_lbMoveHomeProc.Text = ResManager.GetString("TaskProperty_DefaultMoveToHomeProcedure");
            m_lbCalibrationModule.Text = ResManager.GetString("TaskProperty_CalibrationDataModule");
            m_lbProcDataModule.Text = ResManager.GetString("TaskProperty_ProcessDataModule");
            m_lbPathColor.Text = ResManager.GetString("TaskProperty_DefaultPathColor");
            m_grAwBlocking.Text = ResManager.GetString("TaskProperty_ArcWeldingProcessBlocking");
            m_BlockAll.Text = ResManager.GetString("TaskProperty_ExecuteWithoutProcess");
            m_BlockTracking.Text = ResManager.GetString("TaskProperty_BlockTracking");
            m_BlockWeaving.Text = ResManager.GetString("TaskProperty_BlockWeaving");
            m_BlockWelding.Text = ResManager.GetString("TaskProperty_BlockWelding");

            // Stays false until ActivateControl has loaded a task.
            _ControlActivated = false;
            this.Size = new Size(270, 320);

            int x = 0;
            int y = 0;

            m_lbApplicationProcess.Location = new Point(x, y);
            y += m_lbApplicationProcess.Height;

            m_ApplicationProcess.Location = new Point(x, y);
            // Inputs take the full width of the control, which was fixed at 270 just above.
            m_ApplicationProcess.Width = this.Width;
            y += m_ApplicationProcess.Height + 4;

            m_lbMoveHomeProc.Location = new Point(x, y);
            y += m_lbMoveHomeProc.Height;
            m_MoveHomeProc.Location = new Point(x, y);
            m_MoveHomeProc.Width = this.Width;
            y += m_MoveHomeProc.Height + 4;

            m_lbCalibrationModule.Location = new Point(x, y);
            y += m_lbCalibrationModule.Height;
            m_CalibrationModule.Location = new Point(x, y);
            m_CalibrationModule.Width = this.Width;     
            y += m_CalibrationModule.Height + 4;

            m_lbProcDataModule.Location = new Point(x, y);
            y += m_lbProcDataModule.Height;
            m_ProcDataModule.Location = new Point(x, y);
            m_ProcDataModule.Width = this.Width; 
            y += m_ProcDataModule.Height + 4;

            m_PathColor.Location = new Point(x, y);
            // The label sits to the right of the 20 px swatch with an 8 px gap, and 2 px lower so
            // its text lines up with the swatch.
            m_lbPathColor.Location = new Point(m_PathColor.Width + 8, y + 2);
            y += m_PathColor.Height + 4;

            // Block Welding, Block Weaving, Block Tracking
            m_grAwBlocking.Location = new Point(x, y);
            m_grAwBlocking.Width = this.Width;

            // From here on, coordinates are relative to the group box, not to the user control.
            x = 4;
            y = 16;         // start just below the group border
            m_BlockWelding.Location = new Point(x, y);
            y += m_BlockWelding.Height + 4;
            m_BlockWeaving.Location = new Point(x, y);
            y += m_BlockWeaving.Height + 4;
            m_BlockTracking.Location = new Point(x, y);
            y += m_BlockTracking.Height + 4;
            m_BlockAll.Location = new Point(x, y);
            y += m_BlockAll.Height + 4;

            // Fits the group height to the last checkbox plus its gap. With four checkboxes 17 px
            // high, y runs 16, 37, 58, 79 and ends at 100.
            m_grAwBlocking.ClientSize = new Size(m_grAwBlocking.ClientSize.Width, y);
            this.Height = m_grAwBlocking.Top + m_grAwBlocking.Height + 4;
        }

        /// <summary>
        /// Loads a task into the controls. Layout is suspended, and _ControlActivated is false
        /// during the fill, so the selection changes made here do not enable Apply. The module and
        /// blocking handlers are subscribed only at the end, after the initial values are in place.
        /// </summary>
        public void ActivateControl(RsTask Task)
        {
            this.SuspendLayout();
            _ControlActivated = false;

            _lgTask = new LgTask(Task);

            // The process type decides whether the blocking group is shown and how tall the
            // control becomes.
            PpRobotProcess Process = _lgTask.GetPpRsTaskInfo.RobotProcess;
            m_ApplicationProcess.Text = Process.ToString();
            if (Process.Type == ProcessType.ARC_WELD)
            {
                _ArcWeldBlocking = MainClass.myVc.GetAwBlockingSetting(Task);

                m_BlockWelding.Checked = _ArcWeldBlocking.BlockWelding;
                m_BlockWeaving.Checked = _ArcWeldBlocking.BlockWeaving;
                m_BlockTracking.Checked = _ArcWeldBlocking.BlockTracking;
                // When BlockAll is set, the three individual boxes keep their stored checked
                // states but are disabled. m_BlockAll_CheckedChanged applies the same rule.
                if (_ArcWeldBlocking.BlockAll)
                {
                    m_BlockAll.Checked = true;
                    m_BlockWelding.Enabled = false;
                    m_BlockWeaving.Enabled = false;
                    m_BlockTracking.Enabled = false;
                }
                else
                {
                    m_BlockAll.Checked = false;
                    m_BlockWelding.Enabled = true;
                    m_BlockWeaving.Enabled = true;
                    m_BlockTracking.Enabled = true;
                }

                m_grAwBlocking.Visible = true;
                // leave some extra space at the bottom. 
                this.Height = m_grAwBlocking.Top + m_grAwBlocking.Height + 4;
            }
            else
            {
                // Null tells ApplySelections to skip blocking. The height ends just below the path
                // color swatch, which cuts off the hidden group.
                _ArcWeldBlocking = null;
                m_grAwBlocking.Visible = false;
                this.Height = m_PathColor.Top + m_PathColor.Height + 4;
            }

            // Index 0 is always the localized disabled entry, and only paths whose LgPath type is
            // ServiceCycle follow it. UseIndex stays 0 when no path name matches, for example when
            // the home path is empty, so the disabled entry is selected.
            string CurrentGoHomePath = _lgTask.GoHomePathName;
            // Fill HomePath combobox with all Procedures becoming ServiceCycle. 
            m_MoveHomeProc.Items.Clear();
            m_MoveHomeProc.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
            int UseIndex = 0;

            for (int i = 0; i < _lgTask.Task.PathProcedures.Count; i++)
            {
                LgPath lgPath = new LgPath(_lgTask.Task.PathProcedures[i]);
                if (lgPath.PathType == NodeBase.ENodeType.ServiceCycle)
                {
                    m_MoveHomeProc.Items.Add(lgPath.Path.Name);
                    if (lgPath.Path.Name == CurrentGoHomePath)
                    {
                        // If two service-cycle paths have the same name, the later one wins.
                        UseIndex = m_MoveHomeProc.Items.Count - 1;
                    }
                }
            }
            // This raises the designer-wired handler, but _ControlActivated is still false, so
            // Apply is not enabled.
            m_MoveHomeProc.SelectedIndex = UseIndex; 

            LgController lgController = new LgController((RsIrc5Controller)Task.Parent);

            PpModuleInfoList ModuleList = MainClass.myVc.GetModuleList(Task);

            // An empty stored name falls back to the global default. The name is added to the
            // module list if it is missing, so a module not yet loaded remains a candidate for
            // selection.
            string CalibModule = _lgTask.VcCalibDataModuleName;
            if (CalibModule == string.Empty)
            {
                CalibModule = AppSettings.Global.VcSettings.DefaultCalibDataModuleName;
            }
            if (!ModuleList.Contains(CalibModule))
            {   // If the calibration module is not loaded (there are no calibration data in the path)
                ModuleList.Add(new ppModuleInfo(CalibModule, false, true));
            }

            string ProcessModule = _lgTask.VcProcDataModuleName;
            if (ProcessModule == string.Empty)
            {
                ProcessModule = AppSettings.Global.VcSettings.DefaultProcDataModuleName;
            }
            if (!ModuleList.Contains(ProcessModule))
            {   // If the process module is not loaded (there are no process data in the path)
                ModuleList.Add(new ppModuleInfo(ProcessModule, false, true));
            }

            // Sorting before the fill gives both combos the same order.
            ModuleList.Sort();
            ModuleList.ShowModuleType = true;

            m_CalibrationModule.Items.Clear();
            m_ProcDataModule.Items.Clear();

            int CalibIndex = 0;
            int ModulIndex = 0;

            // Both combos receive the same open modules. Their selected indexes are tracked
            // separately because each looks for a different name, and each falls back to 0 when
            // nothing matches.
            if (ModuleList.Count > 0)
            {
                for (int i = 0; i < ModuleList.Count; i++)
                {
                    if (ModuleList[i].IsOpen)
                    {
                        m_CalibrationModule.Items.Add(ModuleList[i]);
                        // Matches against the name chosen above, so when the task has no module
                        // name the default module is selected.
                        if (ModuleList[i].Name == CalibModule)
                        {
                            CalibIndex = m_CalibrationModule.Items.Count - 1;
                        }

                        m_ProcDataModule.Items.Add(ModuleList[i]);
                        if (ModuleList[i].Name == ProcessModule)
                        {
                            ModulIndex = m_ProcDataModule.Items.Count - 1;
                        }
                    }
                }
            }
            // Setting SelectedIndex to 0 on an empty ComboBox throws ArgumentOutOfRangeException,
            // hence the guard.
            if (m_CalibrationModule.Items.Count > 0)
            {
                m_CalibrationModule.SelectedIndex = CalibIndex;
            }
            if (m_ProcDataModule.Items.Count > 0)
            {
                m_ProcDataModule.SelectedIndex = ModulIndex;
            }
            m_PathColor.BackColor = _lgTask.PathColor;

            // These handlers are attached only now, so the selections and check states set above
            // never trigger them.
            m_CalibrationModule.SelectedIndexChanged += new System.EventHandler(this.m_CalibrationModule_SelectedIndexChanged);
            m_ProcDataModule.SelectedIndexChanged += new System.EventHandler(this.m_ProcDataModule_SelectedIndexChanged);

            m_BlockWelding.CheckedChanged += new System.EventHandler(this.m_Block_CheckedChanged);
            m_BlockWeaving.CheckedChanged += new System.EventHandler(this.m_Block_CheckedChanged);
            m_BlockTracking.CheckedChanged += new System.EventHandler(this.m_Block_CheckedChanged);
            m_BlockAll.CheckedChanged += new System.EventHandler(this.m_BlockAll_CheckedChanged);

            _ControlActivated = true;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Enables Apply and locks or unlocks the individual flags. Their checked states are left
        /// untouched, so they take effect again when BlockAll is cleared.
        /// </summary>
        private void m_BlockAll_CheckedChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                pvSendEnableApply();

                if (m_BlockAll.Checked)
                {
                    m_BlockWelding.Enabled = false;
                    m_BlockWeaving.Enabled = false;
                    m_BlockTracking.Enabled = false;
                }
                else
                {
                    m_BlockWelding.Enabled = true;
                    m_BlockWeaving.Enabled = true;
                    m_BlockTracking.Enabled = true;
                }
            }

        }

        /// <summary>
        /// Shared by the welding, weaving and tracking checkboxes; it only requests that Apply be
        /// enabled.
        /// </summary>
        private void m_Block_CheckedChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                pvSendEnableApply();
            }
        }

        /// <summary>
        /// Releases the task. ApplySelections must not be called again until ActivateControl runs.
        /// </summary>
        public override void DeactivateControl()
        {
            _lgTask = null;
            base.DeactivateControl();
        }

        /// <summary>
        /// Writes the controls back to the task. The home path becomes empty when the disabled
        /// entry is chosen. For the module combos, the selected ppModuleInfo supplies the name, and
        /// a combo with no items leaves the stored name unchanged.
        /// </summary>
        public void ApplySelections() 
        { 
            if (m_MoveHomeProc.Text == ResManager.GetString("FUNCTION_DISABLED")) 
            {
                _lgTask.GoHomePathName = string.Empty; 
            }
            else 
            {
                _lgTask.GoHomePathName = m_MoveHomeProc.Text; 
            }

            if (m_CalibrationModule.Text == ResManager.GetString("FUNCTION_DISABLED")) 
            {
                _lgTask.VcCalibDataModuleName = string.Empty; 
            }
            else 
                if (m_CalibrationModule.Items.Count > 0) 
                {
                    ppModuleInfo Item = (ppModuleInfo)m_CalibrationModule.SelectedItem;
                    _lgTask.VcCalibDataModuleName = Item.Name; 
                }

            // Runs after VcCalibDataModuleName has been assigned, whether or not the name changed.
            _lgTask.UpdateModuleNameForAllCalibData(); 

            if (m_ProcDataModule.Text == ResManager.GetString("FUNCTION_DISABLED")) 
            { 
                _lgTask.VcProcDataModuleName = string.Empty; 
            }
            else 
                if (m_ProcDataModule.Items.Count > 0)
                {
                    ppModuleInfo Item = (ppModuleInfo)m_ProcDataModule.SelectedItem;
                    _lgTask.VcProcDataModuleName = Item.Name; 
                }
            // The color is written and logged only when it differs from the task's current color.
            if (m_PathColor.BackColor != _lgTask.PathColor)
            {
                _lgTask.PathColor = m_PathColor.BackColor;
                MainClass.OutputLog(_lgTask.Task.Name, "New color: " + m_PathColor.BackColor.ToString());
            }

            if (_ArcWeldBlocking != null)
            {
                // The block settings could have been changed !

                PpArcWeldBlocking NewSettings = new PpArcWeldBlocking();
                NewSettings.BlockWelding = m_BlockWelding.Checked;
                NewSettings.BlockWeaving = m_BlockWeaving.Checked;
                NewSettings.BlockTracking = m_BlockTracking.Checked;
                NewSettings.BlockAll = m_BlockAll.Checked;
                // The setting is sent only when some flag differs from what was last read or
                // written.
                if (!_ArcWeldBlocking.IsEqual(NewSettings))
                {
                    MainClass.myVc.SetAwBlockingSetting(_lgTask.Task, NewSettings);
                    // The sent flags become the new baseline, so pressing Apply again without
                    // changes sends nothing.
                    _ArcWeldBlocking = NewSettings;
                }

            }
        }

        /// <summary>
        /// Every change handler goes through this method. It only ever enables Apply and never
        /// disables it.
        /// </summary>
        private void pvSendEnableApply()
        {
            SendApplyEnabled(true); 
        }

        private void m_MoveHomeProc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                pvSendEnableApply();
            }
        }

        private void m_ProcDataModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                pvSendEnableApply();
            }
        }

        private void m_CalibrationModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                pvSendEnableApply();
            }
        }

        /// <summary>
        /// Opens the color picker only after activation. Each time, it seeds the first five custom
        /// color slots with fixed values and starts the dialog at the swatch's current color. On OK
        /// only the swatch changes; the task color is updated later in ApplySelections.
        /// </summary>
        private void m_PathColor_Click(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                // The CustomColors property returns a copy, so the edited array has to be assigned
                // back before the dialog sees it.
                int[] CustomColors = m_ColorDialog.CustomColors;
                CustomColors[0] = 16776960;
                CustomColors[1] = 11788021;
                CustomColors[2] = 65535;
                CustomColors[3] = 9498256;
                CustomColors[4] = 15631086;
                m_ColorDialog.CustomColors = CustomColors;

                m_ColorDialog.Color = m_PathColor.BackColor;
                m_ColorDialog.FullOpen = true;
                if (m_ColorDialog.ShowDialog() == DialogResult.OK)
                {
                    int[] CustomColors1 = m_ColorDialog.CustomColors;
                    m_PathColor.BackColor = m_ColorDialog.Color;
                    // Logs the first two custom color slots as the dialog returned them.
                    MainClass.OutputLog(CustomColors1[0].ToString() + "   " + CustomColors1[1].ToString());
                    pvSendEnableApply();
                }
            }
        }
    }
}
