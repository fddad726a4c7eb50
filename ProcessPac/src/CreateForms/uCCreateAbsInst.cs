/*
 * Builds and drives a panel that lets the user jog the robot and active external axes of a task
 * with sliders, then adds an absolute-joint move instruction at the selected path item.
 * ActivateControl reads the task's mechanical units, sets slider limits and values, and fills the
 * process list with one-point instruction templates. Slider events move the mechanisms in the
 * station right away. OnFinished turns the slider values into a new joint target and move
 * instruction. Every unit conversion goes through the shared m_quantity field, so each conversion
 * sets it to Angle or Length first. Undo steps are opened by UndoStart and closed by UndoEnd, by
 * Cancel, by deactivation, or by a one-second timer after a control loses focus.
 */
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.UI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessPac.CreateForms
{
	/// <summary>
	/// Panel state lives in the fields below and is rebuilt on each ActivateControl.
	/// _blockEventFlag, which comes from the base class, stops the event handlers from moving
	/// mechanisms or opening undo steps while the code itself sets slider values.
	/// </summary>
	public class ucCreateAbsInst : ProcessPac.PathViews.CommonUCInterface
	{
		#region Members
		private System.Windows.Forms.Label m_lbActiveProcess;
		private System.Windows.Forms.ComboBox m_ActiveProcess;
		private System.Windows.Forms.Button m_OK;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.Button m_Nailed;
		private System.Windows.Forms.ImageList m_FormImages;
		private System.Windows.Forms.GroupBox m_grExternalAxes;
		private System.Windows.Forms.GroupBox m_grRobotAxes;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Joint values in SI units: each is written for a robot axis in m_OK_Click only when a
		/// robot mechanism was found.
		/// </summary>
		public RobotAxisValues RobotAxesValues;
		public ExternalAxisValues ExternalAxesValues;
		public bool FormVisible;
		/// <summary>
		/// True when the robot has a parallel arm. The inner limits of sliders 1 and 2 (axes 2 and
		/// 3) are then taken from the mechanism's current joint limits rather than its static ones,
		/// and are read again after each move.
		/// </summary>
		private bool _Axes23Linked;
		/// <summary>
		/// Shared by the robot and external slider handlers: set on MouseDown and cleared on
		/// MouseUp, so ValueChanged can tell dragging apart from keyboard or wheel changes.
		/// </summary>
		private bool _LeftMouseButtonDown;
		/// <summary>
		/// Counts ValueChanged events during a mouse drag, cycling 0..5, so only every sixth change
		/// moves the robot. MouseDown resets it to 0.
		/// </summary>
		private int _RobotAxesValueChangeCount;
		private int _ExtAxesValueChangeCount;
		/// <summary>
		/// Maps "MechanismName_UnitName" to the Mechanism for each active external unit. The same
		/// key is passed to each ExtAxesMapping, and later lookups use ExtAxMap.MechanismName.
		/// </summary>
		private Hashtable m_ExtAxesMechs;
		private System.Windows.Forms.Button m_Present;
		private Mechanism m_RobotMech;
		private System.Windows.Forms.ToolTip m_ToolTip;
		/// <summary>
		/// Definition objects kept in the same order as the items of m_ActiveProcess, so a combo
		/// index also indexes this list.
		/// </summary>
		private ArrayList _RsProcesses;
		/// <summary>
		/// Remembers the selected process between activations. It is written by
		/// SelectedInstDefinition and restored in ActivateControl.
		/// </summary>
		private int _SelectedIndexLast;
		/// <summary>
		/// Step sizes in SI units (metres or radians). SetSliderDeltas converts them to the active
		/// display unit and rounds them to whole numbers.
		/// </summary>
		private double _FineTunePrism;
		private double _SmallDeltaPrism;
		private double _LargeDeltaPrism;
		private double _FineTuneRot;
		private double _SmallDeltaRot;
		private System.Windows.Forms.CheckBox m_FineTune;
		private double _LargeDeltaRot;
		/// <summary>
		/// One-second timer (Interval 1000) started by Control_LostFocus. Its tick closes the open
		/// undo step if focus has not moved on to another edited control.
		/// </summary>
		private System.Windows.Forms.Timer tiUndoEnd;
		private SliderEx[] m_RobotAxes = new SliderEx[6];
		private SliderEx[] m_ExtAxes = new SliderEx[6];
		/// <summary>
		/// Scratch unit selector shared by every conversion in this class. Each method sets it
		/// before calling ConvertFromSI or ConvertToSI, because a leftover Length value would scale
		/// angles wrongly.
		/// </summary>
		private Quantity m_quantity = Quantity.Angle;
		/// <summary>
		/// Name of the control whose LostFocus last started the undo-end timer. The tick compares
		/// it with UndoEventData.ObjectName.
		/// </summary>
		private string _LastLostFocusControlName = string.Empty;
		#endregion

		#region Constructor, Destructor
		/// <summary>
		/// Sets step sizes in SI before InitializeComponent and BuildControls, because
		/// BuildControls calls SetSliderDeltas, which reads them.
		/// </summary>
		public ucCreateAbsInst()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung.
			//
			this.UserControlType = ProcessPac.PathViews.eUserControlType.CreateInstruction;
			this.UserControlHeader = ResManager.GetString("PathView_Create") + " " +
				ResManager.GetString("PathView_Create_AbsJoint_Instruction");
			//
			_FineTunePrism = 0.001;		// in Meter / Inch
			_SmallDeltaPrism = 0.01;	// in Meter / Inch
			_LargeDeltaPrism = 0.1;		// in Meter / Inch
			//
			_FineTuneRot = 1.0 / 180 * Math.PI;		// in Degree / Rad
			_SmallDeltaRot = 5.0 / 180 * Math.PI;		// in Degree / Rad
			_LargeDeltaRot = 45.0 / 180 * Math.PI;	// in Degree / Rad
			//
			InitializeComponent();
			//
			this.BuildControls();
		}
		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer components (image list, tooltip, timer).
			// The base class then disposes the child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCreateAbsInst));
			this.m_ActiveProcess = new System.Windows.Forms.ComboBox();
			this.m_OK = new System.Windows.Forms.Button();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_Nailed = new System.Windows.Forms.Button();
			this.m_FormImages = new System.Windows.Forms.ImageList(this.components);
			this.m_grRobotAxes = new System.Windows.Forms.GroupBox();
			this.m_grExternalAxes = new System.Windows.Forms.GroupBox();
			this.m_lbActiveProcess = new System.Windows.Forms.Label();
			this.m_Present = new System.Windows.Forms.Button();
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_FineTune = new System.Windows.Forms.CheckBox();
			this.tiUndoEnd = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_ActiveProcess
			// 
			this.m_ActiveProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_ActiveProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ActiveProcess.Location = new System.Drawing.Point(16, 40);
			this.m_ActiveProcess.Name = "m_ActiveProcess";
			this.m_ActiveProcess.Size = new System.Drawing.Size(349, 21);
			this.m_ActiveProcess.TabIndex = 0;
			this.m_ActiveProcess.SelectedIndexChanged += new System.EventHandler(this.m_ActiveProcess_SelectedIndexChanged);
			// 
			// m_OK
			// 
			this.m_OK.Location = new System.Drawing.Point(245, 320);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(56, 24);
			this.m_OK.TabIndex = 2;
			this.m_OK.Text = "OK";
			// 
			// m_Cancel
			// 
			this.m_Cancel.Location = new System.Drawing.Point(309, 320);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(56, 24);
			this.m_Cancel.TabIndex = 3;
			this.m_Cancel.Text = "Cancel";
			// 
			// m_Nailed
			// 
			this.m_Nailed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_Nailed.ImageIndex = 0;
			this.m_Nailed.ImageList = this.m_FormImages;
			this.m_Nailed.Location = new System.Drawing.Point(333, 8);
			this.m_Nailed.Name = "m_Nailed";
			this.m_Nailed.Size = new System.Drawing.Size(24, 24);
			this.m_Nailed.TabIndex = 4;
			// 
			// m_FormImages
			// 
			this.m_FormImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_FormImages.ImageStream")));
			this.m_FormImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_FormImages.Images.SetKeyName(0, "");
			this.m_FormImages.Images.SetKeyName(1, "");
			// 
			// m_grRobotAxes
			// 
			this.m_grRobotAxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_grRobotAxes.Location = new System.Drawing.Point(8, 80);
			this.m_grRobotAxes.Name = "m_grRobotAxes";
			this.m_grRobotAxes.Size = new System.Drawing.Size(357, 104);
			this.m_grRobotAxes.TabIndex = 5;
			this.m_grRobotAxes.TabStop = false;
			this.m_grRobotAxes.Text = "Robot axes";
			// 
			// m_grExternalAxes
			// 
			this.m_grExternalAxes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_grExternalAxes.Location = new System.Drawing.Point(8, 192);
			this.m_grExternalAxes.Name = "m_grExternalAxes";
			this.m_grExternalAxes.Size = new System.Drawing.Size(357, 120);
			this.m_grExternalAxes.TabIndex = 6;
			this.m_grExternalAxes.TabStop = false;
			this.m_grExternalAxes.Text = "External axes";
			// 
			// m_lbActiveProcess
			// 
			this.m_lbActiveProcess.Location = new System.Drawing.Point(16, 16);
			this.m_lbActiveProcess.Name = "m_lbActiveProcess";
			this.m_lbActiveProcess.Size = new System.Drawing.Size(128, 16);
			this.m_lbActiveProcess.TabIndex = 7;
			this.m_lbActiveProcess.Text = "Process";
			// 
			// m_Present
			// 
			this.m_Present.Location = new System.Drawing.Point(173, 320);
			this.m_Present.Name = "m_Present";
			this.m_Present.Size = new System.Drawing.Size(64, 24);
			this.m_Present.TabIndex = 11;
			this.m_Present.Text = "Present";
			// 
			// m_FineTune
			// 
			this.m_FineTune.AutoSize = true;
			this.m_FineTune.Location = new System.Drawing.Point(8, 320);
			this.m_FineTune.Name = "m_FineTune";
			this.m_FineTune.Size = new System.Drawing.Size(74, 17);
			this.m_FineTune.TabIndex = 12;
			this.m_FineTune.Text = "Fine Tune";
			this.m_FineTune.UseVisualStyleBackColor = true;
			this.m_FineTune.CheckedChanged += new System.EventHandler(this.m_FineTune_CheckedChanged);
			// 
			// tiUndoEnd
			// 
			this.tiUndoEnd.Interval = 1000;
			this.tiUndoEnd.Tick += new System.EventHandler(this.tiUndoEnd_Tick);
			// 
			// ucCreateAbsInst
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.m_FineTune);
			this.Controls.Add(this.m_Present);
			this.Controls.Add(this.m_lbActiveProcess);
			this.Controls.Add(this.m_grExternalAxes);
			this.Controls.Add(this.m_grRobotAxes);
			this.Controls.Add(this.m_Nailed);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_ActiveProcess);
			this.Name = "ucCreateAbsInst";
			this.Size = new System.Drawing.Size(373, 357);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion

		#region Private functions for controls
		/// <summary>
		/// Lays out the controls in code and creates the 6 robot and 6 external sliders. It also
		/// wires every control's LostFocus to the undo timer logic. Nothing here clears
		/// _blockEventFlag; ActivateControl resets it at its end.
		/// </summary>
		private void BuildControls()
		{
			//
			this._blockEventFlag = true;
			//
			this.SuspendLayout();
			//
			int LeftBorder = 8;
			// With an 8-pixel border on both sides, a 373-pixel-wide client area gives
			// ControlWidth 357 and RightBorder 365.
			int ControlWidth = this.ClientSize.Width - 2 * LeftBorder;
			int RightBorder = LeftBorder + ControlWidth;
			//
			InterfaceHelper.DefineButton(this, this.m_Nailed, 16, -1);
			this.m_Nailed.Location = new System.Drawing.Point(
				RightBorder - m_Nailed.Width, 0);
			//
			this.m_ActiveProcess.Location = this.LocationNextControl(this.m_Nailed, LeftBorder, 4);
			this.m_lbActiveProcess.Location = new Point(LeftBorder, m_ActiveProcess.Top - m_lbActiveProcess.Height);
			this.m_lbActiveProcess.Text = InterfaceHelper.TextProcess;
			this.m_ActiveProcess.Width = this.ClientSize.Width - 2 * this.m_ActiveProcess.Left;
			//
			this.m_grRobotAxes.Location = this.LocationNextControl(this.m_ActiveProcess, LeftBorder,  4);
			this.m_grRobotAxes.Width = ControlWidth;
			//
			this.m_grExternalAxes.Text = ResManager.GetString("Label_ExternalAxes");
			this.m_grRobotAxes.Text = ResManager.GetString("Label_RobotAxes");
			this.m_quantity = Quantity.Angle;
			//
			// Sliders are being defined at the appropriate groupbox
			int AxesGroupLeftBorder = 4;
			// Each slider starts one pixel above the previous slider's bottom edge, so the borders
			// of neighbouring sliders overlap.
			int priorSliderTop = 16;
			for (int iIndex = 0; iIndex < this.m_RobotAxes.Length; iIndex++)
			{
				//
				this.m_RobotAxes[iIndex] = new SliderEx();
				this.m_RobotAxes[iIndex].Name = "m_RobotAxes_" + iIndex;	// Needed in _RobotAxesValues_ValueChanged()
				this.m_RobotAxes[iIndex].Tag = null;						// Needed in _RobotAxesValues_ValueChanged()
				this.m_grRobotAxes.Controls.Add(this.m_RobotAxes[iIndex]);
				//
				this.m_RobotAxes[iIndex].Location = new Point(AxesGroupLeftBorder, priorSliderTop);
				this.m_RobotAxes[iIndex].Width = this.m_grRobotAxes.ClientSize.Width - 2 * AxesGroupLeftBorder;
				this.m_RobotAxes[iIndex].Anchor = AnchorStyles.Left | AnchorStyles.Top;
				this.m_RobotAxes[iIndex].TabIndex = iIndex + 1;
				//
				this.SetSliderDeltas(this.m_RobotAxes[iIndex]);
				this.m_RobotAxes[iIndex].FineTune = false;
				this.m_RobotAxes[iIndex].AllowEdit = true;
				//
				priorSliderTop = priorSliderTop + this.m_RobotAxes[iIndex].Height - 1;
				this.m_RobotAxes[iIndex].ValueChanged += new EventHandler(this.m_RobotAxesValues_ValueChanged);
				this.m_RobotAxes[iIndex].MouseDown += new MouseEventHandler(this.m_RobotAxesValues_MouseDown);
				this.m_RobotAxes[iIndex].MouseUp += new MouseEventHandler(this.m_RobotAxesValues_MouseUp);
				this.m_RobotAxes[iIndex].LostFocus += new EventHandler(this.Control_LostFocus);
			}
			// Shrinks the group box so it fits the stacked sliders plus an 8-pixel bottom margin.
			// The external group is then placed 8 pixels below it.
			this.m_grRobotAxes.ClientSize = new Size(this.m_grRobotAxes.ClientSize.Width, priorSliderTop + 8);
			//
			// Sliders of ext axes are being defined at the appropriate groupbox
			this.m_grExternalAxes.Location = new Point(this.m_grRobotAxes.Left, this.m_grRobotAxes.Top + this.m_grRobotAxes.Height + 8);
			this.m_grExternalAxes.Width = this.m_grRobotAxes.Width;
			priorSliderTop = 16;
			for (int iIndex = 0; iIndex < this.m_ExtAxes.Length; iIndex++)
			{
				//
				this.m_ExtAxes[iIndex] = new SliderEx();
				this.m_ExtAxes[iIndex].Name = "m_ExtAxes_" + iIndex;	// Needed in _ExtAxesValues_ValueChanged()
				this.m_ExtAxes[iIndex].Tag = null;					// Needed in _ExtAxesValues_ValueChanged()
				this.m_grExternalAxes.Controls.Add(this.m_ExtAxes[iIndex]);
				//
				this.m_ExtAxes[iIndex].Location = new Point(AxesGroupLeftBorder, priorSliderTop);
				this.m_ExtAxes[iIndex].Width = this.m_grExternalAxes.ClientSize.Width - 2 * AxesGroupLeftBorder;
				this.m_ExtAxes[iIndex].Anchor = AnchorStyles.Left | AnchorStyles.Top;
				this.m_ExtAxes[iIndex].TabIndex = iIndex + 1;
				//
				this.m_ExtAxes[iIndex].SmallDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._SmallDeltaRot), 0);
				this.m_ExtAxes[iIndex].LargeDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._LargeDeltaRot), 0);
				this.SetSliderDeltas(this.m_ExtAxes[iIndex]);
				this.m_ExtAxes[iIndex].FineTune = false;
				this.m_ExtAxes[iIndex].AllowEdit = true;
				//
				priorSliderTop = priorSliderTop + this.m_ExtAxes[iIndex].Height - 1;
				this.m_ExtAxes[iIndex].ValueChanged += new EventHandler(this.m_ExtAxes_ValueChanged);
				this.m_ExtAxes[iIndex].MouseDown +=new MouseEventHandler(this.m_ExtAxes_MouseDown);
				this.m_ExtAxes[iIndex].MouseUp +=new MouseEventHandler(this.m_ExtAxes_MouseUp);
				this.m_ExtAxes[iIndex].LostFocus += new EventHandler(this.Control_LostFocus);
			}
			this.m_grExternalAxes.ClientSize = new Size(this.m_grExternalAxes.ClientSize.Width, priorSliderTop + 8);
			//
			this.m_FineTune.Location = new Point(m_grExternalAxes.Left, m_grExternalAxes.Top + m_grExternalAxes.Height + 2);
			this.m_FineTune.Text = ResManager.GetString("Label_FineTune");
			//
			InterfaceHelper.DefineButton(this, this.m_Cancel, 4, -1);			// define standard "right side button"
			InterfaceHelper.DefineButton(this, this.m_OK, 256, -1);			// define standard "right side button"
			InterfaceHelper.DefineButton(this, this.m_Present, 64, -1);		// define standard "right side button"
			//
			this.m_Cancel.Location = this.LocationNextControl(this.m_FineTune, m_grExternalAxes.Left + m_grExternalAxes.Width - this.m_Cancel.Width, 0);
			this.m_OK.Location = new Point(this.m_Cancel.Left - this.m_OK.Width - 4, this.m_Cancel.Top);
			this.m_Present.Location = new Point(this.m_OK.Left - this.m_Present.Width - 4, this.m_OK.Top);
			//
			this.ClientSize = new System.Drawing.Size(this.MinimumSize.Width, m_Cancel.Top + this.m_Cancel.Height + 		// adjust height
				InterfaceHelper.BottomBorder);
			//
			this.m_ExtAxesMechs = new Hashtable();
			// Created once here and only cleared afterwards by InitControls and
			// pvAddRsInstructionTemplates. Activations reuse the same instances.
			this._RsProcesses = new ArrayList();
			//
			this.m_FineTune.LostFocus += new EventHandler(this.Control_LostFocus);
			this.m_Present.LostFocus += new EventHandler(this.Control_LostFocus);
			this.m_Nailed.LostFocus += new EventHandler(this.Control_LostFocus);
			this.m_ActiveProcess.LostFocus += new EventHandler(this.Control_LostFocus);
			//
			this.ResumeLayout();
		}
		/// <summary>
		/// Returns the point at column Left, Spacing pixels below the bottom edge of cntrl.
		/// </summary>
		private Point LocationNextControl(Control cntrl, int Left, int Spacing)
		{
			return new Point(Left, cntrl.Top + cntrl.Height + Spacing);
		}
		#endregion

		#region Public properties
		/// <summary>
		/// True only after ActivateControl found a unit of type Robot in the task. InitControls
		/// clears m_RobotMech again.
		/// </summary>
		public bool IsRobot
		{
			get
			{
				if(this.m_RobotMech != null)
					return(true);
				return false;
			} //get
		} //IsRobot
		/// <summary>
		/// Reading this property has a side effect. It stores the current combo index in
		/// _SelectedIndexLast, so the next activation reselects the same process.
		/// </summary>
		public InstTemplates.Definition SelectedInstDefinition
		{
			get
			{
				// The combo and _RsProcesses are filled together in pvAddRsInstructionTemplates,
				// so the combo index is valid for the list.
				this._SelectedIndexLast = this.m_ActiveProcess.SelectedIndex;
				return(InstTemplates.Definition)this._RsProcesses[this._SelectedIndexLast];
			} //get
		} //SelectedInstDefinition
		public bool IsApplyEnabled
		{
			get { return this.m_OK.Enabled; }
		} //IsApplyEnabled
		/// <summary>
		/// m_Nailed_Click toggles the button image between 0 and 1. Image 1 means the panel is
		/// pinned.
		/// </summary>
		public override bool NailedToForm
		{
			get
			{
				if(this.m_Nailed.ImageIndex == 1)
					return(true);
				return(false);
			} //get
		} //NailedToForm
		#endregion

		#region Public functions
		/// <summary>
		/// Rebuilds the panel for the active path item's task. Robot sliders get the robot's static
		/// limits and current joints. Each movable external joint gets the slider for its logical
		/// axis, and each non-movable one has its current value written straight into
		/// ExternalAxesValues. The method then enables groups and buttons and reloads the process
		/// templates.
		/// </summary>
		public override void ActivateControl(ItemListView View)
		{
			base.ActivateControl (View);
			// Any exception is logged and the catch resets _blockEventFlag, so the slider,
			// fine-tune and process handlers keep accepting user input.
			try
			{
				// Suppresses the slider and combo handlers while limits, values and the selected
				// index are set below. InitControls also closes any undo step left open by a
				// previous activation.
				this._blockEventFlag = true;
				this.InitControls();
				//
				// Undo data
				this.UndoEventData = new PathViewEventData((int)PathViews.PathViewEventData.eAction.None, View.TaskName + " " + Text);
				//
				//---------------------------------------
				// Initialize Form-Controls
				//
				bool RobotIsActive = false;
				bool ExtAxesActive = false;
				bool[] EnableExtAxes = new bool[] { false, false, false, false, false, false };
				// Fresh value sets, so values from an earlier target do not carry over. Joints
				// that no slider covers keep whatever the new objects start with, unless
				// SetExtAxesValues fills them.
				this.RobotAxesValues = new RobotAxisValues();
				this.ExternalAxesValues = new ExternalAxisValues();
				//
				RsTask RsTask = LgTask.GetRsTask(View.ActivePathItem.PathProcedure);
				// Only robots and active positioner or conveyor units are handled. Other unit
				// types and inactive units leave their sliders disabled.
				foreach(RsMechanicalUnit Mu in RsIrc5Controller.FindMechanicalUnitsByTask(RsTask))
				{
					if(Mu.MechanicalUnitType == MechanicalUnitType.Robot)
					{
						RobotIsActive = true;
						//
						// Robot axes settings
						this.m_RobotMech = Mu.Mechanism;
						double[] RobAxValues = this.m_RobotMech.GetJointValues();
						LgMech LgrobotMech = new LgMech(this.m_RobotMech);
						// Read before SetSliderLimitsRobot, which needs it to decide whether to
						// override the inner limits of axes 2 and 3.
						this._Axes23Linked = LgrobotMech.HasParallelArm;
						//
						// Robot sliders initializing
						// Max / Min Limit assigned
						double[] Min;
						double[] Max;
						// Static limits become both outer and inner slider limits. For a parallel
						// arm the inner limits of axes 2 and 3 are then narrowed inside
						// SetSliderLimitsRobot.
						this.m_RobotMech.GetStaticJointLimits(out Min, out Max);
						//
						this.SetSliderLimitsRobot(this.m_RobotAxes, ref Min, ref Max, ref RobAxValues);
						// Makes one slider visible per robot joint and sets its tooltip, for
						// example "UnitName: 1 : MechName" for the first axis.
						for(int iIndex = 0; iIndex < RobAxValues.Length; iIndex++)
						{
							this.m_RobotAxes[iIndex].Visible = true;
							int iCount = iIndex + 1;
							m_ToolTip.SetToolTip(m_RobotAxes[iIndex], Mu.Name + ": " + iCount + " : " + Mu.Mechanism.Name);
						} //for
					} //if
					else if(Mu.MechanicalUnitType == MechanicalUnitType.Positioner || Mu.MechanicalUnitType == MechanicalUnitType.Conveyor)
					{
						// consider active external axes and external axes of a kinematic system in relation
						// type robot
						if(Mu.ActivationMode == MechanicalUnitActivationMode.Active) 
						{
							// check whether this element exists yet
							string itemKey = Mu.Mechanism.Name + "_" + Mu.Name;
							// A mechanism name and unit name pair is processed once, so a unit
							// that is listed twice adds no second set of sliders.
							if(!this.m_ExtAxesMechs.Contains(itemKey))
							{
								//
								this.m_ExtAxesMechs.Add(itemKey, Mu.Mechanism);
								ExtAxesActive = true;
								//
								double[] ExtAxValues = Mu.Mechanism.GetJointValues();
								//
								double[] ExtAxMin;
								double[] ExtAxMax;
								Mu.Mechanism.GetJointLimits(out ExtAxMin, out ExtAxMax);
								int[] JointIndex = Mu.GetMechanismJointIndex();
								int[] LogicalAxis = Mu.GetLogicalAxis();
								JointType[] JointTypes = Mu.Mechanism.GetJointTypes();
								string RobotTypeName = string.Empty;
								// A robot type name is looked up only for serial-kinematic
								// mechanisms. Otherwise it stays empty when passed to the mapping.
								if(Mu.Mechanism.MechanismType == MechanismType.SerialKinematic)
								{
									LgController LgCntrl = new LgController((RsIrc5Controller)RsTask.Parent);
									//
									if(LgCntrl != null)
										RobotTypeName = LgCntrl.GetRobotTypeName(Mu.Name);
								} //if
								//
								for(int iIndex = 0; iIndex < JointIndex.Length; iIndex++)
								{
									// One mapping per joint of the unit. It ties the mechanism's
									// joint index to the logical axis that picks the slider.
									ExtAxesMapping ExtAxMap = new ExtAxesMapping(Mu.Name, itemKey,
										JointIndex[iIndex], LogicalAxis[iIndex], JointTypes[iIndex], RobotTypeName);
									//
									if(ExtAxMap.AxesCanBeMoved(ref ExtAxMin, ref ExtAxMax))
									{
										this.SetSliderLimitsExtAx(this.m_ExtAxes, ExtAxMap, ref ExtAxMin, ref ExtAxMax, ref ExtAxValues);
										// Logical axes 7..12 map to slider indexes 0..5; for
										// example, logical axis 9 drives m_ExtAxes[2]. A logical
										// axis outside 7..12 would index out of range, and the
										// catch below would then log it and abort the rest of
										// the activation.
										EnableExtAxes[ExtAxMap.LogicalAxis - 7] = true;
										this.m_ToolTip.SetToolTip(m_ExtAxes[ExtAxMap.LogicalAxis - 7], ExtAxMap.InfoString);
									} //if
									else
									{
										// A joint that cannot be moved gets no slider. Its present
										// SI value is written straight into ExternalAxesValues so
										// the target still holds it.
										this.SetExtAxesValues(ExtAxMap, ref ExtAxValues);
										MainClass.OutputLog("EditAxesValues", "Not moving" + iIndex + " jointIndex: " + JointIndex[iIndex] + " logicalAxis: " + LogicalAxis[iIndex]);
									} //else
								} //for
							} //if
						} //if
					} //else
				} //foreach
				//
				// GroupBox for robot axes is enabled / disabled
				this.m_grRobotAxes.Enabled = RobotIsActive;
				// A disabled group has its sliders reset to ±π in display units with value 0, and
				// hidden.
				if(!this.m_grRobotAxes.Enabled)
					this.ResetSliders(this.m_RobotAxes);
				// GroupBox for ext. axes is enabled / disabled
				this.m_grExternalAxes.Enabled = ExtAxesActive;
				if(!this.m_grExternalAxes.Enabled)
					this.ResetSliders(this.m_ExtAxes);
				// Hides and disables every external slider that was not claimed by a movable
				// joint, and clears its Tag.
				this.EnableExtAxSliders(this.m_ExtAxes, EnableExtAxes);
				//
				if(this.m_grRobotAxes.Enabled | this.m_grExternalAxes.Enabled)
				{
					// Present and OK are usable only when some axis group is active. Cancel stays
					// enabled in both cases.
					this.m_Present.Enabled = true;
					this.m_OK.Enabled = true;
					this.m_Cancel.Enabled = true;
				} //if
				else
				{
					this.m_Present.Enabled = false;
					this.m_OK.Enabled = false;
					this.m_Cancel.Enabled = true;
				} //else
				//
				if(this.m_RobotMech != null)
					this.pvAddRsInstructionTemplates(RsTask, true);
				else
					this.pvAddRsInstructionTemplates(RsTask, false);
				//
				if(this._SelectedIndexLast >= this.m_ActiveProcess.Items.Count)
					this._SelectedIndexLast = 0;
				// Restores the last process selection, falling back to index 0 when the list has
				// shrunk. With no templates, OK stays disabled until MoveExtAxMech finds templates
				// again.
				if(this.m_ActiveProcess.Items.Count > 0)
					this.m_ActiveProcess.SelectedIndex = this._SelectedIndexLast;
				else
					this.m_OK.Enabled = false;
				//
				this._RobotAxesValueChangeCount = 0;
				// Clears the drag counters so the first slider change after activation moves the
				// mechanism.
				this._ExtAxesValueChangeCount = 0;
				//
				this._blockEventFlag = false;
			} //try
			catch(Exception ex)
			{
				// Clears the flag on failure too, so the handlers keep responding after a partial
				// activation.
				this._blockEventFlag = false;
				MainClass.OutputLog("ActivateControl", ex.Message);
			} //catch
		} //ActivateControl
		/// <summary>
		/// InitControls closes any open undo step and drops the mechanism references when the panel
		/// is hidden.
		/// </summary>
		public override void DeactivateControl()
		{
			base.DeactivateControl ();
			this.InitControls();
		} //DeactivateControl
		/// <summary>
		/// Adds the joint target and move instruction relative to the active path item, then
		/// refreshes the list at the new index. For a path divider, a copy of the procedure's first
		/// instruction is added around the new move and removed again afterwards. In an empty
		/// procedure RsInstruction stays null, and the move is simply appended.
		/// </summary>
		public override void OnFinished()
		{
			base.OnFinished ();
			//
			if(this._itemLists.ActiveView.ActivePathItem != null)
			{
				// Set only when a temporary copy was added, so the extra instruction is removed
				// after the move is created.
				bool DeleteInstruction = false;
				//
				PathItem PathItem = this._itemLists.ActiveView.ActivePathItem;
				int LastIndex = PathItem.Index;
				Station Station = (Station)Project.ActiveProject;
				RsTask RsTask = Station.Irc5Controllers[this._itemLists.ActiveView.ControllerIndex].Tasks[this._itemLists.ActiveView.TaskIndex];
				// The active task and procedure are set first because CreateAbsJointMove adds the
				// instruction to Task.ActivePathProcedure.
				Station.ActiveTask = RsTask;
				Station.ActiveTask.ActivePathProcedure = PathItem.PathProcedure;
				//
				RsInstruction RsInstruction = null;
				//
				if(PathItem.ItemType == (int)PathItem.eType.PathDivider)
				{
					if(Station.ActiveTask.ActivePathProcedure.Instructions.Count > 0)
					{
						RsInstruction = Station.ActiveTask.ActivePathProcedure.Instructions[0];
						RsInstruction RsCopy = (RsInstruction)RsInstruction.Copy();
						// Adds the copy relative to the first instruction. The new move is then
						// anchored to that same first instruction.
						Station.ActiveTask.ActivePathProcedure.Instructions.Add(RsCopy, RsInstruction);
						DeleteInstruction = true;
					} //if
				}
				else
				{
					// For ordinary items, the new move is anchored to the instruction behind the
					// selected row.
					RsInstruction = Station.ActiveTask.ActivePathProcedure.Instructions[this._itemLists.ActiveView.ActivePathItem.InstructionIndex];
				}
				//
				// Create the JointTarget and the instruction to move to this target
				this.CreateAbsJointMove(Station.ActiveTask, RsInstruction, ref LastIndex);
				//
				if(DeleteInstruction)
				{
					// Removes whatever instruction sits at index 0 once the move has been added.
					RsInstruction Instruction = Station.ActiveTask.ActivePathProcedure.Instructions[0];
					Station.ActiveTask.ActivePathProcedure.Instructions.Remove(Instruction);
				}
				//
				this._itemLists.ActiveView.RefreshItemList(LastIndex, false);
			} //if
		} //OnFinished
		//----------
		private void CreateAbsJointMove(RsTask Task, RsInstruction InstBefore, ref int LastIndex)
		{
			// Creates a uniquely named joint target from the values stored by m_OK_Click, declares
			// it in the task and builds a move instruction from the selected template. The
			// instruction is inserted relative to InstBefore, or appended when that is null.
			// LastIndex is increased by one so the list refresh lands on the new row.
			LgTask LgTask = new LgTask(Task);
			//
			// define JointTarget
			RsJointTarget RsJTarget = new RsJointTarget();
			RsJTarget.Name = LgTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);	// name must be created before..Add executed
			Task.DataDeclarations.Add(RsJTarget);
			//
			if(this.IsRobot)
				RsJTarget.SetRobotAxes(this.RobotAxesValues, true);
			// External axes are always written, including axes that keep the initial values of
			// ExternalAxisValues.
			RsJTarget.SetExternalAxes(this.ExternalAxesValues, true);
			//
			Definition InstDef = this.SelectedInstDefinition;
			//
			// create move instruction
			RsMoveInstruction InstCmd = new RsMoveInstruction(Task, InstDef.DefinitionName,
				InstDef.TemplateName, RsJTarget.Name);
			//
			if(InstBefore == null)
				Task.ActivePathProcedure.Instructions.Add(InstCmd);
			else
				Task.ActivePathProcedure.Instructions.Add(InstCmd, InstBefore);
			//
			// Tool argument
			RsInstructionArgument RsArg = InstCmd.GetToolArgument();
			// The tool argument, when the template has one, is set to the task's active tool.
			if(RsArg != null)
				RsArg.Value = Task.ActiveTool.Name;
			//
			// Adjust counter for added instruction
			LastIndex += 1;
		} //CreateAbsJointMove
		#endregion

		#region Public events handlers
		/// <summary>
		/// Stops a pending timer tick and closes any open undo step before the base class handles
		/// cancel.
		/// </summary>
		public override void m_Cancel_Click(object sender, System.EventArgs e)
		{
			// stop the end of the undo operation
			this.tiUndoEnd.Stop();
			this.UndoEnd();
			//
			base.m_Cancel_Click (sender, e);
		} //m_Cancel_Click
		/// <summary>
		/// While events are blocked, the image is still toggled but no undo step is opened.
		/// </summary>
		public override void m_Nailed_Click(object sender, System.EventArgs e)
		{
			if(!this._blockEventFlag)
			{
				this.UndoStart(this.m_Nailed.Name);
			}
			//
			if(this.m_Nailed.ImageIndex == 1)
				this.m_Nailed.ImageIndex = 0;
			else
				this.m_Nailed.ImageIndex = 1;
			//
			base.m_Nailed_Click (sender, e);
		} //m_Nailed_Click
		/// <summary>
		/// A user change of process opens an undo step. Changes made by ActivateControl are
		/// suppressed by the flag.
		/// </summary>
		private void m_ActiveProcess_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!this._blockEventFlag)
			{
				this.UndoStart(this.m_ActiveProcess.Name);
			}
		} //m_ActiveProcess_SelectedIndexChanged
		/// <summary>
		/// Copies the mechanisms' present joint values into the sliders. Those methods set the
		/// block flag themselves, so no move is triggered.
		/// </summary>
		public override void m_Present_Click(object sender, System.EventArgs e)
		{
			if(!this._blockEventFlag)
			{
				this.UndoStart(this.m_Present.Name);
				//
				if(this.m_RobotMech != null)
					this.SetRobotSlidersToPresent();
				//
				this.SetExtAxesSlidersToPresent();
			}
			//
			base.m_Present_Click (sender, e);
		} //m_Present_Click
		/// <summary>
		/// Converts every slider to SI and stores it in the value sets. OnFinished later reads them
		/// through CreateAbsJointMove.
		/// </summary>
		public override void m_OK_Click(object sender, System.EventArgs e)
		{
			this.UndoStart(this.m_OK.Name);
			//
			// Robot axes
			if(this.m_RobotMech != null)
			{
				this.m_quantity = Quantity.Angle;
				// With degrees as the active unit, a slider value of 90 becomes π/2 rad.
				this.RobotAxesValues.Rax_1 = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[0].Value);
				this.RobotAxesValues.Rax_2 = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[1].Value);
				this.RobotAxesValues.Rax_3 = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[2].Value);
				this.RobotAxesValues.Rax_4 = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[3].Value);
				this.RobotAxesValues.Rax_5 = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[4].Value);
				this.RobotAxesValues.Rax_6 = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[5].Value);
			} //if
			// External axes
			if(this.m_ExtAxes[0].Enabled)
				this.ExternalAxesValues.Eax_a = this.ConvertedExtAxesSliderValue(0);
			// Only enabled external sliders overwrite a value. Every enabled slider has a mapping
			// in Tag, because only SetSliderLimitsExtAx enables one and sets its Tag.
			if(this.m_ExtAxes[1].Enabled)
				this.ExternalAxesValues.Eax_b = this.ConvertedExtAxesSliderValue(1);
			if(this.m_ExtAxes[2].Enabled)
				this.ExternalAxesValues.Eax_c = this.ConvertedExtAxesSliderValue(2);
			if(this.m_ExtAxes[3].Enabled)
				this.ExternalAxesValues.Eax_d = this.ConvertedExtAxesSliderValue(3);
			if(this.m_ExtAxes[4].Enabled)
				this.ExternalAxesValues.Eax_e = this.ConvertedExtAxesSliderValue(4);
			if(this.m_ExtAxes[5].Enabled)
				this.ExternalAxesValues.Eax_f = this.ConvertedExtAxesSliderValue(5);
			//
			base.m_OK_Click (sender, e);
		} //m_OK_Click
		#endregion

		#region Private events handlers
		/// <summary>
		/// Moves the robot to all six slider values. When this fires without a mouse drag (keyboard
		/// or wheel), the counter stays 0 and every change moves.
		/// </summary>
		private void m_RobotAxesValues_ValueChanged(object sender, System.EventArgs e)
		{
			if(!this._blockEventFlag)
			{
				Control ctrl = (Control)sender;
				// Each change reports its slider as the undo object. Only the first call while no
				// step is open sends Start.
				this.UndoStart(ctrl.Name);
				//
				// Needed because of controlling robot with multiple sliders
				// (e.g. by using arrow keys or mouse wheel)
				if(this._RobotAxesValueChangeCount == 0)
					this.MoveRobot(false); // doesn't move robot because slider has no control focus
				//
				// Needed because of controlling robot with multiple sliders
				// (e.g. by using arrow keys or mouse wheel)
				if(this._LeftMouseButtonDown)
				{
					// During a drag the counter cycles 1..5 and back to 0. Moves therefore happen
					// on the 1st, 7th, 13th and later changes.
					this._RobotAxesValueChangeCount++;
					if(this._RobotAxesValueChangeCount > 5)
						this._RobotAxesValueChangeCount = 0;
				} //if
			} //if
		} //_RobotAxesValues_ValueChanged
		/// <summary>
		/// Starts a drag: the next ValueChanged will move the robot, because the counter is 0.
		/// </summary>
		private void m_RobotAxesValues_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this._LeftMouseButtonDown = true;
			this._RobotAxesValueChangeCount = 0;
		} //_RobotAxesValues_MouseDown
		/// <summary>
		/// Ends a drag with a final move unless the last change already moved the robot. For
		/// example, after 3 changes the counter is 3 and the robot moves to the final slider value;
		/// after 1 change it is 1 and the move is skipped.
		/// </summary>
		private void m_RobotAxesValues_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!this._blockEventFlag)
			{
				Control ctrl = (Control)sender;
				this.UndoStart(ctrl.Name);
				//
				this._LeftMouseButtonDown = false;
				//
				// In this case, the slider value (_RobotAxesValues_ValueChanged) may not been transfered
				// because of high speed movements with the mouse.
				// Even worse: (Macro goals are) not precise.
				// So compare last value with this value and make a move if necessary.  
				if(this._RobotAxesValueChangeCount != 1)
					this.MoveRobot(false);
				//
				this._RobotAxesValueChangeCount = 0;
			}
		} //_RobotAxesValues_MouseUp
		//
		private void m_ExtAxes_ValueChanged(object sender, System.EventArgs e)
		{
			// Same throttling as the robot sliders, but only the single mechanism and joint mapped
			// to this slider moves.
			if(!this._blockEventFlag)
			{
				// Needed because of controlling sliders with multiple sliders
				// (e.g. by using arrow keys or mouse wheel)
				if(this._ExtAxesValueChangeCount == 0)
				{
					SliderEx Slider = (SliderEx)sender;
					// The Tag holds the ExtAxesMapping stored by SetSliderLimitsExtAx, which tells
					// which mechanism and joint index to move.
					ExtAxesMapping ExtAxMap = (ExtAxesMapping)Slider.Tag;
					this.UndoStart(Slider.Name);
					this.MoveExtAxMech(ExtAxMap, Slider.Value, false); // doesn't move robot because slider has no control focus
				}
				//
				// Needed because of controlling sliders with multiple sliders
				// (e.g. by using arrow keys or mouse wheel)
				if(this._LeftMouseButtonDown)
				{
					this._ExtAxesValueChangeCount++;
					if(this._ExtAxesValueChangeCount > 5)
						this._ExtAxesValueChangeCount = 0;
				} //if
			}
		} //_ExtAxesValues_ValueChanged
		/// <summary>
		/// Shares _LeftMouseButtonDown with the robot handlers but keeps its own counter.
		/// </summary>
		private void m_ExtAxes_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this._LeftMouseButtonDown = true;
			this._ExtAxesValueChangeCount = 0;
		} //_ExtAxesValues_MouseDown
		/// <summary>
		/// Unlike the robot handler, this one is not gated by _blockEventFlag.
		/// </summary>
		private void m_ExtAxes_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this._LeftMouseButtonDown = false;
			//
			// In this case, the slider value (_RobotAxesValues_ValueChanged) may not been transfered
			// because of high speed movements with the mouse.
			// Even worse: (Macro goals are) not precise.
			// So compare last value with this value and make a move if necessary.  
			if(this._ExtAxesValueChangeCount != 1)
			{
				// A final move to the released slider value when the last change was not already
				// applied, which shows as a counter other than 1.
				SliderEx Slider = (SliderEx)sender;
				ExtAxesMapping ExtAxMap = (ExtAxesMapping)Slider.Tag;
				this.UndoStart(Slider.Name);
				this.MoveExtAxMech(ExtAxMap, Slider.Value, false);
			}
			//
			this._ExtAxesValueChangeCount = 0;
		} //_ExtAxesValues_MouseUp
		#endregion

		#region Private functions
		/// <summary>
		/// Keeps only templates of non-private process definitions whose Definition is valid and
		/// needs exactly one point. The combo and _RsProcesses are filled in step, so their indexes
		/// match.
		/// </summary>
		private void pvAddRsInstructionTemplates(RsTask Task, bool isRobot)
		{
			// ATTENTION: if the active process form and the internal list
			// is not in sync, then the process form will fail!
			this._RsProcesses.Clear();
			// Both lists are cleared together so no stale entries shift the index mapping.
			this.m_ActiveProcess.Items.Clear();

			foreach (RsProcessDefinition procDef in Task.ProcessDefinitions)
			{
				if (!ObjAttributes.RsProcessDefinitionIsPrivate(procDef))
				{
					foreach (RsProcessTemplate procTemp in procDef.ProcessTemplates)
					{
						Definition InstDef = new Definition(Task, procDef.Name, procTemp.Name, MotionType.None, false, true, isRobot);
						// Each remaining template appears in the combo as its FullName.
						if (InstDef.Valid && InstDef.PointCount == 1)
						{
							this._RsProcesses.Add(InstDef);
							this.m_ActiveProcess.Items.Add(InstDef.FullName);
						}
					} //foreach
				} //if
			} //foreach
		} //pvAddRsInstructionTemplates
		//
		private void InitControls()
		{
			// Resets the per-activation state. An open undo step is closed first, so it does not
			// stay open across activations.
			this.RobotAxesValues = new RobotAxisValues();
			this.ExternalAxesValues = new ExternalAxisValues();
			//
			this.m_RobotMech = null;
			this.m_ExtAxesMechs.Clear();
			//
			if(this.UndoEventData != null)
			{
				// stop the end of the undo operation
				this.tiUndoEnd.Stop();
				// Be sure that end of the undo operation will happen
				this.UndoEnd();
				//
				this.UndoEventData = null;
			}
			//
			this._LastLostFocusControlName = "";
		} //InitControls
		/// <summary>
		/// Converts external slider Index to SI, using Length for prismatic joints and Angle
		/// otherwise. It needs a mapping in the slider's Tag.
		/// </summary>
		private double ConvertedExtAxesSliderValue(int Index)
		{
			if(((ExtAxesMapping)m_ExtAxes[Index].Tag).JointType == JointType.Prismatic)
				this.m_quantity = Quantity.Length;
			else
				this.m_quantity = Quantity.Angle;
			//
			return this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_ExtAxes[Index].Value);
		} //ConvertedExtAxesSliderValue
		/// <summary>
		/// Writes the SI value of a joint into the Eax field picked by its logical axis 7..12.
		/// Other logical axes change nothing.
		/// </summary>
		private void SetExtAxesValues(ExtAxesMapping ExtAxMap, ref double[] Values)
		{
			// m_quantity is set here, although the values below are copied without conversion.
			if(ExtAxMap.JointType == JointType.Prismatic)
				this.m_quantity = Quantity.Length;
			else
				this.m_quantity = Quantity.Angle;
			//
			switch(ExtAxMap.LogicalAxis)
			{
				case 7:
					ExternalAxesValues.Eax_a = Values[ExtAxMap.JointIndex];
					break;
				case 8:
					ExternalAxesValues.Eax_b = Values[ExtAxMap.JointIndex];
					break;
				case 9:
					ExternalAxesValues.Eax_c = Values[ExtAxMap.JointIndex];
					break;
				case 10:
					ExternalAxesValues.Eax_d = Values[ExtAxMap.JointIndex];
					break;
				case 11:
					ExternalAxesValues.Eax_e = Values[ExtAxMap.JointIndex];
					break;
				case 12:
					ExternalAxesValues.Eax_f = Values[ExtAxMap.JointIndex];
					break;
				default:
					break;
			}
		} //SetExtAxesValues
		/// <summary>
		/// Puts each slider into a neutral state: limits of ±π shown in the active angle unit (for
		/// example ±180 with degrees), value 0, and hidden.
		/// </summary>
		private void ResetSliders(SliderEx[] Slider)
		{
			this.m_quantity = Quantity.Angle;
			//
			for(int iIndex = 0; iIndex < Slider.Length; iIndex++)
			{
				// Limits are rounded to whole display units. The value itself is not rounded.
				Slider[iIndex].OuterMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Math.PI), 0);
				Slider[iIndex].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Math.PI), 0);
				Slider[iIndex].OuterMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(-Math.PI), 0);
				Slider[iIndex].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(-Math.PI), 0);
				Slider[iIndex].Value = this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(0.0);
				Slider[iIndex].Visible = false;
			}
		} //ResetSliders
		/// <summary>
		/// Applies the static limits and present values to the robot sliders. Counter stops at the
		/// shorter of the slider and limit arrays, so a mechanism with fewer than six joints leaves
		/// the rest untouched.
		/// </summary>
		private void SetSliderLimitsRobot(SliderEx[] Slider, ref double[] Min, ref double[] Max, ref double[] Values)
		{
			this.m_quantity = Quantity.Angle;
			// For a 6-axis robot, Min.Length and Slider.Length are both 6, so all six sliders are
			// set.
			int Counter = Math.Min(Slider.Length, Min.Length);
			for(int iIndex = 0; iIndex < Counter; iIndex++)
			{
				Slider[iIndex].OuterMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[iIndex]), 0);
				Slider[iIndex].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[iIndex]), 0);
				Slider[iIndex].OuterMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[iIndex]), 0);
				Slider[iIndex].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[iIndex]), 0);
				Slider[iIndex].Value = this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Values[iIndex]);
				Slider[iIndex].Visible = true;
			}
			//
			if(this._Axes23Linked)
			{
				double[] Min23;
				double[] Max23;
				// For a parallel arm, the inner limits of axes 2 and 3 use the mechanism's current
				// joint limits, while the outer limits keep the static range.
				this.m_RobotMech.GetJointLimits(out Min23, out Max23);
				//
				this.m_RobotAxes[1].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max23[1]), 0);
				this.m_RobotAxes[2].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max23[2]), 0);
				this.m_RobotAxes[1].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min23[1]), 0);
				this.m_RobotAxes[2].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min23[2]), 0);
			}
		} //SetSliderLimitsRobot
		/// <summary>
		/// Sets up the slider for logical axis 7..12 (index 0..5). It stores the mapping in Tag,
		/// enables the slider and sets its deltas, limits and value from the mechanism's joint. The
		/// Tag must be set before SetSliderDeltas so the deltas follow the joint type.
		/// </summary>
		private void SetSliderLimitsExtAx(SliderEx[] Slider, ExtAxesMapping ExtAxMap, ref double[] Min, ref double[] Max, ref double[] Values)
		{
			int IndexSlider = ExtAxMap.LogicalAxis - 7;
			int IndexMin = ExtAxMap.JointIndex;
			//
			Slider[IndexSlider].Tag = ExtAxMap;
			Slider[IndexSlider].Enabled = true;
			//
			double newMax = Max[ExtAxMap.JointIndex];
			double newMin = Min[ExtAxMap.JointIndex];
			//
			if(ExtAxMap.JointType == JointType.Prismatic)
			{
				this.m_quantity = Quantity.Length;
			} //if
			else // is the joint a revolute joint?
			{
				this.m_quantity = Quantity.Angle;
				//
				// Is the rotation axis limited manually to + / - (2x 360 Degree)?
				if(newMax >= 4 * Math.PI)
				{
					// A rotary range at or beyond ±4π rad (±720°) is capped at ±4π, but only when
					// the present value lies inside that cap. For example, a max of 20 rad with
					// the joint at 1 rad becomes 12.566 rad, shown as 720 with degrees.
					if(Values[IndexMin] <= (4*Math.PI))
						newMax = 4 * Math.PI;
				} //if
				// A present value below -4π keeps the wider minimum, so the slider can still show
				// it.
				if(newMin <= -(4 * Math.PI))
				{
					if(Values[IndexMin] >= -(4 * Math.PI))
						newMin = -(4 * Math.PI);
				}
			} //else
			//
			this.SetSliderDeltas(Slider[IndexSlider]);
			//
			Slider[IndexSlider].OuterMaxLimit = Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(newMax), 0);
			Slider[IndexSlider].InnerMaxLimit = Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(newMax), 0);
			Slider[IndexSlider].OuterMinLimit = Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(newMin), 0);
			Slider[IndexSlider].InnerMinLimit = Math.Round(m_quantity.ActiveMeasuringUnit.ConvertFromSI(newMin), 0);
			//
			Slider[IndexSlider].Value = this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Values[IndexMin]);
		} //SetSliderLimitsExtAx
		/// <summary>
		/// Sets the arrow and page steps from the joint type in Tag and the fine-tune box. Robot
		/// sliders and sliders without a Tag use a default mapping. Prismatic 0.001 m with fine
		/// tune gives 1 and 10 when the active length unit is millimetres.
		/// </summary>
		private void SetSliderDeltas(SliderEx Slider)
		{
			ExtAxesMapping defaultMap = new ExtAxesMapping("Dummy", "Dummy", 0, 0, default(JointType), "");
			// Tag is set earlier than deltas
			ExtAxesMapping ExtAxMap = defaultMap;
			// Sliders with a Tag use its mapping's joint type instead of the default mapping.
			if(Slider.Tag != null)
				ExtAxMap = (ExtAxesMapping)Slider.Tag;
			//
			if(ExtAxMap.JointType == JointType.Prismatic)
			{
				this.m_quantity = Quantity.Length;
				if(this.m_FineTune.Checked)
				{
					// In fine-tune mode the large step is ten fine steps, for example 10° instead
					// of 45° for rotary joints.
					Slider.SmallDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._FineTunePrism), 0);
					Slider.LargeDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(10 * this._FineTunePrism), 0);
				} //if
				else
				{
					Slider.SmallDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._SmallDeltaPrism), 0);
					Slider.LargeDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._LargeDeltaPrism), 0);
				} //else
			}
			else
			{
				this.m_quantity = Quantity.Angle;
				if(this.m_FineTune.Checked)
				{
					Slider.SmallDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._FineTuneRot), 0);
					Slider.LargeDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(10 * this._FineTuneRot), 0);
				} //if
				else
				{
					Slider.SmallDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._SmallDeltaRot), 0);
					Slider.LargeDelta = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(this._LargeDeltaRot), 0);
				} //else
			}
		} //SetSliderDeltas
		/// <summary>
		/// Loads the robot's present joints into the sliders under the block flag. For a parallel
		/// arm it first opens the inner limits of axes 2 and 3 to the outer ones, so no value is
		/// refused, and afterwards reads the current limits again.
		/// </summary>
		private void SetRobotSlidersToPresent()
		{
			this.m_quantity = Quantity.Angle;
			//
			this._blockEventFlag = true;
			//
			if(this._Axes23Linked)
			{
				// the Inner position limit of the axes 2 and 3 must not be bigger then the outer because
				// when these axes are connected they cannot be moved another way and the getmax & getmin functions of ABB will block
				// so there are overridden with the physical boundaries and later on resetted.
				this.m_RobotAxes[1].InnerMaxLimit = this.m_RobotAxes[1].OuterMaxLimit;
				this.m_RobotAxes[2].InnerMaxLimit = this.m_RobotAxes[2].OuterMaxLimit;
				this.m_RobotAxes[1].InnerMinLimit = this.m_RobotAxes[1].OuterMinLimit;
				this.m_RobotAxes[2].InnerMinLimit = this.m_RobotAxes[2].OuterMinLimit;
			}
			//
			double[] RobAxValues = this.m_RobotMech.GetJointValues();
			// Assumes the mechanism reports at least six joint values, one for each robot slider.
			for(int iIndex = 0; iIndex < m_RobotAxes.Length; iIndex++)
				this.m_RobotAxes[iIndex].Value = this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(RobAxValues[iIndex]);
			//
			if(this._Axes23Linked)
			{
				double[] Min;
				double[] Max;
				// Limits are read after the values are set, so the narrowed inner range matches
				// the present position.
				this.m_RobotMech.GetJointLimits(out Min, out Max);
				this.m_RobotAxes[1].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[1]), 0);
				this.m_RobotAxes[2].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[2]), 0);
				this.m_RobotAxes[1].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[1]), 0);
				this.m_RobotAxes[2].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[2]), 0);
			}
			//
			this._blockEventFlag = false;
		} //SetRobotSlidersToPresent
		/// <summary>
		/// Loads present values only into sliders that are enabled and mapped. The mechanism is
		/// looked up by the key stored in ActivateControl.
		/// </summary>
		private void SetExtAxesSlidersToPresent()
		{
			this._blockEventFlag = true;
			//
			for(int Index = 0; Index < this.m_ExtAxes.Length; Index++)
			{
				// Disabled sliders have had their Tag cleared by EnableExtAxSliders, so both
				// checks pass only for axes set up in this activation.
				if(this.m_ExtAxes[Index].Enabled && this.m_ExtAxes[Index].Tag != null)
				{
					ExtAxesMapping ExtAxisMap = (ExtAxesMapping)this.m_ExtAxes[Index].Tag;
					//
					if(ExtAxisMap.JointType == JointType.Prismatic)
						this.m_quantity = Quantity.Length;
					else
						this.m_quantity = Quantity.Angle;
					//
					Mechanism ExtAxMech = (Mechanism)this.m_ExtAxesMechs[ExtAxisMap.MechanismName];
					//
					double[] ExtAxValues = ExtAxMech.GetJointValues();
					m_ExtAxes[Index].Value = this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(ExtAxValues[ExtAxisMap.JointIndex]);
				}
			} //for
			//
			this._blockEventFlag = false;
		} //SetExtAxesSlidersToPresent
		/// <summary>
		/// Converts all six slider values to radians and applies them to the robot.
		/// UpdateController is passed on to SetJointValues, and every caller in this class passes
		/// false.
		/// </summary>
		private void MoveRobot(bool UpdateController)
		{
			if(this.m_RobotMech != null) // Move robot and SyncToDevice if necessary
			{
				this.m_quantity = Quantity.Angle;
				// The array always has six elements, the same as the number of robot sliders.
				double[] NewValues = new double[6];
				for(int Index = 0; Index < this.m_RobotAxes.Length; Index++)
				{
					NewValues[Index] = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(this.m_RobotAxes[Index].Value);
				}
				this.m_RobotMech.SetJointValues(NewValues, UpdateController); // SyncToDevice if UpdateController is true
				//
				// Limits of axes 2 and 3 must be updated because of needed moves in case of a parallel arm
				if(this._Axes23Linked)
				{
					double[] Min;
					double[] Max;
					// The inner limits of axes 2 and 3 are read again after every move. For a
					// parallel arm each axis limits the other, so the allowed range moves with the
					// pose.
					this.m_RobotMech.GetJointLimits(out Min, out Max);
					//
					this.m_RobotAxes[1].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[1]), 0);
					this.m_RobotAxes[1].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[1]), 0);
					this.m_RobotAxes[2].InnerMaxLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Max[2]), 0);
					this.m_RobotAxes[2].InnerMinLimit = Math.Round(this.m_quantity.ActiveMeasuringUnit.ConvertFromSI(Min[2]), 0);
				}
			}
		} //MoveRobot
		/// <summary>
		/// Moves one external joint. It reads all joints of the mapped mechanism, replaces only
		/// ExtAxMap.JointIndex with the converted slider value and writes the array back, so the
		/// other joints keep their present values.
		/// </summary>
		private void MoveExtAxMech(ExtAxesMapping ExtAxMap, double SliderValue, bool UpdateController)
		{
			if(ExtAxMap.JointType == JointType.Prismatic)
				this.m_quantity = Quantity.Length;
			else
				this.m_quantity = Quantity.Angle;
			//
			Mechanism ExtAxisMech = (Mechanism)this.m_ExtAxesMechs[ExtAxMap.MechanismName];
			double[] NewValues = ExtAxisMech.GetJointValues();
			// With a prismatic joint and millimetres active, a slider value of 250 becomes 0.25 m.
			NewValues[ExtAxMap.JointIndex] = this.m_quantity.ActiveMeasuringUnit.ConvertToSI(SliderValue);
			//
			ExtAxisMech.SetJointValues(NewValues, UpdateController); // SyncToDevice if UpdateController is true
			//
			// "Move to absolute joint instruction" must be enabled as soon as the axes are really moved
			if(!this.m_OK.Enabled && this.m_ActiveProcess.Items.Count > 0)
				this.m_OK.Enabled = true;
		} //MoveExtAxMech
		/// <summary>
		/// Enable[Index] decides both the enabled and visible state of slider Index, and Tag is
		/// cleared for each slider left off. Both arrays have six elements.
		/// </summary>
		private void EnableExtAxSliders(SliderEx[] Slider, bool[] Enable)
		{
			for(int Index = 0; Index < Slider.Length; Index++)
			{
				Slider[Index].Enabled = Enable[Index];
				Slider[Index].Visible = Enable[Index];
				// Clearing the Tag makes SetExtAxesSlidersToPresent skip the slider, and
				// SetSliderDeltas falls back to the default mapping.
				if(!Slider[Index].Enabled)
					Slider[Index].Tag = null;
			}
		} //EnableExtAxSliders
		//
		private RsProcessDefinition FindProcessDefinition(RsTask Task, string ProcDefName)
		{
			// Linear search by exact name. The first match is returned, and null when no
			// definition has that name.
			for(int Index = 0; Index < Task.ProcessDefinitions.Count; Index++)
			{
				if(Task.ProcessDefinitions[Index].Name == ProcDefName)
				{
					return Task.ProcessDefinitions[Index];
				}
			}
			return null;
		} //FindProcessDefinition
		//
		private RsProcessTemplate FindProcessTemplate(RsProcessDefinition Process, string ProcTemplateName)
		{
			// Same pattern for templates within one process definition: first exact name match, or
			// null.
			for(int Index = 0; Index < Process.ProcessTemplates.Count; Index++)
			{
				if(Process.ProcessTemplates[Index].Name == ProcTemplateName)
				{
					return Process.ProcessTemplates[Index];
				}
			}
			return null;
		} //FindProcessTemplate
		//
		private void m_FineTune_CheckedChanged(object sender, System.EventArgs e)
		{
			// Recomputes the step sizes of all 12 sliders, using each slider's joint type and the
			// new fine-tune state.
			if(!this._blockEventFlag)
			{
				this.UndoStart(this.m_FineTune.Name);
				//
				for(int Index = 0; Index < this.m_RobotAxes.Length; Index++)
					this.SetSliderDeltas(this.m_RobotAxes[Index]);
				for(int Index = 0; Index < this.m_ExtAxes.Length; Index++)
					this.SetSliderDeltas(this.m_ExtAxes[Index]);
			}
		} //m_FineTune_CheckedChanged
		//
		/*
		 * Starts the timer of this.tiUndoEnd.
		 * The timer is stopped if an event is generated for a control.
		 * Controls can't generate a LostFocus event if these are not the active control.
		 * So, one control can be false recognized as the real GotFocus control.
		 * So, check if the LostFocus event is really from the previous GotFocus control.
		 */
		private void Control_LostFocus(object sender, System.EventArgs e)
		{
			// Only an open undo step (Action Start) arms the timer. Each LostFocus restarts the
			// full second and records which control lost focus.
			if(!_blockEventFlag)
			{
				if(this.UndoEventData != null)
				{
					if(this.UndoEventData.Action == (int)PathViews.PathViewEventData.eAction.Start)
					{
						// stop the end of the undo operation
						this.tiUndoEnd.Stop();
						//
						Control ctrl = (Control)sender;
						// The tick compares this name with the object of the open undo step, so a
						// focus loss on some other control does not end the step.
						this._LastLostFocusControlName = ctrl.Name;
						this.tiUndoEnd.Start();
					}
				}
			}
		} //Control_LostFocus
		/// <summary>
		/// Opens an undo step, or extends the one already open. ObjectName is always updated, but
		/// Start is sent only on the move from a non-Start state, so a burst of slider changes
		/// forms one undo step.
		/// </summary>
		private void UndoStart(string ObjectName)
		{
			// stop the end of the undo operation because there will be another one then
			this.tiUndoEnd.Stop();
			//
			if(this.UndoEventData != null)
			{
				this.UndoEventData.ObjectName = ObjectName;
				// Any Action other than Start (None or End) counts as closed, and a new Start is
				// sent.
				if(this.UndoEventData.Action != (int)PathViews.PathViewEventData.eAction.Start)
				{
					this.UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.Start;
					// give event to undo command object
					this.SendUndoHandler();
				}
			}
		} //UndoStart
		/// <summary>
		/// Closes the open undo step by sending End once. It does nothing when no step is open or
		/// none exists.
		/// </summary>
		private void UndoEnd()
		{
			if(this.UndoEventData != null)
			{
				// Checking for Start makes repeated calls harmless, for example from Cancel
				// followed by InitControls.
				if(this.UndoEventData.Action == (int)PathViews.PathViewEventData.eAction.Start)
				{
					this.UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
					// give event to undo command object
					this.SendUndoHandler();
				}
			}
		}
		private void tiUndoEnd_Tick(object sender, System.EventArgs e)
		{
			// The timer is single-shot: it stops at once and fires again only after another
			// LostFocus. If the names differ, the step stays open until a later tick, Cancel or
			// InitControls closes it.
			this.tiUndoEnd.Stop();
			//
			// be sure that the mouse hasn't changed control
			if(this._LastLostFocusControlName == this.UndoEventData.ObjectName)
			{
				// Last undo added was maybe overspanned
				// eg. present -> selected index -> present -> form close
				this.UndoEnd();
			}
		} //tiUndoEnd_Tick
		#endregion
	} //class ucCreateAbsInst
} //namespace ProcessPac
