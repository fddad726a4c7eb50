/*
 * Lets the user build a weld seam from picked geometry and insert the resulting instructions into
 * the active path procedure. ActivateControl fills the tool, work object, reference frame, process
 * template and geometry template lists from the active item view. While it does so,
 * _ControlActivated stays false so the selection-changed handlers ignore those programmatic fills.
 * Graphic picks or typed values fill the PosInput controls of the chosen geometry template,
 * pvAllDataEntered gates the OK button, and SendOKPressed turns the picks into GeometryPositions
 * or a procedure description before calling the base handler. OnFinished uses that data through
 * CreateWeld, which chains start, via and end instructions with the offsets and angles from the
 * first tab and appends the process's action instructions; the last geometry template is served by
 * the embedded ucPathFromEdge control instead of the PosInputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ABB.Robotics.Math;

using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ABB.Robotics.RobotStudio.Stations.Forms;

using ProcessPac.ObjectLogic;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.ppSupport;
using ProcessPac.PathGeneration;
using ProcessPac.PathImportExport;
using ProcessPac.InstTemplates;
using ProcessPac.TreeViewNodeData;
using ProcessPac.PathViews;

namespace ProcessPac.CreateForms
{
    /// <summary>
    /// User control derived from CommonUCInterface; it overrides the shared activate, deactivate,
    /// pick, OK and finish members and keeps its own per-session state in the fields below.
    /// </summary>
    public class ucAddWeld : CommonUCInterface
	{
        private System.Windows.Forms.GroupBox m_DataInput;
        private System.Windows.Forms.ImageList m_ilDataInput;
        private ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox m_RefCoordSystem;
        private System.Windows.Forms.Label m_lbRefCoordSystem;
        private System.Windows.Forms.ComboBox m_ActiveProcess;
        private System.Windows.Forms.Label m_lbActiveProcess;
        private System.Windows.Forms.ComboBox m_ActiveGeometryTmpl;
        private System.Windows.Forms.Label m_lbActiveGeometryTmpl;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// List behind m_RefCoordSystem, rebuilt in ActivateControl and whenever the work object
        /// changes; its fixed order World, Parent, UCS makes index 1 the work-object frame.
        /// </summary>
        private RefCoordSys refCoordSys;
        private WorldRefCoordSys worldRefCoordSys;
        private UcsRefCoordSys ucsRefCoordSys;
        private ParentRefCoordSys parentRefCoordSys;
        /// <summary>
        /// Last reference choice, kept across activations and reapplied each time the list is
        /// rebuilt; it starts at 0, the World entry.
        /// </summary>
        private int _SelectedRefCoordIndex;
        private NumericTextBoxArray m_Offset;
        private NumericTextBoxArray m_Angle;
        /// <summary>
        /// Input that receives the next graphic pick; it is null until a geometry template has been
        /// activated, which is why PosInput_SelectPosInput and GraphicPicker_GraphicPick check it
        /// first.
        /// </summary>
        private PosInput m_ActivePosInput;
        /// <summary>
        /// Pick settings per geometry template (first index) and input slot (second index); filled
        /// once in pvInitializePosInputData and overwritten in GraphicPicker_GraphicPick with the
        /// active input's current data.
        /// </summary>
        private PosInputData[,] posInputData;
        /// <summary>
        /// Selected geometry template; it is not reset on deactivation, so the next ActivateControl
        /// restores the same choice, and it drives the switches in SendOKPressed, CreateWeld and
        /// pvAllDataEntered.
        /// </summary>
        private int _GeometryTemplateIndex;
        private System.Windows.Forms.Button m_Nailed;
        private System.Windows.Forms.ImageList m_FormImages;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
        private NumericTextBoxArray m_ApproachDist;
        private NumericTextBoxArray m_DepartDist;
        private TreeNode _ProcessesNode;
        private TreeNode _GemoetryNodes;
        /// <summary>
        /// False while ActivateControl or m_WObjData_SelectedIndexChanged refill lists, so the
        /// SelectedIndexChanged and CheckedChanged handlers skip work caused by those programmatic
        /// changes.
        /// </summary>
        private bool _ControlActivated;
        private System.Windows.Forms.TextBox m_SeamName;
        private System.Windows.Forms.Label m_lbSeamName;
        private System.Windows.Forms.CheckBox m_AddApproach;
        private System.Windows.Forms.CheckBox m_AddDepart;
        private System.Windows.Forms.CheckBox m_AutoOk;
        private ToolTip m_ToolTip;
        /// <summary>
        /// Nominal stickout of the active tool, read in ActivateControl before process templates
        /// are loaded because pvUpdateAppDepOffsetAngle needs it when an electrode position is
        /// enabled.
        /// </summary>
        private double _NominalStickout;
        private System.Windows.Forms.ComboBox m_ToolData;
        private System.Windows.Forms.ComboBox m_WObjData;
        private System.Windows.Forms.Label m_lbToolData;
        private System.Windows.Forms.Label m_lbWObjData;
        /// <summary>
        /// Data handle taken from the view in ActivateControl; SelectedToolData and
        /// SelectedWorkObject build a new LgTask from it on every read.
        /// </summary>
        public PpRsData RsData;
        /// <summary>
        /// When true, a stored pick that still leaves data missing moves the arrow to the next
        /// active input; it is set to true for each template and cleared when the user reselects an
        /// input after all data was entered.
        /// </summary>
        private bool _AutoIncrementEnabled;
        private System.Windows.Forms.Button m_ShowProcInfo;
        private System.Windows.Forms.TabControl m_AddWeldTabs;
        private System.Windows.Forms.TabPage m_tabPage1;
        private System.Windows.Forms.TabPage m_tabPage2;
        /// <summary>
        /// Fallback parameter set used whenever the selected process has its own parameters
        /// disabled; the ActiveProcess getter writes the current UI values into it so they carry
        /// over to other such processes.
        /// </summary>
        private ArcProcessParameters _DefaultProcessParameters;
        private ucPathFromEdge m_ucPathAlongEdges;
        /// <summary>
        /// Index of the last entry in the geometry template list, the one handled by
        /// m_ucPathAlongEdges; set in pvLoadGeometryTemplates.
        /// </summary>
        private int _IndexPathFromEdgesTemplate;
        private System.Windows.Forms.Label m_lbDeg;
        private System.Windows.Forms.Label m_lbMaxSegmentAngle;
        private System.Windows.Forms.ComboBox m_MaxSegmentAngle;
        /// <summary>
        /// Description built by CalculatePointForMultipleCircleSegments for template 4 and consumed
        /// by CreateWeld; cleared on activation and deactivation.
        /// </summary>
        private PpProcedureDescription _ProcDescription;
        /// <summary>
        /// Five reusable pick inputs created in BuildControls; each geometry template activates
        /// only a subset of them.
        /// </summary>
        private PosInput[] posInputs = new PosInput[5];
        /// <summary>
        /// 1 or -1 from CalcAngleSign, telling which side of the first seam segment the third pick
        /// lies on; it flips the y component of Offset and the x and z components of AngleXYS.
        /// </summary>
        private int _TargetRotSign = 1;
        /// <summary>
        /// Target frames built by SendOKPressed for templates 0 to 3 and read by index in
        /// CreateWeld.
        /// </summary>
        public PositionData GeometryPositions = new PositionData();

        /// <summary>
        /// Sets the control type and header, creates the designer controls, then lays them out in
        /// BuildControls; pvInitializePosInputData runs last so posInputData exists before any
        /// template is activated.
        /// </summary>
        public ucAddWeld()
		{
            UserControlType = eUserControlType.CreateInstruction;
            UserControlHeader = ResManager.GetString("PathView_Create") + " " + ResManager.GetString("PathView_Create_Cutting");

            _ControlActivated = false;
			InitializeComponent();

            _DefaultProcessParameters = new ArcProcessParameters();
            _DefaultProcessParameters.Enabled = true; //Always Enabled here
           
            this.VisibleChanged += new EventHandler(FormAddWeld_VisibleChanged);
            // Later theme changes recolour only the two tab pages through SetThemedBackColor;
            // BuildControls colours the control itself once.
            UIEnvironment.VisualStyle.ThemeChanged += new System.EventHandler(VisualStyle_ThemeChanged);
            BuildControls();
            pvInitializePosInputData();
           
        }

        /// <summary>
        /// Lets the edge-path control drive the OK button directly, because its completeness is not
        /// tracked by the PosInputs.
        /// </summary>
        private void m_ucPathAlongEdges_OKEnabled(object r, bool enable)
        {
            m_OK.Enabled = enable;
        }

		/// <summary>
		/// Deactivates first so pick inputs and the edge control are reset before components are
		/// released; any exception is logged instead of leaving Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
	        try
	        {
	            DeactivateControl();
				if( disposing && components != null )
				{
					components.Dispose();
				}
				base.Dispose( disposing );
	        }
	        catch(Exception ex)
			{
				MainClass.OutputLog("Dispose Error", ex.Message);
			}
        }


        #region Component Designer generated code
         /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAddWeld));
            this.m_DataInput = new System.Windows.Forms.GroupBox();
            this.m_lbDeg = new System.Windows.Forms.Label();
            this.m_lbMaxSegmentAngle = new System.Windows.Forms.Label();
            this.m_MaxSegmentAngle = new System.Windows.Forms.ComboBox();
            this.m_lbRefCoordSystem = new System.Windows.Forms.Label();
            this.m_RefCoordSystem = new ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox();
            this.m_ilDataInput = new System.Windows.Forms.ImageList(this.components);
            this.m_ActiveProcess = new System.Windows.Forms.ComboBox();
            this.m_lbActiveProcess = new System.Windows.Forms.Label();
            this.m_ActiveGeometryTmpl = new System.Windows.Forms.ComboBox();
            this.m_lbActiveGeometryTmpl = new System.Windows.Forms.Label();
            this.m_Nailed = new System.Windows.Forms.Button();
            this.m_FormImages = new System.Windows.Forms.ImageList(this.components);
            this.m_AutoOk = new System.Windows.Forms.CheckBox();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_SeamName = new System.Windows.Forms.TextBox();
            this.m_lbSeamName = new System.Windows.Forms.Label();
            this.m_AddApproach = new System.Windows.Forms.CheckBox();
            this.m_AddDepart = new System.Windows.Forms.CheckBox();
            this.m_ToolData = new System.Windows.Forms.ComboBox();
            this.m_WObjData = new System.Windows.Forms.ComboBox();
            this.m_lbToolData = new System.Windows.Forms.Label();
            this.m_lbWObjData = new System.Windows.Forms.Label();
            this.m_ShowProcInfo = new System.Windows.Forms.Button();
            this.m_AddWeldTabs = new System.Windows.Forms.TabControl();
            this.m_tabPage1 = new System.Windows.Forms.TabPage();
            this.m_tabPage2 = new System.Windows.Forms.TabPage();
            this.m_DataInput.SuspendLayout();
            this.m_AddWeldTabs.SuspendLayout();
            this.m_tabPage1.SuspendLayout();
            this.m_tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_DataInput
            // 
            this.m_DataInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DataInput.Controls.Add(this.m_lbDeg);
            this.m_DataInput.Controls.Add(this.m_lbMaxSegmentAngle);
            this.m_DataInput.Controls.Add(this.m_MaxSegmentAngle);
            this.m_DataInput.Controls.Add(this.m_lbRefCoordSystem);
            this.m_DataInput.Controls.Add(this.m_RefCoordSystem);
            this.m_DataInput.Location = new System.Drawing.Point(12, 81);
            this.m_DataInput.Margin = new System.Windows.Forms.Padding(4);
            this.m_DataInput.Name = "m_DataInput";
            this.m_DataInput.Padding = new System.Windows.Forms.Padding(4);
            this.m_DataInput.Size = new System.Drawing.Size(293, 457);
            this.m_DataInput.TabIndex = 0;
            this.m_DataInput.TabStop = false;
            this.m_DataInput.Text = "Data Input";
            // 
            // m_lbDeg
            // 
            this.m_lbDeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lbDeg.AutoSize = true;
            this.m_lbDeg.Location = new System.Drawing.Point(111, 427);
            this.m_lbDeg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbDeg.Name = "m_lbDeg";
            this.m_lbDeg.Size = new System.Drawing.Size(34, 17);
            this.m_lbDeg.TabIndex = 13;
            this.m_lbDeg.Text = "Deg";
            // 
            // m_lbMaxSegmentAngle
            // 
            this.m_lbMaxSegmentAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lbMaxSegmentAngle.AutoSize = true;
            this.m_lbMaxSegmentAngle.Location = new System.Drawing.Point(11, 390);
            this.m_lbMaxSegmentAngle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbMaxSegmentAngle.Name = "m_lbMaxSegmentAngle";
            this.m_lbMaxSegmentAngle.Size = new System.Drawing.Size(133, 17);
            this.m_lbMaxSegmentAngle.TabIndex = 12;
            this.m_lbMaxSegmentAngle.Text = "Max Segment Angle";
            // 
            // m_MaxSegmentAngle
            // 
            this.m_MaxSegmentAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_MaxSegmentAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_MaxSegmentAngle.FormattingEnabled = true;
            this.m_MaxSegmentAngle.Location = new System.Drawing.Point(15, 423);
            this.m_MaxSegmentAngle.Margin = new System.Windows.Forms.Padding(4);
            this.m_MaxSegmentAngle.Name = "m_MaxSegmentAngle";
            this.m_MaxSegmentAngle.Size = new System.Drawing.Size(87, 24);
            this.m_MaxSegmentAngle.TabIndex = 11;
            // 
            // m_lbRefCoordSystem
            // 
            this.m_lbRefCoordSystem.AutoSize = true;
            this.m_lbRefCoordSystem.Location = new System.Drawing.Point(11, 20);
            this.m_lbRefCoordSystem.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
            this.m_lbRefCoordSystem.Size = new System.Drawing.Size(74, 17);
            this.m_lbRefCoordSystem.TabIndex = 10;
            this.m_lbRefCoordSystem.Text = "Reference";
            // 
            // m_RefCoordSystem
            // 
            this.m_RefCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefCoordSystem.GraphicalFrameSize = 0.25D;
            this.m_RefCoordSystem.GraphicalFrameWidth = 5;
            this.m_RefCoordSystem.Location = new System.Drawing.Point(11, 49);
            this.m_RefCoordSystem.Margin = new System.Windows.Forms.Padding(4);
            this.m_RefCoordSystem.Name = "m_RefCoordSystem";
            this.m_RefCoordSystem.RefCoordSys = null;
            this.m_RefCoordSystem.ShowGraphicalFrame = true;
            this.m_RefCoordSystem.Size = new System.Drawing.Size(272, 24);
            this.m_RefCoordSystem.TabIndex = 0;
            this.m_RefCoordSystem.Text = "Reference";
            // 
            // m_ilDataInput
            // 
            this.m_ilDataInput.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilDataInput.ImageStream")));
            this.m_ilDataInput.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ilDataInput.Images.SetKeyName(0, "");
            this.m_ilDataInput.Images.SetKeyName(1, "");
            // 
            // m_ActiveProcess
            // 
            this.m_ActiveProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ActiveProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ActiveProcess.Location = new System.Drawing.Point(8, 106);
            this.m_ActiveProcess.Margin = new System.Windows.Forms.Padding(4);
            this.m_ActiveProcess.Name = "m_ActiveProcess";
            this.m_ActiveProcess.Size = new System.Drawing.Size(203, 24);
            this.m_ActiveProcess.TabIndex = 1;
            this.m_ActiveProcess.SelectedIndexChanged += new System.EventHandler(this.m_ActiveProcess_SelectedIndexChanged);
            // 
            // m_lbActiveProcess
            // 
            this.m_lbActiveProcess.AutoSize = true;
            this.m_lbActiveProcess.Location = new System.Drawing.Point(8, 86);
            this.m_lbActiveProcess.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbActiveProcess.Name = "m_lbActiveProcess";
            this.m_lbActiveProcess.Size = new System.Drawing.Size(122, 17);
            this.m_lbActiveProcess.TabIndex = 2;
            this.m_lbActiveProcess.Text = "Process Template";
            this.m_lbActiveProcess.Click += new System.EventHandler(this.m_lbActiveProcess_Click);
            // 
            // m_ActiveGeometryTmpl
            // 
            this.m_ActiveGeometryTmpl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ActiveGeometryTmpl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ActiveGeometryTmpl.Location = new System.Drawing.Point(12, 48);
            this.m_ActiveGeometryTmpl.Margin = new System.Windows.Forms.Padding(4);
            this.m_ActiveGeometryTmpl.Name = "m_ActiveGeometryTmpl";
            this.m_ActiveGeometryTmpl.Size = new System.Drawing.Size(236, 24);
            this.m_ActiveGeometryTmpl.TabIndex = 3;
            this.m_ActiveGeometryTmpl.SelectedIndexChanged += new System.EventHandler(this.m_ActiveGeometryTmpl_SelectedIndexChanged);
            // 
            // m_lbActiveGeometryTmpl
            // 
            this.m_lbActiveGeometryTmpl.AutoSize = true;
            this.m_lbActiveGeometryTmpl.Location = new System.Drawing.Point(8, 28);
            this.m_lbActiveGeometryTmpl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbActiveGeometryTmpl.Name = "m_lbActiveGeometryTmpl";
            this.m_lbActiveGeometryTmpl.Size = new System.Drawing.Size(107, 17);
            this.m_lbActiveGeometryTmpl.TabIndex = 4;
            this.m_lbActiveGeometryTmpl.Text = "Weld  Template";
            // 
            // m_Nailed
            // 
            this.m_Nailed.ImageIndex = 0;
            this.m_Nailed.ImageList = this.m_FormImages;
            this.m_Nailed.Location = new System.Drawing.Point(291, 4);
            this.m_Nailed.Margin = new System.Windows.Forms.Padding(4);
            this.m_Nailed.Name = "m_Nailed";
            this.m_Nailed.Size = new System.Drawing.Size(32, 30);
            this.m_Nailed.TabIndex = 7;
            // 
            // m_FormImages
            // 
            this.m_FormImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_FormImages.ImageStream")));
            this.m_FormImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_FormImages.Images.SetKeyName(0, "");
            this.m_FormImages.Images.SetKeyName(1, "");
            // 
            // m_AutoOk
            // 
            this.m_AutoOk.AutoSize = true;
            this.m_AutoOk.Location = new System.Drawing.Point(9, 596);
            this.m_AutoOk.Margin = new System.Windows.Forms.Padding(4);
            this.m_AutoOk.Name = "m_AutoOk";
            this.m_AutoOk.Size = new System.Drawing.Size(18, 17);
            this.m_AutoOk.TabIndex = 5;
            // 
            // m_OK
            // 
            this.m_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OK.Location = new System.Drawing.Point(157, 592);
            this.m_OK.Margin = new System.Windows.Forms.Padding(4);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(79, 31);
            this.m_OK.TabIndex = 8;
            this.m_OK.Text = "OK";
            // 
            // m_Cancel
            // 
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.Location = new System.Drawing.Point(244, 592);
            this.m_Cancel.Margin = new System.Windows.Forms.Padding(4);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(79, 31);
            this.m_Cancel.TabIndex = 9;
            this.m_Cancel.Text = "Cancel";
            // 
            // m_SeamName
            // 
            this.m_SeamName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SeamName.Location = new System.Drawing.Point(8, 42);
            this.m_SeamName.Margin = new System.Windows.Forms.Padding(4);
            this.m_SeamName.Name = "m_SeamName";
            this.m_SeamName.Size = new System.Drawing.Size(177, 22);
            this.m_SeamName.TabIndex = 10;
            // 
            // m_lbSeamName
            // 
            this.m_lbSeamName.AutoSize = true;
            this.m_lbSeamName.Location = new System.Drawing.Point(13, 22);
            this.m_lbSeamName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbSeamName.Name = "m_lbSeamName";
            this.m_lbSeamName.Size = new System.Drawing.Size(83, 17);
            this.m_lbSeamName.TabIndex = 11;
            this.m_lbSeamName.Text = "Seam name";
            // 
            // m_AddApproach
            // 
            this.m_AddApproach.AutoSize = true;
            this.m_AddApproach.Location = new System.Drawing.Point(20, 247);
            this.m_AddApproach.Margin = new System.Windows.Forms.Padding(4);
            this.m_AddApproach.Name = "m_AddApproach";
            this.m_AddApproach.Size = new System.Drawing.Size(119, 21);
            this.m_AddApproach.TabIndex = 12;
            this.m_AddApproach.Text = "Add approach";
            this.m_AddApproach.UseVisualStyleBackColor = true;
            this.m_AddApproach.CheckedChanged += new System.EventHandler(this.m_AddApproach_CheckedChanged);
            // 
            // m_AddDepart
            // 
            this.m_AddDepart.AutoSize = true;
            this.m_AddDepart.Location = new System.Drawing.Point(20, 276);
            this.m_AddDepart.Margin = new System.Windows.Forms.Padding(4);
            this.m_AddDepart.Name = "m_AddDepart";
            this.m_AddDepart.Size = new System.Drawing.Size(100, 21);
            this.m_AddDepart.TabIndex = 13;
            this.m_AddDepart.Text = "Add depart";
            this.m_AddDepart.UseVisualStyleBackColor = true;
            this.m_AddDepart.CheckedChanged += new System.EventHandler(this.m_AddDepart_CheckedChanged);
            // 
            // m_ToolData
            // 
            this.m_ToolData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ToolData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ToolData.FormattingEnabled = true;
            this.m_ToolData.Location = new System.Drawing.Point(8, 164);
            this.m_ToolData.Margin = new System.Windows.Forms.Padding(4);
            this.m_ToolData.Name = "m_ToolData";
            this.m_ToolData.Size = new System.Drawing.Size(236, 24);
            this.m_ToolData.TabIndex = 14;
            // 
            // m_WObjData
            // 
            this.m_WObjData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WObjData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_WObjData.FormattingEnabled = true;
            this.m_WObjData.Location = new System.Drawing.Point(8, 214);
            this.m_WObjData.Margin = new System.Windows.Forms.Padding(4);
            this.m_WObjData.Name = "m_WObjData";
            this.m_WObjData.Size = new System.Drawing.Size(236, 24);
            this.m_WObjData.TabIndex = 15;
            this.m_WObjData.SelectedIndexChanged += new System.EventHandler(this.m_WObjData_SelectedIndexChanged);
            // 
            // m_lbToolData
            // 
            this.m_lbToolData.AutoSize = true;
            this.m_lbToolData.Location = new System.Drawing.Point(15, 144);
            this.m_lbToolData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbToolData.Name = "m_lbToolData";
            this.m_lbToolData.Size = new System.Drawing.Size(36, 17);
            this.m_lbToolData.TabIndex = 16;
            this.m_lbToolData.Text = "Tool";
            // 
            // m_lbWObjData
            // 
            this.m_lbWObjData.AutoSize = true;
            this.m_lbWObjData.Location = new System.Drawing.Point(15, 194);
            this.m_lbWObjData.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbWObjData.Name = "m_lbWObjData";
            this.m_lbWObjData.Size = new System.Drawing.Size(86, 17);
            this.m_lbWObjData.TabIndex = 17;
            this.m_lbWObjData.Text = "Work Object";
            // 
            // m_ShowProcInfo
            // 
            this.m_ShowProcInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ShowProcInfo.Location = new System.Drawing.Point(220, 106);
            this.m_ShowProcInfo.Margin = new System.Windows.Forms.Padding(4);
            this.m_ShowProcInfo.Name = "m_ShowProcInfo";
            this.m_ShowProcInfo.Size = new System.Drawing.Size(35, 26);
            this.m_ShowProcInfo.TabIndex = 18;
            this.m_ShowProcInfo.Text = "i";
            this.m_ShowProcInfo.UseVisualStyleBackColor = true;
            this.m_ShowProcInfo.Click += new System.EventHandler(this.m_ShowProcInfo_Click);
            // 
            // m_AddWeldTabs
            // 
            this.m_AddWeldTabs.AccessibleName = ProcessPac.Resources.ppText.PP_LOAD_SUCCEED;
            this.m_AddWeldTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AddWeldTabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.m_AddWeldTabs.Controls.Add(this.m_tabPage1);
            this.m_AddWeldTabs.Controls.Add(this.m_tabPage2);
            this.m_AddWeldTabs.Location = new System.Drawing.Point(4, 4);
            this.m_AddWeldTabs.Margin = new System.Windows.Forms.Padding(4);
            this.m_AddWeldTabs.Multiline = true;
            this.m_AddWeldTabs.Name = "m_AddWeldTabs";
            this.m_AddWeldTabs.SelectedIndex = 0;
            this.m_AddWeldTabs.Size = new System.Drawing.Size(324, 581);
            this.m_AddWeldTabs.TabIndex = 19;
            // 
            // m_tabPage1
            // 
            this.m_tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabPage1.Controls.Add(this.m_SeamName);
            this.m_tabPage1.Controls.Add(this.m_lbWObjData);
            this.m_tabPage1.Controls.Add(this.m_ShowProcInfo);
            this.m_tabPage1.Controls.Add(this.m_lbToolData);
            this.m_tabPage1.Controls.Add(this.m_lbSeamName);
            this.m_tabPage1.Controls.Add(this.m_WObjData);
            this.m_tabPage1.Controls.Add(this.m_ToolData);
            this.m_tabPage1.Controls.Add(this.m_ActiveProcess);
            this.m_tabPage1.Controls.Add(this.m_AddDepart);
            this.m_tabPage1.Controls.Add(this.m_lbActiveProcess);
            this.m_tabPage1.Controls.Add(this.m_AddApproach);
            this.m_tabPage1.Location = new System.Drawing.Point(4, 28);
            this.m_tabPage1.Margin = new System.Windows.Forms.Padding(4);
            this.m_tabPage1.Name = "m_tabPage1";
            this.m_tabPage1.Padding = new System.Windows.Forms.Padding(4);
            this.m_tabPage1.Size = new System.Drawing.Size(316, 549);
            this.m_tabPage1.TabIndex = 0;
            this.m_tabPage1.Text = "I";
            // 
            // m_tabPage2
            // 
            this.m_tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabPage2.Controls.Add(this.m_lbActiveGeometryTmpl);
            this.m_tabPage2.Controls.Add(this.m_ActiveGeometryTmpl);
            this.m_tabPage2.Controls.Add(this.m_DataInput);
            this.m_tabPage2.Location = new System.Drawing.Point(4, 28);
            this.m_tabPage2.Margin = new System.Windows.Forms.Padding(4);
            this.m_tabPage2.Name = "m_tabPage2";
            this.m_tabPage2.Padding = new System.Windows.Forms.Padding(4);
            this.m_tabPage2.Size = new System.Drawing.Size(316, 549);
            this.m_tabPage2.TabIndex = 1;
            this.m_tabPage2.Text = "II";
            // 
            // ucAddWeld
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_AutoOk);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Nailed);
            this.Controls.Add(this.m_AddWeldTabs);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximumSize = new System.Drawing.Size(800, 738);
            this.MinimumSize = new System.Drawing.Size(133, 246);
            this.Name = "ucAddWeld";
            this.Size = new System.Drawing.Size(332, 626);
            this.m_DataInput.ResumeLayout(false);
            this.m_DataInput.PerformLayout();
            this.m_AddWeldTabs.ResumeLayout(false);
            this.m_tabPage1.ResumeLayout(false);
            this.m_tabPage1.PerformLayout();
            this.m_tabPage2.ResumeLayout(false);
            this.m_tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region "Constructor Functions"
        /// <summary>
        /// Positions the designer controls and adds the numeric arrays, pick inputs and edge
        /// control in code, stacking each control below the previous one with LocationNextControl.
        /// Page 1 holds seam name, process, tool, work object, approach, offset, angle and depart;
        /// page 2 holds the geometry template and the Data Input group. Heights are accumulated so
        /// the group box, pages and tab control fit their content, and OK, Cancel and Auto OK are
        /// placed below the tabs.
        /// </summary>
        private void BuildControls()
        {
            this.SuspendLayout();

            int MemberX = 8; //Offset from left
            int MemberY = 0; //Offset from top
            int MemberHeight;

            //TabControl 
            m_AddWeldTabs.Width = this.ClientSize.Width - MemberX;
            // Background colour per visual theme; any theme other than the three listed falls back
            // to the ClassicWin colour.
            Color TabBackColor;
            switch (UIEnvironment.VisualStyle.Theme)
            {
                case Theme.ClassicWin:
                    TabBackColor = Color.FromArgb(213, 228, 242);
                    break;
                case Theme.Metallic:
                    TabBackColor = Color.FromArgb(235, 235, 235);
                    break;
                case Theme.NormalColor:
                    TabBackColor = Color.FromArgb(238, 238, 244);
                    break;
                default:
                    TabBackColor = Color.FromArgb(213, 228, 242);
                    break;
            }
            this.BackColor = TabBackColor;
            m_tabPage1.BackColor = TabBackColor;
            m_tabPage2.BackColor = TabBackColor;

            // Usable width inside the tab control with MemberX left free on both sides; the nailed
            // button is right-aligned to this edge.
            int AddSeamInfoTabXWidth = m_AddWeldTabs.ClientSize.Width - 2 * MemberX;
            int AddSeamInfoTabXRight = MemberX + AddSeamInfoTabXWidth;

            // Shared tooltip: it appears after 500 ms and stays up for 60000 ms, i.e. one minute.
            m_ToolTip = new ToolTip(components);
            m_ToolTip.Active = true;
            m_ToolTip.AutomaticDelay = 500;
            m_ToolTip.AutoPopDelay = 60000;

            //Nailed To Form
            InterfaceHelper.DefineButton(this, m_Nailed, 16, -1);
            m_Nailed.Location = new Point(AddSeamInfoTabXRight - m_Nailed.Width, 0);

            //Tab AddSeamInfo
            //Seam Name
            m_SeamName.Location = LocationNextControl(m_Nailed, MemberX, 4);
            // The seam name box spans the page minus equal margins on both sides, and the other
            // combos and arrays on page 1 copy this width.
            m_SeamName.Width = m_tabPage1.ClientSize.Width - 2 * m_SeamName.Left;

            // The label sits directly above the text box, so its top is the box top minus the
            // label's own height.
            m_lbSeamName.Location = new Point(MemberX, m_SeamName.Top - m_lbSeamName.Height);
            m_lbSeamName.Text = ResManager.GetString("Label_SeamName");

            m_lbActiveProcess.Location = LocationNextControl(m_SeamName, MemberX, 4);
            m_lbActiveProcess.Text = ResManager.GetString("Label_ProcessTemplate");

            m_ShowProcInfo.Size = m_Nailed.Size;

            m_ActiveProcess.Location = LocationNextControl(m_lbActiveProcess, MemberX, 0);
            // Leaves room for the info button plus a 2-pixel gap to the right of the process
            // combo.
            m_ActiveProcess.Width = m_SeamName.Width - m_ShowProcInfo.Width - 2;

            m_ShowProcInfo.Text = "i";
            m_ShowProcInfo.Location = new Point(m_ActiveProcess.Left + m_ActiveProcess.Width + 2, m_ActiveProcess.Top);
            m_ShowProcInfo.Anchor = AnchorStyles.Right | AnchorStyles.Top;

            m_lbToolData.Location = LocationNextControl(m_ActiveProcess, MemberX, 4);
            m_lbToolData.Text = ResManager.GetString("Label_Tool");

            m_ToolData.Location = LocationNextControl(m_lbToolData, MemberX, 0);
            m_ToolData.Width = m_SeamName.Width;

            m_lbWObjData.Location = LocationNextControl(m_ToolData, MemberX, 4);
            m_lbWObjData.Text = ResManager.GetString("Label_WorkObject");

            m_WObjData.Location = LocationNextControl(m_lbWObjData, MemberX, 0);
            m_WObjData.Width = m_SeamName.Width;

            // The approach section starts 4 pixels below the work object combo.
            MemberY = m_WObjData.Bottom + 4;

            m_AddApproach.Location = new Point(MemberX, MemberY);
            // The caption carries the active length unit because the boxes below show values in
            // that unit.
            m_AddApproach.Text = ResManager.GetString("Label_AddApproach") + ", " + ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            // Starts checked; pvUpdateAppDepOffsetAngle later overwrites this from the selected
            // process or the defaults.
            m_AddApproach.Checked = true;
            m_ToolTip.SetToolTip(m_AddApproach, ResManager.GetString("Tooltip_AddApproach"));


            // setup of the approach bias
            m_ApproachDist = new NumericTextBoxArray();
            m_ApproachDist.Location = LocationNextControl(m_AddApproach, MemberX, 2);
            m_ApproachDist.Width = m_SeamName.Width;
            m_ApproachDist.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            m_ApproachDist.LabelText = String.Empty; ;
            m_ApproachDist.ShowLabel = false;
            m_ApproachDist.NumTextBoxes = 3;
            m_ApproachDist[0].Value = 0.0;
            m_ApproachDist[1].Value = 0.0;
            // Default approach is 0.05 SI length units (metres) along z, shown in the active unit,
            // e.g. 50 when millimetres are active.
            m_ApproachDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);
            m_tabPage1.Controls.Add(m_ApproachDist);




            // setup of the target offset,
            MemberY = m_ApproachDist.Bottom;

            // Target offset array, initialised from the saved create defaults converted from SI
            // into the active length unit.
            m_Offset = new NumericTextBoxArray();
            m_Offset.NumTextBoxes = 3;
            m_tabPage1.Controls.Add(m_Offset);
            m_Offset.Location = new Point(MemberX, MemberY);
            // At this point m_ActiveGeometryTmpl still has its designer width, since it is resized
            // only further down.
            m_Offset.Width = m_ActiveGeometryTmpl.Width;
            m_Offset.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

            Vector3 SavedOffset = AppSettings.Global.CreateDefaults.TargetOffset;
            m_Offset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(SavedOffset.x);
            m_Offset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(SavedOffset.y);
            m_Offset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(SavedOffset.z);

            // setup of the target angle,
            MemberY = m_Offset.Bottom;

            m_Angle = new NumericTextBoxArray();
            m_Angle.NumTextBoxes = 3;
            m_tabPage1.Controls.Add(m_Angle);
            m_Angle.Location = new Point(MemberX, MemberY);
            m_Angle.Width = m_ActiveGeometryTmpl.Width;
            m_Angle.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);

            // Saved default angles are converted from SI into the active angle unit in the same
            // way.
            Vector3 SavedAngle = AppSettings.Global.CreateDefaults.TargetAngle;
            m_Angle[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(SavedAngle.x);
            m_Angle[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(SavedAngle.y);
            m_Angle[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(SavedAngle.z);



            MemberY = m_Angle.Bottom + 6;

            // Captions are set after the values; ActivateControl sets them again, so a unit change
            // between activations is reflected.
            m_Offset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_Angle.LabelText = ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";


            m_AddDepart.Location = new Point(MemberX, MemberY);
            m_AddDepart.Text = ResManager.GetString("Label_AddDepart") + " , " + ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_AddDepart.Checked = true;
            m_ToolTip.SetToolTip(m_AddDepart, ResManager.GetString("Tooltip_AddDepart"));


            // setup of the depart bias
            m_DepartDist = new NumericTextBoxArray();
            // Depart mirrors the approach setup: same width, hidden label and 0.05 SI default
            // along z.
            m_DepartDist.Location = LocationNextControl(m_AddDepart, MemberX, 2);
            m_DepartDist.Width = m_SeamName.Width;
            m_DepartDist.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            m_DepartDist.LabelText = String.Empty; ;
            m_DepartDist.ShowLabel = false;
            m_DepartDist.NumTextBoxes = 3;
            m_DepartDist[0].Value = 0.0;
            m_DepartDist[1].Value = 0.0;
            m_DepartDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(0.05);
            m_tabPage1.Controls.Add(m_DepartDist);

            MemberY = m_DepartDist.Bottom + 2;

            m_tabPage1.Height = MemberY;

            // AddGeometry Tab
            Control AnchorControl = null;
            //Geometry Template Label
            m_lbActiveGeometryTmpl.Location = LocationNextControl(AnchorControl, MemberX, 4);
            m_lbActiveGeometryTmpl.Text = ResManager.GetString("Label_CuttingTemplate");
            // AnchorControl tracks the last placed control; starting from null put the first label
            // 4 pixels from the page top.
            AnchorControl = m_lbActiveGeometryTmpl;

            //Geometry Template
            m_ActiveGeometryTmpl.Location = LocationNextControl(AnchorControl, MemberX, 0);
            m_ActiveGeometryTmpl.Width = m_SeamName.Width;
            AnchorControl = m_ActiveGeometryTmpl;

            m_DataInput.Location = LocationNextControl(AnchorControl, MemberX, 4);
            m_DataInput.Text = InterfaceHelper.TextDataInput;
            m_DataInput.Width = AddSeamInfoTabXWidth;
            // Inner width of the Data Input group minus both margins, shared by the reference
            // combo, pick inputs and edge control.
            int DataInputWidth = m_DataInput.ClientSize.Width - 2 * MemberX;
          
            // Reference coord system
            MemberHeight = 0;
            // A null anchor places the reference label 16 pixels from the top of the group box,
            // and MemberHeight counts that gap so the box can be sized to its content.
            m_lbRefCoordSystem.Location = LocationNextControl(null, MemberX, 16);
            m_lbRefCoordSystem.Text = ResManager.GetString("Label_Text_REFERENCE");
            AnchorControl = m_lbRefCoordSystem;
            MemberHeight += AnchorControl.Height + 16;

            m_RefCoordSystem.Location = LocationNextControl(AnchorControl, MemberX, 0);
            m_RefCoordSystem.Width = DataInputWidth;
            AnchorControl = m_RefCoordSystem;
            MemberHeight += AnchorControl.Height;


            // Add position input for 5 positions and hook up events
            for (int i = 0; i < 5; i++)
            {
                // Each PosInput knows its slot index, which PosInput_SelectPosInput and
                // SelectNexPosInputControl use to compare and advance inputs.
                posInputs[i] = new PosInput(i);
                posInputs[i].Width = DataInputWidth;
                posInputs[i].Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
                // Both events go to handlers on this control: selecting an input moves the pick
                // target, and a typed value re-evaluates the OK button.
                posInputs[i].SelectPosInput += new PosInput.PosInputEventHandler(this.PosInput_SelectPosInput);
                posInputs[i].ValueChanged += new PosInput.PosInputEventHandler(this.PosInput_ValueChanged);
                m_DataInput.Controls.Add(posInputs[i]);

                posInputs[i].Location = LocationNextControl(AnchorControl, MemberX, 0);
                AnchorControl = posInputs[i];
                MemberHeight += AnchorControl.Height;
            }

            // Max Segment Angle
            m_lbMaxSegmentAngle.Location = LocationNextControl(AnchorControl, MemberX, 0);
            AnchorControl = m_lbMaxSegmentAngle;
            MemberHeight += AnchorControl.Height;

            m_MaxSegmentAngle.Location = LocationNextControl(AnchorControl, MemberX, 0);
            AnchorControl = m_MaxSegmentAngle;
            MemberHeight += AnchorControl.Height;

            m_lbDeg.Location = new Point(m_MaxSegmentAngle.Right + 4, MemberY);
            AnchorControl = m_lbDeg;
            MemberHeight += AnchorControl.Height;

            m_lbMaxSegmentAngle.Text = ResManager.GetString("Label_MaxSegmentAngle");
            m_lbDeg.Text = ResManager.GetString("Label_Deg");

            // Entries run from 5 to 180 in steps of 5, 36 in all, so index k holds 5 × (k + 1).
            for (int i = 5; i <= 180; i += 5)
            {
                m_MaxSegmentAngle.Items.Add(i.ToString());
            }
            // Index 17 holds 5 × 18 = 90, the initial maximum segment angle in degrees.
            m_MaxSegmentAngle.SelectedIndex = 17;

            // Complex Paths
            m_ucPathAlongEdges = new ucPathFromEdge();
            // The edge control sits at the top of the group box and stays hidden until the last
            // geometry template is chosen; its OKEnabled event drives m_OK.
            m_ucPathAlongEdges.Location = new System.Drawing.Point(MemberX, 16);
            m_ucPathAlongEdges.Width = DataInputWidth;
            m_ucPathAlongEdges.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            m_ucPathAlongEdges.Visible = false;
            m_ucPathAlongEdges.OKEnabled += new CommonUCInterface.CommonUCEventEnabled(m_ucPathAlongEdges_OKEnabled);
            m_DataInput.Controls.Add(m_ucPathAlongEdges);

            MemberY = AnchorControl.Bottom;
            if (AnchorControl.Bottom < m_ucPathAlongEdges.Bottom) MemberY = m_ucPathAlongEdges.Bottom;
            // The group must fit whichever is taller: the stacked pick inputs or the edge control
            // plus 20 pixels.
            if (MemberHeight < m_ucPathAlongEdges.Height + 20) MemberHeight = m_ucPathAlongEdges.Height + 20;

            // Group box client height is the accumulated content height plus 4 pixels.
            m_DataInput.ClientSize = new System.Drawing.Size(m_DataInput.ClientSize.Width, MemberHeight + 4);

            MemberY = m_DataInput.Bottom + 4;

            m_tabPage1.Height = MemberY;

            int maxf;

            // The tab control gets the taller of the two pages plus 20 pixels.
            maxf = m_tabPage1.Height + 20;
            if (maxf < m_tabPage2.Height + 20)
				maxf = m_tabPage2.Height + 20;

			m_AddWeldTabs.Height = maxf;

            // Cancel is right-aligned under the tabs and OK sits to its left with a 4-pixel gap.
            m_Cancel.Location = LocationNextControl(m_AddWeldTabs, m_AddWeldTabs.Right - m_Cancel.Width, 4);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
            // Auto OK is centred vertically on OK; with heights 31 and 17 its top is (31 − 17) / 2
            // = 7 pixels below OK's top.
            m_AutoOk.Location = new Point(m_DataInput.Left, m_OK.Top + (m_OK.Height - m_AutoOk.Height) / 2);

            // The minimum width fits three Cancel buttons; these limits replace the designer
            // values.
            this.MinimumSize = new Size(3 * m_Cancel.Width, 500); 
            this.MaximumSize = new Size(5000, 10000); 


            m_AutoOk.Text = ResManager.GetString("Label_Text_AUTO_OK");
            m_AutoOk.BackColor = TabBackColor;
            m_ToolTip.SetToolTip(m_AutoOk, ResManager.GetString("Tooltip_AUTO_OK"));
            m_ToolTip.SetToolTip(m_Nailed, ResManager.GetString("Tooltip_NAILED_UP"));
            
            // Subscribed after layout, so the handler exists before ActivateControl assigns the
            // reference list and its index.
            m_RefCoordSystem.SelectionChanged += new System.EventHandler(this.m_RefCoordSystem_SelectionChanged);
            m_RefCoordSystem.ShowGraphicalFrame = false;


            InterfaceHelper.DefineButton(this, m_Cancel, 4, -1);
            InterfaceHelper.DefineButton(this, m_OK, 256, -1);

            this.Dock = DockStyle.Top;

            this.ResumeLayout();
        }

        private Point LocationNextControl(Control cntrl, int Left, int YSpacing)
        {
            if (cntrl != null)
            {
                return new Point(Left, cntrl.Bottom + YSpacing);
            }
            else
            {
                return new Point(Left, YSpacing);
            }
        }	
	
        #endregion

        #region "Event Handling"

        /// <summary>
        /// Recolours the pages with the same per-theme colours used in BuildControls; themes other
        /// than the three listed leave the pages unchanged.
        /// </summary>
        private void VisualStyle_ThemeChanged(object sender, System.EventArgs e)
        {
            SetThemedBackColor();
        }

        private void SetThemedBackColor()
        {
            switch (UIEnvironment.VisualStyle.Theme)
            {
                case Theme.ClassicWin:
                    m_tabPage1.BackColor = Color.FromArgb(213, 228, 242);
                    m_tabPage2.BackColor = Color.FromArgb(213, 228, 242);
                    break;
                case Theme.Metallic:
                    m_tabPage1.BackColor = Color.FromArgb(235, 235, 235);
                    m_tabPage2.BackColor = Color.FromArgb(235, 235, 235);
                    break;
                case Theme.NormalColor:
                    m_tabPage1.BackColor = Color.FromArgb(238, 238, 244);
                    m_tabPage2.BackColor = Color.FromArgb(238, 238, 244);
                    break;
            }
        }

        private void FormAddWeld_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clicking the input that already shows its arrow turns picking off; clicking any other
        /// input moves the arrow there and turns picking on.
        /// </summary>
        private void PosInput_SelectPosInput(object r, EventArgs e)
        // Respond to event where PosControl Input is selected for editing
        {
            // Before a geometry template has set the active input there is nothing to switch from.
            if (m_ActivePosInput == null)
                return;
            PosInput activePosInput = (PosInput)r;

            if (m_ActivePosInput.ShowArrow && activePosInput.Index == m_ActivePosInput.Index)
            {
                DisableGraphicPick();
                m_ActivePosInput.ShowArrow = false;
            }
            else
            {
                m_ActivePosInput.ShowArrow = false;
                m_ActivePosInput = (PosInput)r;
                m_ActivePosInput.ShowArrow = true;
                // Once every pick is complete, reselecting an input means correcting it: the view
                // centres on it and auto-increment stops, so the next pick stays on this input.
                if (pvAllDataEntered())
                {
                    m_ActivePosInput.SetViewCenter();
                    _AutoIncrementEnabled = false;
                }
                EnableGraphicPick();
            }
        }

        private void PosInput_ValueChanged(object r, EventArgs e)
        // Respond to event where position input text box value changed
        {
            // Typed values can complete or break the data set, so OK is re-evaluated on every
            // change; this also reruns the geometry checks, which log an error when they fail.
            m_OK.Enabled = pvAllDataEntered();
        }

        /// <summary>
        /// True once CalculatePointForMultipleCircleSegments has built a description during this
        /// activation.
        /// </summary>
        public bool HasProcDescription
        {
            get
            {
                if (_ProcDescription != null)
                    return true;
                else
                    return false;
            }
        }

        public PpProcedureDescription ProcedureDescription
        {
            get { return _ProcDescription; }
        }

        /// <summary>
        /// True when the selected template is the last one, the edge-based path.
        /// </summary>
        public bool CreateWeldFromEdgeSelected
        {
            get
            {
                if (GeometryTemplateIndex == _IndexPathFromEdgesTemplate) return true;
                else return false;
            }
        }

        /// <summary>
        /// Requires a process to be selected. When that process has its parameters disabled, the
        /// current UI values are first saved into _DefaultProcessParameters, so every read
        /// (CreateWeld, OnFinished, CalculatePointForMultipleCircleSegments) also updates the
        /// defaults.
        /// </summary>
        public Process ActiveProcess
        {
            get
            {
                Process process = (Process)m_ActiveProcess.SelectedItem;
                
                if (!process.ArcProcessProperties.ProcessParameters.Enabled) //Not Enabled, so use Default
                {
                    pvStoreAppDepOffsetAngle(_DefaultProcessParameters); //Store in Default for use in other processes
                }
               
                return process;
            }
        }
        
        /// <summary>
        /// The selected seam name
        /// </summary>
        public string SeamName
        {
            get { return m_SeamName.Text; }
        }

        /// <summary>
        /// The selected tooldata
        /// </summary>
        public RsToolData SelectedToolData
        {
            // Scans the task's tool declarations in order and returns the first whose name equals
            // the selected combo text; if none matches, e.g. when nothing is selected, the task's
            // active tool is returned.
            get
            {
                LgTask TaskL = new LgTask(this.RsData);
                RsDataDeclarationCollection tools = TaskL.Task.FindDataDeclarationsByType(typeof(RsToolData));
                foreach (RsToolData tool in tools)
                {
                    if (tool.Name == (string)m_ToolData.SelectedItem)
                    {
                        return tool;
                    }
                }
                // return default tool if not found
                return TaskL.Task.ActiveTool;
            }
        }

        /// <summary>
        /// The selected workobject (in case of the method is used for a complete sequence with multiple instruction it is possible to set a different work object to each weld than to the path procedure)
        /// </summary>
        public RsWorkObject SelectedWorkObject
        {
            // Same lookup as SelectedToolData for work objects, falling back to the task's active
            // work object when no name matches.
            get
            {
                LgTask TaskL = new LgTask(this.RsData);
                RsDataDeclarationCollection workObjects = TaskL.Task.FindDataDeclarationsByType(typeof(RsWorkObject));
                foreach (RsWorkObject workObject in workObjects)
                {
                    if (workObject.Name == (string)m_WObjData.SelectedItem)
                    {
                        return workObject;
                    }
                }
                // return default task workobject if not found
                return TaskL.Task.ActiveWorkObject;
            }
        }

        /// <summary>
        /// The approach offset
        /// </summary>
        public bool AddApproach
        {
            get
            {
                return m_AddApproach.Checked;
            }
        }

        /// <summary>
        /// The depart offset
        /// </summary>
        public bool AddDepart
        {
            get
            {
                return m_AddDepart.Checked;
            }
        }

        /// <summary>
        /// The approach offset
        /// </summary>
        public Vector3 ApproachOffset
        {
            // Converts the three approach boxes from the active length unit to SI; an unchecked
            // approach yields a zero vector, so callers need not check AddApproach.
            get
            {
                if (m_AddApproach.Checked)
                {
                    return new Vector3(Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[0].Value)
                                        , Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[1].Value)
                                        , Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[2].Value));
                }
                else return new Vector3(0, 0, 0);
            }
        }

        /// <summary>
        /// The depart offset
        /// </summary>
        public Vector3 DepartOffset
        {
            // Converts the depart boxes to SI in the same way, giving a zero vector when depart is
            // unchecked.
            get
            {
                if (m_AddDepart.Checked)
                {
                    return new Vector3(Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[0].Value)
                                        , Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[1].Value)
                                        , Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[2].Value));
                }
                else return new Vector3(0, 0, 0);
            }
        }


        /// <summary>
        /// The offset
        /// </summary>
        public Vector3 Offset
        {
            // Target offset in SI with y multiplied by _TargetRotSign, so it mirrors to the other
            // side of the seam when the sign is -1; e.g. a y box of 2 mm with sign -1 gives y =
            // -0.002.
            get 
            {
                return new Vector3 {x   = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[0].Value),
                                    y   = _TargetRotSign * Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[1].Value),
                                    z   = Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[2].Value)}; 
            }
        }

        /// <summary>
        /// The angle
        /// </summary>
        public Vector3 AngleXYS
        {
            // Angles in SI (radians) with x and z multiplied by -_TargetRotSign and y unchanged;
            // with degrees active, x = 10 gives about -0.1745 when the sign is 1 and +0.1745 when
            // it is -1.
            get 
            {
                return new Vector3 { x = _TargetRotSign * -1 * Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[0].Value),
                                     y = Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[1].Value),
                                     z = _TargetRotSign * -1 * Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[2].Value) };
            }
        }

        /// <summary>
        /// The Target Sign
        /// </summary>
		public int TargetSign
        {
            get { return _TargetRotSign; }
            // SendOKPressed overwrites this, so a value set from outside lasts only until the next
            // OK.
            set { _TargetRotSign = value; }
        }

        /// <summary>
        /// The Template Index
        /// </summary>
		public int GeometryTemplateIndex
        {
	        get{return _GeometryTemplateIndex;}
        }

        /// <summary>
        /// The Nailed To Form Toogle button state
        /// </summary>
        public override bool NailedToForm
        {
            // Image index 1 means nailed; m_Nailed_Click toggles between 0 and 1.
            get
            {
                if (this.m_Nailed.ImageIndex == 1) return true;
                else return false;
            }
        }

        #endregion

        #region ProcessPac control interface functions

        /// <summary>
        /// Activate the control.
        /// </summary>
        /// <param name="View">The active item list</param>
        public override void ActivateControl(ItemListView View)
        {
            // Resets state, sets the station's active task, path procedure and work object from
            // the view, fills the tool, work object, reference, process and geometry lists, and
            // only then sets _ControlActivated so the change handlers react to user edits from
            // here on.
            base.ActivateControl(View);
        
            _ProcDescription = null;
			// Keeps the handlers quiet while the combo boxes below are filled and selected.
			_ControlActivated = false;
			EnableGraphicPick();

            this.SuspendLayout();

            RsData = View.RsData;

            // Captions are refreshed on every activation so a changed unit setting shows.
            m_Offset.LabelText = ResManager.GetString("Label_Text_OFFSET_XYZ") + " (" + Quantity.Length.ActiveMeasuringUnit.DisplayName + ")";
            m_Angle.LabelText = ResManager.GetString("Label_Text_ANGLE_XYS") + " (" + Quantity.Angle.ActiveMeasuringUnit.DisplayName + ")";

            Station stn     = (Station)Project.ActiveProject;
            // The view's controller and task indices choose the task whose data is listed below.
            stn.ActiveTask   = stn.Irc5Controllers[View.ControllerIndex].Tasks[View.TaskIndex];
            PathItem pathItem = View.ActivePathItem;
            LgPath pathL    = new LgPath(pathItem.PathProcedure);
            stn.ActiveTask.ActivePathProcedure = pathItem.PathProcedure;
            
            // Copy value from current item
            if (pathItem.ItemType == (int)PathItem.eType.Target)
            {
                // For a target item its own work object becomes active; otherwise the work object
                // of a prior motion item is used, and the active work object stays as is when no
                // such item exists.
                stn.ActiveTask.ActiveWorkObject = pathItem.LgTarget.Target.WorkObject;
            }
            else
            {
                PathItem motionPathItem = View.GetPriorMotionPathItemByIndex(pathItem.Index, true, true, true);
                if (motionPathItem != null)
                {
                    stn.ActiveTask.ActiveWorkObject = motionPathItem.LgTarget.Target.WorkObject;
                }
            }

            // add definitions of all tools
            int ToolIndex = 0;
            // ToolIndex stays 0, the first tool, unless a tool name equals the active tool's name,
            // in which case the last such match is selected.
            m_ToolData.Items.Clear();
            RsDataDeclarationCollection tools = stn.ActiveTask.FindDataDeclarationsByType(typeof(RsToolData));
            foreach (RsToolData tool in tools)
            {
                m_ToolData.Items.Add(tool.Name);
                if (tool.Name == stn.ActiveTask.ActiveTool.Name)
                {
                    ToolIndex = m_ToolData.Items.Count - 1;
                }
            }
            m_ToolData.SelectedIndex = ToolIndex;

            // add definitions of all work objects
            int wObjIndex = 0;
            // Work objects are listed the same way, selecting the entry named like the active work
            // object or else the first.
            m_WObjData.Items.Clear();
            RsDataDeclarationCollection workObjects = stn.ActiveTask.FindDataDeclarationsByType(typeof(RsWorkObject));
            foreach (RsWorkObject workObject in workObjects)
            {
                m_WObjData.Items.Add(workObject.Name);
                if (workObject.Name == stn.ActiveTask.ActiveWorkObject.Name)
                {
                    wObjIndex = m_WObjData.Items.Count - 1;
                }
            }
            m_WObjData.SelectedIndex = wObjIndex;

            //Get Stickout form Active Tool for Create All Process
            LgPpTool lgTool = new LgPpTool(stn.ActiveTask.ActiveTool);
            // Read before LoadProcessTemplates, which can use it through
            // pvUpdateAppDepOffsetAngle.
            _NominalStickout = lgTool.Properties.NominalStickOut;
            
            // Create a RefCoordSys object with World and Parent reference as options
            m_SeamName.Text = pathL.GetSeamNameNextSeam(pathItem.InstructionIndex);

            // The parent entry carries the active work object's name and frame as its transform;
            // m_WObjData_SelectedIndexChanged rebuilds this list in the same World, Parent, UCS
            // order.
            refCoordSys = new RefCoordSys();

            // Create the WorldRefCoordSys object. This represents the World coordinate
            // system.
            worldRefCoordSys = new WorldRefCoordSys("World");

            // Create a UcsRefCoordSys object. This represents an Ucs coordinate system.
            ucsRefCoordSys = new UcsRefCoordSys("UCS");

            // Create the ParentRefCoordSys object. This represents the Parent coordinate
            // system.
            parentRefCoordSys = new ParentRefCoordSys
                (stn.ActiveTask.ActiveWorkObject.Name);
            parentRefCoordSys.Transform =
                stn.ActiveTask.ActiveWorkObject.ObjectFrame;

            refCoordSys.Items.Add(worldRefCoordSys);
            refCoordSys.Items.Add(parentRefCoordSys);
            refCoordSys.Items.Add(ucsRefCoordSys);

            // Assign the reference to the ReferenceComboBox object.
            m_RefCoordSystem.RefCoordSys = refCoordSys;
            // Restores the reference chosen in an earlier activation.
            m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;

            LoadProcessTemplates(View);
            // Geometry templates come after refCoordSys is assigned because activating one
            // initialises every PosInput against that reference list.
            pvLoadGeometryTemplates(View);
           
			// From here on, combo and checkbox changes count as user actions and the handlers
			// update state.
			_ControlActivated = true;
            this.ResumeLayout();
        }

        public override void DeactivateControl()
        {
            // Drops references to tree nodes and the circle description, resets every PosInput and
            // disables the edge control; the geometry and reference indices stay in their fields
            // for the next activation.
            base.DeactivateControl();
            _ProcessesNode = null;
            _GemoetryNodes = null;
            _ProcDescription = null;
            for (int i = 0; i < posInputs.Length; i++)
            {
                posInputs[i].ResetControl();
            }
            
            m_ucPathAlongEdges.EnableControl = false;
        }

        /// <summary>
        /// Shows or Hides the User Control in Create Mode for Graphic pick support.
        /// </summary>
        /// <param name="showOrHide">Agument for Show=True and for Hide=False.</param>
        public override void TemporaryShowOrHideControl(bool showOrHide)
        {
            // Forwards the show or hide to every pick input, and to the edge control only while
            // the edge template is selected.
            for (int index = 0; index < posInputs.Length; index++)
            {
                posInputs[index].TemporaryShowControl(showOrHide);
            }

            if (_GeometryTemplateIndex == _IndexPathFromEdgesTemplate)
            {
                m_ucPathAlongEdges.TemporaryShowOrHideControl(showOrHide);
            }
            base.TemporaryShowOrHideControl(showOrHide);
        }

        #endregion

        #region "edge selection support"

        /// <summary>
        /// Edges selected in the edge control, returned as an array.
        /// </summary>
        public Edge [] Edges
        {
            get 
            {
                return m_ucPathAlongEdges.Edges.ToArray();
            }
        }

        public Vector3 PathFromEdgeNormalVector
        {
            get
            {
                return m_ucPathAlongEdges.FaceNormalVector;
            }
        }

        /// <summary>
        /// Builds the edge-based path from the edge control's point list and face normal;
        /// instBefore and lastIndex are passed on so the new instructions are placed and counted
        /// like those of the other templates.
        /// </summary>
        public RsInstruction CreatePath(RsInstruction instBefore , ref int lastIndex, string seamName , Process process, Vector3 approachOffset, Vector3 departOffset, Vector3 targetOffSet, Vector3 targetAngleXYS, RobotConfiguration configSetting)
        {
            return PathFromEdges.CreatePath(m_ucPathAlongEdges.PointList, m_ucPathAlongEdges.FaceNormalVector, instBefore, ref lastIndex, seamName, process, approachOffset, departOffset, targetOffSet , targetAngleXYS, configSetting);
        }
        
        #endregion

        #region overloaded ProcessPac CommonUCInterface functions
        public override void OnFinished()
        {
            // Does nothing beyond the base call when the view has no active item. Otherwise it
            // selects the view's task, applies the chosen tool and work object, finds the
            // instruction to insert relative to, creates the weld, appends the process's
            // after-action instructions, removes any temporary anchor and refreshes the list at
            // the last index.
            base.OnFinished();
            var station = (Station)Project.ActiveProject;
            var activeTask = station.Irc5Controllers[_itemLists.ActiveView.ControllerIndex].Tasks[_itemLists.ActiveView.TaskIndex];
           
            if (_itemLists.ActiveView.ActivePathItem != null)
            {
                bool tempInstruction = false;
                station.ActiveTask = activeTask;
                PathItem activePathItem = _itemLists.ActiveView.ActivePathItem;
                station.ActiveTask.ActivePathProcedure = activePathItem.PathProcedure;
                // The combo choices become active here so CreateWeld and the action instructions
                // below use them.
                station.ActiveTask.ActiveTool = SelectedToolData;
                station.ActiveTask.ActiveWorkObject = SelectedWorkObject;

                RsInstruction insBefore; // Insert before instruction
                // A path divider has no instruction of its own to anchor to.
                if (activePathItem.ItemType == (int)PathItem.eType.PathDivider)
                {
                    if (station.ActiveTask.ActivePathProcedure.Instructions.Count > 0) //If there are instructions available, copy first one
                    {
                        insBefore = station.ActiveTask.ActivePathProcedure.Instructions[0];

                        // A copy of the first instruction is added relative to it as a temporary
                        // anchor; tempInstruction records that the instruction at index 0 must be
                        // removed afterwards.
                        RsInstruction instruction = (RsInstruction)insBefore.Copy();
                        station.ActiveTask.ActivePathProcedure.Instructions.Add(instruction, insBefore);
                        tempInstruction = true;
                    }
                    else //Not One for some reason, so null it
                    {
                        // With an empty procedure there is no anchor and null is passed on.
                        insBefore = null;
                    }
                }
                else
                {
                    // Otherwise the instruction at the item's instruction index is the anchor.
                    insBefore = station.ActiveTask.ActivePathProcedure.Instructions[_itemLists.ActiveView.ActivePathItem.InstructionIndex];
                }

                // Instruction indexing for the ItemListView
                int lastIndex = _itemLists.ActiveView.ActiveIndex;
                // lastIndex starts at the view's active index and is advanced by CreateWeld and
                // the loop below so the refresh shows the last new item; the configuration at that
                // index is reused for all new targets.
                RobotConfiguration configSetting = _itemLists.ActiveView.GetConfigSetting(lastIndex);

                // Create the instructions
                RsInstruction lastInstruction = CreateWeld(station.ActiveTask, insBefore, ref lastIndex, configSetting);
                // Holds the process's ActionInstructionsAfter list; each valid entry is added
                // after the previously created instruction, so they keep their list order behind
                // the weld.
                var actionInstructionBefore = this.ActiveProcess.ArcProcessProperties.ActionInstructionsAfter;
                
                for (int actioninstr = 0; actioninstr < actionInstructionBefore.Count; actioninstr++)
                {
                    var acInstr = new LgActionInstruction(station.ActiveTask, actionInstructionBefore[actioninstr]);
                    if (acInstr.ActionInstruction != null)
                    {
                        // Tool and Wobj arguments are set to the tool and work object made active
                        // above.
                        acInstr.SetArgumentValueByArgName("Tool", station.ActiveTask.ActiveTool.Name);
                        acInstr.SetArgumentValueByArgName("Wobj", station.ActiveTask.ActiveWorkObject.Name);

                        RsInstructionArgument seamargument = acInstr.GetInstructionArgumentByArgName("SeamName");
                        // The seam name is filled in only when the instruction has a SeamName
                        // argument that is currently disabled.
                        if (seamargument != null && !seamargument.Enabled)
                        {
                           acInstr.SetSeamName(this.SeamName);
                        }
                        // activeTask is the same task object that was made the station's active
                        // task above.
                        activeTask.ActivePathProcedure.Instructions.Add(acInstr.ActionInstruction, lastInstruction);

                        lastInstruction = acInstr.ActionInstruction;
                        lastIndex++;
                    }
                }
                // Removes the temporary anchor created for a path divider.
                if (tempInstruction)
                {
                    RsInstruction instructionToRemove = station.ActiveTask.ActivePathProcedure.Instructions[0];
                    station.ActiveTask.ActivePathProcedure.Instructions.Remove(instructionToRemove);
                }

                // Refresh the listview and make sure that the last modified position is visible
                _itemLists.ActiveView.RefreshItemList(lastIndex, false);
            }
        }

        private RsInstruction CreateWeld(RsTask Task, RsInstruction InstBefore, ref int LastIndex, RobotConfiguration ConfigSetting)
        {
            // Creates the instructions of the selected template and returns the last one, passing
            // each new instruction as the anchor for the next. Only the start gets the seam name
            // and approach offset and only the end gets the depart offset; vias get an empty name
            // and a zero vector. Offset and AngleXYS depend on _TargetRotSign from SendOKPressed.
            Process process = ActiveProcess;
            RsInstruction lastInstruction = null;

            switch (GeometryTemplateIndex)
            {
                // Template 0: start at position 0 and end at position 1, two instructions.
                case 0:
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcStart, process,
                        InstBefore, GeometryPositions[0].Frame, Offset, AngleXYS, GeometryPositions[0].MotionType,
                        GeometryPositions[0].IsCircTarget, true, ref LastIndex, SeamName, ApproachOffset, ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcEnd, process,
                        lastInstruction, GeometryPositions[1].Frame, Offset, AngleXYS, GeometryPositions[1].MotionType,
                        GeometryPositions[1].IsCircTarget, true, ref LastIndex, String.Empty, DepartOffset, ConfigSetting);
                    break;

                // Template 1: start at 0, three vias at frames from FrameBefore, position 1 itself
                // and FrameAfter around it, then end at 2; five instructions in all.
                case 1:
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcStart, process,
                        InstBefore, GeometryPositions[0].Frame, Offset, AngleXYS, GeometryPositions[0].MotionType,
                        GeometryPositions[0].IsCircTarget, true, ref LastIndex, SeamName, ApproachOffset, ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions.FrameBefore(1, -0.01), Offset, AngleXYS, GeometryPositions[1].MotionType,
                        GeometryPositions[1].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions[1].Frame, Offset, AngleXYS, GeometryPositions[1].MotionType,
                        GeometryPositions[1].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions.FrameAfter(1, 0.01), Offset, AngleXYS, GeometryPositions[1].MotionType,
                        GeometryPositions[1].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcEnd, process,
                        lastInstruction, GeometryPositions[2].Frame, Offset, AngleXYS, GeometryPositions[2].MotionType,
                        GeometryPositions[2].IsCircTarget, true, ref LastIndex, String.Empty, DepartOffset, ConfigSetting);
                    break;

                // Template 2: start, vias at positions 1, 2 and 3, end at 4, matching the five
                // frames SendOKPressed stores for this template.
                case 2:
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcStart, process,
                        InstBefore, GeometryPositions[0].Frame, Offset, AngleXYS, GeometryPositions[0].MotionType,
                        GeometryPositions[0].IsCircTarget, true, ref LastIndex, SeamName, ApproachOffset, ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions[1].Frame, Offset, AngleXYS, GeometryPositions[1].MotionType,
                        GeometryPositions[1].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions[2].Frame, Offset, AngleXYS, GeometryPositions[2].MotionType,
                        GeometryPositions[2].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions[3].Frame, Offset, AngleXYS, GeometryPositions[3].MotionType,
                        GeometryPositions[3].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcEnd, process,
                        lastInstruction, GeometryPositions[4].Frame, Offset, AngleXYS, GeometryPositions[4].MotionType,
                        GeometryPositions[4].IsCircTarget, true, ref LastIndex, String.Empty, DepartOffset, ConfigSetting);
                    break;

                // Template 3: start at 0, one via at 1, end at 2.
                case 3:
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcStart, process,
                        InstBefore, GeometryPositions[0].Frame, Offset, AngleXYS, GeometryPositions[0].MotionType,
                        GeometryPositions[0].IsCircTarget, true, ref LastIndex, SeamName, ApproachOffset, ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcVia, process,
                        lastInstruction, GeometryPositions[1].Frame, Offset, AngleXYS, GeometryPositions[1].MotionType,
                        GeometryPositions[1].IsCircTarget, true, ref LastIndex, String.Empty, new Vector3(0, 0, 0), ConfigSetting);
                    lastInstruction = ProcessPac.ObjectLogic.LgPathHelper.CreateWeldInstruction((int)LgTarget.e_InstructionType.ProcEnd, process,
                        lastInstruction, GeometryPositions[2].Frame, Offset, AngleXYS, GeometryPositions[2].MotionType,
                        GeometryPositions[2].IsCircTarget, true, ref LastIndex, String.Empty, DepartOffset, ConfigSetting);
                    break;
                // Template 4 inserts the description built in
                // CalculatePointForMultipleCircleSegments with the active tool and work object
                // names; an empty instruction list leaves lastInstruction null.
                case 4:
                    PpProcedureDescription procDescription = ProcedureDescription;
                    if (procDescription.InstructionList.Count > 0)
                    {
                        RsTask task = ((Station)Project.ActiveProject).ActiveTask;
                        LgPath pathL = new LgPath(task.ActivePathProcedure);
                        Matrix4 ModifyPathMatrix = new Matrix4(new Vector3(0, 0, 0), new Vector3(0, 0, 0));
                        lastInstruction = pathL.AddInstructionsFromPathFile(procDescription
                            , task.ActiveTool.Name
                            , task.ActiveWorkObject.Name
                            , ModifyPathMatrix
                            , null //No Rapid
                            , InstBefore
                            , ref LastIndex
                            , true
                            , ConfigSetting
                            , true
                            , false
                            );

                    }
                    break;
                default:
                    // Any other index creates the edge-based path only when it is the last
                    // template; otherwise null is returned and nothing is created.
                    if (CreateWeldFromEdgeSelected)
                    {
                        lastInstruction = CreatePath(InstBefore, ref LastIndex, SeamName, process, ApproachOffset, DepartOffset, Offset, AngleXYS, ConfigSetting);
                    }
                    else
                    {
                        lastInstruction = null;
                    }
                    break;
            }
            return lastInstruction;
        }

       #endregion

        #region ProcessPack Methods and Functions
        
        /// <summary>
        /// Loads the predefined Process Templates
        /// </summary>
        /// <param name="View">The Listview</param>
        private void LoadProcessTemplates(ItemListView View)
        {
            // Fills m_ActiveProcess with the Process objects stored in the tags of the task's
            // process-template tree nodes, restores the remembered index and loads the selection's
            // parameters into the boxes; with no node or no children the list stays empty.
            PpBrowser pathBrowserCtrl = (PpBrowser)MainClass.BrowserToolWindow.Control;
            _ProcessesNode = pathBrowserCtrl.GetTemplateNode(View.ControllerIndex, View.TaskIndex, NodeBase.ENodeType.ProcessTemplates);
            m_ActiveProcess.Items.Clear();
            if (_ProcessesNode != null)
            {
                if (_ProcessesNode.Nodes.Count > 0)
                {
                    for (int i = 0; i < _ProcessesNode.Nodes.Count; i++)
                    {
                        NodeProcess nodeProcess = (NodeProcess)_ProcessesNode.Nodes[i].Tag;
                        m_ActiveProcess.Items.Add(nodeProcess.Process); //Added for display to list
                    }

                    NodeProcesses nodeProcesses = (NodeProcesses)_ProcessesNode.Tag;
                    // The stored index is used only when in range, otherwise the first process is
                    // selected; e.g. three processes and a stored index of 5 select index 0.
                    if (nodeProcesses.ActiveProcessIndex < m_ActiveProcess.Items.Count)
                    {
                        // This runs while _ControlActivated is false, so the handler's logic is
                        // skipped and the tooltip and parameters are applied directly below.
                        m_ActiveProcess.SelectedIndex = nodeProcesses.ActiveProcessIndex;
                    }
                    else
                        m_ActiveProcess.SelectedIndex = 0;

                    Process selProcess = (Process)m_ActiveProcess.SelectedItem;
                    m_ToolTip.SetToolTip(m_ActiveProcess, selProcess.ToolTipText);

                    if (selProcess.ArcProcessProperties.ProcessParameters.Enabled) //If Enabled, set values for it
                    {
                        pvUpdateAppDepOffsetAngle(selProcess.ArcProcessProperties.ProcessParameters);
                    }
                    else //Not Enabled, so use Default
                    {
                        pvUpdateAppDepOffsetAngle(_DefaultProcessParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the UI state into the given parameter set: approach and depart flags and vectors,
        /// the raw offset boxes as TCP position and the angle boxes as torch angle, each converted
        /// to SI. Unlike the Offset and AngleXYS properties, no _TargetRotSign is applied.
        /// </summary>
        private void pvStoreAppDepOffsetAngle(ArcProcessParameters ProcessParameters)
        {
            //Store Approach Properties
            ArcApproachOffset approachoffset = ProcessParameters.ApproachOffset;
            approachoffset.Enabled = m_AddApproach.Checked;
            approachoffset.Offset.x = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[0].Value);
            approachoffset.Offset.y = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[1].Value);
            approachoffset.Offset.z = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_ApproachDist[2].Value);

            //Store Depart Properties
            ArcDepartOffset departoffset = ProcessParameters.DepartOffset;
            departoffset.Enabled = m_AddDepart.Checked;
            departoffset.Offset.x = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[0].Value);
            departoffset.Offset.y = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[1].Value);
            departoffset.Offset.z = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_DepartDist[2].Value);

            //Store Position/Angle Properties
            ArcRobotConfiguration robotconfiguration = ProcessParameters.RobotConfiguration;
            robotconfiguration.TcpPosition.Value.x = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[0].Value);
            robotconfiguration.TcpPosition.Value.y = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[1].Value);
            robotconfiguration.TcpPosition.Value.z = ABB.Robotics.RobotStudio.Quantity.Length.ActiveMeasuringUnit.ConvertToSI(m_Offset[2].Value);

            robotconfiguration.TorchAngle.Value.x = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[0].Value);
            robotconfiguration.TorchAngle.Value.y = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[1].Value);
            robotconfiguration.TorchAngle.Value.z = ABB.Robotics.RobotStudio.Quantity.Angle.ActiveMeasuringUnit.ConvertToSI(m_Angle[2].Value);
        }
        
        /// <summary>
        /// Loads approach, depart, offset and angle boxes from the parameter set in the active
        /// units and enables the distance boxes to match their checkboxes, because the
        /// CheckedChanged handlers may be suppressed while _ControlActivated is false.
        /// </summary>
        private void pvUpdateAppDepOffsetAngle(ArcProcessParameters ProcessParameters)
        {
            //Update Approach Properties
            ArcApproachOffset approachoffset = ProcessParameters.ApproachOffset;
            m_AddApproach.Checked = approachoffset.Enabled;
            m_ApproachDist[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(approachoffset.Offset.x);
            m_ApproachDist[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(approachoffset.Offset.y);
            m_ApproachDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(approachoffset.Offset.z);
            m_ApproachDist.Enabled = m_AddApproach.Checked;

            //Update Depart Properties
            ArcDepartOffset departoffset = ProcessParameters.DepartOffset;
            m_AddDepart.Checked = departoffset.Enabled;
            m_DepartDist[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(departoffset.Offset.x);
            m_DepartDist[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(departoffset.Offset.y);
            m_DepartDist[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(departoffset.Offset.z);
            m_DepartDist.Enabled = m_AddDepart.Checked;

            ArcRobotConfiguration robotconfiguration = ProcessParameters.RobotConfiguration;
            if (robotconfiguration.ElectrodePosition.Enable) //If Electrode Position overrides the Tcp Position, compute the "Travel Back" for the Tcp Position
            {
                LgTargetMath lgtargetmath = new LgTargetMath();
                // The target math starts from zero location and the torch angles, then takes the
                // electrode offset as y and extension as z together with _NominalStickout; its
                // resulting Offset fills the boxes.
                lgtargetmath.SetTargetLocationInRefFrame(new Vector3(0, 0, 0), robotconfiguration.TorchAngle.Value.x, robotconfiguration.TorchAngle.Value.y, robotconfiguration.TorchAngle.Value.z);
                lgtargetmath.SetOffsetFromStickOut(new Vector3(0, robotconfiguration.ElectrodePosition.Offset, robotconfiguration.ElectrodePosition.Extension), _NominalStickout); //For calc, use nominalStickout

                m_Offset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(lgtargetmath.Offset.x);
                // Only the y component of the computed offset is negated for display.
                m_Offset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(-lgtargetmath.Offset.y);
                m_Offset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(lgtargetmath.Offset.z);
            }
            else //Use the TcpPosition
            {
                // Without an electrode position the stored TCP position is shown as is, converted
                // to the active unit.
                m_Offset[0].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(robotconfiguration.TcpPosition.Value.x);
                m_Offset[1].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(robotconfiguration.TcpPosition.Value.y);
                m_Offset[2].Value = Quantity.Length.ActiveMeasuringUnit.ConvertFromSI(robotconfiguration.TcpPosition.Value.z);
            }

            m_Angle[0].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(robotconfiguration.TorchAngle.Value.x);
            m_Angle[1].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(robotconfiguration.TorchAngle.Value.y);
            m_Angle[2].Value = Quantity.Angle.ActiveMeasuringUnit.ConvertFromSI(robotconfiguration.TorchAngle.Value.z);
        }

        /// <summary>
        /// Loads the geometry templates
        /// </summary>
        /// <param name="View">The Listview</param>
        private void pvLoadGeometryTemplates(ItemListView View)
        {
            // Lists the task's geometry-template node names, takes the last entry as the edge
            // template and reselects the remembered _GeometryTemplateIndex.
            // pvActivateGeometryTemplate is called directly because the selection handler does
            // nothing while _ControlActivated is false.
            PpBrowser pathBrowserCtrl = (PpBrowser)MainClass.BrowserToolWindow.Control;
            _GemoetryNodes = pathBrowserCtrl.GetTemplateNode(View.ControllerIndex, View.TaskIndex, NodeBase.ENodeType.GeometryTemplates);
            m_ActiveGeometryTmpl.Items.Clear();
            if (_GemoetryNodes != null)
            {
                if (_GemoetryNodes.Nodes.Count > 0)
                {
                    for (int i = 0; i < _GemoetryNodes.Nodes.Count; i++)
                    {
                        m_ActiveGeometryTmpl.Items.Add(_GemoetryNodes.Nodes[i].Text);
                    }
                    // e.g. six templates give indices 0 to 5, with 5 as the edge template.
                    _IndexPathFromEdgesTemplate = m_ActiveGeometryTmpl.Items.Count - 1;
                   
                    m_ActiveGeometryTmpl.SelectedIndex = _GeometryTemplateIndex;
                    pvActivateGeometryTemplate(_GeometryTemplateIndex);
                }
            }
        }

        /// <summary>
        /// Initialize the  list of position data for each geometry template
        /// text, instruction type, motion type, motion data, circle intermediate, wrt_workobject
        /// </summary>
        private void pvInitializePosInputData()
        {
            // Rows are geometry templates 0 to 3 and columns are input slots; template 1 fills
            // four slots, the other rows three.
            posInputData = new PosInputData[4, 4];
            posInputData[0, 0] = new PosInputData("First point", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[0, 1] = new PosInputData("Second Point", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[0, 2] = new PosInputData("Third Point", String.Empty, 16, (int)SnapMode.Points, false, true);

            posInputData[1, 0] = new PosInputData("First point on edge 1 ", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[1, 1] = new PosInputData("Second Point on edge 1", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[1, 2] = new PosInputData("Third Point on arc 1 and edge 2", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[1, 3] = new PosInputData("Fourth Point on arc 2 and edge 2", String.Empty, 16, (int)SnapMode.Points, false, true);

            posInputData[2, 0] = new PosInputData("First point on edge 1", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[2, 1] = new PosInputData("Second Point on edge 1", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[2, 2] = new PosInputData("Third Point on edge 2", String.Empty, 16, (int)SnapMode.Points, false, true);

            posInputData[3, 0] = new PosInputData("First point on corner 1", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[3, 1] = new PosInputData("Second Point on corner 2", String.Empty, 16, (int)SnapMode.Points, false, true);
            posInputData[3, 2] = new PosInputData("Third Point on corner 3", String.Empty, 16, (int)SnapMode.Points, false, true);
        }

        private void pvActivateGeometryTemplate(int GeometryTemplateIndex)
        {
            // Pick marker size comes from the global temporary object settings.
            double SphereRadius = AppSettings.Global.TemporaryObjectSizes.SphereRadius;
            for (int i = 0; i < posInputs.Length; i++)
            {
                // Every input is reinitialised against refCoordSys before the template decides
                // which ones become active.
                posInputs[i].InitControl(i, 2, refCoordSys);
            }

            int ypos = 0;

            if (GeometryTemplateIndex == _IndexPathFromEdgesTemplate)
            {
                ActivateUcPathAlongEdges();
                ypos = m_ucPathAlongEdges.Bottom +4;
                // The edge template returns here, so the arrow, OK reset and auto-increment reset
                // at the end are skipped; the edge control reports OK through its event instead.
                return;
            }
            else
            {
                ActivateUcPathFromPosInputs();
                // Templates 0 to 3 each load their row of posInputData into the first three or
                // four inputs.
                switch (GeometryTemplateIndex)
                {
                    case 0:
                        posInputs[0].ActivateControl(posInputData[0, 0], SphereRadius);
                        posInputs[1].ActivateControl(posInputData[0, 1], SphereRadius);
                        posInputs[2].ActivateControl(posInputData[0, 2], SphereRadius);
                        break;
                    case 1:
                        posInputs[0].ActivateControl(posInputData[1, 0], SphereRadius);
                        posInputs[1].ActivateControl(posInputData[1, 1], SphereRadius);
                        posInputs[2].ActivateControl(posInputData[1, 2], SphereRadius);
                        posInputs[3].ActivateControl(posInputData[1, 3], SphereRadius);
                        break;
                    case 2:
                        posInputs[0].ActivateControl(posInputData[2, 0], SphereRadius);
                        posInputs[1].ActivateControl(posInputData[2, 1], SphereRadius);
                        posInputs[2].ActivateControl(posInputData[2, 2], SphereRadius);
                        break;
                    case 3:
                        posInputs[0].ActivateControl(posInputData[3, 0], SphereRadius);
                        posInputs[1].ActivateControl(posInputData[3, 1], SphereRadius);
                        posInputs[2].ActivateControl(posInputData[3, 2], SphereRadius);
                        break;
                }

                // Active inputs are stacked 2 pixels apart starting 4 pixels below the reference
                // combo; inactive ones are hidden and take no space.
                ypos = m_RefCoordSystem.Bottom + 4;
                for (int i = 0; i < posInputs.Length; i++)
                {
                    if (posInputs[i].IsActive)
                    {
                        posInputs[i].Visible = true;
                        posInputs[i].Top = ypos;
                        ypos = posInputs[i].Bottom + 2;
                    }
                    else
                    {
                        posInputs[i].Visible = false;
                    }
                }

                // Only template 4 shows the maximum segment angle controls, placed below the last
                // active input.
                if (GeometryTemplateIndex == 4)
                {
                    m_lbMaxSegmentAngle.Location = new Point(m_RefCoordSystem.Location.X, ypos);
                    ypos = m_lbMaxSegmentAngle.Bottom + 2;

                    m_MaxSegmentAngle.Location = new Point(m_RefCoordSystem.Location.X, ypos);
                    m_lbDeg.Location = new Point(m_MaxSegmentAngle.Right + 4, ypos);

                    ypos = m_MaxSegmentAngle.Bottom + 2;

                    m_lbMaxSegmentAngle.Visible = true;
                    m_MaxSegmentAngle.Visible = true;
                    m_lbDeg.Visible = true;
                }
                else
                {
                    m_lbMaxSegmentAngle.Visible = false;
                    m_MaxSegmentAngle.Visible = false;
                    m_lbDeg.Visible = false;
                }
            }
            // Input 0 receives the first pick, OK waits for complete data and auto-increment is
            // back on.
            m_ActivePosInput = posInputs[0];
            m_ActivePosInput.ShowArrow = true;
            m_OK.Enabled = false;

            _AutoIncrementEnabled = true; // reset auto increment feature
        }

        private void ActivateUcPathAlongEdges()
        {
            // Hides the reference, nail, auto OK and segment angle controls, resets and hides
            // every pick input and turns picking off, then shows and enables the edge control with
            // its completion flag cleared; OK stays disabled until the edge control raises
            // OKEnabled.
            m_RefCoordSystem.Visible = false;
            m_lbRefCoordSystem.Visible = false;
            m_Nailed.Visible = false;
            m_AutoOk.Visible = false;
            m_lbMaxSegmentAngle.Visible = false;
            m_MaxSegmentAngle.Visible = false;
            m_lbDeg.Visible = false;
            for (int i = 0; i < posInputs.Length; i++)
            {
                posInputs[i].ResetControl();
                posInputs[i].Visible = false;
            }
            DisableGraphicPick();
            m_OK.Enabled = false;
            m_ucPathAlongEdges.Visible = true;
            m_ucPathAlongEdges.EnableControl = true;
            m_ucPathAlongEdges._pickDataAllEntered = false;
        }

        private void ActivateUcPathFromPosInputs()
        {
            // Reverses the visibility changes of ActivateUcPathAlongEdges and turns picking back
            // on; the caller then sets the pick inputs and segment angle controls.
            m_RefCoordSystem.Visible = true;
            m_lbRefCoordSystem.Visible = true;
            m_Nailed.Visible = true;
            m_AutoOk.Visible = true;

            EnableGraphicPick();

            m_ucPathAlongEdges.Visible = false;
            m_ucPathAlongEdges.EnableControl = false;
        }	

		private void SelectNexPosInputControl()
        {
			// Moves the arrow only if a next input exists and is active; at the last active input
			// nothing changes, e.g. template 0 uses inputs 0 to 2, so a pick on input 2 keeps
			// input 2 active.
			int index = m_ActivePosInput.Index;
			if ((index + 1 < posInputs.Length) && posInputs[index + 1].IsActive)
			{
				m_ActivePosInput.ShowArrow = false;

                m_ActivePosInput = posInputs[index + 1];
				m_ActivePosInput.ShowArrow = true;
			}
		}

        protected override void SendOKPressed()
        {

            // Turns the picks into data for CreateWeld: templates 0 to 3 fill GeometryPositions,
            // template 4 builds _ProcDescription and the edge template only computes the sign.
            // Previous frames are cleared first. Each case sets _TargetRotSign from the first two
            // picks and the third pick's position and face normal, and the base handler runs only
            // if the case succeeded, which only template 4 can fail.
            GeometryPositions.Clear();
            bool OK = true;

            switch (this._GeometryTemplateIndex)
            {
                case 0: // Linear Weld
                    {
                        _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);

                        // Start frame from inputs 0 and 1 and end frame from inputs 1 and 0, both
                        // using input 2's face normal.
                        GeometryPositions.Add(new Frames(posInputs[0].Position, posInputs[1].Position, posInputs[2].FaceNormal, 0, 32, 1, false));
                        GeometryPositions.Add(new Frames(posInputs[1].Position, posInputs[0].Position, posInputs[2].FaceNormal, 1, 128, 1, false));
                        break;
                    }
                case 1: // Liner Intrusion
                    {
                        _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);

                        GeometryPositions.Add(new Frames(posInputs[0].Position, posInputs[1].Position, posInputs[2].FaceNormal, 0, 32, 1, false));
                        // The middle frame of template 1 also uses input 3; input 2 only supplies
                        // the face normal.
                        GeometryPositions.Add(new Frames(posInputs[1].Position, posInputs[0].Position, posInputs[3].Position, posInputs[2].FaceNormal, 64, 1, false));
                        GeometryPositions.Add(new Frames(posInputs[3].Position, posInputs[1].Position, posInputs[2].FaceNormal, 1, 128, 1, false));
                        break;
                    }
                case 2:
                    {
                        _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);

                        //Start/Approach
                        GeometryPositions.Add(new Frames(posInputs[0].Position, posInputs[1].Position,
                            posInputs[2].FaceNormal, 0, 32, 1, false));
                        //Via point through which the robot will pass, using same procedure
                        GeometryPositions.Add(new Frames(posInputs[1].Position, posInputs[0].Position,
                            posInputs[2].FaceNormal, 1, 64, 1, false));

                        //Calculate Third Point that is changed by the motion blending as point 3 of circle
                        Vector3 circPoint;
                        // Midpoint of inputs 1 and 3, e.g. (0,0,0) and (10,0,0) give (5,0,0); it
                        // becomes the third frame.
                        circPoint = posInputs[1].Position;
                        circPoint = circPoint.Add(posInputs[3].Position);
                        circPoint = circPoint.Divide(2);

                        //Third Point passing on the finish of blending circle. 
                        GeometryPositions.Add(new Frames(circPoint, posInputs[1].Position, posInputs[3].Position,
                            posInputs[2].FaceNormal, 64, 2, true));

                        //Fourth Point is a via point, using same procedure
                        GeometryPositions.Add(new Frames(posInputs[3].Position, posInputs[4].Position,
                            posInputs[2].FaceNormal, 0, 64, 2, false));

                        //Fifth Point is a Depart, using same procedure
                        GeometryPositions.Add(new Frames(posInputs[4].Position, posInputs[3].Position,
                            posInputs[2].FaceNormal, 1, 128, 1, false));

                        // this is the circular blending procedure, this will update matrix stuff in the GeometryPositions index of circ Target to gain continious path. Actual motion need to know TCP to update
                        LgPathMath pathMath = new LgPathMath(GeometryPositions, 2);
                        // LgPathMath receives the frame list and index 2; every frame whose
                        // reference data comes back marked Modified is replaced below.
                        pathMath.UpdateSelectedViaPoint();

                        //Loop Thru Index of RefFrameData and see if any of them have Modified = true
                        for (int rfLoop = 0; rfLoop < pathMath.RefFrameDatas.Count; rfLoop++)
                        {
                            RefFrameData rfdata = (RefFrameData)pathMath.RefFrameDatas[rfLoop];
                            if (rfdata.Modified)
                            {
                                // The entry is read, changed and stored back through the indexer
                                // so the list holds the new frame.
                                Frames keyPoint = GeometryPositions[rfLoop];
                                keyPoint.Frame = rfdata.RefMatrix;
                                GeometryPositions[rfLoop] = keyPoint;
                            }
                        }
                        break;
                    }

                case 3: //Corner
                    {
                        _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);

                        GeometryPositions.Add(new Frames(posInputs[0].Position, posInputs[1].Position, posInputs[2].FaceNormal, 0, 32, 1, false));
                        GeometryPositions.Add(new Frames(posInputs[1].Position, posInputs[0].Position, posInputs[3].Position, posInputs[2].FaceNormal, 64, 2, true));
                        GeometryPositions.Add(new Frames(posInputs[3].Position, posInputs[1].Position, posInputs[2].FaceNormal, 1, 128, 2, false));

                        //Loop Thru Index of RefFrameData and see if any of them have Modified = true
                        LgPathMath pathMath = new LgPathMath(GeometryPositions, 1);
                        // Template 3 uses index 1 and needs UpdatePathVectors before
                        // UpdateRefFrames; modified frames are copied back the same way as for
                        // template 2.
                        pathMath.UpdatePathVectors();
                        pathMath.UpdateRefFrames();

                        for (int rfLoop = 0; rfLoop < pathMath.RefFrameDatas.Count; rfLoop++)
                        {
                            RefFrameData rfdata = (RefFrameData)pathMath.RefFrameDatas[rfLoop];
                            if (rfdata.Modified)
                            {
                                Frames keyPoint = GeometryPositions[rfLoop];
                                keyPoint.Frame = rfdata.RefMatrix;
                                GeometryPositions[rfLoop] = keyPoint;
                            }
                        }
                        break;
                    }
                case 4:
                    {
                        _TargetRotSign = CalcAngleSign(posInputs[0].Position, posInputs[1].Position, posInputs[2].Position, posInputs[2].FaceNormal);
                        // A failed circle computation keeps OK false, so the base handler is not
                        // called.
                        if (!CalculatePointForMultipleCircleSegments()) OK = false;

                    }
                    break;
                default:
                    // Edge template: the sign comes from the first two edge points and the face
                    // normal's position and vector; with fewer than two points the previous sign
                    // is kept.
                    if (_GeometryTemplateIndex == _IndexPathFromEdgesTemplate)
                    {
                        if (m_ucPathAlongEdges != null)
                        {
                            List<facetPoint> points = m_ucPathAlongEdges.PointList;
                            if (points.Count > 1)
                            {
                                Vector3 p1 = points[0].Point;
                                Vector3 p2 = points[1].Point;
                                Vector3 ptN = m_ucPathAlongEdges.FaceNormalPos;
                                Vector3 n = m_ucPathAlongEdges.FaceNormalVector;

                                _TargetRotSign = CalcAngleSign(p1, p2, ptN, n);
                            }
                        }
                    }
                    break;
            }

            if (OK)
            {
                base.SendOKPressed();
            }
		}


        private bool IsValidTwoLinearVectors(Vector3 v1Start ,Vector3 v1End , Vector3 v2Start , Vector3 v2End)
        {
            // Accepts two direction vectors whose angle lies strictly between 0 and 135 degrees
            // (3π/4): a right-angle corner passes, a straight continuation (0) fails and a
            // fold-back of 150 degrees fails. An exception counts as invalid, and each failure is
            // logged.
            bool IsValid = false;
            try
            {
                Vector3 v1 = v1End.Subtract(v1Start);
                v1.Normalize();
                Vector3 v2 = v2End.Subtract(v2Start);
                v2.Normalize();
                double angle = v1.Angle(v2);
                if ((angle > 0) && (angle < (Math.PI * 3 / 4)))
                    IsValid = true;
            }
            catch { }
            if (!IsValid)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, UserControlHeader + " " + ResManager.GetString("MSG_InvalidInput"), ResManager.GetString("MSG_InvalidAngleBetweenWelds"));
            }
            return IsValid;
        }
        private bool IsValidCircleSegment(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            // Fits a circle through the three points and requires p2 to lie between p1 and p3 on
            // an arc of at most 180 degrees: the two partial angles must sum to at most π and the
            // direct angle must exceed each. Points at 0, 45 and 90 degrees pass; points at 0, 45
            // and 270 give a2 = 135 and a direct angle of 90, which fails. A failed fit or
            // exception is invalid and logged.
            bool IsValid = false;
            Vector3 CenterPoint = new Vector3();
            Vector3 CircleNormal = new Vector3();
            double Radius = 0;
            try
            {
                if (MathFunctions.ThreePointCircle(p1, p2, p3, ref Radius, ref CenterPoint, ref CircleNormal))
                {
                    Vector3 n1 = p1.Subtract(CenterPoint);
                    n1.Normalize();
                    Vector3 n2 = p2.Subtract(CenterPoint);
                    n2.Normalize();
                    Vector3 n3 = p3.Subtract(CenterPoint);
                    n3.Normalize();
                    double a1 = n1.Angle(n2);
                    double a2 = n2.Angle(n3);
                    double angle = n1.Angle(n3);
                    if ((a1 + a2 <= Math.PI) && (angle > a1) && (angle > a2))
                    {
                        IsValid = true;
                    } 
                }
            }
            catch { }
            if (!IsValid)
            {
                MainClass.OutputLog(LogMessageSeverity.Error, UserControlHeader + " " + ResManager.GetString("MSG_InvalidCircleSegment"), ResManager.GetString("MSG_CirularAngleLessThan180Deg"));
            }
            return IsValid;
        }
        /// <summary>
        /// Compute the point for paths with multiple circilar segements.
        /// Use a maxmimum angle size per segement to help movement during execution
        /// </summary>
        private bool CalculatePointForMultipleCircleSegments()
        {
            // Builds a linear start at input 0 followed by circular segments about the circle
            // through inputs 0, 1 and 3, ending at input 4 projected onto that circle. The start
            // orientation comes from the arc tangent and input 2's face normal and is carried
            // round the circle. Returns false without building anything when the circle cannot be
            // fitted.
            bool OK = false;
            double angle;
            Vector3 CircleCenter = new Vector3();
            Vector3 CircleNormal = new Vector3();
            double Radius = 0;
            try
            {
                // The selected segment angle in radians, e.g. "90" gives π/2.
                angle = (Convert.ToDouble(m_MaxSegmentAngle.Text) / 180) * Math.PI;

                if (MathFunctions.ThreePointCircle(posInputs[0].Position, posInputs[1].Position, posInputs[3].Position, ref Radius, ref CircleCenter, ref CircleNormal))
                {

                    Vector3 v0 = posInputs[0].Position.Subtract(CircleCenter); //start vector
                    v0.Normalize();
                    Vector3 v1 = CircleNormal.Cross(v0); //used for circular frame forming
                    v1.Normalize();
                    // Circle frame: origin at the centre, x toward the start point, y along the
                    // travel tangent (normal × start radius), z along the circle normal.
                    Matrix4 frameCirc = new Matrix4(CircleCenter);
                    frameCirc.x = new Vector4(v0, 0);
                    frameCirc.y = new Vector4(v1, 0);
                    frameCirc.z = new Vector4(CircleNormal, 0);

                    Vector3 v2 = posInputs[4].Position.Subtract(CircleCenter); //target vector
                    v2.Normalize();
                    Vector3 v2n = CircleNormal.Cross(v2); //determine normal of circle of end pt. 
                    v2n.Normalize();
                    // (N × v2) × N removes v2's component along the unit normal, so v3 is v2
                    // projected into the circle plane and endpts is input 4 moved onto the circle.
                    Vector3 v3 = v2n.Cross(CircleNormal); //use for frame formation
                    v3.Normalize();
                    Vector3 endpts = v3.Multiply(Radius) + CircleCenter; //end pt for target in based coord

                    Vector3 ptN = posInputs[2].FaceNormal; //defines Z axis for start point
                    ptN.Normalize();
                    Vector3 ptX = ptN.Cross(v1); //defines Y axis for start point
                    ptX.Normalize();
                    // Re-deriving z as tangent × y keeps the start frame orthonormal even when the
                    // face normal is not perpendicular to the tangent.
                    ptN = v1.Cross(ptX); //defines Z axis of start of point
                    ptN.Normalize();

                    Matrix4 FrameN = new Matrix4(posInputs[0].Position);
                    FrameN.x = new Vector4(v1, 0);
                    FrameN.y = new Vector4(ptX, 0);
                    FrameN.z = new Vector4(ptN, 0);


                    Vector3 v4 = posInputs[3].Position.Subtract(CircleCenter); //circular mid target vector
                    v4.Normalize();
                    double totalAngle, secondAngle;
                    // secondAngle is measured to the projected end point and totalAngle to input
                    // 3, both as unsigned angles from the start radius.
                    secondAngle = v0.Angle(v3); //angle to target
                    totalAngle = v0.Angle(v4); //angle between

                    // Starts from a full turn so the opposite-side case below can subtract from
                    // it.
                    double arcangle = 2 * Math.PI;


                    // The arc angle depends on how the picked second point and the projected end
                    // point sit relative to the circle frame's X axis (the start radius). If both
                    // are on the same side, the arc is either the direct angle to the end point or
                    // the angle to the mid point. If they are on opposite sides, the arc is a full
                    // turn minus the angle.
                    if (EndPointOnCircleSide(frameCirc, posInputs[1].Position, endpts))
                    {
                        // Same side: the larger of the two angles wins, e.g. secondAngle 120° and
                        // totalAngle 60° give 120°; on opposite sides a totalAngle of 60° gives
                        // 360° − 60° = 300°.
                        if (totalAngle <= secondAngle)
                        {
                            arcangle = secondAngle;
                        }
                        else
                            arcangle = totalAngle;
                    }
                    else
                        arcangle -= totalAngle;


                    // Start frame expressed relative to the circle frame; multiplying a rotated
                    // circle frame by it carries the start orientation round the circle.
                    Matrix4 PathBlendM = frameCirc.Inverse().Multiply(FrameN);

                    // RotationBase starts at the circle frame and is rotated in place inside the
                    // loop, so each segment continues from where the last ended.
                    Matrix4 RotationBase = frameCirc;

                    // A new description replaces any earlier one; its first instruction is a
                    // linear start at FrameN using the process's start definition and template.
                    _ProcDescription = new PpProcedureDescription();
                    Process process = ActiveProcess;
                    PpInstructionDescription PIDescript = new PpInstructionDescription((int)LgTarget.e_InstructionType.ProcStart, process.Start.DefinitionName, process.Start.TemplateName);
                    PIDescript.TargetData = new PpTargetData(new PpTargetDescription(new ReferenceFrameData(FrameN)), (int)MotionType.Linear, "", "");
                    _ProcDescription.InstructionList.Add(PIDescript);


                    // All rotations are about the circle normal through the centre.
                    Vector3 RotVector = new Vector3(frameCirc.z);


                    // Segment count is arcangle / angle + 0.5 rounded away from zero: 100° with a
                    // 90° maximum gives 1.61 → 2 segments of 50°, and 180° gives 2.5 → 3 segments
                    // of 60°.
                    int NumSegments = (int)Math.Round((arcangle / angle) + 0.5, 0, MidpointRounding.AwayFromZero);
                    double mangle = arcangle / NumSegments;

                    for (int i = 1; i <= NumSegments; i++)
                    {
                        // The last segment uses the process's end definition, the others its via
                        // definition.
                        if (i == NumSegments) // last instruction
                        {
                            PIDescript = new PpInstructionDescription((int)LgTarget.e_InstructionType.ProcEnd, process.End.DefinitionName, process.End.TemplateName);
                        }
                        else
                        {
                            PIDescript = new PpInstructionDescription((int)LgTarget.e_InstructionType.ProcVia, process.Via.DefinitionName, process.Via.TemplateName);
                        }

                        // Half a segment gives the circle point and the second half the segment's
                        // end; with 60° segments the first circle point is at 30° and its target
                        // at 60°, the next at 90° and 120°.
                        RotationBase.Rotate(frameCirc.Translation, RotVector, mangle / 2);
                        Matrix4 circFrame = RotationBase.Multiply(PathBlendM);		// original frame is the circle center, get a rotation on this around cicle center
                        RotationBase.Rotate(frameCirc.Translation, RotVector, mangle / 2);
                        Matrix4 targetFrame = RotationBase.Multiply(PathBlendM);

                        // Each segment is a circular move whose target and circle point both come
                        // from the rotated frames.
                        PIDescript.TargetData = new PpTargetData(new PpTargetDescription(new ReferenceFrameData(targetFrame)), (int)MotionType.Circular, "", "");
                        PIDescript.TargetData.CircPoint = new PpTargetDescription(new ReferenceFrameData(circFrame));

                        _ProcDescription.InstructionList.Add(PIDescript);
                    }

                    // Offset and angles are applied to the process section, then approach and
                    // depart settings only when their checkboxes are on, using the SI vectors from
                    // the properties.
                    _ProcDescription.ApplyOffsetAngleOnProcessSection(Offset, AngleXYS);
                    if (AddApproach)
                    {
                        _ProcDescription.ApplyApproachPointSetings(process, true, ApproachOffset);
                    }
                    if (AddDepart)
                    {
                        _ProcDescription.ApplyDepartPointSetings(process, true, DepartOffset);
                    }
                    OK = true;
                }
            }
            catch(Exception exc)
            {
                // Any exception is logged under this method's name and the method returns false.
                MainClass.OutputLog(LogMessageSeverity.Error, "CalculatePointForMultipleCircleSegments", exc.Message);
            }
            return OK;
        }
        private bool EndPointOnCircleSide(Matrix4 CenterofCircle, Vector3 CircPoint, Vector3 EndPoint)
        {
            // Transforms both points into the circle frame and returns true only when their y
            // coordinates are both negative or both positive, i.e. on the same side of the frame's
            // x axis; a y of exactly 0 makes the result false.
            Matrix4 rotationInversematrix = CenterofCircle.Inverse();
            Vector3 Circpt1 = rotationInversematrix.MultiplyPoint(CircPoint);
            Vector3 Endpt2 = rotationInversematrix.MultiplyPoint(EndPoint);


            if ((Circpt1.y < 0) && (Endpt2.y < 0)) return true;
            if ((Circpt1.y > 0) && (Endpt2.y > 0)) return true;

            return false;
        }

        private void m_lbActiveProcess_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selection in the m_ActiveGeometryTmpl combo box is changed.
        /// </summary>
        private void m_ActiveGeometryTmpl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignored while lists are being filled; otherwise stores the index and rebuilds the
            // Data Input group for the new template.
            if (_ControlActivated)
            {
                this.SuspendLayout();

                _GeometryTemplateIndex = m_ActiveGeometryTmpl.SelectedIndex;
                pvActivateGeometryTemplate(_GeometryTemplateIndex);

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Graphic response to click on a CAD object. Position the target object
        /// in the object's center with orientation in the direction of selected face
        /// </summary>
        protected override void GraphicPicker_GraphicPick(object sender, GraphicPickEventArgs e)
        {
            try
            {
                // Stores a graphic pick in the active input: face-selecting inputs get a frame
                // aligned to the face normal at the pick point, the others a frame at the picked
                // position. Complete data then enables OK and, with Auto OK checked, runs
                // SendOKPressed; incomplete data disables OK and advances to the next input when
                // auto-increment is on. Exceptions are caught and logged with a fixed message.
                if (m_ActivePosInput != null)
                    if (e.PickedObject != null)
                    {
                        // For a picked face a message is logged per loop recognised by coedge
                        // count (two with an ellipse edge, six, or four); the pick itself is not
                        // affected.
                        if (e.PickedObject is Face)
                        {
                            // Test, if a rectangle, ellipse, or slot was found
                            foreach (Loop loop in (e.PickedObject as Face).Loops)
                            {
                                if ((loop.Coedges.Count == 2) && (loop.Coedges[0].Edge.EdgeType == EdgeType.Ellipse))
                                {
                                    Logger.AddMessage(new ABB.Robotics.RobotStudio.LogMessage("Ellipse found!"));
                                }
                                else if ((loop.Coedges.Count == 6))
                                {
                                    Logger.AddMessage(new ABB.Robotics.RobotStudio.LogMessage("Rectangle found!"));
                                }
                                else if ((loop.Coedges.Count == 4))
                                {
                                    Logger.AddMessage(new ABB.Robotics.RobotStudio.LogMessage("Slot found!"));
                                }
                            }
                        }
                        // path from selected face
                        if ((e.PickedObject is Face) && m_ActivePosInput.SelectFace)
                        {
                            // The input's current data is saved into posInputData for this
                            // template and slot before the pick is applied.
                            posInputData[_GeometryTemplateIndex, m_ActivePosInput.Index] = m_ActivePosInput.GetActivePosInputData();

                            LgPpFace PpFaceL = new LgPpFace(e.PickedObject as Face);
                            // If the face normal cannot be updated at the pick point, the pick is
                            // dropped and nothing else changes.
                            if (PpFaceL.UpdateNormalVector(e.PickedPosition))
                            {
                                m_ActivePosInput.Matrix = PpFaceL.AlignedMatrix;

                                // check completion of positions
                                if (pvAllDataEntered())
                                {
                                    m_OK.Enabled = true;
                                    m_ActivePosInput.ShowArrow = true;

                                    if (m_AutoOk.Checked)
                                    {
                                        SendOKPressed();
                                    }
                                }
                                else
                                {
                                    m_OK.Enabled = false;
                                    if (_AutoIncrementEnabled)
                                    {
                                        SelectNexPosInputControl();
                                    }
                                    else
                                    {
                                        m_ActivePosInput.ShowArrow = true;
                                    }
                                }
                            }

                        }
                        // path from fixed distance
                        else if (!m_ActivePosInput.SelectFace)
                        {
                            // Inputs that do not select a face take any picked object; a
                            // face-selecting input ignores non-face picks because neither branch
                            // applies.
                            posInputData[_GeometryTemplateIndex, m_ActivePosInput.Index] = m_ActivePosInput.GetActivePosInputData();

                            m_ActivePosInput.Matrix = new Matrix4(e.PickedPosition);

                            // check completion of positions
                            if (pvAllDataEntered())
                            {
                                m_OK.Enabled = true;
                                m_ActivePosInput.ShowArrow = true;

                                if (m_AutoOk.Checked)
                                {
                                    SendOKPressed();
                                }
                            }
                            else
                            {
                                m_OK.Enabled = false;
                                if (_AutoIncrementEnabled)
                                {
                                    SelectNexPosInputControl();
                                }
                                else
                                {
                                    m_ActivePosInput.ShowArrow = true;
                                }
                            }
                        }
                    }
            }
            catch
            {
                MainClass.OutputLog("GraphicPicker_GraphicPick: catch");
            }

            return;
		}

        private bool pvAllDataEntered()
        {
            // The edge template defers to the edge control's flag. Otherwise every active input
            // needs a valid pick not too close to another, and templates 1 to 4 add geometric
            // checks that log an error each time they fail.
            if (_GeometryTemplateIndex == _IndexPathFromEdgesTemplate)
            {
                return m_ucPathAlongEdges._pickDataAllEntered;
            }
            for (int i = 0; i < posInputs.Length; i++)
			{
				if (pvPsInputsDataNotValid(i)) return false;
            }
            
            // These are for path checking to ensure that the relative vector angle sizes are correct
            // Actually the inner vectors of the weld not the angle of the work piece. 
            if (_GeometryTemplateIndex == 1)	// Intrusion
			{
                // Intrusion: the segment from input 0 to 1 and the one from 1 to 3 must meet at an
                // accepted angle.
                if (!IsValidTwoLinearVectors(posInputs[0].Position, posInputs[1].Position, posInputs[1].Position, posInputs[3].Position)) return false; 
			}
            else if (_GeometryTemplateIndex == 2) // Circular Blending
            {
                // Blending: segment 0→1 is checked against segment 3→4.
                if (!IsValidTwoLinearVectors(posInputs[0].Position, posInputs[1].Position, posInputs[3].Position, posInputs[4].Position)) return false; 
            }
            else if (_GeometryTemplateIndex == 3)	// Circular Segment
			{
                // Templates 3 and 4 require inputs 0, 1 and 3 to form an arc of at most 180
                // degrees.
                if (!IsValidCircleSegment(posInputs[0].Position, posInputs[1].Position, posInputs[3].Position)) return false; 
			}
            else if (_GeometryTemplateIndex == 4)
            {
                if (!IsValidCircleSegment(posInputs[0].Position, posInputs[1].Position, posInputs[3].Position)) return false; 
            }
			return true;
        }

		private bool pvPsInputsDataNotValid(int Index)
        {
			// Returns true when the input is active and either has no valid pick or lies within
			// 0.0001 SI length units of another active input; inactive inputs are never reported,
			// e.g. two picks 0.00005 apart fail and log OUTPUT_TARGETS_TOO_CLOSE.
			if (posInputs[Index].IsActive)
			{
				if (!posInputs[Index].PickPositionValid) return true;

				for (int i = 0; i < posInputs.Length; i++)
				{
					if ((Index != i) && posInputs[i].IsActive)
					{
						Vector3 dist = posInputs[Index].Position.Subtract(posInputs[i].Position);
                        if (dist.Length() < 0.0001)
						{
							MainClass.OutputLog(LogMessageSeverity.Error, UserControlHeader + ": ", ResManager.GetString("OUTPUT_TARGETS_TOO_CLOSE"));
                            return true;
						}
					}
				}
			}
            return false;
        }

        #endregion

        #region Event Response Functions
        private void m_RefCoordSystem_SelectionChanged(object sender, System.EventArgs e)
        {
			if (_ControlActivated)
			{
				// Remembers the new reference for later activations and refreshes the numeric
				// display of every input that has a valid pick.
				_SelectedRefCoordIndex = m_RefCoordSystem.SelectedIndex;

				//Update Indicators
				for (int PosIndex = 0; PosIndex < posInputs.Length; PosIndex++)
				{
					if (posInputs[PosIndex].PickPositionValid)
					{
						posInputs[PosIndex].UpdateNumTextBoxArray();
					}
				}
			}
		}

        /// <summary>
        /// Caclulates expected angle direction
        /// </summary>
        /// <param name="Trans">translation vector for plateform</param>
        /// <param name="PosX">Vector for X-Axis</param>
        /// <param name="NormalPos">Position of normal</param>
        /// <param name="zv">Z-vector for Normal</param>
        /// <returns> Sign for angle calculation</returns>
        private int CalcAngleSign(Vector3 Trans, Vector3 PosX, Vector3 NormalPos, Vector3 zv)
		{ 
            // Builds a frame at Trans with x toward PosX, z from zv made perpendicular to x and y
            // = z × x, then returns -1 when NormalPos has a negative y in that frame and 1
            // otherwise, including y = 0. Example: Trans (0,0,0), PosX (1,0,0) and zv (0,0,1) give
            // a y axis of (0,1,0); NormalPos (0.5,-1,0) has y = -1, so the sign is -1.
            Vector3 XAxis = PosX - Trans;
            XAxis.Normalize();

            Vector3 ZAxis = zv;
            ZAxis.Normalize();
            Vector3 YAxis = ZAxis.Cross(XAxis);
            ZAxis = XAxis.Cross(YAxis);

            Matrix4 Frame = new Matrix4(Trans);
            Frame.x = new Vector4(XAxis, 0);
            Frame.y = new Vector4(YAxis, 0);
            Frame.z = new Vector4(ZAxis, 0);

            
            if (Frame.Inverse().MultiplyPoint(NormalPos).y < 0)
                return -1;
            else
                return 1;

        }

        public override void m_Nailed_Click(object sender, System.EventArgs e)
        {
            // Toggles the image index that NailedToForm reads, then lets the base class react.
            if (m_Nailed.ImageIndex == 1)
            {
                m_Nailed.ImageIndex = 0;
            }
            else
            {
                m_Nailed.ImageIndex = 1;
            }
            base.m_Nailed_Click(sender, e);
        }

        private void m_ActiveProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                // Writes the new index back into the process node's tag so the next activation
                // restores it, then updates the tooltip and loads either the process's own
                // parameters or the defaults into the boxes.
                NodeProcesses nodeProcesses = (NodeProcesses)_ProcessesNode.Tag;
                nodeProcesses.ActiveProcessIndex = m_ActiveProcess.SelectedIndex;

                Process selProcess = (Process)m_ActiveProcess.SelectedItem;
                m_ToolTip.SetToolTip(m_ActiveProcess, selProcess.ToolTipText);

                if (selProcess.ArcProcessProperties.ProcessParameters.Enabled) //If Enabled, set values for it
                {
                    pvUpdateAppDepOffsetAngle(selProcess.ArcProcessProperties.ProcessParameters);
                }
                else //Not Enabled, so use Default
                {
                    pvUpdateAppDepOffsetAngle(_DefaultProcessParameters);
                }
            }
        }

        private void m_AddApproach_CheckedChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                // The distance boxes follow the checkbox; while _ControlActivated is false,
                // pvUpdateAppDepOffsetAngle sets them itself.
                m_ApproachDist.Enabled = m_AddApproach.Checked;
            }

        }

        private void m_AddDepart_CheckedChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                // Depart boxes follow their checkbox the same way.
                m_DepartDist.Enabled = m_AddDepart.Checked;
            }
        }

        private void m_WObjData_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ControlActivated)
            {
                // Rebuilds the reference list so the Parent entry uses the newly selected work
                // object's name and frame; clearing _ControlActivated keeps
                // m_RefCoordSystem_SelectionChanged from acting on the reselected index, and it is
                // restored at the end.
                _ControlActivated = false;
                RsWorkObject workObject = SelectedWorkObject;
                if (workObject != null)
                {
                    refCoordSys.Items.Clear();
                    // Create the WorldRefCoordSys object. This represents the World coordinate
                    // system.
                    worldRefCoordSys = new WorldRefCoordSys("World");

                    // Create a UcsRefCoordSys object. This represents an Ucs coordinate system.
                    ucsRefCoordSys = new UcsRefCoordSys("UCS");

                    // Create the ParentRefCoordSys object. This represents the Parent coordinate
                    // system.
                    parentRefCoordSys = new ParentRefCoordSys
                        (workObject.Name);
                    parentRefCoordSys.Transform =
                        workObject.ObjectFrame;

                    refCoordSys.Items.Add(worldRefCoordSys);
                    refCoordSys.Items.Add(parentRefCoordSys);
                    refCoordSys.Items.Add(ucsRefCoordSys);

                    // Assign the reference to the ReferenceComboBox object.
                    m_RefCoordSystem.RefCoordSys = refCoordSys;
                    m_RefCoordSystem.SelectedIndex = _SelectedRefCoordIndex;

                    // Only the Parent entry (index 1) depends on the work object, so displayed
                    // values need refreshing only when it is selected.
                    if (_SelectedRefCoordIndex == 1)
                    {
                        //Update Indicators
                        for (int PosIndex = 0; PosIndex < posInputs.Length; PosIndex++)
                        {
                            if (posInputs[PosIndex].PickPositionValid)
                            {
                                posInputs[PosIndex].UpdateNumTextBoxArray();
                            }
                        }
                    }
                }
                _ControlActivated = true;
            }
        }

        private void m_ShowProcInfo_Click(object sender, EventArgs e)
        {
            // Shows the selected process's tooltip text in a message box titled with the
            // application and process name; a process must be selected.
            Process selProcess = (Process)m_ActiveProcess.SelectedItem;

            MessageBox.Show(selProcess.ToolTipText, InterfaceHelper.TextApplicationName + " Process: " + selProcess.Name,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion



    }
}
