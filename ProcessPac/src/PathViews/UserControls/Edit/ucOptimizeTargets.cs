/*
 * Declares the control's child widgets and builds them in InitializeComponent, which the
 * constructor in the other partial calls before BuildControl. BuildControl then overwrites
 * captions, moves the option groups onto one spot and sets the numeric defaults. The ToolTip is
 * the one component held in the components container, which ties its lifetime to Dispose.
 */
namespace ProcessPac.PathViews.UserControls.Edit
{
	partial class ucOptimizeTargets
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button m_Apply;
		private System.Windows.Forms.Button m_Cancel;
		private System.Windows.Forms.CheckBox m_cbJointAngle_Axis5_Sign;
		private System.Windows.Forms.CheckBox m_cbJointAngle_Axis5_Min;
		private System.Windows.Forms.CheckBox m_cbAxis2_SetZero;
		/// <summary>
		/// Holds the nine operation radio buttons; sharing this parent lets WinForms keep only one
		/// checked, starting with spin X to base.
		/// </summary>
		private System.Windows.Forms.GroupBox m_grOptimizeOperation;
		private System.Windows.Forms.RadioButton m_rbSpinXToRobotBase;
		private System.Windows.Forms.RadioButton m_rbMinimizeAxesMove;
		private System.Windows.Forms.RadioButton m_rbInterpolateTargets;
		private System.Windows.Forms.RadioButton m_rbSetXtoSelected;
		/// <summary>
		/// BuildControl stacks this and the other option groups at one location, and
		/// SetControlVisibility shows at most one of them.
		/// </summary>
		private System.Windows.Forms.GroupBox m_grMinimizeAxesMove;
		private System.Windows.Forms.GroupBox m_grInterpolateTargets;
		/// <summary>
		/// The frame choices share m_grInterpolateTargets; the default Object choice makes every
		/// interpolation getter return false.
		/// </summary>
		private System.Windows.Forms.RadioButton m_InterpolateInRCS_ZFixed;
		private System.Windows.Forms.RadioButton m_InterpolateInObject_ZFixed;
		private System.Windows.Forms.RadioButton m_InterpolateInWorld_ZFixed;
		private System.Windows.Forms.RadioButton m_InterpolateInRCS_AllAngles;
		private System.Windows.Forms.GroupBox m_grPivotToolX;
		/// <summary>
		/// Holds degrees from 0 to 90, default 25; PivotAngleMax turns 25 into about 0.436 radians.
		/// </summary>
		private ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_pivotAngleMax;
		private ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox m_pivotAngleMin;
		private System.Windows.Forms.CheckBox m_pivotAlignToolX;
		private System.Windows.Forms.RadioButton m_rbPivotToolX;
		private System.Windows.Forms.RadioButton m_rbSetOriToSelected;
		private System.Windows.Forms.RadioButton m_rbInterpolateExtAxes;
		private System.Windows.Forms.RadioButton m_rbInterpolateRobotWrist;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.GroupBox m_grShowOptimizeInfo;
		private System.Windows.Forms.ToolTip m_ToolTip;
		private System.Windows.Forms.SplitContainer splitContainer3;
		private System.Windows.Forms.Label lbAxesWeights;
		private System.Windows.Forms.Label _lbZAxisAngle;
		/// <summary>
		/// Holds degrees from 0.1 to 45; it is enabled only while m_cbJointAngle_Axis5_Min is
		/// checked.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_JointAngle_Axis5_Min;
		private System.Windows.Forms.Label _lbJointAngle_Axis5_Min;
        private System.Windows.Forms.Label _lbNumberOfTests;
        private System.Windows.Forms.NumericUpDown m_NumberOfTests;
		private System.Windows.Forms.Label _lbTestAngleStep;
		/// <summary>
		/// Holds degrees from 0 to 360; TestAngleStep turns the value 1 set by BuildControl into
		/// about 0.01745 radians.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_TestAngleStep;
		private System.Windows.Forms.Label _lbWeightAx_4;
		/// <summary>
		/// Each axis weight ranges from 0 to 1 with one decimal; the split containers lay them out
		/// as columns for axes 1/4, 2/5 and 3/6.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_WeightAx_4;
		private System.Windows.Forms.Label _lbWeightAx_5;
		private System.Windows.Forms.NumericUpDown m_WeightAx_5;
		private System.Windows.Forms.Label _lbWeightAx_6;
		private System.Windows.Forms.NumericUpDown m_WeightAx_6;
		private System.Windows.Forms.Label _lbWeightAx_1;
		private System.Windows.Forms.NumericUpDown m_WeightAx_1;
		private System.Windows.Forms.Label _lbWeightAx_2;
		private System.Windows.Forms.NumericUpDown m_WeightAx_2;
		private System.Windows.Forms.Label _lbWeightAx_3;
		private System.Windows.Forms.NumericUpDown m_WeightAx_3;
		private System.Windows.Forms.RadioButton m_rbInterpolateTargetOffset;
		private System.Windows.Forms.RadioButton m_InterpolateInWorld_SpinRcsY;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The managed components are freed only on an explicit dispose, not during
			// finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_Apply = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_cbJointAngle_Axis5_Sign = new System.Windows.Forms.CheckBox();
            this.m_cbJointAngle_Axis5_Min = new System.Windows.Forms.CheckBox();
            this.m_cbAxis2_SetZero = new System.Windows.Forms.CheckBox();
            this.m_grOptimizeOperation = new System.Windows.Forms.GroupBox();
            this.m_rbInterpolateTargetOffset = new System.Windows.Forms.RadioButton();
            this.m_rbInterpolateRobotWrist = new System.Windows.Forms.RadioButton();
            this.m_rbInterpolateExtAxes = new System.Windows.Forms.RadioButton();
            this.m_rbSetOriToSelected = new System.Windows.Forms.RadioButton();
            this.m_rbPivotToolX = new System.Windows.Forms.RadioButton();
            this.m_rbMinimizeAxesMove = new System.Windows.Forms.RadioButton();
            this.m_rbInterpolateTargets = new System.Windows.Forms.RadioButton();
            this.m_rbSetXtoSelected = new System.Windows.Forms.RadioButton();
            this.m_rbSpinXToRobotBase = new System.Windows.Forms.RadioButton();
            this.m_grMinimizeAxesMove = new System.Windows.Forms.GroupBox();
            this.lbAxesWeights = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._lbWeightAx_1 = new System.Windows.Forms.Label();
            this.m_WeightAx_1 = new System.Windows.Forms.NumericUpDown();
            this._lbWeightAx_4 = new System.Windows.Forms.Label();
            this.m_WeightAx_4 = new System.Windows.Forms.NumericUpDown();
            this._lbTestAngleStep = new System.Windows.Forms.Label();
            this.m_TestAngleStep = new System.Windows.Forms.NumericUpDown();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._lbWeightAx_2 = new System.Windows.Forms.Label();
            this.m_WeightAx_2 = new System.Windows.Forms.NumericUpDown();
            this._lbWeightAx_5 = new System.Windows.Forms.Label();
            this.m_WeightAx_5 = new System.Windows.Forms.NumericUpDown();
            this._lbNumberOfTests = new System.Windows.Forms.Label();
            this.m_NumberOfTests = new System.Windows.Forms.NumericUpDown();
            this._lbWeightAx_3 = new System.Windows.Forms.Label();
            this.m_WeightAx_3 = new System.Windows.Forms.NumericUpDown();
            this._lbWeightAx_6 = new System.Windows.Forms.Label();
            this.m_WeightAx_6 = new System.Windows.Forms.NumericUpDown();
            this._lbJointAngle_Axis5_Min = new System.Windows.Forms.Label();
            this.m_JointAngle_Axis5_Min = new System.Windows.Forms.NumericUpDown();
            this.m_grInterpolateTargets = new System.Windows.Forms.GroupBox();
            this.m_InterpolateInRCS_AllAngles = new System.Windows.Forms.RadioButton();
            this.m_InterpolateInRCS_ZFixed = new System.Windows.Forms.RadioButton();
            this.m_InterpolateInObject_ZFixed = new System.Windows.Forms.RadioButton();
            this.m_InterpolateInWorld_ZFixed = new System.Windows.Forms.RadioButton();
            this.m_grPivotToolX = new System.Windows.Forms.GroupBox();
            this._lbZAxisAngle = new System.Windows.Forms.Label();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.m_pivotAngleMin = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_pivotAngleMax = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBox();
            this.m_pivotAlignToolX = new System.Windows.Forms.CheckBox();
            this.m_grShowOptimizeInfo = new System.Windows.Forms.GroupBox();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_InterpolateInWorld_SpinRcsY = new System.Windows.Forms.RadioButton();
            this.m_grOptimizeOperation.SuspendLayout();
            this.m_grMinimizeAxesMove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TestAngleStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumberOfTests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_JointAngle_Axis5_Min)).BeginInit();
            this.m_grInterpolateTargets.SuspendLayout();
            this.m_grPivotToolX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Apply
            // 
            this.m_Apply.Location = new System.Drawing.Point(149, 763);
            this.m_Apply.Name = "m_Apply";
            this.m_Apply.Size = new System.Drawing.Size(82, 27);
            this.m_Apply.TabIndex = 0;
            this.m_Apply.Text = "OK";
            this.m_Apply.UseVisualStyleBackColor = true;
            this.m_Apply.Click += new System.EventHandler(this.m_Apply_Click_1);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(237, 763);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(79, 27);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_cbJointAngle_Axis5_Sign
            // 
            this.m_cbJointAngle_Axis5_Sign.AutoSize = true;
            this.m_cbJointAngle_Axis5_Sign.Location = new System.Drawing.Point(11, 200);
            this.m_cbJointAngle_Axis5_Sign.Name = "m_cbJointAngle_Axis5_Sign";
            this.m_cbJointAngle_Axis5_Sign.Size = new System.Drawing.Size(187, 17);
            this.m_cbJointAngle_Axis5_Sign.TabIndex = 2;
            this.m_cbJointAngle_Axis5_Sign.Text = "Check Sign Axis 5 for Joint Moves";
            this.m_cbJointAngle_Axis5_Sign.UseVisualStyleBackColor = true;
            // 
            // m_cbJointAngle_Axis5_Min
            // 
            this.m_cbJointAngle_Axis5_Min.AutoSize = true;
            this.m_cbJointAngle_Axis5_Min.Checked = true;
            this.m_cbJointAngle_Axis5_Min.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbJointAngle_Axis5_Min.Location = new System.Drawing.Point(11, 223);
            this.m_cbJointAngle_Axis5_Min.Name = "m_cbJointAngle_Axis5_Min";
            this.m_cbJointAngle_Axis5_Min.Size = new System.Drawing.Size(213, 17);
            this.m_cbJointAngle_Axis5_Min.TabIndex = 12;
            this.m_cbJointAngle_Axis5_Min.Text = "Check Min Axis 5 Angle for Joint Moves";
            this.m_cbJointAngle_Axis5_Min.UseVisualStyleBackColor = true;
            this.m_cbJointAngle_Axis5_Min.CheckedChanged += new System.EventHandler(this.m_CheckJointAxis5_MinAngle_CheckedChanged);
            // 
            // m_cbAxis2_SetZero
            // 
            this.m_cbAxis2_SetZero.AutoSize = true;
            this.m_cbAxis2_SetZero.Location = new System.Drawing.Point(11, 177);
            this.m_cbAxis2_SetZero.Name = "m_cbAxis2_SetZero";
            this.m_cbAxis2_SetZero.Size = new System.Drawing.Size(140, 17);
            this.m_cbAxis2_SetZero.TabIndex = 15;
            this.m_cbAxis2_SetZero.Text = "Set Axis 2 Init value to 0";
            this.m_cbAxis2_SetZero.UseVisualStyleBackColor = true;
            // 
            // m_grOptimizeOperation
            // 
            this.m_grOptimizeOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grOptimizeOperation.Controls.Add(this.m_rbInterpolateTargetOffset);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbInterpolateRobotWrist);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbInterpolateExtAxes);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbSetOriToSelected);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbPivotToolX);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbMinimizeAxesMove);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbInterpolateTargets);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbSetXtoSelected);
            this.m_grOptimizeOperation.Controls.Add(this.m_rbSpinXToRobotBase);
            this.m_grOptimizeOperation.Location = new System.Drawing.Point(3, 3);
            this.m_grOptimizeOperation.Name = "m_grOptimizeOperation";
            this.m_grOptimizeOperation.Size = new System.Drawing.Size(310, 236);
            this.m_grOptimizeOperation.TabIndex = 16;
            this.m_grOptimizeOperation.TabStop = false;
            this.m_grOptimizeOperation.Text = "Optimization Operation";
            // 
            // m_rbInterpolateTargetOffset
            // 
            this.m_rbInterpolateTargetOffset.AutoSize = true;
            this.m_rbInterpolateTargetOffset.Location = new System.Drawing.Point(11, 118);
            this.m_rbInterpolateTargetOffset.Name = "m_rbInterpolateTargetOffset";
            this.m_rbInterpolateTargetOffset.Size = new System.Drawing.Size(145, 17);
            this.m_rbInterpolateTargetOffset.TabIndex = 8;
            this.m_rbInterpolateTargetOffset.Text = "Interpolate Targets Offset";
            this.m_rbInterpolateTargetOffset.UseVisualStyleBackColor = true;
            this.m_rbInterpolateTargetOffset.CheckedChanged += new System.EventHandler(this.m_rbInterpolateTargetOffset_CheckedChanged);
            // 
            // m_rbInterpolateRobotWrist
            // 
            this.m_rbInterpolateRobotWrist.AutoSize = true;
            this.m_rbInterpolateRobotWrist.Location = new System.Drawing.Point(11, 164);
            this.m_rbInterpolateRobotWrist.Name = "m_rbInterpolateRobotWrist";
            this.m_rbInterpolateRobotWrist.Size = new System.Drawing.Size(134, 17);
            this.m_rbInterpolateRobotWrist.TabIndex = 7;
            this.m_rbInterpolateRobotWrist.Text = "Interpolate Robot Wrist";
            this.m_rbInterpolateRobotWrist.UseVisualStyleBackColor = true;
            this.m_rbInterpolateRobotWrist.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            // 
            // m_rbInterpolateExtAxes
            // 
            this.m_rbInterpolateExtAxes.AutoSize = true;
            this.m_rbInterpolateExtAxes.Location = new System.Drawing.Point(12, 141);
            this.m_rbInterpolateExtAxes.Name = "m_rbInterpolateExtAxes";
            this.m_rbInterpolateExtAxes.Size = new System.Drawing.Size(142, 17);
            this.m_rbInterpolateExtAxes.TabIndex = 6;
            this.m_rbInterpolateExtAxes.Text = "Interpolate External Axes";
            this.m_rbInterpolateExtAxes.UseVisualStyleBackColor = true;
            this.m_rbInterpolateExtAxes.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            // 
            // m_rbSetOriToSelected
            // 
            this.m_rbSetOriToSelected.AutoSize = true;
            this.m_rbSetOriToSelected.Location = new System.Drawing.Point(11, 65);
            this.m_rbSetOriToSelected.Name = "m_rbSetOriToSelected";
            this.m_rbSetOriToSelected.Size = new System.Drawing.Size(160, 17);
            this.m_rbSetOriToSelected.TabIndex = 5;
            this.m_rbSetOriToSelected.Text = "Copy Rotation from Selected";
            this.m_rbSetOriToSelected.UseVisualStyleBackColor = true;
            this.m_rbSetOriToSelected.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            // 
            // m_rbPivotToolX
            // 
            this.m_rbPivotToolX.AutoSize = true;
            this.m_rbPivotToolX.Location = new System.Drawing.Point(11, 210);
            this.m_rbPivotToolX.Name = "m_rbPivotToolX";
            this.m_rbPivotToolX.Size = new System.Drawing.Size(170, 17);
            this.m_rbPivotToolX.TabIndex = 4;
            this.m_rbPivotToolX.Text = "Pivot Target From TCP to RCS";
            this.m_rbPivotToolX.UseVisualStyleBackColor = true;
            this.m_rbPivotToolX.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            this.m_rbPivotToolX.EnabledChanged += new System.EventHandler(this.m_rbPivotToolX_EnabledChanged);
            // 
            // m_rbMinimizeAxesMove
            // 
            this.m_rbMinimizeAxesMove.AutoSize = true;
            this.m_rbMinimizeAxesMove.Location = new System.Drawing.Point(11, 187);
            this.m_rbMinimizeAxesMove.Name = "m_rbMinimizeAxesMove";
            this.m_rbMinimizeAxesMove.Size = new System.Drawing.Size(144, 17);
            this.m_rbMinimizeAxesMove.TabIndex = 3;
            this.m_rbMinimizeAxesMove.Text = "Minimize Axes Movement";
            this.m_rbMinimizeAxesMove.UseVisualStyleBackColor = true;
            this.m_rbMinimizeAxesMove.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            this.m_rbMinimizeAxesMove.EnabledChanged += new System.EventHandler(this.m_rbMinimizeAxesMove_EnabledChanged);
            // 
            // m_rbInterpolateTargets
            // 
            this.m_rbInterpolateTargets.AutoSize = true;
            this.m_rbInterpolateTargets.Location = new System.Drawing.Point(11, 95);
            this.m_rbInterpolateTargets.Name = "m_rbInterpolateTargets";
            this.m_rbInterpolateTargets.Size = new System.Drawing.Size(114, 17);
            this.m_rbInterpolateTargets.TabIndex = 2;
            this.m_rbInterpolateTargets.Text = "Interpolate Targets";
            this.m_rbInterpolateTargets.UseVisualStyleBackColor = true;
            this.m_rbInterpolateTargets.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            this.m_rbInterpolateTargets.EnabledChanged += new System.EventHandler(this.m_rbInterpolateTargets_EnabledChanged);
            // 
            // m_rbSetXtoSelected
            // 
            this.m_rbSetXtoSelected.AutoSize = true;
            this.m_rbSetXtoSelected.Location = new System.Drawing.Point(11, 42);
            this.m_rbSetXtoSelected.Name = "m_rbSetXtoSelected";
            this.m_rbSetXtoSelected.Size = new System.Drawing.Size(161, 17);
            this.m_rbSetXtoSelected.TabIndex = 1;
            this.m_rbSetXtoSelected.Text = "Copy Target X from Selected";
            this.m_rbSetXtoSelected.UseVisualStyleBackColor = true;
            this.m_rbSetXtoSelected.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            // 
            // m_rbSpinXToRobotBase
            // 
            this.m_rbSpinXToRobotBase.AutoSize = true;
            this.m_rbSpinXToRobotBase.Checked = true;
            this.m_rbSpinXToRobotBase.Location = new System.Drawing.Point(11, 19);
            this.m_rbSpinXToRobotBase.Name = "m_rbSpinXToRobotBase";
            this.m_rbSpinXToRobotBase.Size = new System.Drawing.Size(161, 17);
            this.m_rbSpinXToRobotBase.TabIndex = 0;
            this.m_rbSpinXToRobotBase.TabStop = true;
            this.m_rbSpinXToRobotBase.Text = "Spin Target X to Robot Base";
            this.m_rbSpinXToRobotBase.UseVisualStyleBackColor = true;
            this.m_rbSpinXToRobotBase.CheckedChanged += new System.EventHandler(this.m_RadioButton_CheckedChanged);
            // 
            // m_grMinimizeAxesMove
            // 
            this.m_grMinimizeAxesMove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grMinimizeAxesMove.Controls.Add(this.lbAxesWeights);
            this.m_grMinimizeAxesMove.Controls.Add(this.splitContainer1);
            this.m_grMinimizeAxesMove.Controls.Add(this.m_cbJointAngle_Axis5_Min);
            this.m_grMinimizeAxesMove.Controls.Add(this.m_cbAxis2_SetZero);
            this.m_grMinimizeAxesMove.Controls.Add(this.m_cbJointAngle_Axis5_Sign);
            this.m_grMinimizeAxesMove.Location = new System.Drawing.Point(3, 245);
            this.m_grMinimizeAxesMove.Name = "m_grMinimizeAxesMove";
            this.m_grMinimizeAxesMove.Size = new System.Drawing.Size(310, 246);
            this.m_grMinimizeAxesMove.TabIndex = 17;
            this.m_grMinimizeAxesMove.TabStop = false;
            // 
            // lbAxesWeights
            // 
            this.lbAxesWeights.AutoSize = true;
            this.lbAxesWeights.Location = new System.Drawing.Point(11, 17);
            this.lbAxesWeights.Name = "lbAxesWeights";
            this.lbAxesWeights.Size = new System.Drawing.Size(75, 13);
            this.lbAxesWeights.TabIndex = 17;
            this.lbAxesWeights.Text = "Axes Weights:";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(11, 33);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._lbWeightAx_1);
            this.splitContainer1.Panel1.Controls.Add(this.m_WeightAx_1);
            this.splitContainer1.Panel1.Controls.Add(this._lbWeightAx_4);
            this.splitContainer1.Panel1.Controls.Add(this.m_WeightAx_4);
            this.splitContainer1.Panel1.Controls.Add(this._lbTestAngleStep);
            this.splitContainer1.Panel1.Controls.Add(this.m_TestAngleStep);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(293, 138);
            this.splitContainer1.SplitterDistance = 94;
            this.splitContainer1.TabIndex = 16;
            // 
            // _lbWeightAx_1
            // 
            this._lbWeightAx_1.AutoSize = true;
            this._lbWeightAx_1.Location = new System.Drawing.Point(3, 10);
            this._lbWeightAx_1.Name = "_lbWeightAx_1";
            this._lbWeightAx_1.Size = new System.Drawing.Size(35, 13);
            this._lbWeightAx_1.TabIndex = 24;
            this._lbWeightAx_1.Text = "Axis 1";
            // 
            // m_WeightAx_1
            // 
            this.m_WeightAx_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WeightAx_1.DecimalPlaces = 1;
            this.m_WeightAx_1.Location = new System.Drawing.Point(4, 26);
            this.m_WeightAx_1.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_WeightAx_1.Name = "m_WeightAx_1";
            this.m_WeightAx_1.Size = new System.Drawing.Size(88, 20);
            this.m_WeightAx_1.TabIndex = 23;
            // 
            // _lbWeightAx_4
            // 
            this._lbWeightAx_4.AutoSize = true;
            this._lbWeightAx_4.Location = new System.Drawing.Point(3, 49);
            this._lbWeightAx_4.Name = "_lbWeightAx_4";
            this._lbWeightAx_4.Size = new System.Drawing.Size(35, 13);
            this._lbWeightAx_4.TabIndex = 22;
            this._lbWeightAx_4.Text = "Axis 4";
            // 
            // m_WeightAx_4
            // 
            this.m_WeightAx_4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WeightAx_4.DecimalPlaces = 1;
            this.m_WeightAx_4.Location = new System.Drawing.Point(4, 65);
            this.m_WeightAx_4.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_WeightAx_4.Name = "m_WeightAx_4";
            this.m_WeightAx_4.Size = new System.Drawing.Size(88, 20);
            this.m_WeightAx_4.TabIndex = 21;
            this.m_WeightAx_4.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _lbTestAngleStep
            // 
            this._lbTestAngleStep.AutoSize = true;
            this._lbTestAngleStep.Location = new System.Drawing.Point(5, 99);
            this._lbTestAngleStep.Name = "_lbTestAngleStep";
            this._lbTestAngleStep.Size = new System.Drawing.Size(74, 13);
            this._lbTestAngleStep.TabIndex = 20;
            this._lbTestAngleStep.Text = "Test Step size";
            // 
            // m_TestAngleStep
            // 
            this.m_TestAngleStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TestAngleStep.DecimalPlaces = 1;
            this.m_TestAngleStep.Location = new System.Drawing.Point(2, 115);
            this.m_TestAngleStep.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.m_TestAngleStep.Name = "m_TestAngleStep";
            this.m_TestAngleStep.Size = new System.Drawing.Size(88, 20);
            this.m_TestAngleStep.TabIndex = 19;
            this.m_TestAngleStep.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this._lbWeightAx_2);
            this.splitContainer2.Panel1.Controls.Add(this.m_WeightAx_2);
            this.splitContainer2.Panel1.Controls.Add(this._lbWeightAx_5);
            this.splitContainer2.Panel1.Controls.Add(this.m_WeightAx_5);
            this.splitContainer2.Panel1.Controls.Add(this._lbNumberOfTests);
            this.splitContainer2.Panel1.Controls.Add(this.m_NumberOfTests);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this._lbWeightAx_3);
            this.splitContainer2.Panel2.Controls.Add(this.m_WeightAx_3);
            this.splitContainer2.Panel2.Controls.Add(this._lbWeightAx_6);
            this.splitContainer2.Panel2.Controls.Add(this.m_WeightAx_6);
            this.splitContainer2.Panel2.Controls.Add(this._lbJointAngle_Axis5_Min);
            this.splitContainer2.Panel2.Controls.Add(this.m_JointAngle_Axis5_Min);
            this.splitContainer2.Size = new System.Drawing.Size(195, 138);
            this.splitContainer2.SplitterDistance = 94;
            this.splitContainer2.TabIndex = 0;
            // 
            // _lbWeightAx_2
            // 
            this._lbWeightAx_2.AutoSize = true;
            this._lbWeightAx_2.Location = new System.Drawing.Point(3, 10);
            this._lbWeightAx_2.Name = "_lbWeightAx_2";
            this._lbWeightAx_2.Size = new System.Drawing.Size(35, 13);
            this._lbWeightAx_2.TabIndex = 26;
            this._lbWeightAx_2.Text = "Axis 2";
            // 
            // m_WeightAx_2
            // 
            this.m_WeightAx_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WeightAx_2.DecimalPlaces = 1;
            this.m_WeightAx_2.Location = new System.Drawing.Point(4, 26);
            this.m_WeightAx_2.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_WeightAx_2.Name = "m_WeightAx_2";
            this.m_WeightAx_2.Size = new System.Drawing.Size(88, 20);
            this.m_WeightAx_2.TabIndex = 25;
            // 
            // _lbWeightAx_5
            // 
            this._lbWeightAx_5.AutoSize = true;
            this._lbWeightAx_5.Location = new System.Drawing.Point(2, 49);
            this._lbWeightAx_5.Name = "_lbWeightAx_5";
            this._lbWeightAx_5.Size = new System.Drawing.Size(35, 13);
            this._lbWeightAx_5.TabIndex = 24;
            this._lbWeightAx_5.Text = "Axis 5";
            // 
            // m_WeightAx_5
            // 
            this.m_WeightAx_5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WeightAx_5.DecimalPlaces = 1;
            this.m_WeightAx_5.Location = new System.Drawing.Point(3, 65);
            this.m_WeightAx_5.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_WeightAx_5.Name = "m_WeightAx_5";
            this.m_WeightAx_5.Size = new System.Drawing.Size(88, 20);
            this.m_WeightAx_5.TabIndex = 23;
            this.m_WeightAx_5.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _lbNumberOfTests
            // 
            this._lbNumberOfTests.AutoSize = true;
            this._lbNumberOfTests.Location = new System.Drawing.Point(3, 99);
            this._lbNumberOfTests.Name = "_lbNumberOfTests";
            this._lbNumberOfTests.Size = new System.Drawing.Size(88, 13);
            this._lbNumberOfTests.TabIndex = 19;
            this._lbNumberOfTests.Text = "Number of Tests:";
            // 
            // m_NumberOfTests
            // 
            this.m_NumberOfTests.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NumberOfTests.Location = new System.Drawing.Point(3, 115);
            this.m_NumberOfTests.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.m_NumberOfTests.Name = "m_NumberOfTests";
            this.m_NumberOfTests.Size = new System.Drawing.Size(88, 20);
            this.m_NumberOfTests.TabIndex = 19;
            this.m_NumberOfTests.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // _lbWeightAx_3
            // 
            this._lbWeightAx_3.AutoSize = true;
            this._lbWeightAx_3.Location = new System.Drawing.Point(3, 10);
            this._lbWeightAx_3.Name = "_lbWeightAx_3";
            this._lbWeightAx_3.Size = new System.Drawing.Size(35, 13);
            this._lbWeightAx_3.TabIndex = 28;
            this._lbWeightAx_3.Text = "Axis 3";
            // 
            // m_WeightAx_3
            // 
            this.m_WeightAx_3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WeightAx_3.DecimalPlaces = 1;
            this.m_WeightAx_3.Location = new System.Drawing.Point(4, 26);
            this.m_WeightAx_3.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_WeightAx_3.Name = "m_WeightAx_3";
            this.m_WeightAx_3.Size = new System.Drawing.Size(88, 20);
            this.m_WeightAx_3.TabIndex = 27;
            // 
            // _lbWeightAx_6
            // 
            this._lbWeightAx_6.AutoSize = true;
            this._lbWeightAx_6.Location = new System.Drawing.Point(2, 49);
            this._lbWeightAx_6.Name = "_lbWeightAx_6";
            this._lbWeightAx_6.Size = new System.Drawing.Size(35, 13);
            this._lbWeightAx_6.TabIndex = 26;
            this._lbWeightAx_6.Text = "Axis 6";
            // 
            // m_WeightAx_6
            // 
            this.m_WeightAx_6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_WeightAx_6.DecimalPlaces = 1;
            this.m_WeightAx_6.Location = new System.Drawing.Point(3, 65);
            this.m_WeightAx_6.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_WeightAx_6.Name = "m_WeightAx_6";
            this.m_WeightAx_6.Size = new System.Drawing.Size(88, 20);
            this.m_WeightAx_6.TabIndex = 25;
            this.m_WeightAx_6.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _lbJointAngle_Axis5_Min
            // 
            this._lbJointAngle_Axis5_Min.AutoSize = true;
            this._lbJointAngle_Axis5_Min.Location = new System.Drawing.Point(3, 99);
            this._lbJointAngle_Axis5_Min.Name = "_lbJointAngle_Axis5_Min";
            this._lbJointAngle_Axis5_Min.Size = new System.Drawing.Size(88, 13);
            this._lbJointAngle_Axis5_Min.TabIndex = 18;
            this._lbJointAngle_Axis5_Min.Text = "Min Angle Axis 5:";
            // 
            // m_JointAngle_Axis5_Min
            // 
            this.m_JointAngle_Axis5_Min.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_JointAngle_Axis5_Min.DecimalPlaces = 2;
            this.m_JointAngle_Axis5_Min.Location = new System.Drawing.Point(3, 115);
            this.m_JointAngle_Axis5_Min.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.m_JointAngle_Axis5_Min.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.m_JointAngle_Axis5_Min.Name = "m_JointAngle_Axis5_Min";
            this.m_JointAngle_Axis5_Min.Size = new System.Drawing.Size(88, 20);
            this.m_JointAngle_Axis5_Min.TabIndex = 18;
            this.m_JointAngle_Axis5_Min.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // m_grInterpolateTargets
            // 
            this.m_grInterpolateTargets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grInterpolateTargets.Controls.Add(this.m_InterpolateInWorld_SpinRcsY);
            this.m_grInterpolateTargets.Controls.Add(this.m_InterpolateInRCS_AllAngles);
            this.m_grInterpolateTargets.Controls.Add(this.m_InterpolateInRCS_ZFixed);
            this.m_grInterpolateTargets.Controls.Add(this.m_InterpolateInObject_ZFixed);
            this.m_grInterpolateTargets.Controls.Add(this.m_InterpolateInWorld_ZFixed);
            this.m_grInterpolateTargets.Location = new System.Drawing.Point(3, 497);
            this.m_grInterpolateTargets.Name = "m_grInterpolateTargets";
            this.m_grInterpolateTargets.Size = new System.Drawing.Size(312, 135);
            this.m_grInterpolateTargets.TabIndex = 18;
            this.m_grInterpolateTargets.TabStop = false;
            // 
            // m_InterpolateInRCS_AllAngles
            // 
            this.m_InterpolateInRCS_AllAngles.AllowDrop = true;
            this.m_InterpolateInRCS_AllAngles.AutoSize = true;
            this.m_InterpolateInRCS_AllAngles.Location = new System.Drawing.Point(11, 65);
            this.m_InterpolateInRCS_AllAngles.Name = "m_InterpolateInRCS_AllAngles";
            this.m_InterpolateInRCS_AllAngles.Size = new System.Drawing.Size(157, 17);
            this.m_InterpolateInRCS_AllAngles.TabIndex = 3;
            this.m_InterpolateInRCS_AllAngles.Text = "Interpolate in RCS (All Axes)";
            this.m_InterpolateInRCS_AllAngles.UseVisualStyleBackColor = true;
            // 
            // m_InterpolateInRCS_ZFixed
            // 
            this.m_InterpolateInRCS_ZFixed.AllowDrop = true;
            this.m_InterpolateInRCS_ZFixed.AutoSize = true;
            this.m_InterpolateInRCS_ZFixed.Location = new System.Drawing.Point(11, 88);
            this.m_InterpolateInRCS_ZFixed.Name = "m_InterpolateInRCS_ZFixed";
            this.m_InterpolateInRCS_ZFixed.Size = new System.Drawing.Size(176, 17);
            this.m_InterpolateInRCS_ZFixed.TabIndex = 2;
            this.m_InterpolateInRCS_ZFixed.Text = "Interpolate in RCS  (Z axis fixed)";
            this.m_InterpolateInRCS_ZFixed.UseVisualStyleBackColor = true;
            // 
            // m_InterpolateInObject_ZFixed
            // 
            this.m_InterpolateInObject_ZFixed.AutoSize = true;
            this.m_InterpolateInObject_ZFixed.Checked = true;
            this.m_InterpolateInObject_ZFixed.Location = new System.Drawing.Point(11, 42);
            this.m_InterpolateInObject_ZFixed.Name = "m_InterpolateInObject_ZFixed";
            this.m_InterpolateInObject_ZFixed.Size = new System.Drawing.Size(185, 17);
            this.m_InterpolateInObject_ZFixed.TabIndex = 1;
            this.m_InterpolateInObject_ZFixed.TabStop = true;
            this.m_InterpolateInObject_ZFixed.Text = "Interpolate in Object  (Z axis fixed)";
            this.m_InterpolateInObject_ZFixed.UseVisualStyleBackColor = true;
            // 
            // m_InterpolateInWorld_ZFixed
            // 
            this.m_InterpolateInWorld_ZFixed.AutoSize = true;
            this.m_InterpolateInWorld_ZFixed.Location = new System.Drawing.Point(11, 19);
            this.m_InterpolateInWorld_ZFixed.Name = "m_InterpolateInWorld_ZFixed";
            this.m_InterpolateInWorld_ZFixed.Size = new System.Drawing.Size(182, 17);
            this.m_InterpolateInWorld_ZFixed.TabIndex = 0;
            this.m_InterpolateInWorld_ZFixed.Text = "Interpolate in World  (Z axis fixed)";
            this.m_InterpolateInWorld_ZFixed.UseVisualStyleBackColor = true;
            // 
            // m_grPivotToolX
            // 
            this.m_grPivotToolX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grPivotToolX.Controls.Add(this._lbZAxisAngle);
            this.m_grPivotToolX.Controls.Add(this.splitContainer3);
            this.m_grPivotToolX.Controls.Add(this.m_pivotAlignToolX);
            this.m_grPivotToolX.Location = new System.Drawing.Point(4, 638);
            this.m_grPivotToolX.Name = "m_grPivotToolX";
            this.m_grPivotToolX.Size = new System.Drawing.Size(312, 95);
            this.m_grPivotToolX.TabIndex = 19;
            this.m_grPivotToolX.TabStop = false;
            // 
            // _lbZAxisAngle
            // 
            this._lbZAxisAngle.AutoSize = true;
            this._lbZAxisAngle.Location = new System.Drawing.Point(11, 12);
            this._lbZAxisAngle.Name = "_lbZAxisAngle";
            this._lbZAxisAngle.Size = new System.Drawing.Size(181, 13);
            this._lbZAxisAngle.TabIndex = 18;
            this._lbZAxisAngle.Text = "Angle between Target Z and RCS Z:";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer3.Location = new System.Drawing.Point(6, 28);
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.m_pivotAngleMin);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.m_pivotAngleMax);
            this.splitContainer3.Size = new System.Drawing.Size(298, 38);
            this.splitContainer3.SplitterDistance = 153;
            this.splitContainer3.TabIndex = 10;
            // 
            // m_pivotAngleMin
            // 
            this.m_pivotAngleMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pivotAngleMin.ErrorProviderControl = null;
            this.m_pivotAngleMin.ExpressionErrorString = "Bad Expression";
            this.m_pivotAngleMin.LabelText = "Min Angle (deg)";
            this.m_pivotAngleMin.Location = new System.Drawing.Point(6, 5);
            this.m_pivotAngleMin.MaxValue = 90D;
            this.m_pivotAngleMin.MaxValueErrorString = "Value exceeds maximum";
            this.m_pivotAngleMin.MinValue = 0D;
            this.m_pivotAngleMin.MinValueErrorString = "Value is below minimum";
            this.m_pivotAngleMin.Name = "m_pivotAngleMin";
            this.m_pivotAngleMin.Quantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Undefined;
            this.m_pivotAngleMin.ReadOnly = false;
            this.m_pivotAngleMin.ShowLabel = true;
            this.m_pivotAngleMin.Size = new System.Drawing.Size(144, 33);
            this.m_pivotAngleMin.StepSize = 1D;
            this.m_pivotAngleMin.TabIndex = 8;
            this.m_pivotAngleMin.Text = "numericTextBox1";
            this.m_pivotAngleMin.UserEdited = false;
            this.m_pivotAngleMin.Value = 3D;
            // 
            // m_pivotAngleMax
            // 
            this.m_pivotAngleMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pivotAngleMax.ErrorProviderControl = null;
            this.m_pivotAngleMax.ExpressionErrorString = "Bad Expression";
            this.m_pivotAngleMax.LabelText = "Max Angle (deg)";
            this.m_pivotAngleMax.Location = new System.Drawing.Point(3, 5);
            this.m_pivotAngleMax.MaxValue = 90D;
            this.m_pivotAngleMax.MaxValueErrorString = "Value exceeds maximum";
            this.m_pivotAngleMax.MinValue = 0D;
            this.m_pivotAngleMax.MinValueErrorString = "Value is below minimum";
            this.m_pivotAngleMax.Name = "m_pivotAngleMax";
            this.m_pivotAngleMax.Quantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Undefined;
            this.m_pivotAngleMax.ReadOnly = false;
            this.m_pivotAngleMax.ShowLabel = true;
            this.m_pivotAngleMax.Size = new System.Drawing.Size(132, 33);
            this.m_pivotAngleMax.StepSize = 1D;
            this.m_pivotAngleMax.TabIndex = 9;
            this.m_pivotAngleMax.Text = "numericTextBox1";
            this.m_pivotAngleMax.UserEdited = false;
            this.m_pivotAngleMax.Value = 25D;
            // 
            // m_pivotAlignToolX
            // 
            this.m_pivotAlignToolX.AutoSize = true;
            this.m_pivotAlignToolX.Location = new System.Drawing.Point(11, 72);
            this.m_pivotAlignToolX.Name = "m_pivotAlignToolX";
            this.m_pivotAlignToolX.Size = new System.Drawing.Size(83, 17);
            this.m_pivotAlignToolX.TabIndex = 7;
            this.m_pivotAlignToolX.Text = "Align Tool X";
            this.m_pivotAlignToolX.UseVisualStyleBackColor = true;
            // 
            // m_grShowOptimizeInfo
            // 
            this.m_grShowOptimizeInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grShowOptimizeInfo.Location = new System.Drawing.Point(3, 724);
            this.m_grShowOptimizeInfo.Name = "m_grShowOptimizeInfo";
            this.m_grShowOptimizeInfo.Size = new System.Drawing.Size(312, 19);
            this.m_grShowOptimizeInfo.TabIndex = 20;
            this.m_grShowOptimizeInfo.TabStop = false;
            // 
            // m_InterpolateInWorld_SpinRcsY
            // 
            this.m_InterpolateInWorld_SpinRcsY.AllowDrop = true;
            this.m_InterpolateInWorld_SpinRcsY.AutoSize = true;
            this.m_InterpolateInWorld_SpinRcsY.Location = new System.Drawing.Point(11, 112);
            this.m_InterpolateInWorld_SpinRcsY.Name = "m_InterpolateInWorld_SpinRcsY";
            this.m_InterpolateInWorld_SpinRcsY.Size = new System.Drawing.Size(186, 17);
            this.m_InterpolateInWorld_SpinRcsY.TabIndex = 4;
            this.m_InterpolateInWorld_SpinRcsY.Text = "Interpolate in Lead/Drag in World ";
            this.m_InterpolateInWorld_SpinRcsY.UseVisualStyleBackColor = true;
            // 
            // ucOptimizeTargets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grShowOptimizeInfo);
            this.Controls.Add(this.m_grPivotToolX);
            this.Controls.Add(this.m_grInterpolateTargets);
            this.Controls.Add(this.m_grMinimizeAxesMove);
            this.Controls.Add(this.m_grOptimizeOperation);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Apply);
            this.Name = "ucOptimizeTargets";
            this.Size = new System.Drawing.Size(319, 793);
            this.m_grOptimizeOperation.ResumeLayout(false);
            this.m_grOptimizeOperation.PerformLayout();
            this.m_grMinimizeAxesMove.ResumeLayout(false);
            this.m_grMinimizeAxesMove.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TestAngleStep)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NumberOfTests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WeightAx_6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_JointAngle_Axis5_Min)).EndInit();
            this.m_grInterpolateTargets.ResumeLayout(false);
            this.m_grInterpolateTargets.PerformLayout();
            this.m_grPivotToolX.ResumeLayout(false);
            this.m_grPivotToolX.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
