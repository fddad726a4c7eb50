/*
 * A panel that lets the user pick or type a target position and reference axes in the graphics
 * view, then inserts move instructions built from a chosen process template into the path selected
 * in a path view. ActivateControl ties the panel to the view's controller task, fills the tool,
 * work object and template lists, seeds the shared LgTargetMath Data from the active tool frame
 * and turns on graphic picking. Picks, typed coordinates and vector inputs all edit Data, and
 * UpdateNumTextBoxArrays writes it back to the text boxes and the on-screen indicator while
 * _blockEventFlag keeps that echo from re-entering the handlers. OnFinished resolves where to
 * insert and calls one of two CreateAirMove overloads: one builds a single move from Data, the
 * other builds one move per calibration target and adds an action instruction whose arguments the
 * Instruction property fills from calibration data.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ABB.Robotics;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.OtherForms;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.Properties;
using ProcessPac.RobotConfigurationTools;



using ProcessPac.Calibration;
using ProcessPac.Calibration.Data;

namespace ProcessPac.CreateForms
{
	/// <summary>
	/// Uses the base class's _blockEventFlag, _itemLists, UndoEventData, undo sending and
	/// graphic-pick switching; the panel can be activated repeatedly, so ActivateControl rebuilds
	/// all per-task state each time.
	/// </summary>
	public class ucCreateAirInst: CommonUCInterface
	{
		#region Control variables
		
		/// <summary>
		/// The values double as indices into m_FormImages: 0 and 1 are the two pin states of
		/// m_Nailed, 2 and 3 the off and on states of m_Arrow, which is how both pinning and
		/// position-pick mode are stored and read back.
		/// </summary>
		private enum e_FormImages	{NotNailed, Nailed, NotSelected, Selected};

		private System.Windows.Forms.Label m_lbActiveProcess;
		private System.Windows.Forms.Button m_Nailed;
		private System.Windows.Forms.ImageList m_FormImages;
		private System.Windows.Forms.ComboBox m_ActiveProcess;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.Button m_OK;
		private System.Windows.Forms.Button m_Present;
		private System.Windows.Forms.GroupBox m_DataInput;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label m_lbRefCoordSystem;
		private ReferenceComboBox m_RefCoordSystem;
		/// <summary>
		/// List of reference systems offered in m_RefCoordSystem; its Current entry is the frame in
		/// which the position boxes show and accept coordinates.
		/// </summary>
		private RefCoordSys refCoordSys = null;
		/// <summary>
		/// The three entries are kept in fields and always added as World, work object, UCS, so an
		/// index into the list names the same kind of system after the list is rebuilt.
		/// </summary>
		private WorldRefCoordSys worldRefCoordSys = null;
		private UcsRefCoordSys ucsRefCoordSys = null;
		private ParentRefCoordSys parentRefCoordSys = null;
		/// <summary>
		/// Reference system last chosen by the user; reapplied whenever the list is rebuilt in
		/// ActivateControl or on a work object change, so the choice survives both.
		/// </summary>
		private int _SelectedRefCoordIndex = 0;

		PosInputData _Ref_Z_VectInputData;
		PosInput m_Ref_Z_Vector;
		PosInputData _Ref_X_VectInputData;
		PosInput m_Ref_X_Vector;
		/// <summary>
		/// Selection and snap modes for the position pick; the picker takes them in ActivateControl
		/// and m_Arrow_Click, and GraphicPick stores the picker's current modes back here for the
		/// next position pick.
		/// </summary>
		private PosInputData airPosInputData;
		/// <summary>
		/// Three boxes holding x, y and z of the target in the current reference system and the
		/// active length unit.
		/// </summary>
		private NumericTextBoxArray m_PosInput;
		private System.Windows.Forms.Label m_Arrow;
		private Cursor m_pickCursor;
		private GraphicControl m_GraphicControl;
		/// <summary>
		/// Graphics marker showing Data.TargetMatrix; created on first use by
		/// UpdateNumTextBoxArrays or UpdateMatrix and removed in DeactivateControl.
		/// </summary>
		private IndicatorObject m_Indicator = null;
		/// <summary>
		/// Task the panel works on; null between DeactivateControl and the next ActivateControl,
		/// while SetInputDataAsActiveTool and the tool and work object handlers need it set.
		/// </summary>
		private RsTask _Task;

		/// <summary>
		/// Shared edit state: TargetMatrix is the position being placed and RefMatrix the frame
		/// whose Z and X axes the vector inputs edit. SetInputDataAsActiveTool replaces the whole
		/// object, so any reference held elsewhere goes stale.
		/// </summary>
		public LgTargetMath Data = null;
		public PpRsData RsData = null;

		/// <summary>
		/// Combo index recorded each time SelectedInstDefinition is read, so the next activation
		/// reselects the same template; reset to 0 if the list has shrunk below it.
		/// </summary>
		private int _SelectedIndexLast = 0;
		private System.Windows.Forms.CheckBox m_AutoOk;
		private ToolTip m_ToolTip;

		#endregion
		
		System.Windows.Forms.Label m_lbToolData;
		System.Windows.Forms.ComboBox m_ToolData;
		System.Windows.Forms.Label m_lbWObjData;
		System.Windows.Forms.ComboBox m_WObjData;

		/// <summary>
		/// Argument list for the action instruction; it must be loaded through
		/// GetPpActionInstructionArgumentDatas before Instruction is read, because Instruction
		/// writes values into these objects and applies them.
		/// </summary>
		private PpInstructionArgumentData[] InstructionArgumentDatas;
		/// <summary>
		/// Action template and calibration set used by Instruction; both are assigned at the start
		/// of the CreateAirMove overload that takes calibration data.
		/// </summary>
		public PpActionInstructionTemplate strTemplateName;
		public CalibrationInfo Calibdata;
		
		/// <summary>
		/// InitializeComponent must come before BuildControls, which moves and wires the designer
		/// controls and adds the ones built in code.
		/// </summary>
		public ucCreateAirInst()
		{
			
	
			UserControlType = eUserControlType.CreateInstruction;
			UserControlHeader = ResManager.GetString("PathView_Create") + " " + ResManager.GetString("PathView_Create_Air_Instruction");
			
			InitializeComponent();
			
			BuildControls();
			
			LoadPickCursor();
		}

		/// <summary>
		/// DeactivateControl runs before the container is disposed so the indicator is removed from
		/// the graphics and the vector inputs reset even when the panel is torn down while active.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			DeactivateControl();
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCreateAirInst));
			this.m_lbActiveProcess = new System.Windows.Forms.Label();
			this.m_Nailed = new System.Windows.Forms.Button();
			this.m_FormImages = new System.Windows.Forms.ImageList(this.components);
			this.m_ActiveProcess = new System.Windows.Forms.ComboBox();
			this.m_Cancel = new System.Windows.Forms.Button();
			this.m_OK = new System.Windows.Forms.Button();
			this.m_DataInput = new System.Windows.Forms.GroupBox();
			this.m_Arrow = new System.Windows.Forms.Label();
			this.m_lbRefCoordSystem = new System.Windows.Forms.Label();
			this.m_Present = new System.Windows.Forms.Button();
			this.m_lbToolData = new System.Windows.Forms.Label();
			this.m_ToolData = new System.Windows.Forms.ComboBox();
			this.m_lbWObjData = new System.Windows.Forms.Label();
			this.m_WObjData = new System.Windows.Forms.ComboBox();
			this.m_DataInput.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lbActiveProcess
			// 
			this.m_lbActiveProcess.AutoSize = true;
			this.m_lbActiveProcess.Location = new System.Drawing.Point(8, 8);
			this.m_lbActiveProcess.Name = "m_lbActiveProcess";
			this.m_lbActiveProcess.Size = new System.Drawing.Size(0x4d, 13);
			this.m_lbActiveProcess.TabIndex = 0;
			this.m_lbActiveProcess.Text = "Active process";
			// 
			// m_Nailed
			// 
			this.m_Nailed.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_Nailed.ImageIndex = 0;
			this.m_Nailed.ImageList = this.m_FormImages;
			this.m_Nailed.Location = new System.Drawing.Point(0xe0, 8);
			this.m_Nailed.Name = "m_Nailed";
			this.m_Nailed.Size = new System.Drawing.Size(0x15, 0x15);
			this.m_Nailed.TabIndex = 1;
			// 
			// m_FormImages
			// 
			this.m_FormImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_FormImages.ImageStream")));
			this.m_FormImages.TransparentColor = System.Drawing.Color.Transparent;
			this.m_FormImages.Images.SetKeyName(0, "");
			this.m_FormImages.Images.SetKeyName(1, "");
			this.m_FormImages.Images.SetKeyName(2, "");
			this.m_FormImages.Images.SetKeyName(3, "");
			// 
			// m_ActiveProcess
			// 
			this.m_ActiveProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_ActiveProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ActiveProcess.Location = new System.Drawing.Point(8, 0x20);
			this.m_ActiveProcess.Name = "m_ActiveProcess";
			this.m_ActiveProcess.Size = new System.Drawing.Size(240, 0x15);
			this.m_ActiveProcess.TabIndex = 3;
			// 
			// m_Cancel
			// 
			this.m_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_Cancel.Location = new System.Drawing.Point(0xb0, 0x196);
			this.m_Cancel.Name = "m_Cancel";
			this.m_Cancel.Size = new System.Drawing.Size(0x48, 0x18);
			this.m_Cancel.TabIndex = 4;
			this.m_Cancel.Text = "Cancel";
			// 
			// m_OK
			// 
			this.m_OK.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_OK.Location = new System.Drawing.Point(0x62, 0x196);
			this.m_OK.Name = "m_OK";
			this.m_OK.Size = new System.Drawing.Size(0x48, 0x18);
			this.m_OK.TabIndex = 5;
			this.m_OK.Text = "OK";
			// 
			// m_DataInput
			// 
			this.m_DataInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_DataInput.Controls.Add(this.m_Arrow);
			this.m_DataInput.Controls.Add(this.m_lbRefCoordSystem);
			this.m_DataInput.Location = new System.Drawing.Point(12, 256);
			this.m_DataInput.Name = "m_DataInput";
			this.m_DataInput.Size = new System.Drawing.Size(0xf0, 0x90);
			this.m_DataInput.TabIndex = 6;
			this.m_DataInput.TabStop = false;
			this.m_DataInput.Text = "Data input";
			// 
			// m_Arrow
			// 
			this.m_Arrow.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_Arrow.ImageIndex = 2;
			this.m_Arrow.ImageList = this.m_FormImages;
			this.m_Arrow.Location = new System.Drawing.Point(0xc0, 0x48);
			this.m_Arrow.Name = "m_Arrow";
			this.m_Arrow.Size = new System.Drawing.Size(0x20, 0x10);
			this.m_Arrow.TabIndex = 4;
			this.m_Arrow.Click += new System.EventHandler(this.m_Arrow_Click);
			// 
			// m_lbRefCoordSystem
			// 
			this.m_lbRefCoordSystem.AutoSize = true;
			this.m_lbRefCoordSystem.Location = new System.Drawing.Point(8, 0x10);
			this.m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
			this.m_lbRefCoordSystem.Size = new System.Drawing.Size(0x39, 13);
			this.m_lbRefCoordSystem.TabIndex = 0;
			this.m_lbRefCoordSystem.Text = "Reference";
			// 
			// m_Present
			// 
			this.m_Present.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_Present.Location = new System.Drawing.Point(20, 406);
			this.m_Present.Name = "m_Present";
			this.m_Present.Size = new Size(0x48, 0x18);
			this.m_Present.TabIndex = 7;
			this.m_Present.Text = "Present";
			// 
			// m_lbToolData
			// 
			this.m_lbToolData.AutoSize = true;
			this.m_lbToolData.Location = new System.Drawing.Point(8, 0x41);
			this.m_lbToolData.Name = "m_lbToolData";
			this.m_lbToolData.Size = new System.Drawing.Size(0x1c, 13);
			this.m_lbToolData.TabIndex = 8;
			this.m_lbToolData.Text = "Tool";
			// 
			// m_ToolData
			// 
			this.m_ToolData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_ToolData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ToolData.FormattingEnabled = true;
			this.m_ToolData.Location = new System.Drawing.Point(8, 0x51);
			this.m_ToolData.Name = "m_ToolData";
			this.m_ToolData.Size = new System.Drawing.Size(240, 0x15);
			this.m_ToolData.TabIndex = 9;
			this.m_ToolData.SelectedIndexChanged += new System.EventHandler(this.m_ToolData_SelectedIndexChanged);
			// 
			// m_lbWObjData
			// 
			this.m_lbWObjData.AutoSize = true;
			this.m_lbWObjData.Location = new System.Drawing.Point(12, 114);
			this.m_lbWObjData.Name = "m_lbWObjData";
			this.m_lbWObjData.Size = new System.Drawing.Size(0x43, 13);
			this.m_lbWObjData.TabIndex = 10;
			this.m_lbWObjData.Text = "Work Object";
			// 
			// m_WObjData
			// 
			this.m_WObjData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_WObjData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_WObjData.FormattingEnabled = true;
			this.m_WObjData.Location = new System.Drawing.Point(8, 130);
			this.m_WObjData.Name = "m_WObjData";
			this.m_WObjData.Size = new System.Drawing.Size(0xf4, 0x15);
			this.m_WObjData.TabIndex = 11;
			this.m_WObjData.SelectedIndexChanged += new System.EventHandler(this.m_WObjData_SelectedIndexChanged);
			// 
			// ucCreateAirInst
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.m_WObjData);
			this.Controls.Add(this.m_lbWObjData);
			this.Controls.Add(this.m_ToolData);
			this.Controls.Add(this.m_lbToolData);
			this.Controls.Add(this.m_Present);
			this.Controls.Add(this.m_DataInput);
			this.Controls.Add(this.m_OK);
			this.Controls.Add(this.m_Cancel);
			this.Controls.Add(this.m_ActiveProcess);
			this.Controls.Add(this.m_Nailed);
			this.Controls.Add(this.m_lbActiveProcess);
			this.Name = "ucCreateAirInst";
			this.Size = new Size(0x100, 0x1b6);
			this.m_DataInput.ResumeLayout(false);
			this.m_DataInput.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Positions every control top-down with CtrlTop as a running y coordinate: each row adds
		/// its height plus a small gap, mostly 4 pixels. With the 256-pixel client width set in the
		/// designer, Width starts at 256 - 2*8 = 240 and Right at 248. Event handlers for values
		/// are attached at the end, after layout and initial values are in place.
		/// </summary>
		void BuildControls()
		{
			
			// Layout stays suspended until ResumeLayout(true) at the end so the many size and
			// location changes don't each trigger a layout pass.
			this.SuspendLayout();

			// Position & flange data
			m_PosInput = new NumericTextBoxArray();

			m_Ref_Z_Vector = new PosInput(0, 2);
			m_Ref_X_Vector = new PosInput(1, 0);

			m_RefCoordSystem = new ReferenceComboBox();

			// 
			// m_PosInput
			// 
			m_PosInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			m_PosInput.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.None;
			m_PosInput.LabelText = null;
			m_PosInput.Location = new System.Drawing.Point(0x10, 0x38);
			m_PosInput.Name = "m_PosInput";
			m_PosInput.NumTextBoxes = 3;
			m_PosInput.ShowLabel = true;
			m_PosInput.Size = new System.Drawing.Size(0x138, 0x22);
			m_PosInput.TabIndex = 3;
			m_PosInput.Text = "numericTextBoxArray1";
			m_PosInput.VerticalLayout = false;
			// 
			// m_RefCoordSystem
			// 
			m_RefCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			m_RefCoordSystem.GraphicalFrameSize = 0.25;
			m_RefCoordSystem.GraphicalFrameWidth = 5;
			m_RefCoordSystem.Location = new System.Drawing.Point(0x10, 0x20);
			m_RefCoordSystem.Name = "m_RefCoordSystem";
			m_RefCoordSystem.RefCoordSys = null;
			m_RefCoordSystem.ShowGraphicalFrame = true;
			m_RefCoordSystem.Size = new System.Drawing.Size(0x160, 0x15);
			m_RefCoordSystem.TabIndex = 1;
			m_RefCoordSystem.Text = "referenceComboBox1";
			m_RefCoordSystem.Click += new System.EventHandler(this.m_RefCoordSystem_Click);

			m_DataInput.Controls.Add( m_PosInput);

			m_DataInput.Controls.Add(m_Ref_Z_Vector);
			m_DataInput.Controls.Add(m_Ref_X_Vector);

			m_DataInput.Controls.Add(m_RefCoordSystem);

			// 
			// m_ToolTip
			// 
			this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
			// 
			// m_AutoOk
			// 
			this.m_AutoOk = new System.Windows.Forms.CheckBox();
			this.m_AutoOk.AutoSize = true;
			this.m_AutoOk.Location = new System.Drawing.Point(8, 261);
			this.m_AutoOk.Name = "m_AutoOk";
			this.m_AutoOk.Size = new System.Drawing.Size(0x42, 0x11);
			this.m_AutoOk.TabIndex = 5;
			this.m_AutoOk.Text = "Auto OK";
			this.m_AutoOk.UseVisualStyleBackColor = true;
			this.Controls.Add(this.m_AutoOk);

			// The picker takes its selection and snap modes from this object when position picking
			// is switched on.
			airPosInputData = new PosInputData(ResManager.GetString("Label_Text_POSITION"), string.Empty, 16, 0, false, true);
			
			int BorderWidth = 8;

			int Width = this.ClientSize.Width - 2 * BorderWidth;
			int Right = BorderWidth + Width;

			// m_Nailed
			InterfaceHelper.DefineButton( this, this.m_Nailed, 16, -1);
			int CtrlTop = 0;
			// The pin button sits flush with the right border at the top; CtrlTop then moves below
			// it.
			this.m_Nailed.Location = new System.Drawing.Point( Right - this.m_Nailed.Width, CtrlTop);
			CtrlTop = CtrlTop + this.m_Nailed.Height + 4;

			// m_ActiveProcess
			this.m_ActiveProcess.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			// The process combo spans the client width less its left margin on both sides; the
			// tool and work object combos copy this width.
			this.m_ActiveProcess.Width = this.ClientSize.Width - 2 * this.m_ActiveProcess.Left;
			// The label is placed directly above the combo by subtracting its own height from the
			// combo's top.
			this.m_lbActiveProcess.Location = new System.Drawing.Point( BorderWidth, this.m_ActiveProcess.Top - this.m_lbActiveProcess.Height);
			this.m_lbActiveProcess.Text = ResManager.GetString("Label_ActiveProcess");
			CtrlTop += m_ActiveProcess.Height + 4;
			// New row
			
			//		Tool Data

			this.m_lbToolData.Location = new System.Drawing.Point(BorderWidth, CtrlTop);
			this.m_lbToolData.Text = ResManager.GetString("Label_Tool");
			CtrlTop +=  m_lbToolData.Height;
			this.m_ToolData.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			this.m_ToolData.Width = this.m_ActiveProcess.Width;
			CtrlTop +=  this.m_ToolData.Height + 4;

			//			Workobject Data
			this.m_lbWObjData.Location = new System.Drawing.Point(BorderWidth, CtrlTop);
			this.m_lbWObjData.Text = ResManager.GetString("Label_WorkObject");
			CtrlTop +=  this.m_lbWObjData.Height;
			this.m_WObjData.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			this.m_WObjData.Width = this.m_ActiveProcess.Width;
			CtrlTop +=  this.m_WObjData.Height + 2;

			// m_DataInput
			this.m_DataInput.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			this.m_DataInput.Width = Width;
			this.m_DataInput.Text = InterfaceHelper.TextDataInput;

			// From here coordinates are relative to the group box, so Width is recomputed from its
			// client width and CtrlTop restarts at 16 to clear the box caption.
			Width = this.m_DataInput.ClientSize.Width - 2 * BorderWidth;

			CtrlTop = 0x10;

			// Position & Flange data label
			this.m_lbRefCoordSystem.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			this.m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");
			CtrlTop +=  this.m_lbRefCoordSystem.Height;
			this.m_RefCoordSystem.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			this.m_RefCoordSystem.Width = Width;
			CtrlTop += this.m_RefCoordSystem.Height + 4;
			this.m_PosInput.Location = new System.Drawing.Point( BorderWidth, CtrlTop);
			// 16 pixels are left free on the right for m_Arrow.
			this.m_PosInput.Width = Width - 16;
			// The label names the active length unit, the same unit UpdateNumTextBoxArrays and
			// UpdateMatrix convert with, so the user sees which unit the boxes hold.
			m_PosInput.LabelText = ResManager.GetString("Label_Text_POSITION")
				+ " (" + ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.DisplayName
				+ ")";
			CtrlTop +=  this.m_PosInput.Height;

			this.m_Arrow.Size = new System.Drawing.Size(16, 16);	// As imageList size
			// The arrow is right-aligned in the group box and lifted so its bottom sits 4 pixels
			// above the bottom of the position row.
			this.m_Arrow.Location = new System.Drawing.Point(BorderWidth + Width - this.m_Arrow.Width, CtrlTop-this.m_Arrow.Height-4);
			this.m_Arrow.ImageIndex = (int)e_FormImages.NotSelected;				// As initial setting
			CtrlTop += 4;

			// Z_Vector
			m_Ref_Z_Vector.Location = new System.Drawing.Point(BorderWidth, CtrlTop);
			m_Ref_Z_Vector.Width = Width;
			m_Ref_Z_Vector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			m_Ref_Z_Vector.AutoViewCenter = false;

			_Ref_Z_VectInputData = new PosInputData(
				ResManager.GetString("Label_Text_POSITION"),
				InterfaceHelper.TextVectorIndex(2) + " " + InterfaceHelper.Textvector , 16, 0, false, false, true);
			
			CtrlTop += m_Ref_Z_Vector.Height + 4;
			// SelectPosInput toggles picking for this vector; ValueChanged copies the control's
			// face normal into Data.
			m_Ref_Z_Vector.SelectPosInput += new PosInput.PosInputEventHandler(m_Ref_Z_Vector_SelectPosInput);
			m_Ref_Z_Vector.ValueChanged += new PosInput.PosInputEventHandler(m_Ref_Z_Vector_ValueChanged);

			// X_Vector
			m_Ref_X_Vector.Location = new System.Drawing.Point(BorderWidth, CtrlTop);
			m_Ref_X_Vector.Width = Width;
			m_Ref_X_Vector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			m_Ref_X_Vector.AutoViewCenter = false;

			_Ref_X_VectInputData = new PosInputData(
				ResManager.GetString("Label_Text_POSITION"),
				InterfaceHelper.TextVectorIndex(0) + " " + InterfaceHelper.Textvector , 0, 0, false, false, true);
			
			CtrlTop += m_Ref_X_Vector.Height + 4;
			m_Ref_X_Vector.SelectPosInput += new PosInput.PosInputEventHandler(m_Ref_X_Vector_SelectPosInput);
			m_Ref_X_Vector.ValueChanged += new PosInput.PosInputEventHandler(m_Ref_X_Vector_ValueChanged);

			// 最後にm_DataInput
			this.m_DataInput.ClientSize = new System.Drawing.Size( this.m_DataInput.ClientSize.Width, CtrlTop);
			
			// Cancel,OK
			InterfaceHelper.DefineButton( this, this.m_Cancel, 4, -1);
			InterfaceHelper.DefineButton( this, this.m_OK, 256, -1);
			InterfaceHelper.DefineButton( this, this.m_Present, 64, -1);

			// Once the group box has its final height, Auto OK goes under it and the three buttons
			// under that, right-aligned from Cancel leftwards with 4-pixel gaps.
			CtrlTop = m_DataInput.Top + m_DataInput.Height + 4;
			// m_AutoOk
			this.m_AutoOk.Location = new System.Drawing.Point( this.m_DataInput.Left, CtrlTop);

			CtrlTop = m_AutoOk.Top + m_AutoOk.Height;
			// Cancel,OK
			this.m_Cancel.Location = new System.Drawing.Point( this.m_DataInput.Left + this.m_DataInput.Width - this.m_Cancel.Width, CtrlTop);
			this.m_OK.Location = new System.Drawing.Point( this.m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
			m_Present.Location = new System.Drawing.Point( this.m_OK.Left - m_Present.Width - 4, m_OK.Top);

			// ToolTip & labels texts from resources
			m_ToolTip.SetToolTip( this.m_Nailed, ResManager.GetString("Tooltip_NAILED_UP"));	
			this.m_AutoOk.Text = ResManager.GetString("Label_Text_AUTO_OK");
			this.m_ToolTip.SetToolTip( this.m_AutoOk, ResManager.GetString("Tooltip_AUTO_OK"));

			//form size
			this.ClientSize = new System.Drawing.Size( this.MinimumSize.Width, this.m_Cancel.Top + this.m_Cancel.Height + InterfaceHelper.BottomBorder);
			
			m_DataInput.Visible = true;


			// These handlers are attached only after all initial values are set, so building the
			// panel runs neither UpdateMatrix nor UpdateNumTextBoxArrays.
			m_RefCoordSystem.SelectionChanged += new EventHandler(m_RefCoordSystem_SelectionChanged);
			m_RefCoordSystem.ShowGraphicalFrame = false;

			// Boxes 0, 1 and 2 are x, y and z. Both ValueChanged and Validated call UpdateMatrix,
			// so a typed value reaches Data while typing and again on leaving the box.
			m_PosInput[0].ValueChanged += new EventHandler(m_PosInput_ValueChanged);
			m_PosInput[1].ValueChanged += new EventHandler(m_PosInput_ValueChanged);
			m_PosInput[2].ValueChanged += new EventHandler(m_PosInput_ValueChanged);

			m_PosInput[0].Validated+=new EventHandler(m_PosInput_Validated);
			m_PosInput[1].Validated+=new EventHandler(m_PosInput_Validated);
			m_PosInput[2].Validated+=new EventHandler(m_PosInput_Validated);

			this.ResumeLayout(true);
		}

		/// <summary>
		/// Reading this property has a side effect: it records the current index in
		/// _SelectedIndexLast. It returns null when nothing is selected; the cast relies on the
		/// combo holding only Definition objects, as pvAddRsInstructionTemplates fills it.
		/// </summary>
		public InstTemplates.Definition SelectedInstDefinition
		{
			get
			{
				_SelectedIndexLast = m_ActiveProcess.SelectedIndex;
				return (InstTemplates.Definition) m_ActiveProcess.SelectedItem;
			}
		}

		/// <summary>
		/// Reports only the OK button's enabled state; nothing in this class changes that state.
		/// </summary>
		public bool IsApplyEnabled
		{
			get
			{
				return this.m_OK.Enabled;
			}
		}
		/// <summary>
		/// The pin state lives only in the button's image index, so this property and
		/// m_Nailed_Click must use the same two enum values.
		/// </summary>
		public override bool NailedToForm
		{
			get
			{
				if (this.m_Nailed.ImageIndex == (int)e_FormImages.Nailed)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Order matters here: the block flag is raised first so filling the combos does not fire
		/// the tool and work object handlers, which would post undo steps; DeactivateControl runs
		/// before _Task is assigned because it clears _Task; and SetInputDataAsActiveTool must run
		/// before the vector controls read Data.RefMatrix.
		/// </summary>
		public override void ActivateControl(ItemListView View)
		{
			base.ActivateControl(View);
		
			_blockEventFlag = true;

			DeactivateControl();

			RsData = View.RsData;
			Station Station = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject);
			_Task = Station.Irc5Controllers[View.ControllerIndex].Tasks[View.TaskIndex];

			LgTask LSTask = new LgTask(_Task);

			Station.ActiveTask = LSTask.Task;

			// The view's work object and tool become active only when a declaration with that name
			// exists; otherwise the task keeps its current ones.
			RsWorkObject workObject = LSTask.FindWorkObject(View.WorkObjectName);
			if (workObject != null)
			{
				Station.ActiveTask.ActiveWorkObject = workObject;
			}

			RsToolData toolData = LSTask.FindToolData(View.ToolDataName);
			if (toolData != null)
			{
				Station.ActiveTask.ActiveTool = toolData;
			}

			// The combo lists every tool declaration in the task and preselects the active one by
			// name; if none matches, index 0 is selected, which needs at least one entry in the
			// list.
			int SELIdxTD = 0;
			this.m_ToolData.Items.Clear();
			foreach(RsToolData ToolObject in
					Station.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData)))
			{
				//項目を追加
				this.m_ToolData.Items.Add(ToolObject.Name);

				if (ToolObject.Name == Station.ActiveTask.ActiveTool.Name)
				{
					SELIdxTD = this.m_ToolData.Items.Count - 1;
				}
			}
			this.m_ToolData.SelectedIndex = SELIdxTD;


			// Same scheme for work objects, preselecting the active work object by name.
			int SELIdxWO = 0;
			this.m_WObjData.Items.Clear();

			foreach(RsWorkObject WObject in 
					Station.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject)))
			{
				this.m_WObjData.Items.Add(WObject.Name);
				if (WObject.Name == Station.ActiveTask.ActiveWorkObject.Name)
				{
					SELIdxWO = this.m_WObjData.Items.Count - 1;
				}
			}
			this.m_WObjData.SelectedIndex = SELIdxWO;


			// Reference choices are rebuilt for the current work object: World, the work object's
			// object frame, then UCS. Selecting _SelectedRefCoordIndex happens with the block flag
			// raised, so it does not refresh the boxes before Data has been reseeded.
			refCoordSys = new RefCoordSys();
			worldRefCoordSys = new WorldRefCoordSys("World");
			ucsRefCoordSys = new UcsRefCoordSys("UCS");
			parentRefCoordSys = new ParentRefCoordSys(Station.ActiveTask.ActiveWorkObject.Name);
			parentRefCoordSys.Transform = Station.ActiveTask.ActiveWorkObject.ObjectFrame;

			refCoordSys.Items.Add(worldRefCoordSys);
			refCoordSys.Items.Add(parentRefCoordSys);
			refCoordSys.Items.Add(ucsRefCoordSys);

			m_RefCoordSystem.RefCoordSys = refCoordSys;
			m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;
			
			m_GraphicControl = GraphicHelper.GetGraphicControl();

			// Refills the template list, then restores the last used index; if the list has shrunk
			// below it, the first entry is used, and nothing is selected when the list is empty.
			pvAddRsInstructionTemplates(_Task);
			if (_SelectedIndexLast >= this.m_ActiveProcess.Items.Count)
			{
				_SelectedIndexLast = 0;
			}
			if (this.m_ActiveProcess.Items.Count>0)
			{
				this.m_ActiveProcess.SelectedIndex = _SelectedIndexLast;
			}

			// Seeds Data from the active tool's global frame, so the panel opens with the tool
			// position as the proposed target.
			SetInputDataAsActiveTool();

			m_Ref_Z_Vector.InitControl(0, 0, refCoordSys);

			m_Ref_Z_Vector.ActivateControl(_Ref_Z_VectInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.RefMatrix, 2, false);

			m_Ref_X_Vector.InitControl(0, 0, refCoordSys);

			m_Ref_X_Vector.ActivateControl(_Ref_X_VectInputData, AppSettings.Global.TemporaryObjectSizes.SphereRadius, Data.RefMatrix, 0, false);


			// The picker gets the position pick's stored modes and the arrow is shown selected, so
			// the panel opens in position-pick mode.
			m_GraphicControl.Picker.SelectionMode = (SelectionModes)airPosInputData.SelectionMode;
			m_GraphicControl.Picker.SnapMode = (SnapMode)airPosInputData.SnapMode;
				

			this.m_Arrow.ImageIndex = (int)e_FormImages.Selected;			// Highlight

			this.m_GraphicControl.Cursor = m_pickCursor;
			EnableGraphicPick();

			// Pushes the seeded Data into the boxes and creates the indicator; this call also
			// clears _blockEventFlag on its way out, before the explicit reset below.
			UpdateNumTextBoxArrays();

			_blockEventFlag = false;

		}

		/// <summary>
		/// Removes the indicator from the graphics and resets both vector controls; it clears
		/// _Task, so ActivateControl must run again before the tool and work object handlers or
		/// SetInputDataAsActiveTool are used.
		/// </summary>
		public override void DeactivateControl()
		{
			base.DeactivateControl();

			if (m_Indicator != null)
			{
				m_Indicator.Remove();
				m_Indicator = null;
			}

			_Task = null;

			 if (m_Ref_Z_Vector != null)
			{
				m_Ref_Z_Vector.ResetControl();
			}

			if (m_Ref_X_Vector != null)
			{
				m_Ref_X_Vector.ResetControl();
			}
		}

		/// <summary>
		/// Shows or hides the vector controls' graphics and the indicator together without
		/// discarding them, then lets the base class do its part.
		/// </summary>
		public override void TemporaryShowOrHideControl(bool showOrHide)
		{
			
			if (m_Ref_Z_Vector != null)
			{
				m_Ref_Z_Vector.TemporaryShowControl(showOrHide);
			}
			if (m_Ref_X_Vector != null)
			{
				m_Ref_X_Vector.TemporaryShowControl(showOrHide);
			}
			
			
			if (m_Indicator != null)
			{
				m_Indicator.Visible = showOrHide;
			}

			base.TemporaryShowOrHideControl(showOrHide);
		}

		/// <summary>
		/// Looks up the tool declaration whose name equals the combo text; when none matches,
		/// including when nothing is selected, the task's active tool is returned. The task comes
		/// from RsData, not from _Task.
		/// </summary>
		public RsToolData SelectedToolData
		{
			

			get
			{
				LgTask LSTask = new LgTask(this.RsData);

				foreach(RsToolData ToolObject in
					LSTask.Task.FindDataDeclarationsByType(typeof(RsToolData)))
				{
					
					if (ToolObject.Name == (string)m_ToolData.SelectedItem)
					{
						return ToolObject;
					}
				}
				return LSTask.Task.ActiveTool;
			}
		}

		/// <summary>
		/// Same lookup for work objects, falling back to the task's active work object.
		/// </summary>
		public RsWorkObject SelectedWorkObject
		{
			get
			{
				LgTask LSTask = new LgTask(this.RsData);
				
				foreach(RsWorkObject WObject in 
					LSTask.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
				{
					
					if (WObject.Name == (string)m_WObjData.SelectedItem)
					{
						return WObject;
					}
				}
				return LSTask.Task.ActiveWorkObject;
			}
		}


		/// <summary>
		/// Applies the panel to the selected path row: activates the view's task, path procedure
		/// and the chosen tool and work object, works out the instruction to insert at and the
		/// starting row index, then calls the single-target CreateAirMove. The view is refreshed
		/// only when that call succeeds.
		/// </summary>
		public override void OnFinished()
		{
			base.OnFinished();


			if ( _itemLists.ActiveView.ActivePathItem == null) return;
		
			bool RemovePreviousInstruction = false;

			Station Station = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject);

			PathItem PthItem = _itemLists.ActiveView.ActivePathItem;
			// Starting row index; replaced below by 0 for an empty procedure or by the view's
			// active index, then advanced by CreateAirMove through its ref parameter.
			int ActiveIdx = PthItem.Index;

			// 各dataを次の値でとりあえずは確定させておこう
			ABB.Robotics.RobotStudio.Stations.RsTask Task	= Station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
			Station.ActiveTask = Task;
			Station.ActiveTask.ActivePathProcedure = PthItem.PathProcedure;
			// The combo choices become the task's active tool and work object here because
			// CreateAirMove names Task.ActiveTool and Task.ActiveWorkObject in the instructions it
			// builds.
			Station.ActiveTask.ActiveTool = SelectedToolData;
			Station.ActiveTask.ActiveWorkObject = SelectedWorkObject;

			// PathViewを更新するための情報変更
			RsInstruction InstructionBefore = null;

			// ItemType 4 marks the placeholder row of an empty path. If the procedure still has
			// instructions, a copy of the first one is put in front of it to act as an anchor. The
			// copy is removed again after CreateAirMove returns, whether it returns true or false.
			if (PthItem.ItemType == (int)PathItem.eType.PathDivider)
			{
				// [Special case] Add non-targeting instruction to an empty path
				// Add to dummy instruction at path top

				if (Station.ActiveTask.ActivePathProcedure.Instructions.Count>0)
				{
					InstructionBefore = Station.ActiveTask.ActivePathProcedure.Instructions[0];

					RsInstruction InstCopy
						= (RsInstruction) InstructionBefore.Copy();
					
					Station.ActiveTask.ActivePathProcedure.Instructions.Add(InstCopy, InstructionBefore);
					
					RemovePreviousInstruction = true;

				}
				else
				{
					InstructionBefore = null;
					ActiveIdx = 0;
				}			
			}
			else
			{
				// For an ordinary row the new instructions are inserted at the instruction that
				// row refers to.
				InstructionBefore = Station.ActiveTask.ActivePathProcedure.Instructions[_itemLists.ActiveView.ActivePathItem.InstructionIndex];
				ActiveIdx = _itemLists.ActiveView.ActiveIndex;
			}

			// The robot configuration is read for the starting row before CreateAirMove moves
			// ActiveIdx on.
			RobotConfiguration InstCfg = _itemLists.ActiveView.GetConfigSetting(ActiveIdx);

			if (this.CreateAirMove(Station.ActiveTask, InstructionBefore, ref ActiveIdx, InstCfg))
			{
				if (RemovePreviousInstruction)
				{
					RsInstruction InstructionToRemove = Station.ActiveTask.ActivePathProcedure.Instructions[0];
					Station.ActiveTask.ActivePathProcedure.Instructions.Remove(InstructionToRemove);
				}

				// The refresh selects ActiveIdx, which CreateAirMove has advanced by one for each
				// row it counted.
				_itemLists.ActiveView.RefreshItemList(ActiveIdx, false);
			}
			else if (RemovePreviousInstruction)
			{
				RsInstruction InstructionToRemove = Station.ActiveTask.ActivePathProcedure.Instructions[0];
				Station.ActiveTask.ActivePathProcedure.Instructions.Remove(InstructionToRemove);
			}
		}

		// cal 指定可能版
		public void OnFinished(CalibrationInfo cal)
		{
			// Same flow as the parameterless overload, including the temporary anchor for an empty
			// path, but it hands the calibration set to the CreateAirMove overload that creates
			// one move per calibration target.
			base.OnFinished();


			if (_itemLists.ActiveView.ActivePathItem == null) return;
		
			bool RemovePreviousInstruction = false;

			Station Station = ((Station)ABB.Robotics.RobotStudio.Project.ActiveProject);

			PathItem PthItem = _itemLists.ActiveView.ActivePathItem;
			int ActiveIdx = PthItem.Index;

			// 各dataを次の値でとりあえずは確定させておこう
			ABB.Robotics.RobotStudio.Stations.RsTask Task	= Station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
			Station.ActiveTask = Task;
			Station.ActiveTask.ActivePathProcedure = PthItem.PathProcedure;
			Station.ActiveTask.ActiveTool = SelectedToolData;
			Station.ActiveTask.ActiveWorkObject = SelectedWorkObject;

			// PathViewを更新するための情報変更
			RsInstruction InstructionBefore = null;

			// An empty path shows as the divider row; when the procedure still holds instructions,
			// its first one is copied as a temporary anchor and the instruction at position 0 is
			// removed again after the call, on success and failure alike.
			if (PthItem.ItemType == (int)PathItem.eType.PathDivider)
			{
				// [Special case] Add non-targeting instruction to an empty path
				// Add to dummy instruction at path top

				if (Station.ActiveTask.ActivePathProcedure.Instructions.Count>0)
				{
					InstructionBefore = Station.ActiveTask.ActivePathProcedure.Instructions[0];

					RsInstruction InstCopy
						= (RsInstruction) InstructionBefore.Copy();
					
					Station.ActiveTask.ActivePathProcedure.Instructions.Add(InstCopy, InstructionBefore);
					
					RemovePreviousInstruction = true;

				}
				else
				{
					InstructionBefore = null;
					ActiveIdx = 0;
				}			
			}
			else
			{
				InstructionBefore = Station.ActiveTask.ActivePathProcedure.Instructions[_itemLists.ActiveView.ActivePathItem.InstructionIndex];
				ActiveIdx = _itemLists.ActiveView.ActiveIndex;
			}

			RobotConfiguration InstCfg = _itemLists.ActiveView.GetConfigSetting(ActiveIdx);

			if (this.CreateAirMove(Station.ActiveTask, InstructionBefore, ref ActiveIdx, InstCfg, cal))
			{
				if (RemovePreviousInstruction)
				{
					RsInstruction InstructionToRemove = Station.ActiveTask.ActivePathProcedure.Instructions[0];
					Station.ActiveTask.ActivePathProcedure.Instructions.Remove(InstructionToRemove);
				}

				_itemLists.ActiveView.RefreshItemList(ActiveIdx, false);
			}
			else if (RemovePreviousInstruction)
			{
				RsInstruction InstructionToRemove = Station.ActiveTask.ActivePathProcedure.Instructions[0];
				Station.ActiveTask.ActivePathProcedure.Instructions.Remove(InstructionToRemove);
			}
		}

		/// <summary>
		/// Builds a fresh action instruction from strTemplateName in the active task and fills its
		/// arguments. Calibdata and InstructionArgumentDatas must be set first, which the
		/// calibration CreateAirMove overload does. Returns null when the template could not be
		/// instantiated.
		/// </summary>
		public RsActionInstruction Instruction
		{
			get
			{
                LgTask lgTask = new LgTask(((Station)ABB.Robotics.RobotStudio.Project.ActiveProject).ActiveTask);
				
				RsActionInstruction rSAIns = lgTask.CreateActionInstruction(strTemplateName);

				if (rSAIns == null) return null;

				LgInstruction lgIns = new LgInstruction(rSAIns);

				// For each calibration target, the argument whose name equals the target label's
				// parameter name receives the target's ToString text, and the inner scan stops at
				// that match. Every ArmTypeName argument met on the way is set to a pair of double
				// quotes, an empty quoted string. Example: targets labelled P1 and P2 fill the
				// arguments named P1 and P2.
				int cnt						= this.Calibdata.AllTargetInfos.Count;

				for(int i = 0; i < cnt; ++i)
				{
					TargetInfo ti			= this.Calibdata.AllTargetInfos[i];

					for(int j = 0; j < InstructionArgumentDatas.Length; j++)
					{
						PpInstructionArgumentData ia = InstructionArgumentDatas[j];

						if (ia.ParameterName.Equals("ArmTypeName"))
						{
							ia.Value			= string.Concat("\"","\"");
						}
						else if (ti.TargetLabel.ParameterName == ia.ParameterName)
						{
							ia.Value = ti.Target.ToString();
							break;
						}
					}
				}

				// Toolとwobjもセット

				for(int i = 0; i < InstructionArgumentDatas.Length; i++)
				{
					// Tool and Wobj take the calibration set's tool and work object text; every
					// argument, changed or not, is then marked modified and written into the
					// instruction, so the whole list is applied.
					PpInstructionArgumentData ia = InstructionArgumentDatas[i];
					if (ia.ParameterName.Equals("Tool"))
					{
						ia.Value = Calibdata.Tool.ToString();
					}
					else if (ia.ParameterName.Equals("Wobj"))
					{
						ia.Value = Calibdata.WorkObject.ToString();
					}

					ia.Modified = true;

					if (ia.Modified) lgIns.ModifyArgument(ia);
				}

				// The cast yields null if the wrapped instruction is not an action instruction.
				return lgIns.Instruction as RsActionInstruction;
			}
		}

		/// <summary>
		/// Calibration variant: inserts one move per entry of cal.AllTargetInfos at InstBefore, or
		/// at the end of the procedure when InstBefore is null, plus one action instruction, and
		/// returns false only when the joint-position branch finds a pose unreachable.
		/// cal.AllTargetInfos needs at least one entry, as the first one selects the template.
		/// </summary>
		private bool CreateAirMove(
			RsTask Task,
			RsInstruction InstBefore, ref int LastIndex,
			RobotConfiguration ConfigSetting, CalibrationInfo cal)
		{
			bool retValue;

			strTemplateName			= cal.Template;
			Calibdata				= cal;

			string DescriptionName	= strTemplateName.DescriptionName;

			retValue				= true;

			int cnt					= 0;

			LgTask LSTask = new LgTask(Task);

			// load template (This method is similar with Gun Data install)
			this.m_ActiveProcess.SelectedIndex = m_ActiveProcess.FindStringExact(cal.AllTargetInfos[0].Instruction.InstructionName);

			// FindStringExact matches the combo entries' display text, so the first target's
			// instruction name must equal a listed template; reading SelectedInstDefinition also
			// stores that index for the next activation.
			InstTemplates.Definition DefinitionObj = SelectedInstDefinition;

			// HasToPoint templates move to robot targets, HasToJointPos ones to joint targets; a
			// template with neither inserts nothing and still returns true.
			if (DefinitionObj.HasToPoint)
			{
				
				RsTarget ViaTarget = null;

				if (DefinitionObj.HasViaPoint)
				{
					ViaTarget = LSTask.CreateTarget(this.Data, ConfigSetting, 1);

					// 途中点を10cm真上に
					LgTarget lgViaTarget = new LgTarget(ViaTarget);
					lgViaTarget.SetOffset(new Vector3(0, 0, 0.1), false);
				}


				//for Airカット用
				foreach (TargetInfo ti in cal.AllTargetInfos)
				{
					// 目標点
					RsTarget FinalTarget		= LSTask.FindTarget(ti.Target.DisplayName);

					// Each move uses the target's own template and motion type; the target must
					// already exist in the task under its display name, and the active work object
					// and tool name the frames.
					InstTemplates.Definition idef	= ti.Instruction;

					RsMoveInstruction MvInstruction = new RsMoveInstruction(
						Task, idef.DefinitionName, idef.TemplateName, idef.MotionType,
						Task.ActiveWorkObject.Name, FinalTarget.Name, Task.ActiveTool.Name);

					if (InstBefore == null)
					{
						Task.ActivePathProcedure.Instructions.Add(MvInstruction);
					}
					else
					{
						Task.ActivePathProcedure.Instructions.Add(MvInstruction, InstBefore);
					}
					// The selected path row's index is advanced once per inserted move.
					_itemLists.ActiveView.ActivePathItem.Index++;

					cnt ++;
					
					// For template descriptions containing "CAD", the action instruction is placed
					// after the first half of the moves. Integer division means 5 targets put it
					// after the 2nd move, and 1 target never reaches cnt == 0, so it is never
					// inserted. Like the moves, it is added at the anchor when there is one.
					if (DescriptionName.Contains("CAD") && cnt == cal.AllTargetInfos.Count / 2)
					{
						// The argument list is reloaded right before Instruction fills it, so each
						// action instruction starts from a freshly loaded list.
						InstructionArgumentDatas = LSTask.GetPpActionInstructionArgumentDatas(strTemplateName);

						RsActionInstruction ActionEntryRobotIns
							= this.Instruction;

						if (InstBefore == null)
						{
							Task.ActivePathProcedure.Instructions.Add(ActionEntryRobotIns);
						}
						else
						{
							Task.ActivePathProcedure.Instructions.Add(ActionEntryRobotIns, InstBefore);
						}
					}
				}




				// Without CAD in the description, the action instruction goes after all the moves
				// instead of in the middle.
				if (!DescriptionName.Contains("CAD"))
				{
					// 初期化付加
					InstructionArgumentDatas = LSTask.GetPpActionInstructionArgumentDatas(strTemplateName);
					RsActionInstruction ActionEntryRobotIns = this.Instruction;
					if (InstBefore == null)
					{
						Task.ActivePathProcedure.Instructions.Add(ActionEntryRobotIns);
					}
					else
					{
						Task.ActivePathProcedure.Instructions.Add(ActionEntryRobotIns, InstBefore);
					}
				}


			}
			else if (DefinitionObj.HasToJointPos)
			{
				Mechanism IRBMech			= Task.Mechanism;
				double[] Axes				= new double[6];
	
				RsJointTarget ViaJntTarget = null;

				LgTargetMath TargetMApproach;
				bool viaFlag;


				#region データ正規化
				// The target is taken into the robot base frame by multiplying with the inverse of
				// the mechanism transform; the inverse kinematics calls below are given this
				// base-relative pose.
				Matrix4 g_matrix		= this.Data.TargetMatrix;
				Matrix4 invm			=					// IRB Matrix Inv() dont work.
					new Matrix4(new Vector3(0, 0, 0));

				Matrix4 mechMatrix		= IRBMech.Transform.Matrix;
				mechMatrix				= mechMatrix.Inverse();

				TargetMApproach	= new LgTargetMath(invm, mechMatrix.Multiply(g_matrix));				

				TargetMApproach.SetRefMatrixInvertOfTarget();
				#endregion


				// via Apprch 

				viaFlag = true;

				// A via pose offset by 0.1, 10 cm in the SI metres these matrices hold, is solved
				// first; if it fails, a message is shown, a warning logged, false returned and the
				// main moves skipped.
				if (DefinitionObj.HasViaPoint)
				{
					// 接近目標点
					LgTargetMath TargetMViaAp = TargetMApproach.Copy();

					TargetMViaAp.SetOffset(new Vector3(0, 0, 0.1), false);

					// A solved via pose becomes a new joint target declaration, named with the
					// configured prefix, holding the six solved robot axes and the present
					// external axes.
					if (IRBMech.CalculateInverseKinematics(
						TargetMViaAp.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref Axes))
					{
						ViaJntTarget				= new RsJointTarget();

						ViaJntTarget.Name			= LSTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);

						Task.DataDeclarations.Add(ViaJntTarget);

						RobotAxisValues Values		= new RobotAxisValues();
						Values.Rax_1				= Axes[0];
						Values.Rax_2				= Axes[1];
						Values.Rax_3				= Axes[2];
						Values.Rax_4				= Axes[3];
						Values.Rax_5				= Axes[4];
						Values.Rax_6				= Axes[5];
						ViaJntTarget.SetRobotAxes(Values, true);
						ViaJntTarget.SetExternalAxes(LSTask.GetPresentExtAxValues(), true);

					}
					else
					{
						retValue					= false;

						viaFlag						= false;

						string[] HeaderString		= {ResManager.GetString("OUTPUT_PointUnReachable")};

						new ProcessPac.OtherForms.UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), HeaderString, true);

						MainClass.OutputLog(LogMessageSeverity.Warning,
							ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
					}

				}
				
				// Here the inverse kinematics result only decides whether the moves are created;
				// each move is built from the joint target found by name in the calibration task,
				// and its tool argument, when the template has one, names the active tool.
				if (viaFlag)
				{
					// via処理した場合、一つ前の点の情報がdata.~配列のみ
					if (IRBMech.CalculateInverseKinematics(
						TargetMApproach.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref Axes))
					{
						foreach (TargetInfo ti in cal.AllTargetInfos)
						{
							RsJointTarget jt = cal.LgTask.FindJointTargetByName(ti.Target.DisplayName);

							RsMoveInstruction MvInstruction = new RsMoveInstruction(
								Task, DefinitionObj.DefinitionName, DefinitionObj.TemplateName, jt.Name);

							if (InstBefore == null)
							{
								Task.ActivePathProcedure.Instructions.Add(MvInstruction);
							}
							else
							{
								Task.ActivePathProcedure.Instructions.Add(MvInstruction, InstBefore);
							}

							// Each move advances both LastIndex and the selected path row's index.
							LastIndex ++;
							_itemLists.ActiveView.ActivePathItem.Index++;

							RsInstructionArgument arg = MvInstruction.GetToolArgument();
							if (arg != null)
							{
								arg.Value = Task.ActiveTool.Name;
							}
						}
						// unionで最後に初期化命令付加

						#region
						InstructionArgumentDatas = LSTask.GetPpActionInstructionArgumentDatas(strTemplateName);

						// The action instruction follows the last move, with its argument list
						// reloaded just before Instruction builds it.
						RsActionInstruction ActionExitRobotIns = this.Instruction;

						if (InstBefore == null)
						{
							Task.ActivePathProcedure.Instructions.Add(ActionExitRobotIns);
						}
						else
						{
							Task.ActivePathProcedure.Instructions.Add(ActionExitRobotIns, InstBefore);
						}
						#endregion
					}
					else
					{
						retValue					= false;

						string[] HeaderString = {ResManager.GetString("OUTPUT_ApproachPointUnReachable")};

						new ProcessPac.OtherForms.UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), HeaderString, true);

						MainClass.OutputLog(LogMessageSeverity.Warning,
							ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
					}
				}

				
			}

			return retValue;
		}


		/// <summary>
		/// Single-target variant: inserts one move built from Data and the selected template at
		/// InstBefore, or at the end of the procedure when it is null, advancing LastIndex by one
		/// per row it adds. Example: a robot-target template with a via point adds the move and
		/// counts its via target, so LastIndex grows by 2.
		/// </summary>
		private bool CreateAirMove(
			RsTask Task,
			RsInstruction InstBefore, ref int LastIndex,
			RobotConfiguration ConfigSetting)
		{
			bool retValue;

			retValue = true;

			LgTask LSTask = new LgTask(Task);

			InstTemplates.Definition DefinitionObj = SelectedInstDefinition;
			
			if (DefinitionObj.HasToPoint)
			{
				
				RsTarget ViaTarget = null;

				if (DefinitionObj.HasViaPoint)
				{
					// The via target is made from Data and offset by 0.1 m along Z; the move
					// refers to it only through its via-point argument below.
					ViaTarget = LSTask.CreateTarget(this.Data, ConfigSetting, 1);

					// 途中点を10cm真上に
					LgTarget lgViaTarget = new LgTarget(ViaTarget);
					lgViaTarget.SetOffset(new Vector3(0, 0, 0.1), false);
				}


				// The final target is created from Data with the configuration read for the
				// starting row.
				RsTarget FinalTarget
					= LSTask.CreateTarget(this.Data, ConfigSetting, 1);

				InstTemplates.Definition idef	= SelectedInstDefinition;

				RsMoveInstruction MvInstruction = new RsMoveInstruction(
					Task, idef.DefinitionName, idef.TemplateName, idef.MotionType,
					Task.ActiveWorkObject.Name, FinalTarget.Name, Task.ActiveTool.Name);

				if (InstBefore == null)
				{
					Task.ActivePathProcedure.Instructions.Add(MvInstruction);
				}
				else
				{
					Task.ActivePathProcedure.Instructions.Add(MvInstruction, InstBefore);
				}
				
				LastIndex ++;

				// LastIndex also counts the via target when one was made.
				if (ViaTarget != null)
				{
					MvInstruction.GetViaPointArgument().Value = ViaTarget.RobTarget.Name;
					LastIndex ++;
				}


			}
			else if (DefinitionObj.HasToJointPos)
			{
				Mechanism IRBMech			= Task.Mechanism;
				double[] Axes				= new double[6];

				RsJointTarget ViaJntTarget = null;

				LgTargetMath TargetMApproach;
				bool viaFlag;


				#region データ正規化
				Matrix4 g_matrix		= this.Data.TargetMatrix;
				Matrix4 invm			=					// IRB Matrix Inv() dont work.
					new Matrix4(new Vector3(0, 0, 0));

				Matrix4 mechMatrix		= IRBMech.Transform.Matrix;
				mechMatrix				= mechMatrix.Inverse();

				TargetMApproach	= new LgTargetMath(invm, mechMatrix.Multiply(g_matrix));				

				TargetMApproach.SetRefMatrixInvertOfTarget();
				#endregion


				// via Apprch 

				viaFlag = true;

				// Via handling matches the calibration overload: failure shows a message, logs,
				// returns false and skips the main move.
				if (DefinitionObj.HasViaPoint)
				{
					// 接近目標点
					LgTargetMath TargetMViaAp = TargetMApproach.Copy();

					TargetMViaAp.SetOffset(new Vector3(0, 0, 0.1), false);

				
					if (IRBMech.CalculateInverseKinematics(
						TargetMViaAp.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref Axes))
					{
						ViaJntTarget				= new RsJointTarget();

						ViaJntTarget.Name			= LSTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);

						Task.DataDeclarations.Add(ViaJntTarget);

						RobotAxisValues Values		= new RobotAxisValues();
						Values.Rax_1				= Axes[0];
						Values.Rax_2				= Axes[1];
						Values.Rax_3				= Axes[2];
						Values.Rax_4				= Axes[3];
						Values.Rax_5				= Axes[4];
						Values.Rax_6				= Axes[5];
						ViaJntTarget.SetRobotAxes(Values, true);
						ViaJntTarget.SetExternalAxes(LSTask.GetPresentExtAxValues(), true);

					}
					else
					{
						retValue					= false;

						viaFlag						= false;

						string[] HeaderString		= {ResManager.GetString("OUTPUT_PointUnReachable")};

						new ProcessPac.OtherForms.UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), HeaderString, true);

						MainClass.OutputLog(LogMessageSeverity.Warning,
							ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
					}

				}
				
				if (viaFlag)
				{
					// via処理した場合、一つ前の点の情報がdata.~配列のみ
					if (IRBMech.CalculateInverseKinematics(
						TargetMApproach.TargetMatrix, Task.ActiveTool.Frame.Matrix, false, ref Axes))
					{
						// The solved pose becomes a new joint target declaration that the move
						// refers to by name.
						RsJointTarget FinalJntTarget			= new RsJointTarget();
						FinalJntTarget.Name						= LSTask.GetJointTargetName(AppSettings.Global.CreateDefaults.JointTargetPrefix);

						Task.DataDeclarations.Add(FinalJntTarget);

						RobotAxisValues Values				= new RobotAxisValues();
						Values.Rax_1						= Axes[0];
						Values.Rax_2						= Axes[1];
						Values.Rax_3						= Axes[2];
						Values.Rax_4						= Axes[3];
						Values.Rax_5						= Axes[4];
						Values.Rax_6						= Axes[5];
						FinalJntTarget.SetRobotAxes(Values, true);
						FinalJntTarget.SetExternalAxes(LSTask.GetPresentExtAxValues(), true);

					

                        RsMoveInstruction MvInstruction = new RsMoveInstruction(
                            Task, DefinitionObj.DefinitionName, DefinitionObj.TemplateName, FinalJntTarget.Name);

                        if (InstBefore == null)
                        {
                            Task.ActivePathProcedure.Instructions.Add(MvInstruction);
                        }
                        else
                        {
                            Task.ActivePathProcedure.Instructions.Add(MvInstruction, InstBefore);
                        }

						LastIndex ++;

						RsInstructionArgument arg = MvInstruction.GetToolArgument();
						if (arg != null)
						{
							arg.Value = Task.ActiveTool.Name;
						}
						// A solved via joint target is attached through the via-point argument and
						// counted in LastIndex.
						if (ViaJntTarget != null)
						{
							MvInstruction.GetViaPointArgument().Value = ViaJntTarget.Name;
							LastIndex ++;
						}
					}
					else
					{
						retValue					= false;

						string[] HeaderString = {ResManager.GetString("OUTPUT_ApproachPointUnReachable")};

						new ProcessPac.OtherForms.UserMessage(ResManager.GetString("OUTPUT_CreateAirInstruction"), HeaderString, true);

						MainClass.OutputLog(LogMessageSeverity.Warning,
							ResManager.GetString("OUTPUT_CreateAirInstruction"), ResManager.GetString("OUTPUT_PointUnReachable"));
					}
				}
	
			}

			return retValue;
		}


		

		#region public event handlers
		/// <summary>
		/// Flips the pin image between the two states read by NailedToForm before the base handler
		/// acts on the new state.
		/// </summary>
		public override void m_Nailed_Click(object sender, System.EventArgs e)
		{
			if (this.m_Nailed.ImageIndex == (int)e_FormImages.Nailed)
			{
				this.m_Nailed.ImageIndex = (int)e_FormImages.NotNailed;
			}
			else
			{
				this.m_Nailed.ImageIndex = (int)e_FormImages.Nailed;
			}

			base.m_Nailed_Click(sender, e);
		}

		private void m_RefCoordSystem_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Remembers the user's reference choice and reshows the coordinates in the new system;
		/// ignored while the panel updates itself.
		/// </summary>
		private void m_RefCoordSystem_SelectionChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				_SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;
				UpdateNumTextBoxArrays();
			}
		}

		/// <summary>
		/// Toggles position-pick mode. Turning it on first disables picking, which also clears any
		/// shown vector arrow, then restores the stored picker modes and the pick cursor; turning
		/// it off just disables picking, which resets the arrow image and cursor.
		/// </summary>
		private void m_Arrow_Click(object sender, System.EventArgs e)
		{
			if (this.m_Arrow.ImageIndex == (int)e_FormImages.NotSelected)
			{
				DisableGraphicPick();

				this.m_Arrow.ImageIndex = (int)e_FormImages.Selected;		
				m_GraphicControl.Picker.SelectionMode = (SelectionModes)this.airPosInputData.SelectionMode;
				m_GraphicControl.Picker.SnapMode = (SnapMode)this.airPosInputData.SnapMode;
				
				this.m_GraphicControl.Cursor = m_pickCursor;

				EnableGraphicPick();
			}
			else
			{
				DisableGraphicPick();
			}
		}

		/// <summary>
		/// Routes a pick to whichever input is armed: the position arrow, else the Z vector arrow,
		/// else the X vector arrow. Afterwards the boxes are refreshed and, with Auto OK checked,
		/// OK is sent. Exceptions are logged and not rethrown.
		/// </summary>
		protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
		{
			try
			{
				if (this.m_Arrow.ImageIndex == (int)e_FormImages.Selected)
				{
					// Data is reset to the active tool frame before the picked position is
					// applied, so earlier orientation edits are dropped; if no face normal is
					// found, Data stays at the tool frame.
					this.SetInputDataAsActiveTool();
					this.airPosInputData.SelectionMode = (int)m_GraphicControl.Picker.SelectionMode;
					this.airPosInputData.SnapMode = (int)m_GraphicControl.Picker.SnapMode;

					if (e.PickedObject is ABB.Robotics.RobotStudio.Stations.Face)
					{
						LgPpFace PickedFace = new LgPpFace((ABB.Robotics.RobotStudio.Stations.Face)e.PickedObject);
						if (PickedFace.UpdateNormalVector(e.PickedPosition))
						{
							this.Data.SetTargetMatrixTranslation(e.PickedPosition);
							this.Data.SetRefMatrixInvertOfTarget();
							this.Data.RefMatrix_SetZ(PickedFace.NormalVector, true);
						}
					}
					else
					{
						this.Data.SetTargetMatrixTranslation(e.PickedPosition);
						this.Data.SetRefMatrixInvertOfTarget();
					}
				}
				else
				{
					if (m_Ref_Z_Vector.ShowArrow == true)
					{
						// A vector set to face selection ignores any pick that is not a face,
						// returning before the refresh and Auto OK.
						if (this.m_Ref_Z_Vector.SelectFace == true && e.PickedObject == null) return;
						if (this.m_Ref_Z_Vector.SelectFace == true && !(e.PickedObject is ABB.Robotics.RobotStudio.Stations.Face)) return;

						// Update Z Vector Data

						_Ref_Z_VectInputData = this.m_Ref_Z_Vector.GetActivePosInputData();

						if (e.PickedObject is ABB.Robotics.RobotStudio.Stations.Face)
						{
							LgPpFace PickedFace = new LgPpFace((ABB.Robotics.RobotStudio.Stations.Face)e.PickedObject);
							if (PickedFace.UpdateNormalVector(e.PickedPosition))
							{
								Data.RefMatrix_SetZ(PickedFace.NormalVector, true);
							}
						}
						else
						{
							// A non-face pick gives a direction from the reference origin to the
							// picked point; a pick exactly at the origin has zero length and is
							// ignored, as it can't be normalised. Example: origin (0,0,0) and pick
							// (0,0,0.2) give the unit vector (0,0,1).
							Vector3 TargetVect = e.PickedPosition;
							Vector3 SourceVect = TargetVect.Subtract(this.Data.RefMatrix.Translation);
							if (SourceVect.Length() > 0)
							{
								SourceVect.Normalize();
								Data.RefMatrix_RotateAround_X_To_Vector(SourceVect, true);
							}
						}
					}
					else if (this.m_Ref_X_Vector.ShowArrow == true)
					{
						if (this.m_Ref_X_Vector.SelectFace == true && e.PickedObject == null) return;
						if (this.m_Ref_X_Vector.SelectFace == true && !(e.PickedObject is ABB.Robotics.RobotStudio.Stations.Face)) return;

						// Update X Vector Data

						_Ref_X_VectInputData = this.m_Ref_X_Vector.GetActivePosInputData();

						if (e.PickedObject is ABB.Robotics.RobotStudio.Stations.Face)
						{
							LgPpFace PickedFace = new LgPpFace((ABB.Robotics.RobotStudio.Stations.Face)e.PickedObject);
							if (PickedFace.UpdateNormalVector(e.PickedPosition))
							{
								Data.RefMatrix_SetX(PickedFace.NormalVector, true);
							}
						}
						else
						{
							// For X the target is turned about its Z axis toward the direction,
							// and the reference is then rebuilt from the target.
							Vector3 TargetVect = e.PickedPosition;
							Vector3 SourceVect = TargetVect.Subtract(this.Data.RefMatrix.Translation);
							if (SourceVect.Length() > 0)
							{
								SourceVect.Normalize();
								Data.TargetMatrix_RotateAround_Z_To_Vector(SourceVect);
								Data.SetRefMatrixInvertOfTarget();
							}
						}
					}
				}

				UpdateNumTextBoxArrays();

				// Auto OK
				if (m_AutoOk.Checked == true) SendOKPressed();

			}
			catch (Exception ex)
			{
				MainClass.OutputLog(LogMessageSeverity.Error, this.UserControlHeader + "Graphic Pick", ex.Message);
			}
		}


		/// <summary>
		/// Typed values reach Data only when not blocked; UpdateNumTextBoxArrays raises the block
		/// while it writes, so its own writes don't loop back here.
		/// </summary>
		private void m_PosInput_ValueChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				UpdateMatrix();
			}
		}

		private void m_PosInput_Validated(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				UpdateMatrix();
			}
		}

		/// <summary>
		/// Copies the control's face normal into the reference Z axis, then reshows the values.
		/// </summary>
		private void m_Ref_Z_Vector_ValueChanged(object r, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				// Read actual Rot Data

				Data.RefMatrix_SetZ(m_Ref_Z_Vector.FaceNormal, true);

				UpdateNumTextBoxArrays();
			}
		}
		/// <summary>
		/// Clicking the vector's select button toggles its pick: if its arrow is already shown,
		/// disabling picking hides it; otherwise picking is reset first, clearing the other arrows,
		/// before this arrow is shown and picking enabled.
		/// </summary>
		private void m_Ref_Z_Vector_SelectPosInput(object r, System.EventArgs e)
		{
			if (m_Ref_Z_Vector.ShowArrow == true)
			{
				DisableGraphicPick();
			}
			else
			{
				DisableGraphicPick();
				m_Ref_Z_Vector.ShowArrow = true;
				EnableGraphicPick();
			}
		}
		private void m_Ref_X_Vector_ValueChanged(object r, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				// Read actual Rot Data

				Data.RefMatrix_SetX(m_Ref_X_Vector.FaceNormal, true);

				UpdateNumTextBoxArrays();
			}
		}
		private void m_Ref_X_Vector_SelectPosInput(object r, System.EventArgs e)
		{
			if (m_Ref_X_Vector.ShowArrow == true)
			{
				DisableGraphicPick();
			}
			else
			{
				DisableGraphicPick();
				m_Ref_X_Vector.ShowArrow = true;
				EnableGraphicPick();
			}
		}




		/// <summary>
		/// Builds the pick cursor from the embedded resource bytes; if that fails the default
		/// cursor is used and the error logged.
		/// </summary>
		private void LoadPickCursor() 
		{
			try 
			{
				m_pickCursor = new Cursor(new MemoryStream(ProcessPac.Properties.Resources.editpick));
			} 
			catch(Exception e) 
			{
				MainClass.OutputLog("PosInput", "LoadPickCursor " + e.Message);
				m_pickCursor = Cursors.Default;
			}
		}


		/// <summary>
		/// Fills the template combo. Private definitions and those whose names contain any of the
		/// five listed cut names are skipped; each remaining template is offered twice, as a joint
		/// and as a linear motion, keeping only variants Definition reports valid. The list is
		/// sorted with Definition's own comparison, and the combo is cleared even when nothing
		/// qualifies. Example: one definition with two templates gives up to four entries.
		/// </summary>
		private void pvAddRsInstructionTemplates(RsTask Task)
		{

			ArrayList tmp = new ArrayList();
			foreach(RsProcessDefinition processDefinition in Task.ProcessDefinitions)
			{
				// Olny release templates are accessible, private (library templates) are excluded
				if (ObjAttributes.RsProcessDefinitionIsPrivate(processDefinition) == false)
				{
					if (!processDefinition.Name.Contains("CutCad") &&
						!processDefinition.Name.Contains("CutCircle") &&
						!processDefinition.Name.Contains("CutHex") &&
						!processDefinition.Name.Contains("CutRect") &&
						!processDefinition.Name.Contains("CutSlot"))
					{
                        foreach (RsProcessTemplate processTemplate in processDefinition.ProcessTemplates)
                        {
                            Definition DefObj = new Definition(Task,
                                processDefinition.Name,
                                processTemplate.Name,
                                MotionType.Joint,
                                false, false, true);

                            if (DefObj.Valid)
                            {
                                tmp.Add(DefObj);
                            }

                            DefObj = new Definition(Task,
                                processDefinition.Name,
                                processTemplate.Name,
                                MotionType.Linear,
                                false, false, true);

                            if (DefObj.Valid)
                            {
                                tmp.Add(DefObj);
                            }
                        }
					}
				}
			}

			this.m_ActiveProcess.Items.Clear();

			if (tmp.Count > 0)
			{
				tmp.Sort();
				for(int i = 0; i < tmp.Count; i++)
				{
					this.m_ActiveProcess.Items.Add((Definition)tmp[i]);
				}
			}
		}


		#endregion

		#region  class methods

		/// <summary>
		/// Writes Data to the display: moves or creates the indicator at the target, expresses the
		/// target in the current reference system and shows x, y and z in the active length unit
		/// (0.25 m shows as 250 with millimetres), and updates both vector controls. The block flag
		/// is raised throughout and cleared at the end, also after a logged exception, so it is
		/// false afterwards even if the caller had set it.
		/// </summary>
		void UpdateNumTextBoxArrays()
		{

			_blockEventFlag = true;
			try
			{
				if (m_Indicator == null)
				{
					m_Indicator = new IndicatorObject(
						1, false, Data.TargetMatrix, AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 1);
				}
				else
				{
					m_Indicator.Position = Data.TargetMatrix;
				}

				Matrix4 matrixInReference = refCoordSys.Current.GetMatrixInReference(null, Data.TargetMatrix);

				this.m_PosInput[0].Value = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(matrixInReference.Translation.x);
				this.m_PosInput[1].Value = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(matrixInReference.Translation.y);
				this.m_PosInput[2].Value = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(matrixInReference.Translation.z);

				m_Ref_Z_Vector.MatrixUpdate(Data.RefMatrix);
				m_Ref_X_Vector.MatrixUpdate(Data.RefMatrix);


			}
			catch
			{

				MainClass.OutputLog("UpdateNumTextBoxArrays: catch");
			}

			_blockEventFlag = false;
		}

		/// <summary>
		/// Arrow and cursor resets happen only while pick mode is active; the base call runs in
		/// every case.
		/// </summary>
		public override void DisableGraphicPick()
		{
			if (_GraphicPickModeActive == true)
			{
				// Reset pos arrow
				if (m_Arrow.ImageIndex == (int)e_FormImages.Selected)
				{
					this.m_Arrow.ImageIndex = (int)e_FormImages.NotSelected;
					this.m_GraphicControl.Cursor = System.Windows.Forms.Cursors.Default;
				}

				// Reset Z_Vector arrow
				if (m_Ref_Z_Vector.ShowArrow == true)
				{
					m_Ref_Z_Vector.ShowArrow = false;
				}

				// Reset X_Vector arrow
				if (m_Ref_X_Vector.ShowArrow == true)
				{
					m_Ref_X_Vector.ShowArrow = false;
				}

			}

			base.DisableGraphicPick();
		}


		#endregion

		/// <summary>
		/// Inverse of UpdateNumTextBoxArrays: keeps the target's orientation as expressed in the
		/// current reference system, replaces its translation with the boxes converted to SI (250
		/// in millimetres gives 0.25), and maps it back to global. Without a reference list the
		/// values are taken as global. The reference matrix is then rebuilt from the new target and
		/// the indicator moved.
		/// </summary>
		public void UpdateMatrix()
		{
			Matrix4 matrixInReference = Data.TargetMatrix;
			if (refCoordSys != null)
			{
				matrixInReference = refCoordSys.Current.GetMatrixInReference(null, matrixInReference);
			}

			Vector3 translation = new Vector3(
				ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_PosInput[0].Value),
				ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_PosInput[1].Value),
				ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_PosInput[2].Value));

			matrixInReference.Translation = translation;

			if (refCoordSys != null)
			{
				Data.TargetMatrix = refCoordSys.Current.GetGlobalMatrixFromReference(matrixInReference);
			}
			else
			{
				Data.TargetMatrix = matrixInReference;
			}

			Data.SetRefMatrixInvertOfTarget();

			if (m_Indicator == null)
			{
				m_Indicator = new IndicatorObject(1, false, Data.TargetMatrix, AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 1);
			}
			else
			{
				m_Indicator.Position = Data.TargetMatrix;
			}

		}

		/// <summary>
		/// Present reloads the target from the active tool frame and shows it before the base
		/// handler runs.
		/// </summary>
		public override void m_Present_Click(object sender, System.EventArgs e)
		{
			this.SetInputDataAsActiveTool();

			this.UpdateNumTextBoxArrays();

			base.m_Present_Click(sender, e);
		}

		/// <summary>
		/// Replaces Data with a new LgTargetMath whose target is the active tool's global frame and
		/// whose reference is derived from it; _Task must be set.
		/// </summary>
		private void SetInputDataAsActiveTool()
		{
			Matrix4 present = _Task.ActiveTool.Frame.GlobalMatrix;

			Data = new LgTargetMath(new Matrix4(new Vector3(0, 0, 0)), present);
			Data.SetRefMatrixInvertOfTarget();
		}

		/// <summary>
		/// A user's choice of tool is wrapped in an undo step: the start event, the change, then
		/// the End event. The position is reset to the new tool's frame.
		/// </summary>
		private void m_ToolData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				RsToolData ToolData = this.SelectedToolData;

				UndoEventData = new PathViewEventData(
					0, _Task.Name + " Set Active Tool: " + this.m_ToolData.Text, true);
				SendUndoHandler();

				
				_Task.ActiveTool = ToolData;
				SetInputDataAsActiveTool();
				UpdateNumTextBoxArrays();

				UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
				SendUndoHandler();
			}
			

		}

		/// <summary>
		/// Changing the work object rebuilds the reference list because its second entry carries
		/// that work object's frame; the same order and saved index keep the same kind of system
		/// selected. The block flag stops the reselection from firing SelectionChanged; the refresh
		/// inside clears the flag early, and it is cleared again at the end.
		/// </summary>
		private void m_WObjData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_blockEventFlag)
			{
				_blockEventFlag = true;
				RsWorkObject WorkObject = this.SelectedWorkObject;
				if (WorkObject != null)
				{
					UndoEventData = new PathViewEventData(
						0, _Task.Name + " Set Active WorkObject: " + WorkObject.Name, true);
					SendUndoHandler();

					
					_Task.ActiveWorkObject = WorkObject;

					refCoordSys.Items.Clear();
					worldRefCoordSys = new WorldRefCoordSys("World");
					ucsRefCoordSys = new UcsRefCoordSys("UCS");
					parentRefCoordSys = new ParentRefCoordSys(WorkObject.Name);
					parentRefCoordSys.Transform = WorkObject.ObjectFrame;

					refCoordSys.Items.Add(worldRefCoordSys);
					refCoordSys.Items.Add(parentRefCoordSys);
					refCoordSys.Items.Add(ucsRefCoordSys);

					m_RefCoordSystem.RefCoordSys = refCoordSys;
					m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;


					UpdateNumTextBoxArrays();

					UndoEventData.Action = (int)PathViews.PathViewEventData.eAction.End;
					SendUndoHandler();
				}

				_blockEventFlag = false;
			}
		}




	}
}
