using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations.Forms;
using ProcessPac.ObjectLogic;
using ProcessPac.Resources;
using ProcessPac.UI;

namespace ProcessPac
{
    partial class PathFromEdge
    {
        /// <summary>
        ///Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox listBoxEdges;
        private System.Windows.Forms.Button m_btnRemoveLast;
        private System.Windows.Forms.NumericUpDown numericMaxDist;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericMinAngle;
        private System.Windows.Forms.NumericUpDown numericMinDist;
        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.RadioButton circular;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericRadius;
        private System.Windows.Forms.RadioButton constant;
        private System.Windows.Forms.RadioButton linear;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Panel panel3;
        private Panel panel2;
        private Panel panel4;

        private System.Windows.Forms.CheckBox checkBoxInvertNormal;
        private System.Windows.Forms.Label label8;
        private NumericUpDown numericBasePlateRotation;

        private Label label10;
        private NumericUpDown numericMaxCircDist;
        private Label label11;
        private NumericUpDown numericCornerAppDist;
        private CheckBox chkBtnShowPoint;
        private TabControl m_tabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Button m_btnRemoveAll;
        private GroupBox m_grpLeadData;
        private CheckBox m_chkLeadOut;
        private CheckBox m_chkLeadIn;
        private TabPage tabPage3;
        private Button m_btnCreateInst;
        private Button button2;
        private TextBox m_txtCutName;
        private Label m_lblCutName;
        private Button m_btnShowProcessInfo;
        private ComboBox m_cmbWorkObj;
        private Label m_lblWorkObj;
        private ComboBox m_cmbTool;
        private Label m_lblTool;
        private ComboBox m_cmbActiveProcess;
        private Label m_lblProcess;
        private Label m_lblMaterialSide;
        private Label m_lblOverLap;
        private GroupBox m_grpLeadOut;
        private Label m_lblOutDist;
        private Label m_lblOutAng;
        private ComboBox m_cmbOutType;
        private Label m_lblOutType;
        private GroupBox m_grpLeadIn;
        private Label m_lblInDist;
        private Label m_lblInAng;
        private ComboBox m_cmbInType;
        private Label m_lblInType;
        private CheckBox m_chkDisplayMaterialSide;
        private ComboBox m_cmbMaterialSide;
        private GroupBox m_grpTargetSetting;
        private CheckBox m_chkModifyDepart;
        private CheckBox m_chkModifyApproach;
        private NumericTextBoxArray m_numTextArrayApproachOffset;
        private NumericTextBoxArray m_numTextArrayDepartOffset;
        private NumericTextBoxArray m_numTextArrayOffset;
        private CheckBox m_chkUseTargetSetting;
        private NumericUpDown m_numOutDist;
        private NumericUpDown m_numOutAng;
        private NumericUpDown m_numInDist;
        private NumericUpDown m_numInAng;
        private NumericUpDown m_numOverLap;
        private GroupBox m_grpAxisConfig;
        private ComboBox m_cmbAxisConfigType;
        private Label m_lblAxisConfigType;
        private RadioButton m_radFixedOrientUser;
        private RadioButton m_radFixedOrientFirstPt;
        private CheckBox m_chkUserOrientDisplay;

        private SliderEx m_sldSpinAngle;
        private SliderEx m_sldTravelAngle;
        private SliderEx m_sldWorkAngle;
        private Label m_lblToolAngle;
        private ToolTip m_ToolTip;
        private Button m_btnLoopSelect;
        private Button m_btnTangentSelect;
        private Button m_btnReverse;
        private Button m_btnEndPoint;
        private GroupBox m_grpRCS;
        private GroupBox m_grpChainingEdges;
        private CheckBox m_chkSkipGap;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathFromEdge));
            this.listBoxEdges = new System.Windows.Forms.ListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericMinAngle = new System.Windows.Forms.NumericUpDown();
            this.numericMinDist = new System.Windows.Forms.NumericUpDown();
            this.numericMaxDist = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.linear = new System.Windows.Forms.RadioButton();
            this.numericCornerAppDist = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.constant = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.circular = new System.Windows.Forms.RadioButton();
            this.numericMaxCircDist = new System.Windows.Forms.NumericUpDown();
            this.numericRadius = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.chkBtnShowPoint = new System.Windows.Forms.CheckBox();
            this.numericBasePlateRotation = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxInvertNormal = new System.Windows.Forms.CheckBox();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m_grpChainingEdges = new System.Windows.Forms.GroupBox();
            this.m_chkSkipGap = new System.Windows.Forms.CheckBox();
            this.m_btnRemoveAll = new System.Windows.Forms.Button();
            this.m_btnEndPoint = new System.Windows.Forms.Button();
            this.m_btnRemoveLast = new System.Windows.Forms.Button();
            this.m_btnLoopSelect = new System.Windows.Forms.Button();
            this.m_btnReverse = new System.Windows.Forms.Button();
            this.m_btnTangentSelect = new System.Windows.Forms.Button();
            this.m_grpRCS = new System.Windows.Forms.GroupBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_grpTargetSetting = new System.Windows.Forms.GroupBox();
            this.m_chkModifyDepart = new System.Windows.Forms.CheckBox();
            this.m_chkModifyApproach = new System.Windows.Forms.CheckBox();
            this.m_numTextArrayApproachOffset = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBoxArray();
            this.m_numTextArrayDepartOffset = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBoxArray();
            this.m_numTextArrayOffset = new ABB.Robotics.RobotStudio.Stations.Forms.NumericTextBoxArray();
            this.m_grpLeadData = new System.Windows.Forms.GroupBox();
            this.m_numOverLap = new System.Windows.Forms.NumericUpDown();
            this.m_chkDisplayMaterialSide = new System.Windows.Forms.CheckBox();
            this.m_cmbMaterialSide = new System.Windows.Forms.ComboBox();
            this.m_lblMaterialSide = new System.Windows.Forms.Label();
            this.m_lblOverLap = new System.Windows.Forms.Label();
            this.m_grpLeadOut = new System.Windows.Forms.GroupBox();
            this.m_numOutDist = new System.Windows.Forms.NumericUpDown();
            this.m_numOutAng = new System.Windows.Forms.NumericUpDown();
            this.m_lblOutDist = new System.Windows.Forms.Label();
            this.m_lblOutAng = new System.Windows.Forms.Label();
            this.m_cmbOutType = new System.Windows.Forms.ComboBox();
            this.m_lblOutType = new System.Windows.Forms.Label();
            this.m_grpLeadIn = new System.Windows.Forms.GroupBox();
            this.m_numInDist = new System.Windows.Forms.NumericUpDown();
            this.m_numInAng = new System.Windows.Forms.NumericUpDown();
            this.m_lblInDist = new System.Windows.Forms.Label();
            this.m_lblInAng = new System.Windows.Forms.Label();
            this.m_cmbInType = new System.Windows.Forms.ComboBox();
            this.m_lblInType = new System.Windows.Forms.Label();
            this.m_chkLeadOut = new System.Windows.Forms.CheckBox();
            this.m_chkLeadIn = new System.Windows.Forms.CheckBox();
            this.m_lblProcess = new System.Windows.Forms.Label();
            this.m_chkUseTargetSetting = new System.Windows.Forms.CheckBox();
            this.m_cmbActiveProcess = new System.Windows.Forms.ComboBox();
            this.m_btnShowProcessInfo = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.m_grpAxisConfig = new System.Windows.Forms.GroupBox();
            this.m_lblToolAngle = new System.Windows.Forms.Label();
            this.m_chkUserOrientDisplay = new System.Windows.Forms.CheckBox();
            this.m_radFixedOrientUser = new System.Windows.Forms.RadioButton();
            this.m_radFixedOrientFirstPt = new System.Windows.Forms.RadioButton();
            this.m_cmbAxisConfigType = new System.Windows.Forms.ComboBox();
            this.m_lblAxisConfigType = new System.Windows.Forms.Label();
            this.m_lblCutName = new System.Windows.Forms.Label();
            this.m_lblTool = new System.Windows.Forms.Label();
            this.m_btnCreateInst = new System.Windows.Forms.Button();
            this.m_txtCutName = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.m_cmbTool = new System.Windows.Forms.ComboBox();
            this.m_cmbWorkObj = new System.Windows.Forms.ComboBox();
            this.m_lblWorkObj = new System.Windows.Forms.Label();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericMinAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMinDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxDist)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericCornerAppDist)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxCircDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericBasePlateRotation)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.m_grpChainingEdges.SuspendLayout();
            this.m_grpRCS.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.m_grpTargetSetting.SuspendLayout();
            this.m_grpLeadData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numOverLap)).BeginInit();
            this.m_grpLeadOut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numOutDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numOutAng)).BeginInit();
            this.m_grpLeadIn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numInDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numInAng)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.m_grpAxisConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxEdges
            // 
            resources.ApplyResources(this.listBoxEdges, "listBoxEdges");
            this.listBoxEdges.FormattingEnabled = true;
            this.listBoxEdges.Name = "listBoxEdges";
            this.listBoxEdges.SelectedIndexChanged += new System.EventHandler(this.listBoxEdges_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // numericMinAngle
            // 
            this.numericMinAngle.DecimalPlaces = 2;
            this.numericMinAngle.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            resources.ApplyResources(this.numericMinAngle, "numericMinAngle");
            this.numericMinAngle.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericMinAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericMinAngle.Name = "numericMinAngle";
            this.numericMinAngle.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numericMinAngle.ValueChanged += new System.EventHandler(this.numericMinAngle_ValueChanged);
            // 
            // numericMinDist
            // 
            this.numericMinDist.DecimalPlaces = 1;
            this.numericMinDist.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.numericMinDist, "numericMinDist");
            this.numericMinDist.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericMinDist.Name = "numericMinDist";
            this.numericMinDist.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericMinDist.ValueChanged += new System.EventHandler(this.numericMinDist_ValueChanged);
            // 
            // numericMaxDist
            // 
            this.numericMaxDist.DecimalPlaces = 1;
            resources.ApplyResources(this.numericMaxDist, "numericMaxDist");
            this.numericMaxDist.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericMaxDist.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMaxDist.Name = "numericMaxDist";
            this.numericMaxDist.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMaxDist.ValueChanged += new System.EventHandler(this.numericMaxDist_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label11);
            this.panel4.Controls.Add(this.linear);
            this.panel4.Controls.Add(this.numericCornerAppDist);
            this.panel4.Controls.Add(this.numericMaxDist);
            this.panel4.Controls.Add(this.numericMinDist);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Controls.Add(this.label2);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // linear
            // 
            resources.ApplyResources(this.linear, "linear");
            this.linear.Checked = true;
            this.linear.Name = "linear";
            this.linear.TabStop = true;
            this.linear.UseVisualStyleBackColor = true;
            this.linear.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // numericCornerAppDist
            // 
            this.numericCornerAppDist.DecimalPlaces = 1;
            resources.ApplyResources(this.numericCornerAppDist, "numericCornerAppDist");
            this.numericCornerAppDist.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericCornerAppDist.Name = "numericCornerAppDist";
            this.numericCornerAppDist.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericCornerAppDist.ValueChanged += new System.EventHandler(this.numericCornerAppDist_ValueChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.constant);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // constant
            // 
            resources.ApplyResources(this.constant, "constant");
            this.constant.Name = "constant";
            this.constant.TabStop = true;
            this.constant.UseVisualStyleBackColor = true;
            this.constant.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.circular);
            this.panel3.Controls.Add(this.numericMaxCircDist);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.numericRadius);
            this.panel3.Controls.Add(this.numericMinAngle);
            this.panel3.Controls.Add(this.label7);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // circular
            // 
            resources.ApplyResources(this.circular, "circular");
            this.circular.Name = "circular";
            this.circular.TabStop = true;
            this.circular.UseVisualStyleBackColor = true;
            this.circular.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // numericMaxCircDist
            // 
            this.numericMaxCircDist.DecimalPlaces = 1;
            resources.ApplyResources(this.numericMaxCircDist, "numericMaxCircDist");
            this.numericMaxCircDist.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericMaxCircDist.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMaxCircDist.Name = "numericMaxCircDist";
            this.numericMaxCircDist.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMaxCircDist.ValueChanged += new System.EventHandler(this.numericMaxCircDist_ValueChanged);
            // 
            // numericRadius
            // 
            this.numericRadius.DecimalPlaces = 1;
            resources.ApplyResources(this.numericRadius, "numericRadius");
            this.numericRadius.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericRadius.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRadius.Name = "numericRadius";
            this.numericRadius.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRadius.ValueChanged += new System.EventHandler(this.numericRadius_ValueChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // chkBtnShowPoint
            // 
            resources.ApplyResources(this.chkBtnShowPoint, "chkBtnShowPoint");
            this.chkBtnShowPoint.Checked = true;
            this.chkBtnShowPoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBtnShowPoint.Name = "chkBtnShowPoint";
            this.chkBtnShowPoint.UseVisualStyleBackColor = true;
            this.chkBtnShowPoint.CheckedChanged += new System.EventHandler(this.chkBtnShowPoint_CheckedChanged);
            // 
            // numericBasePlateRotation
            // 
            this.numericBasePlateRotation.Increment = new decimal(new int[] {
            90,
            0,
            0,
            0});
            resources.ApplyResources(this.numericBasePlateRotation, "numericBasePlateRotation");
            this.numericBasePlateRotation.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numericBasePlateRotation.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.numericBasePlateRotation.Name = "numericBasePlateRotation";
            this.numericBasePlateRotation.ValueChanged += new System.EventHandler(this.numericBasePlateRotation_ValueChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // checkBoxInvertNormal
            // 
            resources.ApplyResources(this.checkBoxInvertNormal, "checkBoxInvertNormal");
            this.checkBoxInvertNormal.Name = "checkBoxInvertNormal";
            this.checkBoxInvertNormal.UseVisualStyleBackColor = true;
            this.checkBoxInvertNormal.CheckedChanged += new System.EventHandler(this.checkBoxInvertNormal_CheckedChanged);
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Controls.Add(this.tabPage1);
            this.m_tabControl.Controls.Add(this.tabPage2);
            this.m_tabControl.Controls.Add(this.tabPage3);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m_grpChainingEdges);
            this.tabPage1.Controls.Add(this.m_grpRCS);
            this.tabPage1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m_grpChainingEdges
            // 
            this.m_grpChainingEdges.Controls.Add(this.m_chkSkipGap);
            this.m_grpChainingEdges.Controls.Add(this.listBoxEdges);
            this.m_grpChainingEdges.Controls.Add(this.m_btnRemoveAll);
            this.m_grpChainingEdges.Controls.Add(this.m_btnEndPoint);
            this.m_grpChainingEdges.Controls.Add(this.m_btnRemoveLast);
            this.m_grpChainingEdges.Controls.Add(this.m_btnLoopSelect);
            this.m_grpChainingEdges.Controls.Add(this.m_btnReverse);
            this.m_grpChainingEdges.Controls.Add(this.m_btnTangentSelect);
            resources.ApplyResources(this.m_grpChainingEdges, "m_grpChainingEdges");
            this.m_grpChainingEdges.Name = "m_grpChainingEdges";
            this.m_grpChainingEdges.TabStop = false;
            // 
            // m_chkSkipGap
            // 
            resources.ApplyResources(this.m_chkSkipGap, "m_chkSkipGap");
            this.m_chkSkipGap.Name = "m_chkSkipGap";
            this.m_chkSkipGap.UseVisualStyleBackColor = true;
            // 
            // m_btnRemoveAll
            // 
            this.m_btnRemoveAll.Image = global::ProcessPac.Properties.Resources.Remove;
            resources.ApplyResources(this.m_btnRemoveAll, "m_btnRemoveAll");
            this.m_btnRemoveAll.Name = "m_btnRemoveAll";
            this.m_btnRemoveAll.UseVisualStyleBackColor = true;
            this.m_btnRemoveAll.Click += new System.EventHandler(this.m_btnRemoveAll_Click);
            // 
            // m_btnEndPoint
            // 
            resources.ApplyResources(this.m_btnEndPoint, "m_btnEndPoint");
            this.m_btnEndPoint.Name = "m_btnEndPoint";
            this.m_btnEndPoint.UseVisualStyleBackColor = true;
            this.m_btnEndPoint.Click += new System.EventHandler(this.m_btnEndPoint_Click);
            // 
            // m_btnRemoveLast
            // 
            this.m_btnRemoveLast.Image = global::ProcessPac.Properties.Resources.RemoveLast;
            resources.ApplyResources(this.m_btnRemoveLast, "m_btnRemoveLast");
            this.m_btnRemoveLast.Name = "m_btnRemoveLast";
            this.m_btnRemoveLast.UseVisualStyleBackColor = true;
            this.m_btnRemoveLast.Click += new System.EventHandler(this.m_btnRemoveLast_Click);
            // 
            // m_btnLoopSelect
            // 
            this.m_btnLoopSelect.Image = global::ProcessPac.Properties.Resources.Loop;
            resources.ApplyResources(this.m_btnLoopSelect, "m_btnLoopSelect");
            this.m_btnLoopSelect.Name = "m_btnLoopSelect";
            this.m_btnLoopSelect.UseVisualStyleBackColor = true;
            this.m_btnLoopSelect.Click += new System.EventHandler(this.m_btnLoopSelect_Click);
            // 
            // m_btnReverse
            // 
            this.m_btnReverse.Image = global::ProcessPac.Properties.Resources.ChangeDirection;
            resources.ApplyResources(this.m_btnReverse, "m_btnReverse");
            this.m_btnReverse.Name = "m_btnReverse";
            this.m_btnReverse.UseVisualStyleBackColor = true;
            this.m_btnReverse.Click += new System.EventHandler(this.m_btnReverse_Click);
            // 
            // m_btnTangentSelect
            // 
            this.m_btnTangentSelect.Image = global::ProcessPac.Properties.Resources.Tangent;
            resources.ApplyResources(this.m_btnTangentSelect, "m_btnTangentSelect");
            this.m_btnTangentSelect.Name = "m_btnTangentSelect";
            this.m_btnTangentSelect.UseVisualStyleBackColor = true;
            this.m_btnTangentSelect.Click += new System.EventHandler(this.m_btnTangentSelect_Click);
            // 
            // m_grpRCS
            // 
            this.m_grpRCS.Controls.Add(this.chkBtnShowPoint);
            this.m_grpRCS.Controls.Add(this.checkBoxInvertNormal);
            this.m_grpRCS.Controls.Add(this.numericBasePlateRotation);
            this.m_grpRCS.Controls.Add(this.label8);
            resources.ApplyResources(this.m_grpRCS, "m_grpRCS");
            this.m_grpRCS.Name = "m_grpRCS";
            this.m_grpRCS.TabStop = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m_grpTargetSetting);
            this.tabPage2.Controls.Add(this.m_grpLeadData);
            this.tabPage2.Controls.Add(this.m_lblProcess);
            this.tabPage2.Controls.Add(this.m_chkUseTargetSetting);
            this.tabPage2.Controls.Add(this.m_cmbActiveProcess);
            this.tabPage2.Controls.Add(this.m_btnShowProcessInfo);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_grpTargetSetting
            // 
            this.m_grpTargetSetting.Controls.Add(this.m_chkModifyDepart);
            this.m_grpTargetSetting.Controls.Add(this.m_chkModifyApproach);
            this.m_grpTargetSetting.Controls.Add(this.m_numTextArrayApproachOffset);
            this.m_grpTargetSetting.Controls.Add(this.m_numTextArrayDepartOffset);
            this.m_grpTargetSetting.Controls.Add(this.m_numTextArrayOffset);
            resources.ApplyResources(this.m_grpTargetSetting, "m_grpTargetSetting");
            this.m_grpTargetSetting.Name = "m_grpTargetSetting";
            this.m_grpTargetSetting.TabStop = false;
            // 
            // m_chkModifyDepart
            // 
            resources.ApplyResources(this.m_chkModifyDepart, "m_chkModifyDepart");
            this.m_chkModifyDepart.Name = "m_chkModifyDepart";
            this.m_chkModifyDepart.UseVisualStyleBackColor = true;
            this.m_chkModifyDepart.CheckedChanged += new System.EventHandler(this.m_chkModifyDepart_CheckedChanged);
            // 
            // m_chkModifyApproach
            // 
            resources.ApplyResources(this.m_chkModifyApproach, "m_chkModifyApproach");
            this.m_chkModifyApproach.Name = "m_chkModifyApproach";
            this.m_chkModifyApproach.UseVisualStyleBackColor = true;
            this.m_chkModifyApproach.CheckedChanged += new System.EventHandler(this.m_chkModifyApproach_CheckedChanged);
            // 
            // m_numTextArrayApproachOffset
            // 
            this.m_numTextArrayApproachOffset.ErrorProviderControl = null;
            resources.ApplyResources(this.m_numTextArrayApproachOffset, "m_numTextArrayApproachOffset");
            this.m_numTextArrayApproachOffset.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.None;
            this.m_numTextArrayApproachOffset.Name = "m_numTextArrayApproachOffset";
            this.m_numTextArrayApproachOffset.NumTextBoxes = 3;
            this.m_numTextArrayApproachOffset.ReadOnly = false;
            this.m_numTextArrayApproachOffset.ShowLabel = true;
            this.m_numTextArrayApproachOffset.VerticalLayout = false;
            // 
            // m_numTextArrayDepartOffset
            // 
            this.m_numTextArrayDepartOffset.ErrorProviderControl = null;
            resources.ApplyResources(this.m_numTextArrayDepartOffset, "m_numTextArrayDepartOffset");
            this.m_numTextArrayDepartOffset.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.None;
            this.m_numTextArrayDepartOffset.Name = "m_numTextArrayDepartOffset";
            this.m_numTextArrayDepartOffset.NumTextBoxes = 3;
            this.m_numTextArrayDepartOffset.ReadOnly = false;
            this.m_numTextArrayDepartOffset.ShowLabel = true;
            this.m_numTextArrayDepartOffset.VerticalLayout = false;
            // 
            // m_numTextArrayOffset
            // 
            this.m_numTextArrayOffset.ErrorProviderControl = null;
            resources.ApplyResources(this.m_numTextArrayOffset, "m_numTextArrayOffset");
            this.m_numTextArrayOffset.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.None;
            this.m_numTextArrayOffset.Name = "m_numTextArrayOffset";
            this.m_numTextArrayOffset.NumTextBoxes = 3;
            this.m_numTextArrayOffset.ReadOnly = false;
            this.m_numTextArrayOffset.ShowLabel = true;
            this.m_numTextArrayOffset.VerticalLayout = false;
            // 
            // m_grpLeadData
            // 
            this.m_grpLeadData.Controls.Add(this.m_numOverLap);
            this.m_grpLeadData.Controls.Add(this.m_chkDisplayMaterialSide);
            this.m_grpLeadData.Controls.Add(this.m_cmbMaterialSide);
            this.m_grpLeadData.Controls.Add(this.m_lblMaterialSide);
            this.m_grpLeadData.Controls.Add(this.m_lblOverLap);
            this.m_grpLeadData.Controls.Add(this.m_grpLeadOut);
            this.m_grpLeadData.Controls.Add(this.m_grpLeadIn);
            this.m_grpLeadData.Controls.Add(this.m_chkLeadOut);
            this.m_grpLeadData.Controls.Add(this.m_chkLeadIn);
            resources.ApplyResources(this.m_grpLeadData, "m_grpLeadData");
            this.m_grpLeadData.Name = "m_grpLeadData";
            this.m_grpLeadData.TabStop = false;
            // 
            // m_numOverLap
            // 
            this.m_numOverLap.DecimalPlaces = 1;
            resources.ApplyResources(this.m_numOverLap, "m_numOverLap");
            this.m_numOverLap.Name = "m_numOverLap";
            // 
            // m_chkDisplayMaterialSide
            // 
            resources.ApplyResources(this.m_chkDisplayMaterialSide, "m_chkDisplayMaterialSide");
            this.m_chkDisplayMaterialSide.Name = "m_chkDisplayMaterialSide";
            this.m_chkDisplayMaterialSide.UseVisualStyleBackColor = true;
            this.m_chkDisplayMaterialSide.CheckedChanged += new System.EventHandler(this.m_chkDisplayMaterialSide_CheckedChanged);
            // 
            // m_cmbMaterialSide
            // 
            this.m_cmbMaterialSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbMaterialSide.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbMaterialSide, "m_cmbMaterialSide");
            this.m_cmbMaterialSide.Name = "m_cmbMaterialSide";
            this.m_cmbMaterialSide.SelectedIndexChanged += new System.EventHandler(this.m_cmbMaterialSide_SelectedIndexChanged);
            // 
            // m_lblMaterialSide
            // 
            resources.ApplyResources(this.m_lblMaterialSide, "m_lblMaterialSide");
            this.m_lblMaterialSide.Name = "m_lblMaterialSide";
            // 
            // m_lblOverLap
            // 
            resources.ApplyResources(this.m_lblOverLap, "m_lblOverLap");
            this.m_lblOverLap.Name = "m_lblOverLap";
            // 
            // m_grpLeadOut
            // 
            this.m_grpLeadOut.Controls.Add(this.m_numOutDist);
            this.m_grpLeadOut.Controls.Add(this.m_numOutAng);
            this.m_grpLeadOut.Controls.Add(this.m_lblOutDist);
            this.m_grpLeadOut.Controls.Add(this.m_lblOutAng);
            this.m_grpLeadOut.Controls.Add(this.m_cmbOutType);
            this.m_grpLeadOut.Controls.Add(this.m_lblOutType);
            resources.ApplyResources(this.m_grpLeadOut, "m_grpLeadOut");
            this.m_grpLeadOut.Name = "m_grpLeadOut";
            this.m_grpLeadOut.TabStop = false;
            // 
            // m_numOutDist
            // 
            this.m_numOutDist.DecimalPlaces = 1;
            resources.ApplyResources(this.m_numOutDist, "m_numOutDist");
            this.m_numOutDist.Name = "m_numOutDist";
            // 
            // m_numOutAng
            // 
            this.m_numOutAng.DecimalPlaces = 1;
            resources.ApplyResources(this.m_numOutAng, "m_numOutAng");
            this.m_numOutAng.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.m_numOutAng.Name = "m_numOutAng";
            // 
            // m_lblOutDist
            // 
            resources.ApplyResources(this.m_lblOutDist, "m_lblOutDist");
            this.m_lblOutDist.Name = "m_lblOutDist";
            // 
            // m_lblOutAng
            // 
            resources.ApplyResources(this.m_lblOutAng, "m_lblOutAng");
            this.m_lblOutAng.Name = "m_lblOutAng";
            // 
            // m_cmbOutType
            // 
            this.m_cmbOutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbOutType.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbOutType, "m_cmbOutType");
            this.m_cmbOutType.Name = "m_cmbOutType";
            this.m_cmbOutType.SelectedIndexChanged += new System.EventHandler(this.m_cmbOutType_SelectedIndexChanged);
            // 
            // m_lblOutType
            // 
            resources.ApplyResources(this.m_lblOutType, "m_lblOutType");
            this.m_lblOutType.Name = "m_lblOutType";
            // 
            // m_grpLeadIn
            // 
            this.m_grpLeadIn.Controls.Add(this.m_numInDist);
            this.m_grpLeadIn.Controls.Add(this.m_numInAng);
            this.m_grpLeadIn.Controls.Add(this.m_lblInDist);
            this.m_grpLeadIn.Controls.Add(this.m_lblInAng);
            this.m_grpLeadIn.Controls.Add(this.m_cmbInType);
            this.m_grpLeadIn.Controls.Add(this.m_lblInType);
            resources.ApplyResources(this.m_grpLeadIn, "m_grpLeadIn");
            this.m_grpLeadIn.Name = "m_grpLeadIn";
            this.m_grpLeadIn.TabStop = false;
            // 
            // m_numInDist
            // 
            this.m_numInDist.DecimalPlaces = 1;
            resources.ApplyResources(this.m_numInDist, "m_numInDist");
            this.m_numInDist.Name = "m_numInDist";
            // 
            // m_numInAng
            // 
            this.m_numInAng.DecimalPlaces = 1;
            resources.ApplyResources(this.m_numInAng, "m_numInAng");
            this.m_numInAng.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.m_numInAng.Name = "m_numInAng";
            // 
            // m_lblInDist
            // 
            resources.ApplyResources(this.m_lblInDist, "m_lblInDist");
            this.m_lblInDist.Name = "m_lblInDist";
            // 
            // m_lblInAng
            // 
            resources.ApplyResources(this.m_lblInAng, "m_lblInAng");
            this.m_lblInAng.Name = "m_lblInAng";
            // 
            // m_cmbInType
            // 
            this.m_cmbInType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbInType.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbInType, "m_cmbInType");
            this.m_cmbInType.Name = "m_cmbInType";
            this.m_cmbInType.SelectedIndexChanged += new System.EventHandler(this.m_cmbInType_SelectedIndexChanged);
            // 
            // m_lblInType
            // 
            resources.ApplyResources(this.m_lblInType, "m_lblInType");
            this.m_lblInType.Name = "m_lblInType";
            // 
            // m_chkLeadOut
            // 
            resources.ApplyResources(this.m_chkLeadOut, "m_chkLeadOut");
            this.m_chkLeadOut.Name = "m_chkLeadOut";
            this.m_chkLeadOut.UseVisualStyleBackColor = true;
            this.m_chkLeadOut.CheckedChanged += new System.EventHandler(this.m_chkLeadOut_CheckedChanged);
            // 
            // m_chkLeadIn
            // 
            resources.ApplyResources(this.m_chkLeadIn, "m_chkLeadIn");
            this.m_chkLeadIn.Name = "m_chkLeadIn";
            this.m_chkLeadIn.UseVisualStyleBackColor = true;
            this.m_chkLeadIn.CheckedChanged += new System.EventHandler(this.m_chkLeadIn_CheckedChanged);
            // 
            // m_lblProcess
            // 
            resources.ApplyResources(this.m_lblProcess, "m_lblProcess");
            this.m_lblProcess.Name = "m_lblProcess";
            // 
            // m_chkUseTargetSetting
            // 
            resources.ApplyResources(this.m_chkUseTargetSetting, "m_chkUseTargetSetting");
            this.m_chkUseTargetSetting.Name = "m_chkUseTargetSetting";
            this.m_chkUseTargetSetting.UseVisualStyleBackColor = true;
            this.m_chkUseTargetSetting.CheckedChanged += new System.EventHandler(this.m_chkUseTargetSetting_CheckedChanged);
            // 
            // m_cmbActiveProcess
            // 
            this.m_cmbActiveProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbActiveProcess.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbActiveProcess, "m_cmbActiveProcess");
            this.m_cmbActiveProcess.Name = "m_cmbActiveProcess";
            this.m_cmbActiveProcess.SelectedIndexChanged += new System.EventHandler(this.m_cmbActiveProcess_SelectedIndexChanged);
            // 
            // m_btnShowProcessInfo
            // 
            resources.ApplyResources(this.m_btnShowProcessInfo, "m_btnShowProcessInfo");
            this.m_btnShowProcessInfo.Name = "m_btnShowProcessInfo";
            this.m_btnShowProcessInfo.UseVisualStyleBackColor = true;
            this.m_btnShowProcessInfo.Click += new System.EventHandler(this.m_btnShowProcessInfo_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.m_grpAxisConfig);
            this.tabPage3.Controls.Add(this.m_lblCutName);
            this.tabPage3.Controls.Add(this.m_lblTool);
            this.tabPage3.Controls.Add(this.m_btnCreateInst);
            this.tabPage3.Controls.Add(this.m_txtCutName);
            this.tabPage3.Controls.Add(this.button2);
            this.tabPage3.Controls.Add(this.m_cmbTool);
            this.tabPage3.Controls.Add(this.m_cmbWorkObj);
            this.tabPage3.Controls.Add(this.m_lblWorkObj);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // m_grpAxisConfig
            // 
            this.m_grpAxisConfig.Controls.Add(this.m_lblToolAngle);
            this.m_grpAxisConfig.Controls.Add(this.m_chkUserOrientDisplay);
            this.m_grpAxisConfig.Controls.Add(this.m_radFixedOrientUser);
            this.m_grpAxisConfig.Controls.Add(this.m_radFixedOrientFirstPt);
            this.m_grpAxisConfig.Controls.Add(this.m_cmbAxisConfigType);
            this.m_grpAxisConfig.Controls.Add(this.m_lblAxisConfigType);
            resources.ApplyResources(this.m_grpAxisConfig, "m_grpAxisConfig");
            this.m_grpAxisConfig.Name = "m_grpAxisConfig";
            this.m_grpAxisConfig.TabStop = false;
            // 
            // m_lblToolAngle
            // 
            resources.ApplyResources(this.m_lblToolAngle, "m_lblToolAngle");
            this.m_lblToolAngle.Name = "m_lblToolAngle";
            // 
            // m_chkUserOrientDisplay
            // 
            resources.ApplyResources(this.m_chkUserOrientDisplay, "m_chkUserOrientDisplay");
            this.m_chkUserOrientDisplay.Checked = true;
            this.m_chkUserOrientDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkUserOrientDisplay.Name = "m_chkUserOrientDisplay";
            this.m_chkUserOrientDisplay.UseVisualStyleBackColor = true;
            this.m_chkUserOrientDisplay.CheckedChanged += new System.EventHandler(this.m_chkUserOrientDisplay_CheckedChanged);
            // 
            // m_radFixedOrientUser
            // 
            resources.ApplyResources(this.m_radFixedOrientUser, "m_radFixedOrientUser");
            this.m_radFixedOrientUser.Name = "m_radFixedOrientUser";
            this.m_radFixedOrientUser.TabStop = true;
            this.m_radFixedOrientUser.UseVisualStyleBackColor = true;
            this.m_radFixedOrientUser.CheckedChanged += new System.EventHandler(this.radFixedOrient_CheckedChanged);
            // 
            // m_radFixedOrientFirstPt
            // 
            resources.ApplyResources(this.m_radFixedOrientFirstPt, "m_radFixedOrientFirstPt");
            this.m_radFixedOrientFirstPt.Name = "m_radFixedOrientFirstPt";
            this.m_radFixedOrientFirstPt.TabStop = true;
            this.m_radFixedOrientFirstPt.UseVisualStyleBackColor = true;
            this.m_radFixedOrientFirstPt.CheckedChanged += new System.EventHandler(this.radFixedOrient_CheckedChanged);
            // 
            // m_cmbAxisConfigType
            // 
            this.m_cmbAxisConfigType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbAxisConfigType.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbAxisConfigType, "m_cmbAxisConfigType");
            this.m_cmbAxisConfigType.Name = "m_cmbAxisConfigType";
            this.m_cmbAxisConfigType.SelectedIndexChanged += new System.EventHandler(this.m_cmbAxisConfigType_SelectedIndexChanged);
            // 
            // m_lblAxisConfigType
            // 
            resources.ApplyResources(this.m_lblAxisConfigType, "m_lblAxisConfigType");
            this.m_lblAxisConfigType.Name = "m_lblAxisConfigType";
            // 
            // m_lblCutName
            // 
            resources.ApplyResources(this.m_lblCutName, "m_lblCutName");
            this.m_lblCutName.Name = "m_lblCutName";
            // 
            // m_lblTool
            // 
            resources.ApplyResources(this.m_lblTool, "m_lblTool");
            this.m_lblTool.Name = "m_lblTool";
            // 
            // m_btnCreateInst
            // 
            resources.ApplyResources(this.m_btnCreateInst, "m_btnCreateInst");
            this.m_btnCreateInst.Name = "m_btnCreateInst";
            this.m_btnCreateInst.UseVisualStyleBackColor = true;
            this.m_btnCreateInst.Click += new System.EventHandler(this.m_btnCreateInst_Click);
            // 
            // m_txtCutName
            // 
            resources.ApplyResources(this.m_txtCutName, "m_txtCutName");
            this.m_txtCutName.Name = "m_txtCutName";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // m_cmbTool
            // 
            this.m_cmbTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTool.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbTool, "m_cmbTool");
            this.m_cmbTool.Name = "m_cmbTool";
            // 
            // m_cmbWorkObj
            // 
            this.m_cmbWorkObj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbWorkObj.FormattingEnabled = true;
            resources.ApplyResources(this.m_cmbWorkObj, "m_cmbWorkObj");
            this.m_cmbWorkObj.Name = "m_cmbWorkObj";
            // 
            // m_lblWorkObj
            // 
            resources.ApplyResources(this.m_lblWorkObj, "m_lblWorkObj");
            this.m_lblWorkObj.Name = "m_lblWorkObj";
            // 
            // PathFromEdge
            // 
            this.AppendSelectionNameToCaption = false;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.MinimumSize = new System.Drawing.Size(149, 300);
            this.Name = "PathFromEdge";
            this.ShowApplyButton = true;
            this.ShowClearButton = true;
            this.ShowCloseButton = true;
            this.Apply += new System.EventHandler(this.PathFromEdge_Apply);
            this.Clear += new System.EventHandler(this.PathFromEdge_Clear);
            this.Activate += new System.EventHandler(this.PathFromEdge_Activate);
            this.Deactivate += new System.EventHandler(this.PathFromEdge_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.numericMinAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMinDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxDist)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericCornerAppDist)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxCircDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericBasePlateRotation)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.m_grpChainingEdges.ResumeLayout(false);
            this.m_grpChainingEdges.PerformLayout();
            this.m_grpRCS.ResumeLayout(false);
            this.m_grpRCS.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.m_grpTargetSetting.ResumeLayout(false);
            this.m_grpTargetSetting.PerformLayout();
            this.m_grpLeadData.ResumeLayout(false);
            this.m_grpLeadData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numOverLap)).EndInit();
            this.m_grpLeadOut.ResumeLayout(false);
            this.m_grpLeadOut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numOutDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numOutAng)).EndInit();
            this.m_grpLeadIn.ResumeLayout(false);
            this.m_grpLeadIn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numInDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numInAng)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.m_grpAxisConfig.ResumeLayout(false);
            this.m_grpAxisConfig.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
