/*
 * Provides the shared base control for the forms that create cut instructions on a robot task
 * path. It collects a process definition, a tool, a work object, a reference frame and several
 * picked positions. ActivateControl loads the task's tools, work objects and reference frames into
 * the combo boxes. Picks in the 3D view fill the position inputs, and once every active input is
 * valid, UpdateOnInput recomputes the frame and redraws the tool and geometry indicators.
 * OnFinished then makes the chosen tool, work object and path active and calls
 * CreateCutInstruction, and CreateCutInstructionData fills the new instruction's arguments.
 * _blockEventFlag suppresses the change handlers while the code itself updates the controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ABB.Robotics.Math;

using ProcessPac.InstTemplates;
using ProcessPac.PathViews;
using ProcessPac.ObjectLogic;
using ProcessPac.ppSupport;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;

namespace ProcessPac.CreateForms
{
	/// <summary>
	/// This is the main object that contains all the logic of dispatching paths
	/// based on the input given to the control. This class is responsible
	/// for starting and ending transactions when creating instructions as well
	/// as activating the control.
	/// </summary>
	public partial class ucCreateCutBase : CommonUCInterface
	{
		#region Member Variables

		#region Missing Designer Variables
		/// <summary>
		/// Designer-created controls. InitializeComponent places them first, and BuildControls then
		/// lays them out again and localises their texts.
		/// </summary>
		protected Label lblActiveProcess;
		protected Button btnNailed;
		protected ImageList listFormImages;
		protected ComboBox cbActiveProcess;
		protected Button btnCancel;
		protected Button btnOK;
		protected Button btnPresent;
		protected GroupBox gbDataInputs;
		protected System.ComponentModel.IContainer components;
		#endregion

		// common ui parts
		protected Label lblRefCoordSystem;
		/// <summary>
		/// Combo box that lists the reference frames in refCoordSys. The frame selected here turns
		/// the cut frame into global coordinates in CreateCutInstructionData.
		/// </summary>
		protected ReferenceComboBox refCBCoordSystem;
		protected RefCoordSys refCoordSys;
		protected WorldRefCoordSys worldRefCoordSys;
		protected UcsRefCoordSys ucsRefCoordSys;
		protected ParentRefCoordSys parentRefCoordSys;
		/// <summary>
		/// Index of the chosen reference frame. It is kept across activations and work-object
		/// changes, and reapplied each time the frame list is rebuilt in the order World, work
		/// object, UCS (0, 1, 2).
		/// </summary>
		protected int selectedRefCoordIndex = 0;

		/// <summary>
		/// Inputs for the reference Z and X vectors. Their change handlers pass the picked face
		/// normals to lgTargetMath.
		/// </summary>
		protected PosInputData ref_Z_VectInputData;
		protected PosInput ref_Z_Vector;
		protected PosInputData ref_X_VectInputData;
		protected PosInput ref_X_Vector;

		// airPos
		protected PosInputData airPosInputData;

		// ucs data
		protected PosInputData[] posInputData;
		/// <summary>
		/// Position inputs, one per point the cut shape needs, matched by index with posInputData.
		/// BuildControls, DeactivateControl and the validity checks all walk this array, so it must
		/// be filled before BuildControls runs.
		/// </summary>
		protected PosInput[] posInputs;

		/// <summary>
		/// Position input that the next graphic pick writes into. When it is null, picks are
		/// ignored and PosInput_SelectPosInput returns at once.
		/// </summary>
		protected PosInput activePosInput = null;
		/// <summary>
		/// When true, a pick that still leaves data missing moves the arrow to the next active
		/// position input.
		/// </summary>
		protected bool autoIncrementEnabled = false;

		protected Cursor pickCursor;

		/// <summary>
		/// Graphic control of the 3D view. ActivateControl sets its picker modes and cursor.
		/// </summary>
		protected GraphicControl graphicControl;

		/// <summary>
		/// Temporary 3D markers for the tool target and the cut geometry. They are created in
		/// UpdateIndicators and removed in DeactivateControl.
		/// </summary>
		protected IndicatorObject toolIndicator;
		protected IndicatorObject cutTemplateIndicator;

		/// <summary>
		/// Task under edit. ActivateControl sets it and DeactivateControl clears it, and
		/// SetInputDataAsActiveTool and the tool and work-object handlers read it.
		/// </summary>
		protected RsTask task;

		/// <summary>
		/// Image indexes in listFormImages. The nail button's ImageIndex holds the nailed state
		/// itself.
		/// </summary>
		protected enum e_FormImages
		{
			NotNailed = 0,
			Nailed = 1,
			NotSelected = 2,
			Selected = 3,
		}

		/// <summary>
		/// Holds the target and reference matrices. SetInputDataAsActiveTool replaces it with a new
		/// instance, and the reference vector handlers adjust it.
		/// </summary>
		public LgTargetMath lgTargetMath;

        public PpRsData ppRsData;

		/// <summary>
		/// Last selected process index. The SelectedInstDefinition getter updates it, and
		/// ActivateControl restores it.
		/// </summary>
		protected int selectedIndexLast = 0;

        protected CheckBox chkAutoOK;
        protected ToolTip toolTip;
        protected Label lblToolData;
        protected ComboBox cbToolData;
        protected Label lblWObjData;
        protected PictureBox pbCutPicture;
        protected ComboBox cbWObjData;

        /// <summary>
        /// Feature id of the instruction being created. It is set in CreateCutInstructionData and
        /// used to create its data variables.
        /// </summary>
        protected int featureId;
        /// <summary>
        /// Cut frame axes, centre and normal. CreateCutInstructionData builds them into a matrix in
        /// the selected reference frame.
        /// </summary>
        protected Vector3 cutFrameX;
        protected Vector3 cutFrameY;
        protected Vector3 center;
        protected Vector3 normal;
        /// <summary>
        /// Severity of the pending message in msgErrorWarning. It is read by ShowErrorOrWarningMsg
        /// and reset by ClearInfo.
        /// </summary>
        protected eInfoLevel infoLevel;

        protected ResourceManager pictureResources = new ResourceManager("ProcessPac.Resources.ppImages", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Default lead-in/out data, refreshed from the selected instruction template by
        /// SetDefaultLeadData.
        /// </summary>
        protected LeadInOutData defLeadData = new LeadInOutData();
        /// <summary>
        /// Picked cut direction. It defaults to iCW, and UpdateCutDirectionForInstArgument turns it
        /// into the 'o' variant when needed.
        /// </summary>
        protected eCutDirection cutDirection = eCutDirection.iCW;
        protected string msgErrorWarning = string.Empty;
        /// <summary>
        /// Shape size passed to GetTableConfName when filling udLSTableConf. It starts at -1.0
        /// until a size is set.
        /// </summary>
        protected double geometrySize = -1.0;
        #endregion

        #region Constructors
        /// <summary>
        /// The order matters here. The designer controls must exist before InitCutTemplate, and
        /// BuildControls reads posInputData and posInputs, so those arrays must be filled by
        /// InitCutTemplate first.
        /// </summary>
        public ucCreateCutBase()
		{
			UserControlType = eUserControlType.CreateInstruction;
			UserControlHeader = ResManager.GetString("PathView_Create") + " " +
                ResManager.GetString("PathView_Create_Cut");

			InitializeComponent();
            InitCutTemplate();
			BuildControls();
			LoadPickCursor();
		}

        /// <summary>
        /// DeactivateControl runs even on finalizer-driven disposal. It removes the 3D indicators
        /// and resets the position inputs before the components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			DeactivateControl();
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Hook for the "Nailed" button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void m_Nailed_Click(object sender, EventArgs e)
		{
			// Toggles the nail image between Nailed and NotNailed. NailedToForm reads the state
			// back from this image index.
			if (btnNailed.ImageIndex == (int)e_FormImages.Nailed)
			{
				btnNailed.ImageIndex = (int)e_FormImages.NotNailed;
			}
			else
			{
				btnNailed.ImageIndex = (int)e_FormImages.Nailed;
			}
			base.m_Nailed_Click(sender, e);
		}

		/// <summary>
		/// Returns true only while the nail button shows the Nailed image.
		/// </summary>
		public override bool NailedToForm
		{
			get
			{
				if (btnNailed.ImageIndex == (int)e_FormImages.Nailed)
				{
					return true;
				}
				return false;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCreateCutBase));
            this.lblActiveProcess = new System.Windows.Forms.Label();
            this.btnNailed = new System.Windows.Forms.Button();
            this.listFormImages = new System.Windows.Forms.ImageList(this.components);
            this.cbActiveProcess = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbDataInputs = new System.Windows.Forms.GroupBox();
            this.lblRefCoordSystem = new System.Windows.Forms.Label();
            this.btnPresent = new System.Windows.Forms.Button();
            this.lblToolData = new System.Windows.Forms.Label();
            this.cbToolData = new System.Windows.Forms.ComboBox();
            this.lblWObjData = new System.Windows.Forms.Label();
            this.cbWObjData = new System.Windows.Forms.ComboBox();
            this.pbCutPicture = new System.Windows.Forms.PictureBox();
            this.gbDataInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCutPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // lblActiveProcess
            // 
            this.lblActiveProcess.AutoSize = true;
            this.lblActiveProcess.Location = new System.Drawing.Point(8, 8);
            this.lblActiveProcess.Name = "lblActiveProcess";
            this.lblActiveProcess.Size = new System.Drawing.Size(100, 17);
            this.lblActiveProcess.TabIndex = 0;
            this.lblActiveProcess.Text = "Active process";
            // 
            // btnNailed
            // 
            this.btnNailed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNailed.ImageIndex = 0;
            this.btnNailed.ImageList = this.listFormImages;
            this.btnNailed.Location = new System.Drawing.Point(226, 8);
            this.btnNailed.Name = "btnNailed";
            this.btnNailed.Size = new System.Drawing.Size(21, 21);
            this.btnNailed.TabIndex = 1;
            // 
            // listFormImages
            // 
            this.listFormImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("listFormImages.ImageStream")));
            this.listFormImages.TransparentColor = System.Drawing.Color.Transparent;
            this.listFormImages.Images.SetKeyName(0, "");
            this.listFormImages.Images.SetKeyName(1, "");
            this.listFormImages.Images.SetKeyName(2, "");
            this.listFormImages.Images.SetKeyName(3, "");
            // 
            // cbActiveProcess
            // 
            this.cbActiveProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbActiveProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActiveProcess.Location = new System.Drawing.Point(8, 32);
            this.cbActiveProcess.Name = "cbActiveProcess";
            this.cbActiveProcess.Size = new System.Drawing.Size(242, 24);
            this.cbActiveProcess.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(171, 307);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(93, 307);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            // 
            // gbDataInputs
            // 
            this.gbDataInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDataInputs.Controls.Add(this.lblRefCoordSystem);
            this.gbDataInputs.Location = new System.Drawing.Point(5, 157);
            this.gbDataInputs.Name = "gbDataInputs";
            this.gbDataInputs.Size = new System.Drawing.Size(242, 144);
            this.gbDataInputs.TabIndex = 6;
            this.gbDataInputs.TabStop = false;
            this.gbDataInputs.Text = "Data input";
            // 
            // lblRefCoordSystem
            // 
            this.lblRefCoordSystem.AutoSize = true;
            this.lblRefCoordSystem.Location = new System.Drawing.Point(8, 16);
            this.lblRefCoordSystem.Name = "lblRefCoordSystem";
            this.lblRefCoordSystem.Size = new System.Drawing.Size(74, 17);
            this.lblRefCoordSystem.TabIndex = 0;
            this.lblRefCoordSystem.Text = "Reference";
            // 
            // btnPresent
            // 
            this.btnPresent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPresent.Location = new System.Drawing.Point(15, 307);
            this.btnPresent.Name = "btnPresent";
            this.btnPresent.Size = new System.Drawing.Size(72, 24);
            this.btnPresent.TabIndex = 7;
            this.btnPresent.Text = "Present";
            // 
            // lblToolData
            // 
            this.lblToolData.AutoSize = true;
            this.lblToolData.Location = new System.Drawing.Point(8, 65);
            this.lblToolData.Name = "lblToolData";
            this.lblToolData.Size = new System.Drawing.Size(36, 17);
            this.lblToolData.TabIndex = 8;
            this.lblToolData.Text = "Tool";
            // 
            // cbToolData
            // 
            this.cbToolData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbToolData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbToolData.FormattingEnabled = true;
            this.cbToolData.Location = new System.Drawing.Point(8, 81);
            this.cbToolData.Name = "cbToolData";
            this.cbToolData.Size = new System.Drawing.Size(242, 24);
            this.cbToolData.TabIndex = 9;
            this.cbToolData.SelectedIndexChanged += new System.EventHandler(this.m_ToolData_SelectedIndexChanged);
            // 
            // lblWObjData
            // 
            this.lblWObjData.AutoSize = true;
            this.lblWObjData.Location = new System.Drawing.Point(12, 114);
            this.lblWObjData.Name = "lblWObjData";
            this.lblWObjData.Size = new System.Drawing.Size(86, 17);
            this.lblWObjData.TabIndex = 10;
            this.lblWObjData.Text = "Work Object";
            // 
            // cbWObjData
            // 
            this.cbWObjData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWObjData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWObjData.FormattingEnabled = true;
            this.cbWObjData.Location = new System.Drawing.Point(8, 130);
            this.cbWObjData.Name = "cbWObjData";
            this.cbWObjData.Size = new System.Drawing.Size(246, 24);
            this.cbWObjData.TabIndex = 11;
            this.cbWObjData.SelectedIndexChanged += new System.EventHandler(this.m_WObjData_SelectedIndexChanged);
            // 
            // pbCutPicture
            // 
            this.pbCutPicture.Location = new System.Drawing.Point(5, 337);
            this.pbCutPicture.Name = "pbCutPicture";
            this.pbCutPicture.Size = new System.Drawing.Size(239, 80);
            this.pbCutPicture.TabIndex = 12;
            this.pbCutPicture.TabStop = false;
            // 
            // ucCreateCutBase
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(4, 4);
            this.AutoScrollMinSize = new System.Drawing.Size(250, 300);
            this.Controls.Add(this.pbCutPicture);
            this.Controls.Add(this.cbWObjData);
            this.Controls.Add(this.lblWObjData);
            this.Controls.Add(this.cbToolData);
            this.Controls.Add(this.lblToolData);
            this.Controls.Add(this.btnPresent);
            this.Controls.Add(this.gbDataInputs);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbActiveProcess);
            this.Controls.Add(this.btnNailed);
            this.Controls.Add(this.lblActiveProcess);
            this.Name = "ucCreateCutBase";
            this.Size = new System.Drawing.Size(258, 800);
            this.gbDataInputs.ResumeLayout(false);
            this.gbDataInputs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCutPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Reading this property also stores the current process index in selectedIndexLast. Every
        /// read, including the ones in SetDefaultLeadData, therefore records the selection for the
        /// next activation.
        /// </summary>
        public InstTemplates.Definition SelectedInstDefinition
        {
            get
            {
                selectedIndexLast = cbActiveProcess.SelectedIndex;
                return (InstTemplates.Definition)cbActiveProcess.SelectedItem;
            }
        }

        /// <summary>
        /// Mirrors the OK button, which is enabled only while every active position input holds
        /// valid data.
        /// </summary>
        public bool IsApplyEnabled
        {
            get
            {
                return btnOK.Enabled;
            }
        }

		/// <summary>
		/// Rebinds the control to the view's controller, task, work object and tool, then refills
		/// the combo boxes and reference frames and starts graphic picking.
		/// </summary>
		public override void ActivateControl(ItemListView View)
		{
			base.ActivateControl(View);

			// The flag keeps the combo box SelectedIndexChanged handlers from firing undo events
			// while the lists are refilled below. It must be set before DeactivateControl clears
			// the old indicators and inputs.
			_blockEventFlag = true;
			DeactivateControl();

		    this.ppRsData = View.RsData; 

			// Looks up the task by the view's controller and task indexes, and makes it the
			// station's active task.
			Station stationUnderEditor = (ABB.Robotics.RobotStudio.Stations.Station)Project.ActiveProject;
            this.task = stationUnderEditor.Irc5Controllers[View.ControllerIndex].Tasks[View.TaskIndex];
            LgTask lgTask = new LgTask(task);
        
			stationUnderEditor.ActiveTask = lgTask.Task;
			// set the active work object: if not found then leave it as it is:
			// this might be the case when we have lost reference for the work object
			RsWorkObject wb = lgTask.FindWorkObject(View.WorkObjectName);
			if (wb != null)
			{
				stationUnderEditor.ActiveTask.ActiveWorkObject = wb;
			}
			// set the active tool data: if not found then leave it as it is:
			// this might be the case when we have lost reference for the tool data
			RsToolData tool = lgTask.FindToolData(View.ToolDataName);
			if (tool != null)
			{
                stationUnderEditor.ActiveTask.ActiveTool = tool;
			}


            // init tool data combo box
            int selectedToolIndex = 0;
            cbToolData.Items.Clear();
            // Selects the entry whose name matches the active tool, or the first entry if none
            // matches. For example, with tools tool0 and tGun where tGun is active, index 1 is
            // selected.
            foreach (RsToolData item in stationUnderEditor.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData)))
            {
                cbToolData.Items.Add(item.Name);
                if (item.Name == stationUnderEditor.ActiveTask.ActiveTool.Name)
                {
                    selectedToolIndex = cbToolData.Items.Count-1;
                }
            }
			cbToolData.SelectedIndex = selectedToolIndex;


			// init work object combo box
            int selectedWobjIndex = 0;
			cbWObjData.Items.Clear();
            // Same name match against the active work object, falling back to index 0.
            foreach (RsWorkObject item in stationUnderEditor.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject)))
			{
				cbWObjData.Items.Add(item.Name);
                if (item.Name == stationUnderEditor.ActiveTask.ActiveWorkObject.Name)
                {
                    selectedWobjIndex = cbWObjData.Items.Count - 1;
                }
			}
            cbWObjData.SelectedIndex = selectedWobjIndex;           

            // init reference combobox
            refCoordSys = new RefCoordSys();

            // world reference system
            worldRefCoordSys = new WorldRefCoordSys("World");

            // user coordinate reference
            ucsRefCoordSys = new UcsRefCoordSys("UCS");

            // The parent frame is named after the active work object and carries its object frame.
            parentRefCoordSys = new ParentRefCoordSys(stationUnderEditor.ActiveTask.ActiveWorkObject.Name);
            parentRefCoordSys.Transform = stationUnderEditor.ActiveTask.ActiveWorkObject.ObjectFrame;

            // add all to our combo box
            refCoordSys.Items.Add(worldRefCoordSys);
            // The order World, work object, UCS fixes the meaning of selectedRefCoordIndex.
            refCoordSys.Items.Add(parentRefCoordSys);
            refCoordSys.Items.Add(ucsRefCoordSys);

            // assign ref coords to our positions tool combo box
            refCBCoordSystem.RefCoordSys = refCoordSys;
            refCBCoordSystem.SelectedIndex = selectedRefCoordIndex;

            // get graphical interface
            graphicControl = GraphicHelper.GetGraphicControl();

            // fill in combo box with valid instructions for Move:
            this.AddRsInstructionTemplates(this.task);

            // preset the active process to be the last used
            if (this.selectedIndexLast >= cbActiveProcess.Items.Count)
            {
                // A stored index can exceed a shorter list. For example, index 2 with only two
                // processes is reset to 0.
                this.selectedIndexLast = 0;
            }
            if (cbActiveProcess.Items.Count > 0)
            {
                cbActiveProcess.SelectedIndex = this.selectedIndexLast;
            }
            // Rebuilds lgTargetMath from the active tool. This needs task, which is set above.
            SetInputDataAsActiveTool();

            // Added DSI_1897
            graphicControl.Picker.SelectionMode = (SelectionModes)airPosInputData.SelectionMode;
            // DSI_1897 added
            graphicControl.Picker.SnapMode = (SnapMode)airPosInputData.SnapMode;

            // The picker takes its selection and snap modes from airPosInputData, set up in
            // BuildControls with snap on points.
            graphicControl.Cursor = pickCursor;
			EnableGraphicPick();

			// update all 'NumTextBoxArrays'
			UpdateNumTextBoxArrays();

			// The flag is cleared before ActivateGeometryTemplate, so that changes it makes are
			// handled normally.
			_blockEventFlag = false;

            // if any changes of setting took place in WW 
            // in between, apply them to this dialog and check the resulting validity!
            this.ActivateGeometryTemplate();
		}

		/// <summary>
		/// Removes both 3D indicators, resets every position input and drops the task. The next
		/// ActivateControl starts from an empty state.
		/// </summary>
		public override void DeactivateControl()
		{
			base.DeactivateControl();

			if (toolIndicator != null)
			{
				toolIndicator.Remove();
				toolIndicator = null;
			}

			if (cutTemplateIndicator != null)
			{
				cutTemplateIndicator.Remove();
				cutTemplateIndicator = null;
			}

			for (int i=0; i<posInputs.Length; i++)
			{
				posInputs[i].ResetControl();
			}
            this.task = null;
		}

		/// <summary>
		/// Hides or shows the reference vector arrows and the indicators without removing them, so
		/// that showing them again restores the same view.
		/// </summary>
		public override void TemporaryShowOrHideControl(bool showOrHide)
		{
			// view reference vectors

			if (ref_Z_Vector != null)
			{
				ref_Z_Vector.TemporaryShowControl(showOrHide);
			}

			if (ref_X_Vector != null)
			{
				ref_X_Vector.TemporaryShowControl(showOrHide);
			}

			if (toolIndicator != null)
			{
				toolIndicator.Visible = showOrHide;
			}

			if (cutTemplateIndicator != null)
			{
				cutTemplateIndicator.Visible = showOrHide;
			}

			base.TemporaryShowOrHideControl(showOrHide);
		}

        /// <summary>
        /// Looks up the tool data named in the tool combo box in the task of ppRsData. If no name
        /// matches, it returns that task's active tool.
        /// </summary>
        public RsToolData SelectedToolData
        {
            get
            {
                LgTask task = new LgTask(this.ppRsData);
                foreach (RsToolData item in task.Task.FindDataDeclarationsByType(typeof(RsToolData)))
                {
                    if (item.Name == (string)cbToolData.SelectedItem)
                    {
                        return item;
                    }
                }
                return task.Task.ActiveTool;
            }
        }

        /// <summary>
        /// Looks up the work object named in the work-object combo box. If no name matches, it
        /// falls back to the task's active work object.
        /// </summary>
        public RsWorkObject SelectedWorkObject
        {
            get
            {
                LgTask task = new LgTask(this.ppRsData);
                foreach (RsWorkObject item in task.Task.FindDataDeclarationsByType(typeof(RsWorkObject)))
                {
                    if (item.Name == (string)cbWObjData.SelectedItem)
                    {
                        return item;
                    }
                }
                return task.Task.ActiveWorkObject;
            }
        }

        /// <summary>
        /// Creates the cut instruction at the active path item. This runs only when the view has an
        /// active path item.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            if (base._itemLists.ActiveView.ActivePathItem != null)
            {
                bool tempInstruction = false;
                Station station = (Station)Project.ActiveProject;
                PathItem pathItem = base._itemLists.ActiveView.ActivePathItem;
                // By default the new instruction goes at the path item's own index. The branches
                // below change this for an empty path or for an instruction item.
                Int32 instructionIndex = pathItem.Index; // insert index is the current item
                RsTask task = station.Irc5Controllers[base._itemLists.ActiveView.ControllerIndex].Tasks[base._itemLists.ActiveView.TaskIndex];
                station.ActiveTask = task;
                station.ActiveTask.ActivePathProcedure = pathItem.PathProcedure;

                // The combo box choices become the active tool and work object, so the created
                // instruction uses them.
                station.ActiveTask.ActiveTool = SelectedToolData;
                station.ActiveTask.ActiveWorkObject = SelectedWorkObject;

                RsInstruction instBefore;
                // handle the current instruction
                if (pathItem.ItemType == (int)PathItem.eType.PathDivider)
                {
                    // if the active path is empty .. 
                    // create a temporary move instruction so that the machinery works
                    // the instruction is removed after the move instruction is created
                    if (station.ActiveTask.ActivePathProcedure.Instructions.Count > 0)
                    {
                        // A copy of the first instruction is inserted before it, so the path is
                        // non-empty while the cut instruction is created. It is removed from index
                        // 0 after the create, whether it succeeds or fails.
                        instBefore = station.ActiveTask.ActivePathProcedure.Instructions[0];
                        RsInstruction dummy = (RsInstruction)instBefore.Copy();
                        station.ActiveTask.ActivePathProcedure.Instructions.Add(dummy, instBefore);
                        tempInstruction = true;
                    }
                    else
                    {
                        // Empty path: there is nothing to insert before, so the instruction goes
                        // at index 0.
                        instBefore = null;
                        instructionIndex = 0;
                    }
                }
                else
                {
                    // Instruction item: the new instruction is placed relative to that
                    // instruction, at the view's active index.
                    instBefore = station.ActiveTask.ActivePathProcedure.Instructions[base._itemLists.ActiveView.ActivePathItem.InstructionIndex];
                    instructionIndex = base._itemLists.ActiveView.ActiveIndex;
                }

                // The robot configuration is read for the insert index before the instruction is
                // created.
                RobotConfiguration robCfg = base._itemLists.ActiveView.GetConfigSetting(instructionIndex);

                // CreateCutInstruction may move instructionIndex. The updated value selects the
                // row that is refreshed after success.
                if (CreateCutInstruction(station.ActiveTask, instBefore, ref instructionIndex, robCfg))
                {
                    if (tempInstruction)
                    {
                        RsInstruction inst = station.ActiveTask.ActivePathProcedure.Instructions[0];
                        station.ActiveTask.ActivePathProcedure.Instructions.Remove(inst);
                    }
                    // The list is refreshed only on success. On failure, only the temporary copy
                    // is removed.
                    base._itemLists.ActiveView.RefreshItemList(instructionIndex, false);
                }
                else if (tempInstruction)
                {
                    station.ActiveTask.ActivePathProcedure.Instructions.Remove(station.ActiveTask.ActivePathProcedure.Instructions[0]);
                }

            }
        }

		public override void DisableGraphicPick()
		{
			base.DisableGraphicPick();
		}


		/// <summary>
		/// Present first rebuilds lgTargetMath from the current active tool, so the base handling
		/// works on the latest tool frame.
		/// </summary>
		public override void m_Present_Click(object sender, EventArgs e)
		{
			SetInputDataAsActiveTool();

			UpdateNumTextBoxArrays();
			base.m_Present_Click(sender, e);
		}

        /// <summary>
        /// shows the pending error or warning message;
        /// returns true if the action should be aborted
        /// </summary>
        public bool ShowErrorOrWarningMsg(string caption)
        {
            // ERROR shows a stop box and always aborts. WARNING asks Yes/No, and only No aborts.
            // OK shows nothing and returns false.
            if (infoLevel == eInfoLevel.ERROR)
            {
                MessageBox.Show(msgErrorWarning, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }

            if (infoLevel == eInfoLevel.WARNING &&
                MessageBox.Show(msgErrorWarning, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return true;
            }

            return false;
        }

        #region Hooks

        protected void OnRefCoordSystemClick(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Stores the new reference index and refreshes the numeric fields of every input with a
        /// valid pick, so they show values in the new frame. This is skipped while the code itself
        /// changes the controls.
        /// </summary>
        protected void OnRefCoordSystemSelectionChanged(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                selectedRefCoordIndex = refCBCoordSystem.SelectedIndex;

                for (int i = 0; i < posInputs.Length; i++)
                {
                    if (posInputs[i].PickPositionValid)
                    {
                        posInputs[i].UpdateNumTextBoxArray();
                    }
                }
            }
        }

		/// <summary>
		/// Writes a pick from the 3D view into the active position input. Face-selecting inputs
		/// accept only faces, and take a matrix aligned to the face normal at the pick point. Other
		/// inputs take a matrix built from the picked position. A non-face pick on a face-selecting
		/// input does nothing.
		/// </summary>
		protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
		{
            try
            {
                if (activePosInput != null && e.PickedObject != null)
                {
                    if (e.PickedObject is Face && activePosInput.SelectFace)
                    {

                        // Copies the input's current settings into posInputData before its matrix
                        // changes.
                        posInputData[activePosInput.Index] = activePosInput.GetActivePosInputData();

                        LgPpFace face = new LgPpFace((Face)e.PickedObject);
                        // The matrix is taken only if the face normal can be updated at the picked
                        // point.
                        if (face.UpdateNormalVector(e.PickedPosition))
                        {
                            activePosInput.Matrix = face.AlignedMatrix;
                            // When all inputs are valid, the frame and indicators are updated, OK
                            // is enabled and, with Auto OK checked, the form is confirmed at once.
                            // Otherwise OK is disabled and, if auto increment is on, the arrow
                            // moves to the next input.
                            if (pvAllDataEntered())
                            {
                                UpdateOnInput();
                                btnOK.Enabled = true;
                                activePosInput.ShowArrow = true;

                                if (chkAutoOK.Checked)
                                {
                                    SendOKPressed();
                                }
                            }
                            else
                            {
                                btnOK.Enabled = false;
                                if (autoIncrementEnabled)
                                {
                                    SelectNexPosInputControl();
                                }
                                else
                                {
                                    activePosInput.ShowArrow = true;
                                }
                            }
                        }
                    }
                    else if (!activePosInput.SelectFace)
                    {

                        // Point pick: same flow as the face branch, but without the face normal
                        // check.
                        posInputData[activePosInput.Index] = activePosInput.GetActivePosInputData();

                        activePosInput.Matrix = new Matrix4(e.PickedPosition);

                        if (pvAllDataEntered())
                        {
                            UpdateOnInput();
                            btnOK.Enabled = true;
                            activePosInput.ShowArrow = true;

                            if (chkAutoOK.Checked)
                            {
                                SendOKPressed();
                            }
                        }
                        else
                        {
                            btnOK.Enabled = false;
                            if (autoIncrementEnabled)
                            {
                                SelectNexPosInputControl();
                            }
                            else
                            {
                                activePosInput.ShowArrow = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the pick is logged and swallowed, so a failed pick leaves
                // the form open.
                MainClass.OutputLog("GraphicPicker_GraphicPick: catch");
            }
        }


        private void m_PosInput_ValueChanged(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                UpdateOnInput();
            }
        }

        private void m_PosInput_Validated(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                UpdateOnInput();
            }
        }

        private void m_Ref_Z_Vector_ValueChanged(object r, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // Aligns the reference matrix Z axis to the picked face normal, then refreshes the
                // numeric fields.
                lgTargetMath.RefMatrix_SetZ(ref_Z_Vector.FaceNormal, true);
                UpdateNumTextBoxArrays();
            }
        }

        /// <summary>
        /// Toggle: a second click while the arrow is shown stops picking. Otherwise picking
        /// restarts with this vector's arrow shown.
        /// </summary>
        private void m_Ref_Z_Vector_SelectPosInput(object r, EventArgs e)
        {
            if(ref_Z_Vector.ShowArrow)
            {
                DisableGraphicPick();
                return;
            }
            DisableGraphicPick();
            ref_Z_Vector.ShowArrow = true;
            EnableGraphicPick();
        }


        private void m_Ref_X_Vector_ValueChanged(object r, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // Same as the Z handler, for the reference X axis.
                lgTargetMath.RefMatrix_SetX(ref_X_Vector.FaceNormal, true);
                UpdateNumTextBoxArrays();
            }
        }

        private void m_Ref_X_Vector_SelectPosInput(object r, EventArgs e)
        {
            if (ref_X_Vector.ShowArrow)
            {
                DisableGraphicPick();
                return;
            }
            DisableGraphicPick();
            ref_X_Vector.ShowArrow = true;
            EnableGraphicPick();
        }


        /// <summary>
        /// Moves the pick target to the clicked position input. Clicking the input that is already
        /// active, with its arrow shown, turns picking off instead.
        /// </summary>
        protected void PosInput_SelectPosInput(object r, EventArgs e)
        {
            if (activePosInput == null)
            {
                return;
            }

            PosInput posInput = (PosInput)r;

            // Break loop
            if (activePosInput.ShowArrow && posInput.Index == activePosInput.Index)
            {
                DisableGraphicPick();
                activePosInput.ShowArrow = false;
                return;
            }

            activePosInput.ShowArrow = false;
            activePosInput = (PosInput)r;
            activePosInput.ShowArrow = true;

            // Once every input is valid, the view centres on the chosen input and auto increment
            // stops, so the following picks edit only this one input.
            if (pvAllDataEntered())
            {
                activePosInput.SetViewCenter();
                autoIncrementEnabled = false;
            }
            EnableGraphicPick();

        }

        /// <summary>
        /// Recomputes the frame and indicators, then enables OK only if every active input is
        /// valid.
        /// </summary>
        protected void PosInput_ValueChanged(object r, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                UpdateOnInput();

                if (pvAllDataEntered())
                {
                    btnOK.Enabled = true;
                }
                else
                {
                    btnOK.Enabled = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds the pick cursor from the embedded editpick resource. If loading fails, the error
        /// is logged and the default cursor is used.
        /// </summary>
        private void LoadPickCursor()
        {
            try
            {
                pickCursor = new System.Windows.Forms.Cursor(new System.IO.MemoryStream(ProcessPac.Properties.Resources.editpick));
            }
            catch (System.Exception ex)
            {
                MainClass.OutputLog("PosInput", "LoadPickCursor " + ex.Message);
                pickCursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void UpdateNumTextBoxArrays()
        {
            _blockEventFlag = true;
            _blockEventFlag = false;
        }

        /// <summary>
        /// The target matrix is the active tool's global frame, with the reference matrix at the
        /// origin. SetRefMatrixInvertOfTarget then derives the reference from the target. A new
        /// instance replaces any earlier reference vector adjustments.
        /// </summary>
        private void SetInputDataAsActiveTool()
        {
            Matrix4 toolGlobalPosition = task.ActiveTool.Frame.GlobalMatrix;

            lgTargetMath = new LgTargetMath( new Matrix4(new Vector3(0, 0, 0)), toolGlobalPosition);
            
            lgTargetMath.SetRefMatrixInvertOfTarget();
        }

        /// <summary>
        /// Makes the selected tool the task's active tool. The change is bracketed by two undo
        /// events: one sent before it, and the same event sent again with Action 1 after it.
        /// </summary>
        private void m_ToolData_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                RsToolData selectedToolData = this.SelectedToolData;

                UndoEventData = new PathViewEventData(0, task.Name + " " + "Set Active Tool: " + cbToolData.Text, true);
                SendUndoHandler();

                // store ..
                task.ActiveTool = selectedToolData;

                SetInputDataAsActiveTool();
                UpdateNumTextBoxArrays();

                UndoEventData.Action = 1;
                SendUndoHandler();
            }
        }

        private void m_WObjData_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_blockEventFlag)
            {
                // The flag stays set while the reference frames are rebuilt, so
                // OnRefCoordSystemSelectionChanged does not fire during the rebuild.
                _blockEventFlag = true;
                RsWorkObject currentWObjD = this.SelectedWorkObject;

                // Makes the selected work object active, inside the same pair of undo events, and
                // rebuilds the reference list so that the parent frame follows the new work
                // object.
                if (currentWObjD != null)
                {
                    UndoEventData = new PathViewEventData(0, task.Name + " " + "Set Active WorkObject: " + currentWObjD.Name, true);
                    SendUndoHandler();

                    task.ActiveWorkObject = currentWObjD;

                    // update the refCoordSystem dropdown .. 
                    refCoordSys.Items.Clear();

                    // world reference system
                    worldRefCoordSys = new WorldRefCoordSys("World");

                    // user coordinate reference
                    ucsRefCoordSys = new UcsRefCoordSys("UCS");

                    // parent coordinate reference
                    parentRefCoordSys = new ParentRefCoordSys(currentWObjD.Name);
                    parentRefCoordSys.Transform = currentWObjD.ObjectFrame;
                    // add all to our combo box

                    refCoordSys.Items.Add(worldRefCoordSys);
                    refCoordSys.Items.Add(parentRefCoordSys);
                    refCoordSys.Items.Add(ucsRefCoordSys);

                    // assign ref coords to our positions tool combo box
                    refCBCoordSystem.RefCoordSys = refCoordSys;
                    // Reapplies the stored reference index. This keeps the same position in the
                    // rebuilt list (World, work object, UCS).
                    refCBCoordSystem.SelectedIndex = selectedRefCoordIndex;
                    UpdateNumTextBoxArrays();

                    UndoEventData.Action = 1;
                    SendUndoHandler();
                }
                _blockEventFlag = false;
            }
        }

        #region Support methods
        /// <summary>
        /// Returns true when the input at Index is active but unusable: either it has no valid
        /// pick, or it lies within 0.0001 of another active input. For example, points (0,0,0) and
        /// (0,0,0.00005) are 0.00005 apart and fail. Inactive inputs never fail.
        /// </summary>
        private bool pvPsInputsDataNotValid(int Index)
        {
            if (posInputs[Index].IsActive)
            {
                if (!posInputs[Index].PickPositionValid)
                {
                    return true;
                }

                for (int i = 0; i < posInputs.Length; i++)
                {
                    if (Index != i && posInputs[i].IsActive)
                    {
                        Vector3 delta = posInputs[Index].Position.Subtract(posInputs[i].Position);
                        
                        if (delta.Length() < 0.0001)
                        {
                            MainClass.OutputLog(LogMessageSeverity.Error, UserControlHeader + ": ", ResManager.GetString("OUTPUT_TARGETS_TOO_CLOSE"));
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// This equality check up to 135deg only and makes sure, that the two linear vectors can indeed be plane defining
        /// </summary>
        /// <param name="v1Start"></param>
        /// <param name="v1End"></param>
        /// <param name="v2Start"></param>
        /// <param name="v2End"></param>
        /// <returns></returns>
        private bool IsValidTwoLinearVectors(Vector3 v1Start, Vector3 v1End, Vector3 v2Start, Vector3 v2End)
        {
            // Valid only when the angle between the two normalized directions is strictly between
            // 0 and 135 degrees. For example, 90 degrees passes, while 0 (parallel) and 150
            // degrees fail. Any exception leaves the result false.
            bool isVect1v2Independent = false;
            try
            {
                Vector3 v1 = v1End.Subtract(v1Start);
                v1.Normalize();

                Vector3 v2 = v2End.Subtract(v2Start);
                v2.Normalize();

                double dAngle1v2 = v1.Angle(v2);
                // 135 deg in radians
                isVect1v2Independent = (dAngle1v2 > 0.0) && (dAngle1v2 < 2.356194490192345);
            }
            catch
            {
            }

            // An invalid pair is logged as an error before false is returned.
            if (!isVect1v2Independent)
            {
                MainClass.OutputLog(LogMessageSeverity.Error,
                    UserControlHeader + " " + ResManager.GetString("MSG_InvalidInput"),
                    ResManager.GetString("MSG_InvalidAngleBetweenWelds"));
            }
            
            return isVect1v2Independent;
        }

        /// <summary>
        /// True only if no input fails pvPsInputsDataNotValid. With no position inputs it returns
        /// true.
        /// </summary>
        private bool pvAllDataEntered()
        {
            for (int i = 0; i < posInputs.Length; i++)
            {
                if (pvPsInputsDataNotValid(i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Moves the arrow to the next input only if it exists and is active. On the last input,
        /// the arrow stays where it is.
        /// </summary>
        private void SelectNexPosInputControl()
        {
            int index = activePosInput.Index;

            if ((index + 1 < posInputs.Length) && posInputs[index + 1].IsActive)
            {
                activePosInput.ShowArrow = false;
                activePosInput = posInputs[index + 1];
                activePosInput.ShowArrow = true;
            }
        }

        /// <summary>
        /// The frame and indicators are recomputed only when every active input is valid. Partial
        /// input leaves the old indicators in place.
        /// </summary>
        private void UpdateOnInput()
        {
            if (pvAllDataEntered())
            {
                UpdateMatrix();
                UpdateIndicators();
            }
        }

        /// <summary>
        /// copies the  data from the instructionTemplate (the defaults read from CutData.xml)
        /// into the memebers of the class ucCreateCutBase: cutData and leadinoutData
        /// </summary>
        private void SetDefaultLeadData()
        {
            // Nothing is done without a task or a selected process.
            if ((this.task == null) || (this.SelectedInstDefinition == null))
            {
                return;
            }

            LgTask lgTask = new LgTask(this.task);

            Definition def = this.SelectedInstDefinition;

            // Loads the move instruction template named by the selected definition. Its LeadParam
            // and CutDirection arguments are each optional.
            RsInstructionTemplate instTemplate = lgTask.GetRsMoveInstructionTemplate(
                def.DefinitionName, def.TemplateName, def.MotionType);

            RsInstructionArgument leadParam = null;
            if (instTemplate.InstructionArguments.Contains("LeadParam"))
            {
                leadParam = instTemplate.InstructionArguments["LeadParam"];
            }

            RsInstructionArgument cutDirection = null;
            if (instTemplate.InstructionArguments.Contains("CutDirection"))
            {
                cutDirection = instTemplate.InstructionArguments["CutDirection"];
                // The CutDirection argument is rewritten from the picked direction before
                // UpdateLeadData reads it.
                this.UpdateCutDirectionForInstArgument(cutDirection);
            }

            // A missing argument is passed as null.
            this.defLeadData.UpdateLeadData(this.task, leadParam, cutDirection);
        }

        private void UpdateCutDirectionForInstArgument(RsInstructionArgument instArg)
        {
            // An empty value, or one not starting with a lowercase 'o', keeps the picked direction
            // unchanged.
            eCutDirection direction = this.cutDirection;
            if (!string.IsNullOrEmpty(instArg.Value))
            {
                char value = instArg.Value[0];
                if (value.CompareTo('o') == 0)        //i.e CCW or CW noToArc
                {
                    int iValue = (int)this.cutDirection;  //1 (iCW) or -1 (iCCW)
                    // Maps iCW (1) to (1*1+1)*1 = 2 (oCW) and iCCW (-1) to (1+1)*-1 = -2 (oCCW).
                    // The field keeps the picked direction, so calling this again on an 'o'
                    // argument maps the same value again.
                    iValue = (iValue * iValue + 1) * iValue;    //will generate iCW=1=>2 and iCCW=-1=>-2 -> oCW and oCCW
                    direction = (eCutDirection)iValue;
                }
            }
            // The argument is always rewritten with the enum member name of the direction,
            // whether or not its value started with 'o'.
            instArg.Value = Enum.GetName(typeof(eCutDirection), direction);
        }

        /// <summary>
        /// class since the minimum and maximum of CutCiecle, CurRect, etc. could be different and do not interfere with each other
        /// </summary>
        /// <returns></returns>
        private bool GetFeatureIdRange(out int minVal, out int maxVal)
        {
            // Starts with the full int range. An unlisted control type returns false with that
            // range unchanged.
            bool result = false;

            minVal = int.MinValue;
            maxVal = int.MaxValue;

            string instWithoutPrefix = string.Empty;
            Type classType = this.GetType();

            // Only these exact control types are matched. A further subclass of one of them falls
            // through to the unlisted case.
            if (classType == typeof(ucCreateCutHole))
            {
                instWithoutPrefix = "CutCircle";
            }
            else if (classType == typeof(ucCreateCutRectangle))
            {
                instWithoutPrefix = "CutRect";
            }
            else if (classType == typeof(ucCreateCutSlot))
            {
                instWithoutPrefix = "CutSlot";
            }
            else if (classType == typeof(ucCreateCutHexagon))
            {
                instWithoutPrefix = "CutHex";
            }
            else if (classType == typeof(ucCreateCut2DShape))
            {
                instWithoutPrefix = "CutCad";
            }
            else
            {
                return result;
            }

            DataRange range = new DataRange();
            // Only bounds the checker marks as set replace the defaults. Each is cast from double
            // to int, so for example 9999.7 becomes 9999.
            if (ProcessPac.ppSupport.AppSettings.CutInstDataChecker.GetParamDataRangeWithInstructionName(instWithoutPrefix, true, "FeatureId", out range))
            {
                if (range.IsMinSet)
                {
                    minVal = (int)range.MinVal;
                }
                if (range.IsMaxSet)
                {
                    maxVal = (int)range.MaxVal;
                }
                result = true;
            }
            return result;
        }

        #region methods to spay down the derived instruction's classes
        /// <summary>
        /// virtual method, defined for the task of creating data variables called featureId for each parameter, before it assigns the value to the instruction
        /// the virtual functionalty is in here to minimmize re-copying this into each class of ucCreateCutHole,
        /// with the limitation, that individual parts in here will need a dynamic_cast to e.g. eCutDirection
        /// </summary>
        /// <param name="Task"> the current task under edit</param>
        /// <param name="instruction">the instruction that gets created as pointer to RsTask.activeInstructionProcedure.Instructions using RsTask.FindInstruction()</param>
        /// <returns></returns>
        protected virtual bool CreateCutInstructionData(RsTask Task, RsInstruction instruction)
        {
            int minVal = 0;
            int maxVal = 0;

            // Gets a new feature id for the task and, when a range is configured, lets
            // AdjustFeatureId bring it into that range.
            this.featureId = CuttingHelper.GetNewFeatureId(Task);
            if (this.GetFeatureIdRange(out minVal, out maxVal))
            {
                CuttingHelper.AdjustFeatureId(Task, minVal, maxVal, ref this.featureId);
            }

        //now take the .xml definition template and work with the argument collection (add/replace the evaluate arguments)
            RsInstructionArgumentCollection instArgs = instruction.InstructionArguments;
            // The template must contain FeatureId and Ilc, because both are indexed without
            // checking Contains.
            instArgs["FeatureId"].Value = this.featureId.ToString();

            //insert/update the argument vectors .. including convertion to the right coordinate system
            Matrix4 refPosMatrix = new Matrix4(this.cutFrameX, this.cutFrameY, this.normal, this.center);
            // The cut frame is defined in the selected reference frame and is turned into a global
            // matrix here.
            refPosMatrix = this.refCoordSys.Current.GetGlobalMatrixFromReference(refPosMatrix);

            // ref x
            Vector3 refXVectorGlobal = new Vector3(refPosMatrix.x);
            // Transforms the X axis by the active work object's user frame times its object frame,
            // then normalizes it.
            refXVectorGlobal = refXVectorGlobal.TransformVector(Matrix4.Identity,
                this.task.ActiveWorkObject.UserFrame.Matrix.Multiply(this.task.ActiveWorkObject.ObjectFrame.Matrix));
            refXVectorGlobal.Normalize();
            string value;
            string type;
            if (instArgs.Contains("RefVectX") &&
                instArgs["RefVectX"].Enabled)
            {
                // Invariant culture keeps '.' as the decimal mark, so for example an X axis gives
                // "[1,0,0]" or "[0.5,0.866,0]" whatever the system locale.
                value = "[" + refXVectorGlobal.x.ToString(CultureInfo.InvariantCulture) + ","
                            + refXVectorGlobal.y.ToString(CultureInfo.InvariantCulture) + ","
                            + refXVectorGlobal.z.ToString(CultureInfo.InvariantCulture) + "]";
                type = "pos";
                // Creates a pos data variable for the argument, tied to this feature id.
                CuttingHelper.CreateDataVariableForArgument(Task, instArgs["RefVectX"],
                    this.featureId, type, value, true);
            }

            // ref z
            if (instArgs.Contains("RefVectZ") &&
                instArgs["RefVectZ"].Enabled)
            {
                // Same conversion and formatting as RefVectX, but for the Z axis (the cut normal).
                Vector3 refZVectorGlobal = new Vector3(refPosMatrix.z);
                refZVectorGlobal = refZVectorGlobal.TransformVector(Matrix4.Identity,
                    this.task.ActiveWorkObject.UserFrame.Matrix.Multiply(this.task.ActiveWorkObject.ObjectFrame.Matrix));
                refZVectorGlobal.Normalize();

                value = "[" + refZVectorGlobal.x.ToString(CultureInfo.InvariantCulture) + ","
                            + refZVectorGlobal.y.ToString(CultureInfo.InvariantCulture) + ","
                            + refZVectorGlobal.z.ToString(CultureInfo.InvariantCulture) + "]";
                type = "pos";
                CuttingHelper.CreateDataVariableForArgument(Task, instArgs["RefVectZ"],
                    this.featureId, type, value, true);
            }

            // Friction data and shape offset get default variables only when the template leaves
            // their values empty. A preset value is kept.
            if (instArgs.Contains("FrcL") && instArgs["FrcL"].Enabled &&
                string.IsNullOrEmpty(instArgs["FrcL"].Value))
            {
                value = "[100,100,100,100,100,100]";
                type = "fricdata";
                CuttingHelper.CreateDataVariableForArgument(Task, instArgs["FrcL"],
                    this.featureId, type, value, false);
            }

            if (instArgs.Contains("Offset") &&
                instArgs["Offset"].Enabled &&
                string.IsNullOrEmpty(instArgs["Offset"].Value))
            {
                value = "[\"\", 0, 0, 0, 0, 0, 0, 0, 0, 0]";
                type = "ShapeOffsetData";
                CuttingHelper.CreateDataVariableForArgument(Task, instArgs["Offset"],
                    this.featureId, type, value, false);
            }

            if (instArgs.Contains("CutDirection"))
            {
                // Applies the same 'o' mapping as SetDefaultLeadData, so the instruction's
                // direction matches the lead data.
                this.UpdateCutDirectionForInstArgument(instArgs["CutDirection"]);
            }

            if (instArgs.Contains("udLSTableConf"))
            {
                // The table configuration name is derived from geometrySize and the task.
                instArgs["udLSTableConf"].Value = ppSupport.PpHelper.GetTableConfName(false, geometrySize, new LgTask(Task));
            }

            // Ilc, empty since failed DISP-12188
            instArgs["Ilc"].Enabled = true;

            // Returns true on every path that reaches here.
            return true;
        }
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Creates the reference inputs, the reference frame combo box and the Auto OK box, then
        /// lays the form out top-down. ypos is a running offset that grows by each control's height
        /// plus gaps, starting with margin 8. For example, a 21-pixel nail button moves ypos to 25
        /// before the process combo box.
        /// </summary>
        protected virtual void BuildControls()
        {
            this.SuspendLayout();
            this.ref_Z_Vector = new PosInput((int)PosInput.Axis.Z, 2);
            this.ref_X_Vector = new PosInput((int)PosInput.Axis.X, 0);

            refCBCoordSystem = new ReferenceComboBox();

            #region comboboxRefcoord
            // 
            // refCBCoordSystem
            // 
            this.refCBCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.refCBCoordSystem.GraphicalFrameSize = 0.25;
            this.refCBCoordSystem.GraphicalFrameWidth = 5;
            this.refCBCoordSystem.Location = new System.Drawing.Point(16, 32);
            this.refCBCoordSystem.Name = "m_RefCoordSystem";
            this.refCBCoordSystem.RefCoordSys = null;
            this.refCBCoordSystem.ShowGraphicalFrame = true;
            this.refCBCoordSystem.Size = new System.Drawing.Size(352, 21);
            this.refCBCoordSystem.TabIndex = 1;
            this.refCBCoordSystem.Text = "referenceComboBox1";
            this.refCBCoordSystem.Click += new System.EventHandler(this.OnRefCoordSystemClick);
            #endregion
            this.gbDataInputs.Controls.Add(this.refCBCoordSystem);

            this.toolTip = new ToolTip(this.components);

            this.chkAutoOK = new CheckBox();
            this.chkAutoOK.AutoSize = true;
            this.chkAutoOK.Location = new System.Drawing.Point(8, 261);
            this.chkAutoOK.Name = "m_AutoOk";
            this.chkAutoOK.Size = new System.Drawing.Size(66, 17);
            this.chkAutoOK.TabIndex = 5;
            this.chkAutoOK.Text = "Auto OK";
            this.chkAutoOK.UseVisualStyleBackColor = true;            
            this.Controls.Add(this.chkAutoOK);
          

            // This data sets the picker's selection and snap modes in ActivateControl, with snap
            // on points.
            airPosInputData = new PosInputData(ResManager.GetString("Label_Text_POSITION"), string.Empty, 16, (int)SnapMode.Points, false, true);

            int margin = 8;
            int clientWidth = this.ClientSize.Width - 2 * margin;
            int rightBound = margin + clientWidth;

            InterfaceHelper.DefineButton(this, this.btnNailed, (int)eInterfaceButtonType.Nail, -1);
            int ypos = 0;

            this.btnNailed.Location = new System.Drawing.Point(rightBound - this.btnNailed.Width, ypos);
            ypos += this.btnNailed.Height + 4;

            // left column
            // top:
            this.cbActiveProcess.Location = new System.Drawing.Point(margin, ypos);
            this.cbActiveProcess.Width = this.ClientSize.Width - 2 * this.cbActiveProcess.Left;

            this.lblActiveProcess.Location = new System.Drawing.Point(margin, this.cbActiveProcess.Top - this.lblActiveProcess.Height);
            this.lblActiveProcess.Text = ResManager.GetString("Label_ActiveProcess");

            ypos += this.cbActiveProcess.Height + 4;

            this.lblToolData.Location = new System.Drawing.Point(margin, ypos);
            this.lblToolData.Text = ResManager.GetString("Label_Tool");

            ypos += this.lblToolData.Height;

            this.cbToolData.Location = new System.Drawing.Point(margin, ypos);
            this.cbToolData.Width = this.cbActiveProcess.Width;

            ypos += this.cbToolData.Height + 4;

            this.lblWObjData.Location = new System.Drawing.Point(margin, ypos);
            this.lblWObjData.Text = ResManager.GetString("Label_WorkObject");

            ypos += this.lblWObjData.Height;

            this.cbWObjData.Location = new System.Drawing.Point(margin, ypos);
            this.cbWObjData.Width = this.cbActiveProcess.Width;

            // do a + 2 so that bottom border if not inside bounds
            ypos += this.cbWObjData.Height + 2;

            this.gbDataInputs.Location = new System.Drawing.Point(margin, ypos);
            this.gbDataInputs.Width = clientWidth;
            this.gbDataInputs.Text = InterfaceHelper.TextDataInput;

            int groupClientWidth = this.gbDataInputs.ClientSize.Width - 2 * margin;

            // Inside the group box, positions restart at 16, just below the group's title.
            ypos = 16;  // directly below the group title

            this.lblRefCoordSystem.Location = new System.Drawing.Point(margin, ypos);
            this.lblRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");
            ypos += this.lblRefCoordSystem.Height;

            this.refCBCoordSystem.Location = new System.Drawing.Point(margin, ypos);
            this.refCBCoordSystem.Width = groupClientWidth;

            ypos += this.refCBCoordSystem.Height + 4;

            // Stacks each position input under the reference combo box, 4 pixels apart. The loop
            // runs over posInputData but indexes posInputs, so both arrays need the same length.
            for (int i = 0; i < posInputData.Length; i++)
            {
                this.posInputs[i].Width = groupClientWidth;
                this.posInputs[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                #region Hooks
                this.posInputs[i].SelectPosInput += new PosInput.PosInputEventHandler(this.PosInput_SelectPosInput);
                this.posInputs[i].ValueChanged += new PosInput.PosInputEventHandler(this.PosInput_ValueChanged);
                #endregion

                this.gbDataInputs.Controls.Add(this.posInputs[i]);

                this.posInputs[i].Location = new System.Drawing.Point(margin, ypos);
                ypos += this.posInputs[i].Height + 4;
            }

            // The group box height is fitted to the last stacked input.
            this.gbDataInputs.ClientSize = new Size(this.gbDataInputs.ClientSize.Width, ypos);

            ypos = this.gbDataInputs.Top + this.gbDataInputs.Height + 4;

            this.pbCutPicture.Location = new System.Drawing.Point(this.gbDataInputs.Left, ypos);
            // The cut picture spans the group box width at a fixed height of 150.
            this.pbCutPicture.Size = new System.Drawing.Size(this.gbDataInputs.Width, 150);

            ypos = this.pbCutPicture.Top + this.pbCutPicture.Height + 4;

            InterfaceHelper.DefineButton(this, this.btnCancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, this.btnOK, (int)eInterfaceButtonType.OK, -1);
            InterfaceHelper.DefineButton(this, this.btnPresent, (int)eInterfaceButtonType.Present, -1);

            this.chkAutoOK.Location = new System.Drawing.Point(this.gbDataInputs.Left, ypos);

            ypos = this.chkAutoOK.Top + this.chkAutoOK.Height;

            // bottom row [Cancel] [OK] [PRESENT]
            this.btnCancel.Location = new System.Drawing.Point(this.gbDataInputs.Left + this.gbDataInputs.Width - this.btnCancel.Width, ypos);
            this.btnOK.Location = new System.Drawing.Point(this.btnCancel.Left - this.btnOK.Width - 4, this.btnCancel.Top);
            this.btnPresent.Location = new System.Drawing.Point(this.btnOK.Left - this.btnPresent.Width - 4, this.btnOK.Top);

            this.toolTip.SetToolTip(this.btnNailed, ResManager.GetString("Tooltip_NAILED_UP"));
            this.chkAutoOK.Text = ResManager.GetString("Label_Text_AUTO_OK");
            this.toolTip.SetToolTip(this.chkAutoOK, ResManager.GetString("Tooltip_AUTO_OK"));      

            // Width is three button widths plus 48, which is 264 for 72-pixel buttons. Height ends
            // at the buttons plus the shared bottom border.
            this.ClientSize = new Size(3 * this.btnCancel.Width + 48,
                this.btnCancel.Top + this.btnCancel.Height + InterfaceHelper.BottomBorder);

            this.gbDataInputs.Visible = true;
            // The selection handler is attached only after layout is done, so building the
            // controls does not trigger it.
            this.refCBCoordSystem.SelectionChanged += new System.EventHandler(this.OnRefCoordSystemSelectionChanged);
            this.refCBCoordSystem.ShowGraphicalFrame = false;
            this.ResumeLayout(true);
        }

        /// <summary>
        /// The tool indicator is created once and then only moved to the target matrix. The cut
        /// indicator is removed and rebuilt every time, after SetDefaultLeadData, so it reflects
        /// the current template's lead data and direction.
        /// </summary>
        protected virtual void UpdateIndicators()
        {
            if (this.toolIndicator == null)
            {
                this.toolIndicator = new IndicatorObject(1, false, lgTargetMath.TargetMatrix,
                    AppSettings.Global.TemporaryObjectSizes.ModifyToolHeight, 0);
            }
            else
            {
                this.toolIndicator.Position = lgTargetMath.TargetMatrix;
            }

            //UPDATE the old cut indicator..
            if (this.cutTemplateIndicator != null)
            {
                // remove old geometry template
                this.cutTemplateIndicator.Remove();
            }
            this.SetDefaultLeadData();      //assign CutData- and leadInOutData object with the content of 
                                            //.. the selected Instruction's template 
            this.cutTemplateIndicator = this.CreateGeometryTemplate();
            // CreateGeometryTemplate must return an indicator, because it is used without a null
            // check.
            this.cutTemplateIndicator.Visible = true;
        }

        /// <summary>
        /// Resets the pending message to OK and empty text, so ShowErrorOrWarningMsg then shows
        /// nothing.
        /// </summary>
        protected void ClearInfo()
        {
            infoLevel = eInfoLevel.OK;
            msgErrorWarning = string.Empty;
        }

        /// <summary>
        /// Message severity levels. Only WARNING and ERROR cause ShowErrorOrWarningMsg to show a
        /// box.
        /// </summary>
        protected enum eInfoLevel
        {
            OK,
            WARNING,
            ERROR,
        }
        
        /// <summary>
        /// Coincident points count as collinear. The lengths are scaled by 1000 before the
        /// AlmostEquals check against zero. Otherwise the normalized directions from p1 must be
        /// equal or opposite. For example, p1 (0,0,0), p2 (1,0,0) and p3 (-2,0,0) give opposite
        /// directions, so the result is true.
        /// </summary>
        protected bool IsThreePointsCollinear(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            Vector3 vec1 = p1 - p2;
            Vector3 vec2 = p1 - p3;

            if (Globals.AlmostEquals(vec1.Length() * 1000, 0.0) ||
                Globals.AlmostEquals(vec2.Length() * 1000, 0.0))
            {
                return true;
            }

            vec1.Normalize();
            vec2.Normalize();
            
            if (vec1.AlmostEquals(vec2) || vec1.AlmostEquals(-vec2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// validate shape parameters.
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramValue"></param>
        /// <returns></returns>
        protected int CheckShapeParameter(string partialInstName, string paramName, double paramValue)
        {
            // Returns 0 when the value is in range or no range is configured, 1 when it is below
            // the minimum and 2 when it is above the maximum. The minimum is checked first, and
            // bounds are inclusive. For example, with a minimum of 5, the value 3 gives 1 and the
            // value 5 gives 0.
            int result = 0;
            DataRange range;
            if (ProcessPac.ppSupport.AppSettings.CutInstDataChecker.GetParamDataRangeWithInstructionName(partialInstName, true, paramName, out range))
            {
                if (range.IsMinSet && paramValue < range.MinVal)        // value is too small
                {
                    result = 1;
                    return result;
                }

                if (range.IsMaxSet && paramValue > range.MaxVal)        // value is too large
                {
                    result = 2;
                    return result;
                }
            }
            return result;
        }
        #endregion
    }
}
