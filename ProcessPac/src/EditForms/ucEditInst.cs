/*
 * Edits one selected path instruction: a drop-down shows its process or instruction template, and
 * a panel holds one editor and one caption label per instruction argument. ActivateControl reads
 * the active path item and loads argument data through the move or action wrappers. When needed it
 * first refreshes the instruction from its updated template, then fills and lays out the panel.
 * Combo handlers copy edits into InstructionArgumentDatas and set Action; m_Apply_Click validates,
 * and OnFinished applies the action to the path. The shared _blockEventFlag silences handlers
 * during rebuilds, and panel children keep a fixed order: editors, then labels, then '...'
 * buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;

using ProcessPac.CreateForms;
using ProcessPac.EditForms;
using ProcessPac.GenericData;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.TreeViewNodeData;
using ProcessPac.Common;

namespace ProcessPac.EditForms
{
    /// <summary>
    /// User control to edit instructions.
    /// </summary>
    public class ucEditInst : CommonUCInterface
    {
        #region Enum eAction

        /// <summary>
        /// Defines the possible actions for user modification.
        /// </summary>
        public enum eAction : int
        {
            /// <summary>
            /// Values stored in the public int Action field. ChangePpProcess re-applies a Process
            /// template to the whole process section around the active item. ChangeRsProcess swaps
            /// the instruction template of the active instruction only. ModifyInstrArguments writes
            /// back the arguments flagged Modified. OnFinished switches on these values and does
            /// nothing for NoAction.
            /// </summary>
            NoAction = 0,
            ChangePpProcess = 1,
            ChangeRsProcess = 2,
            ModifyInstrArguments = 3
        }

        #endregion // Enum eAction

        #region Data

        /// <summary>
        /// Pending edit as an eAction value. ActivateControl resets it to NoAction, and the
        /// template combo handler and the argument combo handlers overwrite it. The last kind of
        /// edit made before Apply therefore decides what OnFinished does.
        /// </summary>
        public int Action;

        private System.Windows.Forms.ComboBox m_ActiveProcess;
        private System.Windows.Forms.Label m_lbActiveProcess;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_Apply;
        private System.Windows.Forms.Panel m_InstArgs;
        private System.Windows.Forms.Label m_lbInstArgs;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Instruction type of the active item; ActivateControl compares it with
        /// LgTarget.e_InstructionType.ProcStart to decide whether the Process can be changed from
        /// this item or only shown.
        /// </summary>
        private int _InstructionType;
        /// <summary>
        /// Controller and task indexes of the active view; FillArgumentList and
        /// cb_SelectedIndexChanged use them to look up the RsTask in the active station's
        /// controller list.
        /// </summary>
        private int _ControllerIndex;
        private int _TaskIndex;
        private int _PathViewListIndex;
        /// <summary>
        /// Data of the active view, used to build LgTask wrappers for data lookups, validation,
        /// feature id resolution and suggested variable names.
        /// </summary>
        private PpRsData _RsData;
        /// <summary>
        /// Row height of every argument editor, label and '...' button. BuildControls replaces the
        /// initial 20 with the measured height of the template combo box.
        /// </summary>
        private int _ControlHeight = 20;
        /// <summary>
        /// Width passed to FormEditGenericdata. After each confirmed edit it takes the dialog's
        /// final width, so the next edit dialog reopens at the size the user left it.
        /// </summary>
        private int _widthGenDataPropertiesForm = 1000;
        private Label m_lbTop;

        /// <summary>
        /// Definition objects kept parallel to m_ActiveProcess items, so entry i describes item i.
        /// The list is non-empty only when the combo shows instruction templates, and the selection
        /// handler uses that to tell ChangeRsProcess from ChangePpProcess.
        /// </summary>
        private ArrayList _RsProcesses;
        /// <summary>
        /// Name of the path procedure being edited. It is left out of the setup-cycle and
        /// service-procedure lists, so a procedure isn't offered as a reference to itself.
        /// </summary>
        private string _PresentPathName = "";

        /// <summary>
        /// m_ToolTip carries the argument label and '...' button tips and is cleared on every panel
        /// rebuild. m_ToolTipProcess carries the process description shown on the template combo or
        /// on its read-only label.
        /// </summary>
        private ToolTip m_ToolTip;
        private ToolTip m_ToolTipProcess;
        /// <summary>
        /// Index of the template preselected on activation, or -1 when none is. Choosing any other
        /// index enables Apply; choosing this one again disables it.
        /// </summary>
        private int _currentProcessTemplateIndex = -1;

        /// <summary>
        /// In this array, the modified instruction argument data are also stored,
        /// but note that these are NOT required to write back to the controller, as that is
        /// done in each argument field individually.
        /// </summary>
        public PpInstructionArgumentData[] InstructionArgumentDatas;
        private Button m_ShowProcInfo;
        /// <summary>
        /// Wrapper of the active instruction when it is a move instruction, otherwise null. The
        /// RefVectX/RefVectZ create and modify paths read and update its move instruction.
        /// </summary>
        private LgMoveInstruction _lgMvInst;

        #endregion // Data

        #region Constructor and Dispose

        /// <summary>
        /// Sets the control type and header text, creates the designer controls, then lets
        /// BuildControls lay them out. BuildControls leaves _blockEventFlag set, so the handlers
        /// stay silent until the first ActivateControl has finished.
        /// </summary>
        public ucEditInst()
        {
            this.UserControlType = eUserControlType.EditInstruction;
            UserControlHeader = ResManager.GetString("PathView_Edit") + " " + ResManager.GetString("PathView_Edit_Instruction");

            InitializeComponent();

            // Dynamically build and/or change control properties on the form.
            this.BuildControls();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion // Constructor and Dispose

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_ActiveProcess = new System.Windows.Forms.ComboBox();
            this.m_lbActiveProcess = new System.Windows.Forms.Label();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_Apply = new System.Windows.Forms.Button();
            this.m_InstArgs = new System.Windows.Forms.Panel();
            this.m_lbInstArgs = new System.Windows.Forms.Label();
            this.m_lbTop = new System.Windows.Forms.Label();
            this.m_ToolTip = new System.Windows.Forms.ToolTip( this.components );
            this.m_ToolTipProcess = new System.Windows.Forms.ToolTip( this.components );
            this.m_ShowProcInfo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_ActiveProcess
            // 
            this.m_ActiveProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ActiveProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ActiveProcess.Location = new System.Drawing.Point( 8, 32 );
            this.m_ActiveProcess.Name = "m_ActiveProcess";
            this.m_ActiveProcess.Size = new System.Drawing.Size( 319, 24 );
            this.m_ActiveProcess.TabIndex = 0;
            this.m_ActiveProcess.SelectedIndexChanged += new System.EventHandler( this.m_ActiveProcess_SelectedIndexChanged );
            // 
            // m_lbActiveProcess
            // 
            this.m_lbActiveProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbActiveProcess.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lbActiveProcess.Location = new System.Drawing.Point( 8, 7 );
            this.m_lbActiveProcess.Name = "m_lbActiveProcess";
            this.m_lbActiveProcess.Size = new System.Drawing.Size( 124, 16 );
            this.m_lbActiveProcess.TabIndex = 1;
            this.m_lbActiveProcess.Text = "Process template";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.Location = new System.Drawing.Point( 299, 267 );
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size( 59, 25 );
            this.m_Cancel.TabIndex = 3;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_Apply
            // 
            this.m_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Apply.Location = new System.Drawing.Point( 234, 267 );
            this.m_Apply.Name = "m_Apply";
            this.m_Apply.Size = new System.Drawing.Size( 59, 25 );
            this.m_Apply.TabIndex = 4;
            this.m_Apply.Text = "Apply";
            // 
            // m_InstArgs
            // 
            this.m_InstArgs.Anchor = ( ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) ) );
            this.m_InstArgs.AutoScroll = true;
            this.m_InstArgs.Location = new System.Drawing.Point( 8, 88 );
            this.m_InstArgs.Name = "m_InstArgs";
            this.m_InstArgs.Size = new System.Drawing.Size(354, 173 );
            this.m_InstArgs.TabIndex = 5;
            // 
            // m_lbInstArgs
            // 
            this.m_lbInstArgs.AutoSize = true;
            this.m_lbInstArgs.Location = new System.Drawing.Point( 8, 64 );
            this.m_lbInstArgs.Name = "m_lbInstArgs";
            this.m_lbInstArgs.Size = new System.Drawing.Size( 76, 17 );
            this.m_lbInstArgs.TabIndex = 6;
            this.m_lbInstArgs.Text = "Arguments";
            this.m_lbInstArgs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lbTop
            // 
            this.m_lbTop.AutoSize = true;
            this.m_lbTop.Location = new System.Drawing.Point( 16, 8 );
            this.m_lbTop.Name = "m_lbTop";
            this.m_lbTop.Size = new System.Drawing.Size( 0, 17 );
            this.m_lbTop.TabIndex = 7;
            // 
            // m_ToolTipProcess
            // 
            this.m_ToolTipProcess.AutoPopDelay = 120000;
            this.m_ToolTipProcess.InitialDelay = 500;
            this.m_ToolTipProcess.ReshowDelay = 100;
            // 
            // m_ShowProcInfo
            // 
            this.m_ShowProcInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ShowProcInfo.Location = new System.Drawing.Point(335, 32);
            this.m_ShowProcInfo.Name = "m_ShowProcInfo";
            this.m_ShowProcInfo.Size = new System.Drawing.Size(27, 21);
            this.m_ShowProcInfo.TabIndex = 8;
            this.m_ShowProcInfo.Text = "i";
            this.m_ShowProcInfo.UseVisualStyleBackColor = true;
            this.m_ShowProcInfo.Click += new System.EventHandler(this.m_ShowProcInfo_Click);
            // 
            // ucEditInst
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size( 2, 2 );
            this.AutoScrollMinSize = new System.Drawing.Size( 200, 300 );
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add( this.m_ShowProcInfo );
            this.Controls.Add( this.m_lbTop );
            this.Controls.Add( this.m_lbInstArgs );
            this.Controls.Add( this.m_lbActiveProcess );
            this.Controls.Add( this.m_InstArgs );
            this.Controls.Add( this.m_Apply );
            this.Controls.Add( this.m_Cancel );
            this.Controls.Add( this.m_ActiveProcess );
            this.Name = "ucEditInst";
            this.Size = new System.Drawing.Size(369, 305);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion // Designer generated code

        #region Visualisation

        /// <summary>
        /// Build or re-position controls for the edit instruction tool.
        /// </summary>
        private void BuildControls()
        {
            // Set here and not cleared: the layout changes below would otherwise raise
            // SelectedIndexChanged and Layout handlers before any instruction data exists.
            // ActivateControl clears it once the panel is built.
            this._blockEventFlag = true;

            this.SuspendLayout();
            int Left = 4;
            int Top = 8;

            // Positions the info button first; its final location is set again below, once the
            // combo width is known.
            InterfaceHelper.DefineButton(this, this.m_ShowProcInfo, 16, -1); // Top Right
            m_ShowProcInfo.Text = "i";

            this.m_lbTop.Location = new Point(Left, Top);
            this.m_lbTop.Text = ResManager.GetString("BROWSER_PROCESS_TEMPLATES");
            Top = m_lbTop.Top + m_lbTop.Height;

            this.m_ActiveProcess.Location = new Point(Left, Top);
            // The combo fills the client width minus equal margins on both sides and the info
            // button, which sits 1 pixel to its right. Example: client width 369, left 4 and
            // button width 27 give 369 - 8 - 27 = 334.
            this.m_ActiveProcess.Width = this.ClientSize.Width - (2 * this.m_ActiveProcess.Left) - m_ShowProcInfo.Width;
            m_ShowProcInfo.Location = new Point(m_ActiveProcess.Left + m_ActiveProcess.Width + 1, m_ActiveProcess.Top);
            m_ShowProcInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Argument rows take the combo's real height, so they match the font-dependent height
            // rather than the 20-pixel default.
            _ControlHeight = this.m_ActiveProcess.Height;
            // The read-only process label takes the combo's exact place and size; ActivateControl
            // makes one or the other visible in that spot.
            this.m_lbActiveProcess.Location = this.m_ActiveProcess.Location;
            this.m_lbActiveProcess.Size = this.m_ActiveProcess.Size;
            this.m_lbActiveProcess.Visible = false;
            this.m_lbActiveProcess.TextAlign = ContentAlignment.MiddleLeft;
            Top = m_ActiveProcess.Top + m_ActiveProcess.Height + 4;

            this.m_lbInstArgs.Location = new Point(Left, Top);
            Top = m_lbInstArgs.Top + m_lbInstArgs.Height;

            this.m_InstArgs.Location = new Point(Left, Top);
            // The panel gets the height left between its top and the buttons: total height minus
            // the panel top, a 4-pixel gap, the Cancel height and the helper's bottom border.
            this.m_InstArgs.Size  = new Size(this.ClientSize.Width - (2 * m_InstArgs.Left),
                                             this.Height - m_InstArgs.Top - 4 - this.m_Cancel.Height - InterfaceHelper.BottomBorder);

            this.m_Cancel.Location = new Point(this.ClientSize.Width - this.m_Cancel.Width - 12, this.m_InstArgs.Bottom + 4);
            this.m_Apply.Location = new Point(this.m_Cancel.Left - this.m_Apply.Width - 4, this.m_Cancel.Top);

            // The client area is resized to end just below the buttons plus the bottom border.
            this.ClientSize = new Size(this.ClientSize.Width, this.m_Cancel.Bottom + InterfaceHelper.BottomBorder);

            // Anchor controls to borders
            m_InstArgs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The panel's Layout event re-runs pvLayoutArgControls without creating buttons, so
            // argument rows follow width changes. The handler does nothing while _blockEventFlag
            // is set.
            m_InstArgs.Layout += new LayoutEventHandler(this.m_InstArgs_Layout);
            InterfaceHelper.DefineButton(this, this.m_Cancel, 4, -1); // Bottom Right
            InterfaceHelper.DefineButton(this, this.m_Apply, 512, -1);

            this.ResumeLayout(true);
            // The list is created only here and cleared on every activation, so it must exist
            // before ActivateControl runs.
            _RsProcesses = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Exposes the Apply state that the handlers set, for example from
        /// InstructionArgumentsComplete.
        /// </summary>
        public bool IsApplyEnabled
        {
            get { return m_Apply.Enabled; }
        }
        #endregion Visualisation

        #region Public Functions

        /// <summary>
        /// Loads the active path item of View into the control. Range selections, missing or
        /// invalid items and path dividers deactivate the control instead. Otherwise it clears
        /// earlier state and reads argument data for the instruction. It then fills the template
        /// combo according to the item kind, builds the argument panel, and lays it out with Init
        /// true so the '...' buttons are created.
        /// </summary>
        public override void ActivateControl(ItemListView View)
        {
            base.ActivateControl(View);

            PathItem item = View.ActivePathItem;
            if (View.RangeSelected || item == null || !item.IsValid || item.ItemType == (int)PathItem.eType.PathDivider)
            {
                DeactivateControl();
                return;
            }

            // Silences the combo and layout handlers while items and SelectedIndex values are set
            // in code; the flag is cleared at the end, after the panel is filled.
            this._blockEventFlag = true;
            bool IsRobot = true;

            // Clear
            _RsProcesses.Clear();
            // Every activation starts with no pending action and Apply disabled, so opening an
            // instruction alone doesn't change the path.
            this.Action = (int)eAction.NoAction;

            this.SuspendLayout();
            m_InstArgs.SuspendLayout();

            m_Apply.Enabled = false;
            m_InstArgs.Enabled = true;
            m_ActiveProcess.Enabled = true;
            m_lbTop.Visible = false;
            m_ActiveProcess.Visible = false;
            m_lbActiveProcess.Visible = false;
            // Stays -1 unless a template is preselected at index 0 below.
            _currentProcessTemplateIndex = -1;

            // Member variables
            this._ControllerIndex = View.ControllerIndex;
            this._TaskIndex = View.TaskIndex;
            this._PathViewListIndex = View.PathViewListIndex;
            this._RsData = View.RsData;
            this._InstructionType = item.InstructionType;

            // Path in selected task
            RsPathProcedure path = item.PathProcedure;
            this._PresentPathName = path.Name;
            // The task's mechanism sets IsRobot. Only the joint-target branch passes it on to
            // pvAddRsInstructionTemplates; the robtarget branches pass true.
            RsTask Task = (RsTask)path.Parent;
            if (Task.Mechanism.MechanismType == MechanismType.Robot)
                IsRobot = true;
            else
                IsRobot = false;

            // Update Screen
            this.m_ActiveProcess.Items.Clear();
            m_InstArgs.Controls.Clear();

            // Items marked PriorPath are shown read-only: the template combo and the argument
            // panel are both disabled.
            if (item.PriorPath)
            {
                this.m_ActiveProcess.Enabled = false;
                this.m_InstArgs.Enabled = false;
            }
            else
            {
                this.m_ActiveProcess.Enabled = true;
                this.m_InstArgs.Enabled = true;
            }

            // Obtain instruction argument data from the selected instruction
            InstructionArgumentDatas = null;
            // The instruction is read by the item's InstructionIndex in its own path procedure.
            // Move instructions go through LgMoveInstruction; anything else is cast to
            // RsActionInstruction.
            RsInstruction Instruction = path.Instructions[View.ActivePathItem.InstructionIndex];
            if (Instruction is RsMoveInstruction)
            {
                LgMoveInstruction mvInst = new LgMoveInstruction((RsMoveInstruction)Instruction);
                _lgMvInst = mvInst;

                InstructionArgumentDatas = mvInst.GetPpInstructionArgumentDatas();
                // A null result means the arguments couldn't be read from the current instruction.
                // The code then asks for a copy built from the updated template. If one is
                // produced, it puts the copy into the path and reads the arguments again from the
                // instruction at the item's index.
                if (InstructionArgumentDatas == null)
                {
                    RsMoveInstruction newMvInst = mvInst.GetCopyBasedOnUpdatedTemplate();
                    if (newMvInst != null)
                    {
                        // Replace the undated instruction in RS
                        UndoEventData = new PathViewEventData(0, View.TaskName + " " + View.ActivePathItem.ItemNameWithID + " Instruction template updated");
                        // The undo event is sent twice, with Action 0 before the path changes and
                        // Action 1 after, bracketing the insert and remove. Every data change in
                        // this control uses the same two-stage pattern.
                        SendUndoHandler(); // Undo starts at the first stage of the updating.
                        path.Instructions.Add(newMvInst, Instruction);
                        RsInstruction OldInstruction = path.Instructions[View.ActivePathItem.InstructionIndex];
                        path.Instructions.Remove(OldInstruction);

                        // Update Path items
                        View.ActivePathItem.UpdateMotionItem();

                        // Updated the Instruction Arg Datas
                        Instruction = path.Instructions[View.ActivePathItem.InstructionIndex];
                        mvInst = new LgMoveInstruction((RsMoveInstruction)Instruction);

                        InstructionArgumentDatas = mvInst.GetPpInstructionArgumentDatas();
                        UndoEventData.Action = 1;
                        SendUndoHandler(); // Undo at the second stage of the updating.
                        if (InstructionArgumentDatas == null)
                            new UserMessage(this.Text, mvInst.ErrorMessage);
                    }
                    else
                    {
                        // No updated copy could be made, so the user gets the wrapper's error
                        // message. InstructionArgumentDatas stays null, which leaves the argument
                        // panel empty and makes InstructionArgumentsComplete return false.
                        new UserMessage(this.Text, mvInst.ErrorMessage);
                    }
                }
            }
            else
            {
                // Non-move instructions have no move wrapper; with _lgMvInst null, the
                // RefVectX/RefVectZ expression prefill in cb_SelectedIndexChanged is skipped.
                this._lgMvInst = null;
                LgActionInstruction actInst = new LgActionInstruction((RsActionInstruction)Instruction);
                InstructionArgumentDatas = actInst.GetPpInstructionArgumentDatas();
                if (InstructionArgumentDatas == null)
                {
                    // Same update-from-template sequence as for move instructions, refreshing the
                    // item with UpdateActionItem instead.
                    RsActionInstruction newActInst = actInst.GetCopyBasedOnUpdatedTemplate();
                    if (newActInst != null)
                    {
                        // Replace the undated instruction in RS
                        UndoEventData = new PathViewEventData(0, View.TaskName + " " + View.ActivePathItem.ItemNameWithID + " Instruction template updated");
                        SendUndoHandler(); // Undo starts at the first stage of the updating.
                        path.Instructions.Add(newActInst, Instruction);
                        RsInstruction OldInstruction = path.Instructions[View.ActivePathItem.InstructionIndex];
                        path.Instructions.Remove(OldInstruction);

                        // Update Path items
                        View.ActivePathItem.UpdateActionItem();

                        // Updated the Instruction Arg Datas
                        Instruction = path.Instructions[View.ActivePathItem.InstructionIndex];
                        actInst = new LgActionInstruction((RsActionInstruction)Instruction);

                        InstructionArgumentDatas = actInst.GetPpInstructionArgumentDatas();
                        UndoEventData.Action = 1;
                        SendUndoHandler(); // Undo at the second stage of the updating.
                        if (InstructionArgumentDatas == null)
                            new UserMessage(this.Text, actInst.ErrorMessage);
                    }
                    else
                    {
                        new UserMessage(this.Text, actInst.ErrorMessage);
                    }
                }
            }

            // Process tips and the info button are reset. Only the ProcStart branch below shows
            // the button again, because only there are the combo items Process objects that
            // m_ShowProcInfo_Click can cast.
            m_ToolTipProcess.RemoveAll();
            m_ShowProcInfo.Visible = false;

            // Three kinds of items get a template combo: approach, depart or process-section
            // motions, other items with a robtarget, and items with a joint target. Any other item
            // shows only the argument panel.
            if( item.IsMotionInst && ( item.IsApproachOrDepart || item.IsProcessSection ) )
            {
                this.m_lbTop.Visible = true;
                LgMoveInstruction mvInst = new LgMoveInstruction((RsMoveInstruction)Instruction);

                Process Process = mvInst.PpProcess();
                if( Process != null )
                {
                    // Only the process start item can change the Process. It gets the current
                    // Process at index 0, followed by the other browser templates. Other items of
                    // the section show the Process name in the read-only label.
                    if (_InstructionType == (int)LgTarget.e_InstructionType.ProcStart)
                    {
                        m_ActiveProcess.Items.Add(Process);
                        m_ActiveProcess.SelectedIndex = 0;
                        _currentProcessTemplateIndex = 0;
                        AddProcessTemplates(View);
                        m_ActiveProcess.Visible = true;
                        m_ToolTipProcess.SetToolTip(m_ActiveProcess, Process.ToolTipText);
                        m_ShowProcInfo.Visible = true;
                    }
                    else
                    {
                        m_lbActiveProcess.Text = Process.ToString();
                        m_lbActiveProcess.Visible = true;
                        m_ToolTipProcess.SetToolTip(m_lbActiveProcess, Process.ToolTipText);
                    }
                }
                else
                {
                    // Without a Process, the move's own instruction template is shown alone at
                    // index 0, with its Definition in _RsProcesses[0]. When even that is missing,
                    // all matching task templates are listed with nothing preselected.
                    Definition defn = mvInst.GetPpMoveInstDefinition();	// Assume instructions are moves

                    if( defn != null)
                    {
                        m_ActiveProcess.Items.Add(defn.FullName);
                        m_ActiveProcess.SelectedIndex = 0;
						_RsProcesses.Add(defn);
                    }
                    else
                    {
                        // A point count of -1 accepts templates with any point count.
                        this.pvAddRsInstructionTemplates(Task, mvInst.MotionType, true, false, true, -1);
                    }
                    m_lbTop.Visible = true;
                    m_ActiveProcess.Visible = true;
                }
            }
            else if( item.HasTarget )
            {
                // Same template handling for robtarget items, except that
                // _currentProcessTemplateIndex becomes 0 when a Definition exists, so reselecting
                // it disables Apply again.
                LgMoveInstruction mvInst = new LgMoveInstruction((RsMoveInstruction)Instruction);
                Definition defn = mvInst.GetPpMoveInstDefinition();	// Assume instructions are moves

                if( defn != null)
                {
                    m_ActiveProcess.Items.Add(defn.FullName);
                    m_ActiveProcess.SelectedIndex = 0;
                    _currentProcessTemplateIndex = 0;
					_RsProcesses.Add(defn);
                }
                else
                {
                    this.pvAddRsInstructionTemplates(Task, mvInst.MotionType, true, false, true, -1);
                }
                m_lbTop.Visible = true;
                m_ActiveProcess.Visible = true;
            }
            else if( item.HasJointTarget )
            {
                LgMoveInstruction mvInst = new LgMoveInstruction((RsMoveInstruction)Instruction);
                Definition defn = mvInst.GetPpMoveInstDefinition();	// Assume instructions are moves

                if( defn != null)
                {
                    m_ActiveProcess.Items.Add(defn.FullName);
                    m_ActiveProcess.SelectedIndex = 0;
                    _currentProcessTemplateIndex = 0;
					_RsProcesses.Add(defn);
                }
                else
                {
                    // Joint-target items ask for templates that need a joint target rather than a
                    // robtarget, and they pass the mechanism's IsRobot flag.
                    this.pvAddRsInstructionTemplates(Task, mvInst.MotionType, false, true, IsRobot, -1);
                }
                m_lbTop.Visible = true;
                m_ActiveProcess.Visible = true;
            }

            // The argument heading shows the instruction name;
            // ValidateInstructionArgumentDataCurrentValue later reads this text to choose the cut
            // checks.
            this.m_lbInstArgs.Text = Instruction.Name;
            this.m_lbInstArgs.Visible = true;
            // Fill must come before layout. pvLayoutArgControls expects editors at indexes 0..n-1
            // and labels at n..2n-1, and with Init true it appends one '...' button per eligible
            // row.
            this.pvFillInstArgumentPanel(m_InstArgs);
            this.pvLayoutArgControls(true);

            if( View.RangeSelected )
                this.DisableControls();

            this.ResumeLayout();
            // The flag is cleared before the panel's ResumeLayout(true). The layout pass that call
            // performs therefore runs m_InstArgs_Layout and positions the rows again with Init
            // false.
            this._blockEventFlag = false;
            m_InstArgs.ResumeLayout(true);
        }

        /// <summary>
        /// Deactivation leaves the old contents on screen but disables Apply, the argument panel
        /// and the template combo.
        /// </summary>
        public override void DeactivateControl()
        {
            base.DeactivateControl();
            this.DisableControls();
        }

        private void DisableControls()
        {
            this.m_Apply.Enabled = false;
            this.m_InstArgs.Enabled = false;
            this.m_ActiveProcess.Enabled = false;
        }

        /// <summary>
        /// Fill one or more controls with available programming information
        /// </summary>
        /// <param name="ArgList">A panel containing zero or more controls.</param>
        private void pvFillInstArgumentPanel(Panel ArgList)
        {
            // Tips of old labels and buttons are cleared together with the controls. A null
            // argument array leaves the panel empty.
            m_ToolTip.RemoveAll();

            // Remove all controls from the screen
            ArgList.Controls.Clear();

            if (this.InstructionArgumentDatas == null)
                return;

            for (int Argument = 0; Argument < this.InstructionArgumentDatas.Length; Argument++)
            {
                PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[Argument];
                // Switch arguments become a fixed two-item list: index 0 is disabled and index 1
                // is enabled. Value is overwritten with that index as text, 0 or 1, which is the
                // form UpdateInstructionArgumentDatas compares against.
                if (ArgumentData.DataType == "switch")
                {
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    ArgList.Controls.Add(cb);

                    cb.Items.Add(ResManager.GetString("FUNCTION_DISABLED"));
                    cb.Items.Add(ResManager.GetString("FUNCTION_ENABLED"));
                    if (ArgumentData.Enabled)
                        cb.SelectedIndex = 1;
                    else
                        cb.SelectedIndex = 0;
                    ArgumentData.Value = cb.SelectedIndex.ToString();

                    ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(Argument, cb.SelectedIndex);
                    // ListFilled true stops cb_Enter from appending data names to this fixed list.
                    TagInfo.ListFilled = true;
                    cb.Tag = TagInfo;
                    cb.Enter += new EventHandler(this.cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
                }
                else if (!ArgumentData.ModifyEnabled)
                {
                    // Arguments that can't be modified get a bordered label showing the value. Its
                    // tag carries the argument index with LastSelectedIndex -1 and ListFilled
                    // true. The layout and the robtarget and jointtarget '...' buttons find the
                    // argument through that tag.
                    Label lb = new Label();
                    ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(Argument, -1);
                    TagInfo.ListFilled = true;
                    lb.Tag = TagInfo;
                    lb.TextAlign = ContentAlignment.MiddleLeft;
                    lb.BorderStyle = BorderStyle.FixedSingle;
                    ArgList.Controls.Add(lb);
                    lb.Text = ArgumentData.Value;
                }
                else if (ArgumentData.BaseDataType.ToLower() == "string")
                {
                    // String arguments use an editable combo holding an empty entry when optional,
                    // then the current value when enabled, with the last entry selected. Example:
                    // an optional, disabled argument gives a single empty entry at index 0. A
                    // mandatory, disabled one gives no items and SelectedIndex -1. Other names are
                    // added on first focus.
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDown;
                    ArgList.Controls.Add(cb);

                    if (ArgumentData.Optional == true)
                        cb.Items.Add(String.Empty);
                    if (ArgumentData.Enabled == true)
                        cb.Items.Add(ArgumentData.Value);

                    cb.SelectedIndex = cb.Items.Count - 1;

                    ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(Argument, cb.SelectedIndex);
                    cb.Tag = TagInfo;
                    cb.Enter += new EventHandler(this.cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
                    cb.TextChanged += new EventHandler(this.cb_TextChanged);
                }
                else if (ArgumentData.BaseDataType.Equals("num", StringComparison.CurrentCultureIgnoreCase) &&
                    (ArgumentData.BaseDataType.Equals(ArgumentData.DataType, StringComparison.CurrentCultureIgnoreCase) ||
                    ArgumentData.DataType.Equals("identno", StringComparison.CurrentCulture)))
                {
                    // Plain num arguments, and num-based ones of data type identno, get an
                    // editable combo with one entry: the value when enabled, or an empty entry
                    // when optional and disabled. With IsDataReferenced a create-new entry follows
                    // and the entry before it is selected. Index 0 is then the value and index 1
                    // the create-new item, the order GetDoubleValueByArgData and the key filters
                    // rely on.
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDown;
                    ArgList.Controls.Add(cb);

                    if (ArgumentData.Optional == true)
                    {
                        if (ArgumentData.Enabled == true)
                            cb.Items.Add(ArgumentData.Value);
                        else
                            cb.Items.Add(String.Empty);
                    }
                    else
                    {
                        if (ArgumentData.Enabled == true)
                            cb.Items.Add(ArgumentData.Value);
                    }

                    if (ArgumentData.IsDataReferenced == true)
                    {
                        cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                        cb.SelectedIndex = cb.Items.Count - 2;
                    }
                    else
                        cb.SelectedIndex = cb.Items.Count - 1;

                    ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(Argument, cb.SelectedIndex);
                    cb.Tag = TagInfo;
                    cb.Enter += new EventHandler(this.cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
                    cb.TextChanged += new EventHandler(this.cb_TextChanged);

                    // FeatureId accepts digits only. Other numbers go through the decimal filter,
                    // which limits the fraction to AppSettings.OutputDecimalNumber digits.
                    if (0 == String.Compare(ArgumentData.ParameterName, "FeatureId"))
                        cb.KeyPress += new KeyPressEventHandler(this.cb_ComboxFeatureIdKeyPress);
                    else
                        cb.KeyPress += new KeyPressEventHandler(this.cb_AcceptDigitalKeyPress);
                }
                else if (ArgumentData.BaseDataType.ToLower() == "tooldata" || ArgumentData.BaseDataType.ToLower() == "wobjdata")
                {
                    // Tool and work-object arguments are pick-only lists: an empty entry first
                    // when optional, then the current value when it is enabled or mandatory, with
                    // the last entry selected.
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    ArgList.Controls.Add(cb);

                    if (ArgumentData.Optional == true)
                    {
                        cb.Items.Add(String.Empty);
                        if (ArgumentData.Enabled == true)
                            cb.Items.Add(ArgumentData.Value);
                    }
                    else
                        cb.Items.Add(ArgumentData.Value);

                    cb.SelectedIndex = cb.Items.Count - 1;

                    ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(Argument, cb.SelectedIndex);
                    cb.Tag = TagInfo;
                    cb.Enter += new EventHandler(this.cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
                }
                else // num, robtarget, jointtarget and other raw data types
                {
                    // All remaining types are pick-only lists ordered as optional empty entry,
                    // current value, then create-new when the value references data. The entry
                    // before create-new is selected, or the last entry when there is none.
                    // Example: an optional, enabled, referenced argument gives empty, value and
                    // create-new, with index 1 selected.
                    ComboBox cb = new ComboBox();
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    ArgList.Controls.Add(cb);
                    if (ArgumentData.Optional == true)
                    {
                        cb.Items.Add(String.Empty);
                        if (ArgumentData.Enabled == true)
                            cb.Items.Add(ArgumentData.Value);
                        if (ArgumentData.IsDataReferenced == true)
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                    }
                    else
                    {
                        cb.Items.Add(ArgumentData.Value);
                        if (ArgumentData.IsDataReferenced == true)
                            cb.Items.Add(ResManager.GetString("CREATE_NEW_GEN_DATA"));
                    }

                    if (ArgumentData.IsDataReferenced == true)
                        cb.SelectedIndex = cb.Items.Count - 2;
                    else
                        cb.SelectedIndex = cb.Items.Count - 1;

                    ComboBoxTagInfo TagInfo = new ComboBoxTagInfo(Argument, cb.SelectedIndex);
                    cb.Tag = TagInfo;
                    cb.Enter += new EventHandler(this.cb_Enter);
                    cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
                }
            }

            // Add labels to the panel last.
            // This is done to ensure that all labels are instantiated when
            // the panel is resized (due to scolling controls added to the HOME panel).
            for (int Argument = 0; Argument < this.InstructionArgumentDatas.Length; Argument++)
            {
                // Labels come after all editors, so editor i is Controls[i] and its caption is
                // Controls[i + count]. UpdateInstructionArgumentDatas, GetDoubleValueByArgData and
                // the layout all depend on this pairing.
                Label lb = new Label();
                lb.TextAlign = ContentAlignment.MiddleLeft;
                lb.BorderStyle = BorderStyle.FixedSingle;
                ArgList.Controls.Add(lb);

                PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[Argument];
                lb.Text = ArgumentData.ParameterText;
                m_ToolTip.SetToolTip(lb, ArgumentData.ToolTipText); //add ToolTip to allow usrs to see full parameter name in tooltip
            }
        }

        #endregion // Public Functions

        #region Instruction Template

        /// <summary>
        /// Reacts to the user choosing a template. A choice other than the preselected index
        /// enables Apply and disables the argument panel, so a template change and argument edits
        /// aren't applied together. A non-empty _RsProcesses means the items are template names,
        /// giving ChangeRsProcess. Otherwise they are Process objects, giving ChangePpProcess and a
        /// refreshed tooltip.
        /// </summary>
        private void m_ActiveProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( !this._blockEventFlag )
            {
                MainClass.OutputLog("FormeditInst", "m_ActiveProcess: " + m_ActiveProcess.Text );
                if (m_ActiveProcess.SelectedIndex != _currentProcessTemplateIndex)
                {
                    m_Apply.Enabled = true;
                    m_InstArgs.Enabled = false;
                    if (this._RsProcesses.Count > 0)
                    {
                        Action = (int)eAction.ChangeRsProcess;
                    }
                    else
                    {
                        Action = (int)eAction.ChangePpProcess;
                        Process process = (Process)m_ActiveProcess.SelectedItem;
                        m_ToolTipProcess.SetToolTip(m_ActiveProcess, process.ToolTipText);
                    }
                }
                else
                {
                    // Going back to the original template re-enables argument editing and disables
                    // Apply; Action keeps the value set by the earlier choice.
                    m_Apply.Enabled = false;
                    m_InstArgs.Enabled = true;
                }
            }

        }

        /// <summary>
        /// Name of the chosen Process, or empty when the pending action isn't ChangePpProcess;
        /// OnFinished builds the Process from this name.
        /// </summary>
        public string PpProcessTemplateName
        {
            get
            {
                if (this.Action == (int)eAction.ChangePpProcess)
                {
                    Process process = (Process)m_ActiveProcess.SelectedItem;
                    return process.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Definition paired with the selected template item. It is returned only under
        /// ChangeRsProcess, since only then do _RsProcesses and the combo items share indexes.
        /// </summary>
        public Definition PpInstDefinition
        {
            get
            {
                if( this.Action == (int)eAction.ChangeRsProcess )
                {
					return (Definition)_RsProcesses[m_ActiveProcess.SelectedIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Each argument adds an editor and a label to the panel, so half the child count is taken
        /// as the argument count.
        /// </summary>
        public int InstArgumumentDataCount
        {
            get { return this.m_InstArgs.Controls.Count / 2; }
        }

        #endregion // Instruction Template

        #region OnFinish

        /// <summary>
        /// Applies the pending Action after the base class has handled finishing. NoAction matches
        /// no case and leaves the path untouched.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            switch (Action)
            {
                case (int)eAction.ChangePpProcess:
                    {
                        // The Process is re-applied over the whole section, from the process start
                        // at the active index to the end found from the next index. Only motion
                        // instructions are changed, and then the item range is refreshed.
                        PathItem firstItem = _itemLists.ActiveView.GetStartOfProcessItem(_itemLists.ActiveView.ActiveIndex, true);
                        PathItem lastItem = _itemLists.ActiveView.GetEndOfProcessItem(_itemLists.ActiveView.ActiveIndex + 1, true);

                        if (firstItem != null)
                        {
                            RsPathProcedure path = firstItem.PathProcedure;
                            RsTask Task = (RsTask)path.Parent;
                            LgPath obPath = new LgPath(path);
                            // A Process is built from the task and the chosen name; when it isn't
                            // Valid, nothing is changed.
                            Process Pr = new Process(Task, this.PpProcessTemplateName);

                            if (Pr.Valid)
                            {
                                obPath.ApplyPpProcessTmpl(Pr, firstItem.InstructionIndex, lastItem.InstructionIndex, true /* Change only motion instructions */);
                                _itemLists.ActiveView.UpdateItem(firstItem.Index, lastItem.Index);
                            }
                        }
                    }
                    break;
                case (int)eAction.ChangeRsProcess:
                    {
                        // Reset the instruction and show it again.
                        PathItem item = _itemLists.ActiveView.ActivePathItem;
                        // Only the active instruction's template is changed, to the Definition
                        // from PpInstDefinition, and then that one item is refreshed.
                        LgPath obPath = new LgPath(item.PathProcedure);
                        obPath.ChangeRsInstructionTemplate(item.InstructionIndex, this.PpInstDefinition, true /* Change only motion instructions */);
                        _itemLists.ActiveView.UpdateItem(item.Index);
                    }
                    break; // (int)eAction.ChangeRsProcess
                case (int)eAction.ModifyInstrArguments:
                    {
                        PathItem item = _itemLists.ActiveView.ActivePathItem;
                        LgTask.GetRsTask( item.PathProcedure );
                        // Only arguments whose Modified flag was set by
                        // UpdateInstructionArgumentDatas are written; unchanged arguments stay as
                        // they are in the instruction.
                        LgInstruction instruction = new LgInstruction(item.PathProcedure.Instructions[item.InstructionIndex]);
                        for (int Argument = 0; Argument < this.InstructionArgumentDatas.Length; Argument++)
                        {
                            PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[Argument];
                            if( ArgumentData.Modified )
                                instruction.ModifyArgument(ArgumentData);
                        }
                        _itemLists.ActiveView.UpdateItem(item.Index);
                    }
                    break;
            }
        }
        #endregion // OnFinish

        #region External Button Handling

        /// <summary>
        /// Collects the controls' values into InstructionArgumentDatas, then validates them. On
        /// failure the message is shown and the base Apply isn't called, leaving the panel open for
        /// correction. On success the FeatureId flag is reset before the base handler runs.
        /// </summary>
        public override void m_Apply_Click(object sender, System.EventArgs e)
        {
            UpdateInstructionArgumentDatas();
            string message;
            bool result = ValidateInstructionArgumentDataCurrentValue(out message);
            if (false == result)
            {
                MessageBox.Show(message, "Modify Instruction", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SetUpdatePathFlagInControl();
            base.m_Apply_Click(sender, e);
        }

        #endregion // External Button Handling

        #region Instruction Data Handling

        /// <summary>
        /// Copies each editor's value from Controls[i] into InstructionArgumentDatas[i]. Labels are
        /// skipped, so read-only arguments never change. A value is marked Modified only when its
        /// text differs from the stored Value, and for optional arguments Enabled then follows
        /// whether the value is non-empty.
        /// </summary>
        private void UpdateInstructionArgumentDatas()
        {
            if (this.InstructionArgumentDatas == null)
                return;

            for (int Argument = 0; Argument < this.InstructionArgumentDatas.Length; Argument++)
            {
                if (this.m_InstArgs.Controls[Argument] is ComboBox)
                {
                    ComboBox ctrl = (ComboBox)this.m_InstArgs.Controls[Argument];

                    ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)ctrl.Tag;
                    PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[Argument];

                    // For editable combos, a picked list item wins unless the user typed after
                    // picking, as recorded in TagInfo.TextChanged. Typed text is trimmed and, for
                    // num and string base types, normalised by PpHelper.
                    if (ctrl.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        string value = string.Empty;
                        object text = ctrl.SelectedItem;
                        if (null != text && false == TagInfo.TextChanged)
                        {
                            if (this.pvIsProcedureNameRef(ArgumentData))
                                value = PpHelper.RapidStringValue(text.ToString());
                            else
                                value = text.ToString();
                        }
                        else
                        {
                            value = ctrl.Text.Trim();
                            if (0 < value.Length)
                            {
                                if (ArgumentData.BaseDataType == "num")
                                    value = PpHelper.RapidNumValue(value, ArgumentData.InitValue, false);
                                else if (ArgumentData.BaseDataType == "string")
                                    value = PpHelper.RapidStringValue(value);
                            }
                            else
                                value = string.Empty;
                        }

                        // Literal numbers are re-parsed with the invariant culture and rounded to
                        // AppSettings.OutputDecimalNumber places. This excludes FeatureId and data
                        // names picked at index 1 or above. Example: 1.23456 with 2 decimals gives
                        // 1.23; text that doesn't parse becomes empty.
                        if (0 == ArgumentData.BaseDataType.CompareTo("num") &&
                            0 != ArgumentData.ParameterName.CompareTo("FeatureId") &&
                            1 > ctrl.SelectedIndex)
                        {
                            //Recalc the doule value according to the decimal in preference file!
                            try
                            {
                                if (0 < value.Length)
                                    value = Math.Round(double.Parse(value, CultureInfo.InvariantCulture), AppSettings.OutputDecimalNumber).ToString(CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                value = string.Empty;
                            }
                        }

                        if (value != ArgumentData.Value)
                        {
                            ArgumentData.Value = value;
                            ArgumentData.Modified = true;

                            if (ArgumentData.Optional == true) // cb will be set to "" when not optional
                            {
                                if (ArgumentData.Value.Length > 0)
                                    ArgumentData.Enabled = true;
                                else
                                    ArgumentData.Enabled = false;
                            }
                        }
                    }
                    else if (ArgumentData.DataType.ToLower() == "switch")
                    {
                        // Switch combos store the selected index as text, and index 1 means
                        // enabled, matching the encoding set in pvFillInstArgumentPanel.
                        if (ctrl.SelectedIndex.ToString() != ArgumentData.Value)
                        {
                            ArgumentData.Value = ctrl.SelectedIndex.ToString();
                            ArgumentData.Modified = true;
                            if (ctrl.SelectedIndex == 1)
                                ArgumentData.Enabled = true;
                            else
                                ArgumentData.Enabled = false;
                        }
                    }
                    else
                    {
                        // Pick-only combos store the selected item's text; with no selection the
                        // stored value is kept.
                        object Item = ctrl.SelectedItem;

                        if (null != Item)
                        {
                            if (Item.ToString() != ArgumentData.Value)
                            {
                                ArgumentData.Value = Item.ToString();
                                ArgumentData.Modified = true;

                                if (ArgumentData.Optional == true) // cb will be set to "" when not optional
                                {
                                    if (ArgumentData.Value.Length > 0)
                                    {
                                        ArgumentData.Enabled = true;
                                    }
                                    else
                                    {
                                        ArgumentData.Enabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validate the current value.
        /// The main target is to prevent an RRCS error: protected data can't be changed.
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private bool ValidateInstructionArgumentDataCurrentValue(out string errMsg)
        {
            errMsg = string.Empty;

            // check if the instruction argument data has been initialized
            if (null == this.InstructionArgumentDatas)
                return true;

            // Returns true with an empty message when nothing applies. The checks run in order:
            // FeatureId uniqueness, reference vectors, then cut parameter ranges and the
            // reference-vector angle. The first failure returns false with errMsg set.
            LgTask task = new LgTask(_RsData);

            // Both the new and the initial FeatureId must resolve to numbers, or the uniqueness
            // check is skipped. The initial number is removed once from the used list, so keeping
            // the same id passes. Example: with used ids 3, 5 and 7 and initial 5, new 5 passes
            // and new 7 fails with the duplicate message.
            PpInstructionArgumentData featureIdData = this.GetInstructionArgDataByArgName("FeatureId");
            if (null != featureIdData)
            {
                int newFeatureIdNumber = 0;
                int oldFeatureIdNumber = 0;
                if (CuttingHelper.GetFeatureIdNumericalValue(task.Task, featureIdData.Value, out newFeatureIdNumber) &&
                    CuttingHelper.GetFeatureIdNumericalValue(task.Task, featureIdData.InitValue, out oldFeatureIdNumber) )
                {
                    bool includeCurrentPathPointData = false;
                    List<int> featureIdList = CuttingHelper.GetUsedFeatureIdList(task.Task, includeCurrentPathPointData);

                    //1. The old value can be the same as the new value;
                    featureIdList.Remove(oldFeatureIdNumber);

                    //2. The featureId can't be used by other instruction!
                    if (featureIdList.Contains(newFeatureIdNumber))
                    {
                        errMsg = ResManager.GetString("MSG_Duplicated_FeatureId");
                        return false;
                    }
                }
            }

            PpInstructionArgumentData instrArgDataRefVectX = CuttingHelper.GetInstructionArgDataByArgName(this.InstructionArgumentDatas, "RefVectX");
            PpInstructionArgumentData instrArgDataRefVectZ = CuttingHelper.GetInstructionArgDataByArgName(this.InstructionArgumentDatas, "RefVectZ");
            Vector3 refV1;
            Vector3 refV3;
            // Each reference vector argument is validated by CuttingHelper; refV1 and refV3
            // receive the parsed vectors, and refV3 is used below for the RefVectZ angle.
            if (false == CuttingHelper.ValidateRefVector(task, instrArgDataRefVectX, out refV1, out errMsg))
            {
                return false;
            }
            if (false == CuttingHelper.ValidateRefVector(task, instrArgDataRefVectZ, out refV3, out errMsg))
            {
                return false;
            }

            ProcessPac.ppSupport.CutInstructionDataChecker cutInstDataChecker = AppSettings.CutInstDataChecker;
            // StartCheck decides from the instruction name whether it has cut checks; when it
            // doesn't, validation ends successfully here.
            if (false == cutInstDataChecker.StartCheck(this.m_lbInstArgs.Text))
                return true;//No need to check Normal instruction here.

            //Collect the data to be checked...
            for (int i = 0; i < this.InstructionArgumentDatas.Length; i++)
            {
                PpInstructionArgumentData item = this.InstructionArgumentDatas[i];
                // Only enabled arguments that the checker asks for are collected.
                if (item.Enabled == false)
                    continue;

                if (false == cutInstDataChecker.NeedCheckParameter(item.ParameterName))
                    continue;

                if (item.BaseDataType == "pos")
                {
                    if (0 == item.ParameterName.CompareTo("RefVectZ"))
                    {
                        // For RefVectZ, the checked value is the arc cosine, in degrees, of the
                        // dot product of the Z reference vector and the TCP Z direction in the
                        // work-object frame. The dot product is clamped to [-1, 1] so rounding
                        // can't push Acos out of its domain. Example: a dot product of 0 gives 90
                        // degrees. A zero TCP direction adds no item.
                        Vector3 tcpDir = CuttingHelper.GetTCPVectorInWObjFrame(task, this.InstructionArgumentDatas, Axis.Z, true);
                        if (!(tcpDir == Vector3.ZeroVector))
                        {
                            ppSupport.ParamCheckItem paramItem = new ppSupport.ParamCheckItem();
                            paramItem.ParamName = item.ParameterName;
                            paramItem.ToCheckValue = Globals.RadToDeg(Math.Acos(Math.Max(-1.0, Math.Min(1.0, refV3.Dot(tcpDir))))); //To degree
                            cutInstDataChecker.AddParamCheckItem(paramItem, false);
                        }
                    }
                }
                else if (item.BaseDataType == "num")
                {
                    double value = double.NaN;
                    // Num arguments are checked by value. A value that can't be read as a number
                    // ends validation with the message set by GetDoubleValueByArgData.
                    if (GetDoubleValueByArgData(i, out value, out errMsg))
                    {
                        ppSupport.ParamCheckItem paramItem = new ppSupport.ParamCheckItem();
                        paramItem.ParamName = item.ParameterName;
                        paramItem.ToCheckValue = value;
                        cutInstDataChecker.AddParamCheckItem(paramItem, false);
                    }
                    else
                    {
                        return false;   // errMsg is set in the above function. no need to set it again
                    }
                }
            }//end for

            //Add the additional parameter to check bedsed on the cut geomtry id...
            if (this.m_lbInstArgs.Text.Contains("CutRect"))
            {
                // For a CutRect the Radius range is narrowed to half the shorter side. Example: X
                // 40 and Y 30 give min(15, 20) = 15, passed with SelectMin; a result that isn't
                // positive leaves the range alone.
                if (cutInstDataChecker.NeedCheckParameter("Radius"))
                {
                    double v_x = 0d; double v_y = 0d;
                    if (this.GetDoubleValueByArgData("X", out v_x, out errMsg))
                        v_x /= 2;
                    else
                        return false;

                    if (this.GetDoubleValueByArgData("Y", out v_y, out errMsg))
                        v_x = Math.Min((v_y/2), v_x);
                    else
                        return false;

                    if (v_x > 0)
                        cutInstDataChecker.UpdateParameterDataRange("Radius", v_x, true, ppSupport.eUpdateDataRangeType.SelectMin);
                }
            }
            else if (this.m_lbInstArgs.Text.Contains("CutSlot"))
            {
                // For a CutSlot the X range is updated from the Y value with SelectMax; an
                // unreadable Y ends validation.
                if (cutInstDataChecker.NeedCheckParameter("X"))
                {
                    double d = 0d;
                    if (this.GetDoubleValueByArgData("Y", out d, out errMsg))
                        cutInstDataChecker.UpdateParameterDataRange("X", d, false, ppSupport.eUpdateDataRangeType.SelectMax);
                    else
                        return false;
                }
            }
            else if (this.m_lbInstArgs.Text.Contains("CutHex"))
            {
                // For a CutHex the Radius range is updated with a quarter of Y, with SelectMin; Y
                // 40 gives 10.
                if (cutInstDataChecker.NeedCheckParameter("Radius"))
                {
                    double h = 0d;
                    if (this.GetDoubleValueByArgData("Y", out h, out errMsg))
                        cutInstDataChecker.UpdateParameterDataRange("Radius", h / 4, true, ppSupport.eUpdateDataRangeType.SelectMin);
                    else
                        return false;
                }
            }

            // Check runs over all collected items, and EndCheck closes the session. Only when they
            // pass is the angle between the X and Z reference vectors checked as well.
            bool bRet = cutInstDataChecker.Check(out errMsg);
            cutInstDataChecker.EndCheck();

            if (bRet)
            {
                if (!CuttingHelper.ValidateAngleBetweenRefVectorXZ(task, this.InstructionArgumentDatas, out errMsg))
                    return false;
            }

            return bRet;
        }

        /// <summary>
        /// Check if the featureId is used before setting the path item update flag (so the items will be validated after refresh).
        /// </summary>
        private void SetUpdatePathFlagInControl()
        {
            PpBrowser Browser = MainClass.BrowserToolWindow.Control as PpBrowser;
            if (null == Browser)
                return;

            // Only instructions with a FeatureId argument take part. The value is either a literal
            // or the name of generic data whose initial expression holds it. Anything that can't
            // be converted to an int silently skips the update.
            PpInstructionArgumentData instArg = this.GetInstructionArgDataByArgName("FeatureId");
            if (null == instArg)
                return;

            int featureId = 0;
            try
            {
                // featureId can be value or data reference
                string featureIdValue = instArg.Value;
                LgTask lgrapidTask = new LgTask(this._RsData);
                RsGenericDataDeclaration genericData = lgrapidTask.FindGenericDataByTypeAndName(instArg.DataType, instArg.Value);
                if (null != genericData)
                    featureIdValue = genericData.InitialExpression;

                featureId = Convert.ToInt32(featureIdValue);
            }
            catch
            {
                return;
            }

            // The controller comes from the first node of the browser's active process tree.
            // Element featureId of its ShapePthDef bool array is set to false.
            NodeBase ControllerNode = (NodeBase)Browser.m_ActiveProcTree.Nodes[0].Tag; //get controller Index
            LgController Controller = new LgController((Project.ActiveProject as Station).Irc5Controllers[ControllerNode.ControllerIndex]);
            Controller.SetArrayBoolValue(string.Empty, string.Empty, "ShapePthDef", featureId, false);
        }

        /// <summary>
        /// The first focus of a combo fills in its selectable names, once per panel build;
        /// ListFilled prevents the names being appended again.
        /// </summary>
        private void cb_Enter(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;

            if (TagInfo.ListFilled == false)
            {
                PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];
                this.FillArgumentList(cb, ArgumentData);
                TagInfo.ListFilled = true;
            }
        }

        /// <summary>
        /// Appends the selectable names for the argument's data type after the entries already in
        /// cb. A hidden combo with Sorted set does the sorting, and the current text is left out so
        /// it isn't listed twice.
        /// </summary>
        private void FillArgumentList(ComboBox cb, PpInstructionArgumentData ArgumentData)
        {
            ComboBox cb2 = new ComboBox();
            cb2.Sorted = true;
            cb2.DropDownStyle = ComboBoxStyle.DropDownList;
            RsTask Task = (Project.ActiveProject as Station).Irc5Controllers[this._ControllerIndex].Tasks[this._TaskIndex];
            string currentValue = cb.Text.Trim();
            LgTask lgTask = new LgTask(Task);
            string dataType = ArgumentData.DataType;
            switch (dataType)
            {
                case "tooldata":
                    {
                        RsDataDeclaration[] Data = Task.FindDataDeclarationsByType(typeof(RsToolData));
                        for (int i = 0; i < Data.Length; i++)
                        {
                            RsToolData Rs = (RsToolData)Data[i];
                            if (currentValue != Rs.Name)
                                cb2.Items.Add(Rs.Name);
                        }
                    }
                    break;

                case "wobjdata":
                    {
                        RsDataDeclaration[] Data = Task.FindDataDeclarationsByType(typeof(RsWorkObject));
                        for (int i = 0; i < Data.Length; i++)
                        {
                            RsWorkObject Rs = (RsWorkObject)Data[i];
                            if (currentValue != Rs.Name)
                                cb2.Items.Add(Rs.Name);
                        }
                    }
                    break;

                case "robtarget":
                    // When InstructionType is 256, robtarget names are listed by type. Otherwise,
                    // with a current value, the list holds the other targets in that target's work
                    // object whose instruction type matches the argument's. With no value, it
                    // holds the task targets whose reference type is Air.
                    if (ArgumentData.InstructionType == 256)
                    {
                        ArrayList dataNameList = lgTask.GetDataNamesByTypeAsSortedList(ArgumentData.DataType, true, ArgumentData.IsDataReferenced, currentValue);
                        for (int i = 0; i < dataNameList.Count; i++)
                            cb2.Items.Add((string)dataNameList[i]);
                    }
                    else if (currentValue != string.Empty)
                    {
                        RsTarget[] targets = Task.FindTargetsByRobTarget(lgTask.FindRsRobTargetByName(currentValue));
                        if (targets.Length > 0)
                        {
                            RsTarget[] ToolTargets = Task.FindTargetsByWorkObject(targets[0].WorkObject);
                            for (int i = 0; i < ToolTargets.Length; i++)
                            {
                                if (currentValue != ToolTargets[i].RobTarget.Name)
                                {
                                    LgTarget Target = new LgTarget(ToolTargets[i]);
                                    if (Target.InstructionType == ArgumentData.InstructionType)
                                        cb2.Items.Add(ToolTargets[i].RobTarget.Name);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (RsTarget Target in Task.Targets)
                        {
                            if( currentValue != Target.RobTarget.Name )
                            {
                                LgTarget lgTarget = new LgTarget( Target );
                                if( lgTarget.TargetReferenceType == (int)LgTarget.eTargetReferenceType.Air )
                                    cb2.Items.Add( Target.RobTarget.Name );
                            }
                        }
                    }
                    break;

                case "jointtarget":
                    ArrayList List2 = null;
                    // Joint targets are listed by type. When InstructionType isn't 256, the
                    // referenced flag is passed as true whatever IsDataReferenced says.
                    if (ArgumentData.InstructionType == 256)
                        List2 = lgTask.GetDataNamesByTypeAsSortedList(ArgumentData.DataType, true, ArgumentData.IsDataReferenced, currentValue);
                    else
                        List2 = lgTask.GetDataNamesByTypeAsSortedList(ArgumentData.DataType, true, true, currentValue);
                    for (int i = 0; i < List2.Count; i++)
                        cb2.Items.Add((string)List2[i]);
                    break;

                default:
                    // Procedure-name arguments list setup cycles and service procedures from the
                    // browser, as string values, without the procedure being edited, then sorted.
                    // Other types list the declared data names of the argument's data type.
                    if (this.pvIsProcedureNameRef(ArgumentData))
                    {
                        PpBrowser Form = (PpBrowser)MainClass.BrowserToolWindow.Control;
                        List<string> nameList = new List<string>();

                        // Setup Cycles
                        TreeNode Nodes = Form.GetSetupCyclesNode(_RsData.ControllerIndex, _RsData.TaskIndex);
                        if (Nodes.Nodes.Count > 0)
                            for (int i = 0; i < Nodes.Nodes.Count; i++)
                            {
                                if (this._PresentPathName != Nodes.Nodes[i].Text)
                                    nameList.Add(PpHelper.RapidStringValue(Nodes.Nodes[i].Text));
                            }

                        // Service Procedures
                        Nodes = Form.GetServiceCyclesNode(_RsData.ControllerIndex, _RsData.TaskIndex);
                        if (Nodes.Nodes.Count > 0)
                        {
                            for (int i = 0; i < Nodes.Nodes.Count; i++)
                            {
                                if (this._PresentPathName != Nodes.Nodes[i].Text)
                                {
                                    nameList.Add(PpHelper.RapidStringValue(Nodes.Nodes[i].Text));
                                }
                            }
                        }

                        // Sort and create combobox.
                        nameList.Sort();
                        for (int i = 0; i < nameList.Count; i++)
                            cb2.Items.Add(nameList[i]);
                    }
                    else
                    {
                        ArrayList List3 = lgTask.GetDataNamesByTypeAsSortedList(ArgumentData.DataType, true, ArgumentData.IsDataReferenced, currentValue);
                        for (int i = 0; i < List3.Count; i++) cb2.Items.Add((string)List3[i]);
                    }
                    break;
            }

            // Names are appended after the existing entries, so the current value, empty and
            // create-new entries keep the indexes that the SelectedIndex checks elsewhere rely on.
            for (int i = 0; i < cb2.Items.Count; i++)
                cb.Items.Add(cb2.Items[i].ToString());
        }

        /// <summary>
        /// True for string arguments whose parameter name matches, ignoring case, one of
        /// AppSettings.Global.DefaultProcedureArgumentNames.
        /// </summary>
        private bool pvIsProcedureNameRef(PpInstructionArgumentData ArgumentData)
        {
            // One of the arguments for Processes defines a reference to a Setup cycle or Service procedures .
            // The parameter is specified in a preference file.

            if (ArgumentData.BaseDataType.ToLower() != "string")
                return false;
            for (int Item = 0; Item < AppSettings.Global.DefaultProcedureArgumentNames.Count; Item++)
            {
                if (AppSettings.Global.DefaultProcedureArgumentNames[Item].ToLower() == ArgumentData.ParameterName.ToLower())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match on ParameterName. Returns the first match, or null when
        /// there is no argument data or no match.
        /// </summary>
        private PpInstructionArgumentData GetInstructionArgDataByArgName(string argName)
        {
            if (this.InstructionArgumentDatas == null)
                return null;

            for (int Argument = 0; Argument < this.InstructionArgumentDatas.Length; Argument++)
            {
                if (0 == this.InstructionArgumentDatas[Argument].ParameterName.CompareTo(argName))
                    return this.InstructionArgumentDatas[Argument];
            }

            return null;
        }

        /// <summary>
        /// Reads argument index as a double; only num arguments whose editor is a combo succeed.
        /// Index 0 or no selection uses the stored Value, resolved through its generic data for
        /// FeatureId. A higher index means a picked or created data name, resolved to its initial
        /// expression. Parsing uses the invariant culture. On failure it returns false with a
        /// message naming the parameter and text; an unresolved name shows the stored value.
        /// </summary>
        private bool GetDoubleValueByArgData(int index, out double dValue, out string errMsg)
        {
            bool bRet = false;
            dValue = double.NaN;
            errMsg = string.Empty;

            PpInstructionArgumentData argData = this.InstructionArgumentDatas[index];
            if (argData.BaseDataType == "num" && this.m_InstArgs.Controls[index] is ComboBox)
            {
                string dvalue = string.Empty;
                ComboBox cb = ((ComboBox)this.m_InstArgs.Controls[index]);
                ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
                //1. Use the first value
                if (cb.SelectedIndex < 1)
                {
                    dvalue = argData.Value;
                    if (0 == argData.ParameterName.ToLower().CompareTo("featureid"))
                    {
                        LgTask lgTask = new LgTask(this._RsData);
                        RsGenericDataDeclaration genericData = lgTask.FindGenericDataByTypeAndName(argData.DataType, argData.Value);
                        if (null != genericData)
                            dvalue = genericData.InitialExpression;
                    }
                }
                else//2. Use the new created one. ("**New**")
                {
                    LgTask lgTask = new LgTask(this._RsData);
                    RsGenericDataDeclaration genericData = lgTask.FindGenericDataByTypeAndName(argData.DataType, argData.Value);
                    if (null != genericData)
                        dvalue = genericData.InitialExpression;
                }

                //3. Check the value is a double value
                try
                {
                    dValue = Convert.ToDouble(dvalue, CultureInfo.InvariantCulture);
                    bRet = true;
                }
                catch
                {
                    if (string.IsNullOrEmpty(dvalue))
                        dvalue = argData.Value;

                    errMsg = ResManager.GetString("MSG_InstParam_ParamText") + " " + argData.ParameterName + ResManager.GetString("MSG_InstParam_ValueText") + ": \"" + dvalue + "\" " + ResManager.GetString("MSG_InstParam_InvalidValue");
                    bRet = false;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Looks up the argument by exact parameter name and delegates to the index overload; an
        /// unknown name returns false with an invalid-parameter message.
        /// </summary>
        private bool GetDoubleValueByArgData(string paramName, out double dValue, out string errMsg)
        {
            dValue = double.NaN;
            for (int index = 0; index < InstructionArgumentDatas.Length; index++)
            {
                if (0 == InstructionArgumentDatas[index].ParameterName.CompareTo(paramName))
                    return GetDoubleValueByArgData(index, out dValue, out errMsg);
            }
            errMsg = ResManager.GetString("MSG_InstParam_ParamText") + " \"" + paramName + "\" " + ResManager.GetString("MSG_InstParam_InvalidParam");
            return false;
        }




        /// <summary>
        /// Handles picking in an argument combo; the guard flag and the detached handler stop the
        /// SelectedIndex changes made below from re-entering. Choosing the create-new entry opens
        /// FormCreateGenData; on success the new name is selected, otherwise the previous index is
        /// restored. A real change made while the combo has focus marks ModifyInstrArguments and
        /// refreshes the argument data and Apply.
        /// </summary>
        private void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._blockEventFlag == false)
            {
                this._blockEventFlag = true;
                ComboBox cb = (ComboBox)sender;
                cb.SelectedIndexChanged -= new EventHandler(this.cb_SelectedIndexChanged);
                ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
                PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];

                if (cb.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if ((string)cb.SelectedItem == ResManager.GetString("CREATE_NEW_GEN_DATA"))
                    {
                        RsTask Task = (Project.ActiveProject as Station).Irc5Controllers[this._ControllerIndex].Tasks[this._TaskIndex];

                        string Text = string.Empty;
                        int Index = 0;
                        // The dialog is prefilled from the previously selected entry with its
                        // index number stripped, unless the user had typed text or nothing was
                        // selected before.
                        if (TagInfo.TextChanged == false && TagInfo.LastSelectedIndex != -1)
                            Text = PpHelper.RemoveIndexNumber(cb.Items[TagInfo.LastSelectedIndex].ToString(), out Index);

                        FormCreateGenData CreateForm = new FormCreateGenData(Task,
                            ResManager.GetString("CREATE_NEW_GEN_DATA"),
                            ArgumentData, Text, new Point(Control.MousePosition.X, Control.MousePosition.Y));

                        //create a valid variable name when no variable is found for the new data to be created.
                        string newVarName = GetValidRapidNameOfNewVariable(ArgumentData);
                        // A suggested variable name comes from GetValidRapidNameOfNewVariable. For
                        // RefVectX and RefVectZ on a move with a ToPoint, the expression starts
                        // from the instruction's current reference vector for that axis.
                        CreateForm.SetVariableName(newVarName);

                        //the new data exression should be the same as RefVectX or RefVectZ...
                        if (0 == ArgumentData.ParameterName.CompareTo("RefVectX") ||
                            0 == ArgumentData.ParameterName.CompareTo("RefVectZ"))
                        {
                            if (this._lgMvInst != null)
                            {
                                if (this._lgMvInst.HasToPoint)
                                {
                                    if (0 == ArgumentData.ParameterName.CompareTo("RefVectX"))
                                        CreateForm.SetExpression(PpHelper.GetReferenceVectorStringInMoveInst(this._lgMvInst.MoveInstruction, Axis.X));
                                    else
                                        CreateForm.SetExpression(PpHelper.GetReferenceVectorStringInMoveInst(this._lgMvInst.MoveInstruction, Axis.Z));
                                }
                            }
                        }   

                        if (CreateForm.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            // Undo stage 0 is sent before CreateData and stage 1 after it, even
                            // when creation fails.
                            CreateGenDataEventData = new PathViewEventData(0, this.UserControlHeader + " Create: " + CreateForm.DataName);
                            this.SendCreateGenDataEvent(); // Undo starts at the first stage of the modification
                            if (true == CreateForm.CreateData())
                            {
                                // A name already in the list is selected rather than added again,
                                // so repeated creates don't duplicate entries.
                                if (false == cb.Items.Contains(CreateForm.DataName))
                                {
                                    cb.Items.Add(CreateForm.DataName);
                                    cb.SelectedIndex = cb.Items.Count - 1;
                                }
                                else
                                {
                                    cb.SelectedIndex = cb.Items.IndexOf(CreateForm.DataName);
                                }
                            }
                            else // No data Created, reset to previous index
                                cb.SelectedIndex = TagInfo.LastSelectedIndex;

                            CreateGenDataEventData.Action = 1;
                            this.SendCreateGenDataEvent(); // Undo at the second stage of the modification
                        }
                        else
                        {
                            // No data Created, reset to previous index
                            cb.SelectedIndex = TagInfo.LastSelectedIndex;
                        }
                    }
                }
                else // cb.DropDownStyle == ComboBoxStyle.DropDown 
                {
                    // Editable combos compare their text instead of SelectedItem. The same create
                    // flow runs, except that FeatureId gets no suggested variable name.
                    if (cb.Text == ResManager.GetString("CREATE_NEW_GEN_DATA"))
                    {
                        RsTask Task = (Project.ActiveProject as Station).Irc5Controllers[this._ControllerIndex].Tasks[this._TaskIndex];

                        string Text = string.Empty;
                        int Index = 0;
                        if (TagInfo.TextChanged == false && TagInfo.LastSelectedIndex != -1)
                            Text = PpHelper.RemoveIndexNumber(cb.Items[TagInfo.LastSelectedIndex].ToString(), out Index);

                        FormCreateGenData CreateForm = new FormCreateGenData(Task,
                            ResManager.GetString("CREATE_NEW_GEN_DATA"),
                            ArgumentData, Text, new Point(Control.MousePosition.X, Control.MousePosition.Y));

                        //create a valid variable name when no variable is found for the new data to be created.
                        if (0 != ArgumentData.ParameterName.CompareTo("FeatureId"))
                        {
                            string newVarName = GetValidRapidNameOfNewVariable(ArgumentData);
                            CreateForm.SetVariableName(newVarName);
                        }  

                        if (CreateForm.ShowDialog(ABB.Robotics.RobotStudio.Environment.UIEnvironment.MainWindow) == DialogResult.OK)
                        {
                            CreateGenDataEventData = new PathViewEventData(0, this.UserControlHeader + " Create: " + CreateForm.DataName);
                            this.SendCreateGenDataEvent(); // Undo starts at the first stage of the modification
                            if (true == CreateForm.CreateData())
                            {
                                if (false == cb.Items.Contains(CreateForm.DataName))
                                {
                                    cb.Items.Add(CreateForm.DataName);
                                    cb.SelectedIndex = cb.Items.Count - 1;
                                }
                                else
                                {
                                    cb.SelectedIndex = cb.Items.IndexOf(CreateForm.DataName);
                                }
                            }
                            else // No data Created, reset to previous index
                                cb.SelectedIndex = TagInfo.LastSelectedIndex;

                            CreateGenDataEventData.Action = 1;
                            this.SendCreateGenDataEvent(); // Undo at the second stage of the modification
                        }
                        else
                        {
                            // No data Created, reset to previous index
                            cb.SelectedIndex = TagInfo.LastSelectedIndex;
                        }
                    }//if ((string)cb.Text == ResManager.GetString("CREATE_NEW_GEN_DATA"))
                }

                // Apply to the active process, when the selected index has changed
                // Do here when the final value is set.
                if (cb.Focused == true && cb.SelectedIndex != TagInfo.LastSelectedIndex)
                {
                    // Restoring the old index compares equal, so it doesn't count as a change. For
                    // optional arguments in a parameter group, the other members are reset before
                    // the values are read back.
                    Action = (int)eAction.ModifyInstrArguments;
                    //before update LastSelectedIndex, check if it target position is changed, to see if need to update parameter goup
                    if (ArgumentData.Optional && ArgumentData.ParameterGroupCount > 1) {
                        this.UpdateParameterGroup(ArgumentData);
                    }
                    UpdateInstructionArgumentDatas();
                    m_Apply.Enabled = this.InstructionArgumentsComplete();
                }

                // Keep track of you are here!!
                TagInfo.LastSelectedIndex = cb.SelectedIndex;
                // Picking clears the typed flag, so UpdateInstructionArgumentDatas reads the
                // selected item rather than the text.
                TagInfo.TextChanged = false;

                // The handler is re-attached and the flag cleared only after every index change
                // above has been made.
                cb.SelectedIndexChanged += new EventHandler(this.cb_SelectedIndexChanged);
                this._blockEventFlag = false;

            }//end of if (this._blockEventFlag != false) 
        }

        /// <summary>
        /// Builds a suggested name for new data from the CuttingHelper prefix for the data type and
        /// parameter. The FeatureId value is appended, and the result is passed through
        /// LgTask.GetValidRapidName. Without a FeatureId, or when naming the FeatureId itself, the
        /// overload taking 0 is used. A type with no known prefix returns an empty string.
        /// </summary>
        private string GetValidRapidNameOfNewVariable(PpInstructionArgumentData instArgData)
        {
            LgTask lgTask = new LgTask(this._RsData);
            string featureId = string.Empty;

            PpInstructionArgumentData instrArgDataFeatureId = this.GetInstructionArgDataByArgName("FeatureId");
            if (instrArgDataFeatureId != null)
                featureId = instrArgDataFeatureId.Value;
            if (instArgData.ParameterName == "FeatureId")
                featureId = string.Empty;

            string pureVarName;
            if (false == CuttingHelper.GetDefaultPrefixForDataName(instArgData.DataType, instArgData.ParameterName, out pureVarName))
                return string.Empty;

            if (string.IsNullOrEmpty(featureId))
                pureVarName = lgTask.GetValidRapidName(pureVarName, "0");
            else
                pureVarName = lgTask.GetValidRapidName(pureVarName + featureId);

            return pureVarName;
        }

        /// <summary>
        /// Resets every other member of the argument's parameter group to its first entry. The
        /// group starts at ArgumentIndex minus ParameterGroupIndex. Example: ArgumentIndex 5, group
        /// index 1 and count 3 cover 4 to 6, resetting 4 and 6. Argument indexes serve as panel
        /// indexes, and members must be combos. The caller holds _blockEventFlag, so their handlers
        /// return at once.
        /// </summary>
        private void UpdateParameterGroup(PpInstructionArgumentData InstArgData) {
            int firstArgIndex = InstArgData.ArgumentIndex - InstArgData.ParameterGroupIndex;
            for (int i = firstArgIndex, end = firstArgIndex + InstArgData.ParameterGroupCount - 1; i <= end; i++) {
                if (i != InstArgData.ArgumentIndex) {
                    ComboBox lcb = (ComboBox)this.m_InstArgs.Controls[i];
                    ComboBoxTagInfo lTagInfo = (ComboBoxTagInfo)lcb.Tag;
                    lcb.SelectedIndex = 0;
                    lTagInfo.LastSelectedIndex = lcb.SelectedIndex;
                    lTagInfo.TextChanged = false;
                }
            }
        }

        /// <summary>
        /// Note 1: cb.Text is set when an Rs data edit form requests it.
        /// Note 2: when SelectedIndex == -1, the event handler cb_SelectedIndexChanged will be triggered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_TextChanged(object sender, EventArgs e)
        {
            // Typing counts as an edit only when the selection hasn't moved or is -1. Valid num
            // text is then normalised through RapidNumValue, the typed flag is set, Action becomes
            // ModifyInstrArguments, and Apply follows InstructionArgumentsComplete. The handler is
            // detached while it may set Text, to avoid re-entering.
            if (this._blockEventFlag == false)
            {
                ComboBox cb = (ComboBox)sender;
                cb.TextChanged -= new EventHandler(this.cb_TextChanged);
                ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;

                //check if it is valid cb text change. 
                //We only need to record the change. Modify LastModifiedIndex as we did in cb_SelectedIndexChanged
                if (TagInfo.LastSelectedIndex == cb.SelectedIndex || 
                    cb.SelectedIndex == -1)
                {
                    PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];
                    string inputTxt = cb.Text.Trim();
                    if (inputTxt.Length > 0 && 
                        ArgumentData.BaseDataType == "num" && 
                        PpHelper.IsRapidNumValue(inputTxt))
                    {
                        cb.Text = PpHelper.RapidNumValue(inputTxt, ArgumentData.InitValue, true);
                    }

                    TagInfo.TextChanged = true;
                    m_Apply.Enabled = this.InstructionArgumentsComplete();
                    Action = (int)eAction.ModifyInstrArguments;
                }

                cb.TextChanged += new EventHandler(this.cb_TextChanged);
            }
        }

        /// <summary>
        /// FeatureId combos accept only digits, Enter and Backspace; while a data name at index 1
        /// or above is selected, all typing is blocked.
        /// </summary>
        private void cb_ComboxFeatureIdKeyPress(object sender, KeyPressEventArgs e)
        {
            if (_blockEventFlag)
                return;

            ComboBox cb = (ComboBox)sender;
            if (1 <= cb.SelectedIndex)
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar >= '0' && e.KeyChar <= '9') { }
            else if (e.KeyChar == '\r' || e.KeyChar == '\b') { }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Key filter for number combos; typing is blocked on a picked data name at index 1 or
        /// above. With no selection and the caret past the point, a digit is refused when text
        /// length minus the point index exceeds AppSettings.OutputDecimalNumber. Example: with 2
        /// decimals, 1.2 allows a digit (3 - 1 = 2) but 1.25 doesn't (4 - 1 = 3).
        /// </summary>
        private void cb_AcceptDigitalKeyPress(object sender, KeyPressEventArgs e)
        {
            if (_blockEventFlag)
                return;

            ComboBox cb = (ComboBox)sender;
            if (1 <= cb.SelectedIndex)
            {
                e.Handled = true;
                return;
            }

            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                // Limit decimals to AppSettings.OutputDecimalNumber
                if (cb.SelectionLength == 0 && cb.Text.Contains("."))
                {
                    int idxPoint = cb.Text.IndexOf('.');
                    if (cb.SelectionStart > idxPoint && (cb.Text.Length - idxPoint) > AppSettings.OutputDecimalNumber)
                        e.Handled = true;
                }
            }
            else if (e.KeyChar == '.')
            {
                // Only accept one point.
                if (cb.Text.Contains("."))
                {
                    // A second point is refused unless the selection being replaced contains the
                    // existing point.
                    if (0 == cb.SelectionLength) // Cursor between chars
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        if (false == cb.SelectedText.Contains("."))
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }
            }
            else if (e.KeyChar == '\r' || e.KeyChar == '\b' || e.KeyChar == '.') { }
            else
            {
                // Any other character, including a minus sign, is swallowed.
                e.Handled = true;
                return;
            }
        }

        #endregion // Instruction Data Handling

        #region Btn Handling

        /// <summary>
        /// Shows the full description of the selected Process; the button is visible only when the
        /// combo items are Process objects.
        /// </summary>
        private void m_ShowProcInfo_Click(object sender, EventArgs e)
        {
            Process process = (Process)m_ActiveProcess.SelectedItem;
            MessageBox.Show(process.ToolTipText, InterfaceHelper.TextApplicationName + " Process: " + process.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// True when argument data exists and every mandatory, modifiable argument has a non-empty
        /// Value. Read-only and optional arguments never block Apply. Null data returns false.
        /// </summary>
        private bool InstructionArgumentsComplete()
        {
            if ( this.InstructionArgumentDatas != null )
            {
                for( int Item = 0; Item < this.InstructionArgumentDatas.Length; Item++ )
                {
                    PpInstructionArgumentData InstArgData = this.InstructionArgumentDatas[Item];
                    if( InstArgData.Optional == false && InstArgData.ModifyEnabled == true && InstArgData.Value == string.Empty )
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Panel resizes reposition the rows and existing buttons without creating new ones.
        /// </summary>
        private void m_InstArgs_Layout(object sender, LayoutEventArgs e)
        {
            if( !this._blockEventFlag )
                this.pvLayoutArgControls(false);
        }

        /// <summary>
        /// Lays out the argument rows: caption label at x 0, editor at x w, and an optional '...'
        /// button right of the editor. With Init true the buttons are created and appended after
        /// the labels in row order. Later calls find them by counting hw up from 2n, so the rows
        /// that have buttons must stay the same between calls. Apply and Cancel then move below the
        /// panel.
        /// </summary>
        private void pvLayoutArgControls(bool Init)
        {
            m_InstArgs.SuspendLayout();

            if( m_InstArgs.Controls.Count > 0 )
            {
                // When the rows can't fit, meaning the panel height is below row height times half
                // the child count, a scroll bar width of _ControlHeight is reserved. Example:
                // width 354 without scrolling gives w = 176.
                int w;
                //Vertical bar appears when there are more data than can be displayed in the panel
                if(m_InstArgs.ClientSize.Height < _ControlHeight * ((m_InstArgs.Controls.Count-1)/2))
                    //default
                    w = (m_InstArgs.Width - _ControlHeight)/2;
                else
                    //normal display
                    w = (m_InstArgs.Width-2)/2;

                // w is capped at 150 and the surplus added to labelWidth, so w 176 gives
                // labelWidth 202 and w 150. Caption labels get width w and place the editors at x
                // = w. Editors and read-only value labels get labelWidth, less 25 when a button
                // follows.
                int labelWidth;//label width
                if (w > 150){
                    //maximum edit control width = 150
                    labelWidth = w + (w - 150);//enlarge label width
                    w = 150;
                }
                else {
                    labelWidth = w;
                }
                
                int cnt = InstructionArgumentDatas.Length;
                // hw walks the '...' buttons, which follow the n editors and n labels, so the
                // first button sits at index 2n.
                int hw = 2 * cnt;
                int Y = 0;
                for (int n = 0; n < cnt; n++)
                {
                    Control ctrl = m_InstArgs.Controls[n];

                    //This is labels, after the comboboxes!!
                    m_InstArgs.Controls[n + cnt].Size = new Size(w, _ControlHeight);
                    m_InstArgs.Controls[n + cnt].Location = new Point(0, Y);

                    ctrl.Location = new Point(w, Y);
                    
                    if (ctrl is ComboBox)
                    {
                        ComboBox cb = (ComboBox)ctrl;
                        // The ToPoint argument's combo is disabled on every layout pass.
                        if (this.InstructionArgumentDatas[n].ParameterName.Equals("ToPoint"))
                            cb.Enabled = false;

                        ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
                        PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];
                        // String arguments named image, in any case, get a '...' button that opens
                        // the image file picker.
                        if (ArgumentData.ParameterName.ToLower() == "image" && ArgumentData.BaseDataType.ToLower() == "string")
                        {
                            cb.Size = new Size(labelWidth - 25, _ControlHeight);
                            if (Init)
                            {
                                Button button = new Button();
                                button.Tag = n;
                                button.Text = "...";
                                button.Size = new Size(24, _ControlHeight);
                                button.Location = new Point(w + cb.Width + 1, Y);
                                m_InstArgs.Controls.Add(button);
                                TagInfo.ModifyControlIndex = hw;

                                button.Click += new EventHandler(this.modifySelectNewImage_Click);

                                m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_SelectImageFile"));
                            }
                            else
                            {
                                ((Button)m_InstArgs.Controls[hw]).Location = new Point(w + cb.Width + 1, Y);
                            }
                            hw++;
                        }
                        else if (ArgumentData.PointType == RsPointType.Abs || ArgumentData.PointType == RsPointType.Joint ||
                            ArgumentData.PointType == RsPointType.Rel || ArgumentData.PointType == RsPointType.Ext ||
                            (ArgumentData.IsDataReferenced && ArgumentData.BaseDataType.ToLower() != "string"))
                        {
                            // Point arguments and any referenced non-string data get a '...'
                            // button. Robtargets and jointtargets open the target editors;
                            // everything else opens the generic data editor.
                            cb.Size = new Size(labelWidth - 25, _ControlHeight);
                            if (Init)
                            {
                                Button button = new Button();
                                button.Tag = n;
                                button.Text = "...";
                                button.Size = new Size(24, _ControlHeight);
                                button.Location = new Point(w + cb.Width + 1, Y);
                                m_InstArgs.Controls.Add(button);
                                TagInfo.ModifyControlIndex = hw;

                                if(ArgumentData.BaseDataType.ToLower() == "robtarget")
                                {
                                    button.Click += new EventHandler(this.modifyRobTargetDataButton_Click);

                                    m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_SetProperties") + " " + ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
                                }
                                else if (ArgumentData.BaseDataType.ToLower() == "jointtarget")
                                {
                                    button.Click += new EventHandler(this.modifyJointTargetDataButton_Click);

                                    m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_SetProperties") + " " + ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
                                }
                                else
                                {
                                    button.Click += new EventHandler(this.modifyGenDataButton_Click);

                                    m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_Modify") + " " + ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
                                }
                            }
                            else
                            {
                                ((Button)m_InstArgs.Controls[hw]).Location = new Point(w + cb.Width + 1, Y);
                            }
                            hw++;
                        }
                        else
                        {
                            cb.Size = new Size(labelWidth, _ControlHeight);
                        }

                        // The drop-down list is made 5 pixels wider than the box.
                        cb.DropDownWidth = cb.Width + 5;
                    }
                    else
                    {
                        Label lb = (Label)ctrl;

                        ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)lb.Tag;
                        PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];
                        // Read-only robtarget and jointtarget arguments still get a '...' button
                        // for editing the target data; the jointtarget button is 25 pixels wide,
                        // the others 24.
                        if (ArgumentData.BaseDataType.ToLower() == "robtarget")
                        {
                            lb.Size = new Size(labelWidth - 25, _ControlHeight);
                            if (Init)
                            {
                                Button button = new Button();
                                button.Tag = n;
                                button.Text = "...";
                                button.TextAlign = ContentAlignment.MiddleCenter;
                                button.Size = new Size(24, _ControlHeight);
                                button.Location = new Point(w + lb.Width + 1, Y);
                                m_InstArgs.Controls.Add(button);
                                TagInfo.ModifyControlIndex = hw;

                                m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_SetProperties") + " " + ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
                                button.Click += new EventHandler(this.modifyRobTargetDataButton_Click);
                            }
                            else
                            {
                                ((Button)m_InstArgs.Controls[hw]).Location = new Point(w + lb.Width + 1, Y);
                            }
                            hw++;
                        }
                        else if (ArgumentData.BaseDataType.ToLower() == "jointtarget")
                        {
                            lb.Size = new Size(labelWidth - 25, _ControlHeight);
                            if (Init)
                            {
                                Button button = new Button();
                                button.Tag = n;
                                button.Text = "...";
                                button.TextAlign = ContentAlignment.MiddleCenter;
                                button.Size = new Size(25, _ControlHeight);
                                button.Location = new Point(w + lb.Width + 1, Y);
                                m_InstArgs.Controls.Add(button);
                                TagInfo.ModifyControlIndex = hw;

                                m_ToolTip.SetToolTip(button, ResManager.GetString("Tooltip_SetProperties") + " " + ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_Data"));
                                button.Click += new EventHandler(this.modifyJointTargetDataButton_Click);
                            }
                            else
                            {
                                ((Button)m_InstArgs.Controls[hw]).Location = new Point(w + lb.Width + 1, Y);
                            }
                            hw++;
                        }
                        else
                        {
                            lb.Size = new Size(labelWidth, _ControlHeight);
                        }
                    }

                    // Rows advance by the editor's height plus one pixel, and the panel height is
                    // then set to the total so the buttons below follow it.
                    Y += ctrl.Height + 1;
                }

                m_InstArgs.Height = Y;
            }

            m_InstArgs.ResumeLayout();

            m_Cancel.Location = new Point(this.ClientSize.Width - this.m_Cancel.Width - 12, this.m_InstArgs.Bottom + 4);
            m_Apply.Location = new Point(this.m_Cancel.Left - this.m_Apply.Width - 4, this.m_Cancel.Top);
        }

        /// <summary>
        /// Robtarget data Edit Action 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void modifyRobTargetDataButton_Click(object sender, EventArgs e)
        {
            // The button's Tag is the row index n, which is also the editor's index in the panel;
            // the editor's text is the robtarget name.
            int index = (int)((Button)sender).Tag;
            Control ctrl = m_InstArgs.Controls[index];
            ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)ctrl.Tag;
            PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];

            string dataName = ctrl.Text;

            if (dataName.Length == 0)
            {
                MessageBox.Show(ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            LgTask lgTask = new LgTask(this._RsData);
            // The first station target using the named robtarget is edited; when there is none,
            // the user is told it isn't declared.
            RsTarget[] Targets = lgTask.Task.FindTargetsByRobTarget(lgTask.FindRsRobTargetByName(dataName));
            if (Targets.Length == 0)
            {
                MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + ArgumentData.DataType + " " + dataName + " " + ResManager.GetString("Tooltip_NotDeclaredInTheStation"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            LgTarget Target = new LgTarget(Targets[0]);

            PpGenericDataDescription DataDescr = new PpGenericDataDescription(Target.Target);

            FormEditGenericdata formGenDataEdit = new FormEditGenericdata(lgTask, DataDescr, Control.MousePosition, _widthGenDataPropertiesForm);
            // On OK the dialog width is kept for next time, and the changes are written between
            // the two undo stages: inline flag, module setting, module name and storage type. An
            // empty module name falls back to Module1. Module settings 3 and 4 take the task's
            // VcProcDataModuleName and VcCalibDataModuleName instead.
            if (formGenDataEdit.ShowDialog() == DialogResult.OK)
            {
                _widthGenDataPropertiesForm = formGenDataEdit.Width;
                CreateGenDataEventData = new PathViewEventData(0, this.UserControlHeader + " Modify: " + dataName);
                this.SendCreateGenDataEvent(); // Undo starts at the first stage of the modification
                string moduleName = formGenDataEdit.GenericDataDescription.ModuleName;
                if (moduleName == string.Empty)
                    moduleName = "Module1"; // Default

                Target.Target.RobTarget.IsInline = formGenDataEdit.GenericDataDescription.SyncAsInline;
                Target.SyncToModuleSetting = formGenDataEdit.GenericDataDescription.SyncToModuleSetting;
                if (Target.SyncToModuleSetting == 3)
                    moduleName = lgTask.VcProcDataModuleName;
                else if (Target.SyncToModuleSetting == 4)
                    moduleName = lgTask.VcCalibDataModuleName;

                Target.Target.RobTarget.ModuleName = moduleName;
                Target.Target.RobTarget.StorageType = (RapidStorageType)formGenDataEdit.GenericDataDescription.RapidStorageType;

                CreateGenDataEventData.Action = 1;
                this.SendCreateGenDataEvent(); // Undo at the second stage of the modification
                return;
            }
        }

        /// <summary>
        /// JointTarget data Edit Action 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void modifyJointTargetDataButton_Click(object sender, EventArgs e)
        {
            // Same flow as the robtarget editor, except that the joint target is found by name
            // through LgTask and edited through LgPpJointTarget.
            int index = (int)((Button)sender).Tag;
            Control ctrl = m_InstArgs.Controls[index];
            ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)ctrl.Tag;
            PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];

            string dataName = ctrl.Text;

            if (dataName.Length == 0)
            {
                MessageBox.Show(ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            LgTask lgTask = new LgTask(this._RsData);
            RsJointTarget data = lgTask.FindJointTargetByName(dataName);
            if (null == data)
            {
                MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + ArgumentData.DataType + " " + dataName + " " + ResManager.GetString("Tooltip_NotDeclaredInTheStation"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            LgPpJointTarget lgPpJT = new LgPpJointTarget(data);
            PpGenericDataDescription GDDdescription = new PpGenericDataDescription(lgPpJT.JointTarget);

            FormEditGenericdata formGenDataEdit = new FormEditGenericdata(lgTask, GDDdescription, Control.MousePosition, _widthGenDataPropertiesForm);
            if (formGenDataEdit.ShowDialog() == DialogResult.OK)
            {
                _widthGenDataPropertiesForm = formGenDataEdit.Width;
                CreateGenDataEventData = new PathViewEventData(0, this.UserControlHeader + " Modify: " + dataName);
                this.SendCreateGenDataEvent(); // Undo starts at the first stage of the modification
                string moduleName = formGenDataEdit.GenericDataDescription.ModuleName;
                if (moduleName == string.Empty)
                    moduleName = "Module1"; // Default

                lgPpJT.JointTarget.IsInline = formGenDataEdit.GenericDataDescription.SyncAsInline;
                lgPpJT.SyncToModuleSetting = formGenDataEdit.GenericDataDescription.SyncToModuleSetting;
                if (lgPpJT.SyncToModuleSetting == 3)
                    moduleName = lgTask.VcProcDataModuleName;
                else if (lgPpJT.SyncToModuleSetting == 4)
                    moduleName = lgTask.VcCalibDataModuleName;

                lgPpJT.JointTarget.ModuleName = moduleName;
                lgPpJT.JointTarget.StorageType = (RapidStorageType)formGenDataEdit.GenericDataDescription.RapidStorageType;

                CreateGenDataEventData.Action = 1;
                this.SendCreateGenDataEvent(); // Undo at the second stage of the modification
                return;
            }
        }

        /// <summary>
        /// Edits the generic data named by the combo text. When the task doesn't yet hold it, myVc
        /// is asked to update that data in the task and the lookup is retried. The browser's cached
        /// description is copied when available; otherwise one is built from the declaration.
        /// </summary>
        private void modifyGenDataButton_Click(object sender, EventArgs e)
        {
            int index = (int)((Button)sender).Tag;
            ComboBox cb = (ComboBox)m_InstArgs.Controls[index];
            ComboBoxTagInfo TagInfo = (ComboBoxTagInfo)cb.Tag;
            PpInstructionArgumentData ArgumentData = this.InstructionArgumentDatas[TagInfo.Index];

            string dataName = cb.Text;

            if (dataName.Length == 0)
            {
                MessageBox.Show(ArgumentData.ParameterName + " " + ResManager.GetString("Tooltip_NoDataSelected"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            LgTask lgTask = new LgTask(this._RsData);


            RsGenericDataDeclaration data = lgTask.FindGenericDataByTypeAndName(ArgumentData.DataType, dataName);

            //Get the data to be editing from memory directly, to get the Rs data description
            PpGenericDataDescription GDDdescription = null;
            if (null == data)
            {
                if (MainClass.myVc.UpdateGenericDataInTask(lgTask.Task, ArgumentData.DataType, dataName))
                {
                    data = lgTask.FindGenericDataByTypeAndName(ArgumentData.DataType, dataName);
                }
            }


            if (null != data)
            {
                if (null != MainClass.BrowserToolWindow)
                {
                    PpBrowser Form = MainClass.BrowserToolWindow.Control as PpBrowser;
                    if (null != Form)
                        GDDdescription = Form.PpGenericDataDescriptions.CopyGenericDataByDataName(dataName);
                }

                if (null == GDDdescription)
                    GDDdescription = new PpGenericDataDescription(data);

                //Open data edit dlg..
                FormEditGenericdata formGenDataEdit = new FormEditGenericdata(lgTask, GDDdescription, Control.MousePosition, _widthGenDataPropertiesForm);
                
                // For reference vectors the dialog gets the axis and callbackRefVect, which
                // adjusts the expression it accepts.
                if ((ArgumentData.ParameterName == "RefVectX") || (ArgumentData.ParameterName == "RefVectZ"))
                {
                    formGenDataEdit.AxisType = 
                        (ArgumentData.ParameterName == "RefVectX") ? 
                        Axis.X : Axis.Z;
                    formGenDataEdit.DataValidAdjustCallBack = new FormEditGenericdata.GenericDataValidAdjustCallBack(this.callbackRefVect);
                }
                
                if (formGenDataEdit.ShowDialog() == DialogResult.OK)
                {
                    _widthGenDataPropertiesForm = formGenDataEdit.Width;
                    CreateGenDataEventData = new PathViewEventData(0, this.UserControlHeader + " Modify: " + dataName);
                    this.SendCreateGenDataEvent(); // Undo starts at the first stage of the modification

                    LgGenericDataDeclaration lgGenericData = new LgGenericDataDeclaration(data);
                    // The declaration is updated from the edited description between the two undo
                    // stages, and Apply is then recomputed from InstructionArgumentsComplete.
                    lgGenericData.Update(formGenDataEdit.GenericDataDescription);

                    CreateGenDataEventData.Action = 1;
                    this.SendCreateGenDataEvent(); // Undo at the second stage of the modification

                    m_Apply.Enabled = this.InstructionArgumentsComplete();
                    return;
                }
            }
            else
            {
                MessageBox.Show(ResManager.GetString("Tooltip_Data") + " " + ArgumentData.DataType + " " + dataName + " " + ResManager.GetString("Tooltip_NotDeclaredInTheStation"), InterfaceHelper.TextApplicationName + " " + ResManager.GetString("Tooltip_ModifyData"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// Validation callback for reference vector edits. A nonzero vector updates the target
        /// reference matrix of the active move instruction for the given axis, and the expression
        /// read back from it is returned. A zero vector shows an error and returns null. Relies on
        /// _lgMvInst, which ActivateControl sets only for move instructions.
        /// </summary>
        private string callbackRefVect(string exp, Axis axisType)
        {
            string retExp = null;

            Vector3 refV = CuttingHelper.ConvertStringToVector(exp);
            if (refV != Vector3.ZeroVector)
            {
                PpHelper.UpdateTargetRefMatrixInMoveInstByRefVect(this._lgMvInst.MoveInstruction, refV, axisType);
                retExp = PpHelper.GetReferenceVectorStringInMoveInst(this._lgMvInst.MoveInstruction, axisType);
            }
            else
            {
                string errMsg = ResManager.GetString("MSG_ZeroVector");
                MessageBox.Show(errMsg, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return retExp;
        }


        /// <summary>
        /// Lets the user pick an image for an image argument, with the control disabled while the
        /// dialog is open. The dialog starts in the controller's HOME folder and lists the image
        /// folders marked ShowInList plus the user project folder. The chosen file name, as a
        /// string value, becomes the combo text and raises cb_TextChanged. Files from folders
        /// outside the image directory list are copied into HOME.
        /// </summary>
        private void modifySelectNewImage_Click(object sender, EventArgs e)
        {
            int index = (int)((Button)sender).Tag;
            ComboBox cb = (ComboBox)m_InstArgs.Controls[index];
            this.Enabled = false;
            LgTask lgTask = new LgTask(this._RsData);
            LgController lgController = new LgController((RsIrc5Controller)lgTask.Task.Parent);
            //update VcImageFileDirectoryList first
            lgController.UpdateVcImageFileDirectoryList();

            Button button = (Button)sender;
            ShellOpenFileDialog dlg = new ShellOpenFileDialog();
            dlg.Title = "Select Image File";
            string dir = System.IO.Path.Combine(lgController.BaseDirectory, "HOME");
            dlg.InitialDirectory = dir;
            dlg.SetFilter("Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF");
            List<string> custompLaces = new List<string>(5);
            if (lgController.VcImageFileDirectoryList.Count > 0)
            {
                for (int i = 0; i < lgController.VcImageFileDirectoryList.Count; i++)
                {
                    PpVcImageFileDirectory fileDir = lgController.VcImageFileDirectoryList[i];
                    if (fileDir.ShowInList)
                    {
                        custompLaces.Add(fileDir.Path);
                    }
                }
            }
            //Add UserProjectDirectory for "My Recent Documents"
            custompLaces.Add(AppConfiguration.UserProjectDirectory);
            dlg.SetPlaces(custompLaces.ToArray());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = dlg.FileName;
                cb.Text = PpHelper.RapidStringValue(System.IO.Path.GetFileName(fileName));

                string fileSource = System.IO.Path.GetDirectoryName(fileName);
                if (!lgController.PathInVcImageFileDirectoryList(fileSource))
                {
                    string fileTarget = lgController.BaseDirectory + @"\HOME\" + System.IO.Path.GetFileName(fileName);
                    pvCopyFileIfNotPresent(fileName, fileTarget);
                }
            }
            this.Enabled = true;
        }
        /// <summary>
        /// Copies only when the target doesn't exist, so an existing file is kept. Any failure is
        /// logged as a warning with the source path instead of being thrown.
        /// </summary>
        private void pvCopyFileIfNotPresent(string From, string To)
        {
            try
            {
                if (System.IO.File.Exists(To) == false)
                {
                    System.IO.File.Copy(From, To);
                }
            }
            catch
            {
                MainClass.OutputLog(LogMessageSeverity.Warning, ResManager.GetString("OUTPUT_FailedToCopyFile"), From);
            }
        }
        #endregion // Btn Handling

        #region Procedures

        /// <summary>
        /// Offers the public process templates of the task that build a valid definition and have
        /// the same point count as the current instruction; a negative count accepts any point
        /// count. The name already at index 0 is skipped.
        /// Each added name is appended together with its Definition, so that _RsProcesses[i]
        /// matches item i.
        /// </summary>
        private void pvAddRsInstructionTemplates(RsTask Task, MotionType MotionType, bool NeedRobTarget, bool NeedJointTarget, bool IsRobot, int PointCount)
        {
            // Add all instruction templates
            string Text = "";
            if (m_ActiveProcess.Items.Count > 0)
                Text = (string)m_ActiveProcess.Items[0];

            foreach (RsProcessDefinition ProcessDefinition in Task.ProcessDefinitions)
            {
                // Process definitions that ObjAttributes reports as private are not offered.
                if (false == ppSupport.ObjAttributes.RsProcessDefinitionIsPrivate(ProcessDefinition))
                {
                    foreach (RsProcessTemplate PT in ProcessDefinition.ProcessTemplates)
                    {
                        // Validity depends on the motion type and on the robtarget, jointtarget
                        // and robot flags passed in.
                        Definition InstDef = new Definition(Task, ProcessDefinition.Name, PT.Name, MotionType, NeedRobTarget, NeedJointTarget, IsRobot);
                        if (InstDef.Valid)
                        {
                            if (Text != InstDef.FullName && (PointCount < 0 || InstDef.PointCount == PointCount))
                            {
                                _RsProcesses.Add(InstDef);
                                m_ActiveProcess.Items.Add(InstDef.FullName);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Appends the browser's process templates for the view's controller and task as Process
        /// objects, skipping the one named like the selected Process. It must run after index 0 is
        /// selected, since it reads SelectedItem as the current Process.
        /// </summary>
        private void AddProcessTemplates(ItemListView View)
        {
            // Add instruction templates from the browser.
            TreeNode Node = ((PpBrowser)MainClass.BrowserToolWindow.Control).GetTemplateNode(View.ControllerIndex, View.TaskIndex, NodeBase.ENodeType.ProcessTemplates);
            if (null != Node)
            {
                if (Node.Nodes.Count > 0)
                {
                    Process currentProcess = (Process)m_ActiveProcess.SelectedItem;
                    for (int index = 0; index < Node.Nodes.Count; index++)
                    {
                        NodeProcess NodeProc = (NodeProcess)Node.Nodes[index].Tag;
                        if (NodeProc.Process.Name != currentProcess.Name)
                            m_ActiveProcess.Items.Add(NodeProc.Process);
                    }
                }
            }
        }
        #endregion // Procedures
    }//end of class
}
