/*
 * Holds a modal settings form whose values a caller pushes in with the Set methods and reads back
 * with the Get methods. The solution configuration travels as three 0-or-1 flags mapped onto three
 * radio pairs. Joint angles are converted to degrees on the way in and back to radians on the way
 * out. SetPreJoint stores the previous-path angles in a field that the checkbox handler later
 * copies into the spinners, so it must run before the user toggles the box. The step-angle list is
 * hidden, yet it still round-trips any value through its fixed index table.
 */
namespace ProcessPac.Optimization
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using ProcessPac.PathViews;
    using ABB.Robotics.Math;

    /// <summary>
    /// Dialog that edits the arm configuration, the previous joint angles and the step angle.
    /// Callers pass and read joint angles in radians, and the spinners show degrees.
    /// </summary>
    public class FormOptimizationSetting : CommonFormInterface
    {
        /// <summary>
        /// Joint angles from the previous path, in radians. They are copied into the spinners
        /// whenever "use path before" becomes checked. Null leaves the spinners unchanged.
        /// </summary>
        double[] m_jointPathBefore;
        
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private GroupBox m_grpSolutionConfig;
        private RadioButton m_radWristFlip;
        private RadioButton m_radWristNoFlip;
        private RadioButton m_radElbowDown;
        private RadioButton m_radElbowUp;
        private RadioButton m_radBaseBack;
        private RadioButton m_radBaseFront;
        private Label m_lblWrist;
        private Label m_lblElbow;
        private Label m_lblBase;
        private GroupBox m_grpPreJointSetting;
        private Label m_lblStepAng;
        private ComboBox m_cmbStepAng;
        private Button m_OK;
        private Button m_Cancel;
        /// <summary>
        /// Each panel holds one radio pair, so the three pairs act as separate exclusive groups. If
        /// all six buttons shared the group box, checking one would clear the other two pairs.
        /// </summary>
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;
        /// <summary>
        /// Its CheckedChanged handler links this box to m_jointPathBefore and to the six spinners
        /// below.
        /// </summary>
        private CheckBox m_chkUseAbs;
        private Label m_lblJoint6;
        private NumericUpDown m_numJoint6;
        private Label m_lblJoint3;
        private NumericUpDown m_numJoint3;
        private Label m_lblJoint5;
        private NumericUpDown m_numJoint5;
        private Label m_lblJoint2;
        private NumericUpDown m_numJoint2;
        private Label m_lblJoint4;
        private Label m_lblJoint1;
        private NumericUpDown m_numJoint1;
        private NumericUpDown m_numJoint4;
        #endregion

        public FormOptimizationSetting()
        {
            // This must run first, because BuildControls and SetLabels dereference controls that
            // only exist after it has run.
            InitializeComponent();

            BuildControls();
            SetLabels();
        }

        private void BuildControls()
        {
            this.SuspendLayout();

            // Cancel
            InterfaceHelper.DefineButton(this, m_Cancel, 4, 10);
            // OK
            InterfaceHelper.DefineButton(this, m_OK, 256, 10);

            // This runs after the buttons are placed, so the size they produce becomes the
            // smallest size the user can shrink the form to.
            this.MinimumSize = this.Size;
            // ResumeLayout(true) performs the layout that was held back while the buttons were
            // being placed.
            this.ResumeLayout(true);
        }

        private void SetLabels()
        {
            string strText = string.Empty;

            // The designer's English texts are replaced here by resource strings, so the defaults
            // in InitializeComponent only show if a lookup returns them.
            strText = ResManager.GetString("OptView_Setting");
            this.Text = strText;

            m_grpSolutionConfig.Text = ResManager.GetString("OptSet_SolutionConfig");

            m_lblBase.Text = ResManager.GetString("OptSet_Base");
            m_radBaseFront.Text = ResManager.GetString("OptSet_BaseFront");
            m_radBaseBack.Text = ResManager.GetString("OptSet_BaseBack");

            m_lblElbow.Text = ResManager.GetString("OptSet_Elbow");
            m_radElbowUp.Text = ResManager.GetString("OptSet_ElbowUp");
            m_radElbowDown.Text = ResManager.GetString("OptSet_ElbowDown");

            m_lblWrist.Text = ResManager.GetString("OptSet_Wrist");
            m_radWristNoFlip.Text = ResManager.GetString("OptSet_WristNoFlip");
            m_radWristFlip.Text = ResManager.GetString("OptSet_WristFlip");

            m_grpPreJointSetting.Text = ResManager.GetString("OptSet_PreJointSetting");

            // Each joint label is the localized word followed by the joint number, for example
            // "Joint" + "3".
            string strTemp = ResManager.GetString("OptSet_Joint");
            m_lblJoint1.Text = strTemp + "1";
            m_lblJoint2.Text = strTemp + "2";
            m_lblJoint3.Text = strTemp + "3";
            m_lblJoint4.Text = strTemp + "4";
            m_lblJoint5.Text = strTemp + "5";
            m_lblJoint6.Text = strTemp + "6";

            m_chkUseAbs.Text = ResManager.GetString("OptSet_UseAbs");
            m_lblStepAng.Text = ResManager.GetString("OptSet_StepAng");
            // The step angle controls are hidden but still hold a selection, so GetStepAngle keeps
            // returning whatever SetStepAngle stored.
            m_lblStepAng.Visible = false;
            m_cmbStepAng.Visible = false;
        }

        /// <summary>
        /// Needs at least three entries, in the order base, elbow, wrist. Zero selects front, up or
        /// no flip. Any other value selects the opposite button.
        /// </summary>
        public void SetSolutionConfig(int[] arrConfig)
        {
            m_radBaseFront.Checked = (arrConfig[0] == 0) ? true : false;
            // Setting the partner to the negation keeps exactly one button of each pair checked,
            // even when the form had no earlier selection.
            m_radBaseBack.Checked = !m_radBaseFront.Checked;

            m_radElbowUp.Checked = (arrConfig[1] == 0) ? true : false;
            m_radElbowDown.Checked = !m_radElbowUp.Checked;

            m_radWristNoFlip.Checked = (arrConfig[2] == 0) ? true : false;
            m_radWristFlip.Checked = !m_radWristNoFlip.Checked;
        }

        /// <summary>
        /// This inverts SetSolutionConfig, except that any nonzero input comes back as 1: {0, 5, 0}
        /// reads back as {0, 1, 0}. When neither button of a pair is checked, the entry is also 1,
        /// because only the front, up or no-flip button gives 0.
        /// </summary>
        public int[] GetSolutionConfig()
        {
            int[] arrConfig = new int[3];
            arrConfig[0] = (m_radBaseFront.Checked) ? 0 : 1;
            arrConfig[1] = (m_radElbowUp.Checked) ? 0 : 1;
            arrConfig[2] = (m_radWristNoFlip.Checked) ? 0 : 1;
            return arrConfig;
        }

        /// <summary>
        /// The spinners are filled first. Checking the box raises CheckedChanged, which then
        /// overwrites them with arrPathBefore and locks them. The box only changes if it was
        /// unchecked before.
        /// </summary>
        public void SetPreJoint(double[] arrPreJoint, double[] arrPathBefore, bool bHasPathBefore, bool bCheckPathBefore)
        {
            SetJointValue(arrPreJoint);
            // The array is stored before the box is checked, so the CheckedChanged handler raised
            // by the next step already copies this call's path angles.
            m_jointPathBefore = arrPathBefore;
            m_chkUseAbs.Enabled = bHasPathBefore;
            // If the box was already checked, no event fires, so the spinners keep arrPreJoint
            // while staying locked. When bHasPathBefore is false, the box is disabled but an
            // earlier check is not cleared.
            if (bHasPathBefore && bCheckPathBefore)
            {
                m_chkUseAbs.Checked = true;
            }
        }

        /// <summary>
        /// Needs at least six entries in radians. Each converted value must lie within the spinner
        /// range of -720 to 720 degrees, or setting Value throws.
        /// </summary>
        private void SetJointValue(double[] arrJoint)
        {
            // The cast to decimal throws OverflowException for NaN or infinity, so every entry
            // must be a finite angle. For example, 1.5708 rad becomes about 90 degrees.
            m_numJoint1.Value = (decimal)Globals.RadToDeg(arrJoint[0]);
            m_numJoint2.Value = (decimal)Globals.RadToDeg(arrJoint[1]);
            m_numJoint3.Value = (decimal)Globals.RadToDeg(arrJoint[2]);
            m_numJoint4.Value = (decimal)Globals.RadToDeg(arrJoint[3]);
            m_numJoint5.Value = (decimal)Globals.RadToDeg(arrJoint[4]);
            m_numJoint6.Value = (decimal)Globals.RadToDeg(arrJoint[5]);
        }

        /// <summary>
        /// Angles are read back even when the spinners are disabled. With the box checked, they
        /// therefore hold the previous-path angles.
        /// </summary>
        public void GetPreJoint(out double[] arrPreJoint, out bool useAbs)
        {
            // The result always has six entries, whatever length was passed in earlier. A spinner
            // at 90 degrees reads back as about 1.5708 rad.
            arrPreJoint = new double[6];
            arrPreJoint[0] = Globals.DegToRad((double)m_numJoint1.Value);
            arrPreJoint[1] = Globals.DegToRad((double)m_numJoint2.Value);
            arrPreJoint[2] = Globals.DegToRad((double)m_numJoint3.Value);
            arrPreJoint[3] = Globals.DegToRad((double)m_numJoint4.Value);
            arrPreJoint[4] = Globals.DegToRad((double)m_numJoint5.Value);
            arrPreJoint[5] = Globals.DegToRad((double)m_numJoint6.Value);

            useAbs = m_chkUseAbs.Checked;
        }

        /// <summary>
        /// Only 10, 20 and 30 have their own entries. Any other value, including 5, selects index
        /// 0, which stands for 5.
        /// </summary>
        public void SetStepAngle(int stepAngle)
        {
            // The indexes follow the item order "5", "10", "20", "30". So 10, 20 and 30 round-trip
            // through GetStepAngle unchanged, while 7 or 45 come back as 5.
            switch (stepAngle)
            {
                case 10:
                    m_cmbStepAng.SelectedIndex = 1;
                    break;
                case 20:
                    m_cmbStepAng.SelectedIndex = 2;
                    break;
                case 30:
                    m_cmbStepAng.SelectedIndex = 3;
                    break;
                default:
                    m_cmbStepAng.SelectedIndex = 0;
                    break;
            }
        }

        public int GetStepAngle()
        {
            // Index 0 means 5 degrees. Higher indexes map to index × 10, so index 2 gives 20. With
            // no selection (-1), the result is also 5.
            int StepAngle = 5;
            if (m_cmbStepAng.SelectedIndex > 0)
            {
                StepAngle = m_cmbStepAng.SelectedIndex * 10;
            }
            return StepAngle;
        }

        /// <summary>
        /// Unchecking only unlocks the spinners. They keep the previous-path values rather than
        /// returning to the earlier manual entries.
        /// </summary>
        private void m_chkUseAbs_CheckedChanged(object sender, EventArgs e)
        {
            // With a null array, checking the box copies nothing and only locks the spinners,
            // whatever they currently hold.
            if (m_chkUseAbs.Checked && (m_jointPathBefore != null))
            {
                SetJointValue(m_jointPathBefore);
            }
            // The lock follows the box on both transitions, so the user cannot edit copied values
            // while the box stays checked. Values set from code still land in disabled spinners.
            m_numJoint1.Enabled = !m_chkUseAbs.Checked;
            m_numJoint2.Enabled = !m_chkUseAbs.Checked;
            m_numJoint3.Enabled = !m_chkUseAbs.Checked;
            m_numJoint4.Enabled = !m_chkUseAbs.Checked;
            m_numJoint5.Enabled = !m_chkUseAbs.Checked;
            m_numJoint6.Enabled = !m_chkUseAbs.Checked;
        }


        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose. The base call runs on
            // both paths, so the form's own handle is always released.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The six spinners share the range of -720 to 720 degrees. The only event wired here is
        /// the checkbox's CheckedChanged, so the OK and Cancel buttons get their behaviour
        /// elsewhere. The step list is a DropDownList, so the user cannot type a value outside the
        /// four items.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_grpSolutionConfig = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_radWristFlip = new System.Windows.Forms.RadioButton();
            this.m_radWristNoFlip = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_radElbowUp = new System.Windows.Forms.RadioButton();
            this.m_radElbowDown = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_radBaseBack = new System.Windows.Forms.RadioButton();
            this.m_radBaseFront = new System.Windows.Forms.RadioButton();
            this.m_lblWrist = new System.Windows.Forms.Label();
            this.m_lblElbow = new System.Windows.Forms.Label();
            this.m_lblBase = new System.Windows.Forms.Label();
            this.m_grpPreJointSetting = new System.Windows.Forms.GroupBox();
            this.m_numJoint4 = new System.Windows.Forms.NumericUpDown();
            this.m_chkUseAbs = new System.Windows.Forms.CheckBox();
            this.m_lblJoint6 = new System.Windows.Forms.Label();
            this.m_numJoint6 = new System.Windows.Forms.NumericUpDown();
            this.m_lblJoint3 = new System.Windows.Forms.Label();
            this.m_numJoint3 = new System.Windows.Forms.NumericUpDown();
            this.m_lblJoint5 = new System.Windows.Forms.Label();
            this.m_numJoint5 = new System.Windows.Forms.NumericUpDown();
            this.m_lblJoint2 = new System.Windows.Forms.Label();
            this.m_numJoint2 = new System.Windows.Forms.NumericUpDown();
            this.m_lblJoint4 = new System.Windows.Forms.Label();
            this.m_lblJoint1 = new System.Windows.Forms.Label();
            this.m_numJoint1 = new System.Windows.Forms.NumericUpDown();
            this.m_lblStepAng = new System.Windows.Forms.Label();
            this.m_cmbStepAng = new System.Windows.Forms.ComboBox();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_grpSolutionConfig.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_grpPreJointSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grpSolutionConfig
            // 
            this.m_grpSolutionConfig.AutoSize = true;
            this.m_grpSolutionConfig.Controls.Add(this.panel3);
            this.m_grpSolutionConfig.Controls.Add(this.panel2);
            this.m_grpSolutionConfig.Controls.Add(this.panel1);
            this.m_grpSolutionConfig.Controls.Add(this.m_lblWrist);
            this.m_grpSolutionConfig.Controls.Add(this.m_lblElbow);
            this.m_grpSolutionConfig.Controls.Add(this.m_lblBase);
            this.m_grpSolutionConfig.Location = new System.Drawing.Point(9, 10);
            this.m_grpSolutionConfig.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_grpSolutionConfig.Name = "m_grpSolutionConfig";
            this.m_grpSolutionConfig.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_grpSolutionConfig.Size = new System.Drawing.Size(245, 127);
            this.m_grpSolutionConfig.TabIndex = 0;
            this.m_grpSolutionConfig.TabStop = false;
            this.m_grpSolutionConfig.Text = "Solution Configuration";
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.m_radWristFlip);
            this.panel3.Controls.Add(this.m_radWristNoFlip);
            this.panel3.Location = new System.Drawing.Point(90, 83);
            this.panel3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(141, 27);
            this.panel3.TabIndex = 5;
            // 
            // m_radWristFlip
            // 
            this.m_radWristFlip.AutoSize = true;
            this.m_radWristFlip.Location = new System.Drawing.Point(86, 5);
            this.m_radWristFlip.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_radWristFlip.Name = "m_radWristFlip";
            this.m_radWristFlip.Size = new System.Drawing.Size(41, 17);
            this.m_radWristFlip.TabIndex = 8;
            this.m_radWristFlip.TabStop = true;
            this.m_radWristFlip.Text = "Flip";
            this.m_radWristFlip.UseVisualStyleBackColor = true;
            // 
            // m_radWristNoFlip
            // 
            this.m_radWristNoFlip.AutoSize = true;
            this.m_radWristNoFlip.Location = new System.Drawing.Point(6, 5);
            this.m_radWristNoFlip.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_radWristNoFlip.Name = "m_radWristNoFlip";
            this.m_radWristNoFlip.Size = new System.Drawing.Size(58, 17);
            this.m_radWristNoFlip.TabIndex = 7;
            this.m_radWristNoFlip.TabStop = true;
            this.m_radWristNoFlip.Text = "No Flip";
            this.m_radWristNoFlip.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_radElbowUp);
            this.panel2.Controls.Add(this.m_radElbowDown);
            this.panel2.Location = new System.Drawing.Point(90, 51);
            this.panel2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(141, 27);
            this.panel2.TabIndex = 4;
            // 
            // m_radElbowUp
            // 
            this.m_radElbowUp.AutoSize = true;
            this.m_radElbowUp.Location = new System.Drawing.Point(6, 4);
            this.m_radElbowUp.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_radElbowUp.Name = "m_radElbowUp";
            this.m_radElbowUp.Size = new System.Drawing.Size(39, 17);
            this.m_radElbowUp.TabIndex = 5;
            this.m_radElbowUp.TabStop = true;
            this.m_radElbowUp.Text = "Up";
            this.m_radElbowUp.UseVisualStyleBackColor = true;
            // 
            // m_radElbowDown
            // 
            this.m_radElbowDown.AutoSize = true;
            this.m_radElbowDown.Location = new System.Drawing.Point(86, 4);
            this.m_radElbowDown.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_radElbowDown.Name = "m_radElbowDown";
            this.m_radElbowDown.Size = new System.Drawing.Size(53, 17);
            this.m_radElbowDown.TabIndex = 6;
            this.m_radElbowDown.TabStop = true;
            this.m_radElbowDown.Text = "Down";
            this.m_radElbowDown.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_radBaseBack);
            this.panel1.Controls.Add(this.m_radBaseFront);
            this.panel1.Location = new System.Drawing.Point(90, 20);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(141, 27);
            this.panel1.TabIndex = 3;
            // 
            // m_radBaseBack
            // 
            this.m_radBaseBack.AutoSize = true;
            this.m_radBaseBack.Location = new System.Drawing.Point(86, 6);
            this.m_radBaseBack.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_radBaseBack.Name = "m_radBaseBack";
            this.m_radBaseBack.Size = new System.Drawing.Size(50, 17);
            this.m_radBaseBack.TabIndex = 4;
            this.m_radBaseBack.TabStop = true;
            this.m_radBaseBack.Text = "Back";
            this.m_radBaseBack.UseVisualStyleBackColor = true;
            // 
            // m_radBaseFront
            // 
            this.m_radBaseFront.AutoSize = true;
            this.m_radBaseFront.Location = new System.Drawing.Point(6, 6);
            this.m_radBaseFront.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_radBaseFront.Name = "m_radBaseFront";
            this.m_radBaseFront.Size = new System.Drawing.Size(49, 17);
            this.m_radBaseFront.TabIndex = 3;
            this.m_radBaseFront.TabStop = true;
            this.m_radBaseFront.Text = "Front";
            this.m_radBaseFront.UseVisualStyleBackColor = true;
            // 
            // m_lblWrist
            // 
            this.m_lblWrist.AutoSize = true;
            this.m_lblWrist.Location = new System.Drawing.Point(16, 89);
            this.m_lblWrist.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblWrist.Name = "m_lblWrist";
            this.m_lblWrist.Size = new System.Drawing.Size(31, 13);
            this.m_lblWrist.TabIndex = 2;
            this.m_lblWrist.Text = "Wrist";
            // 
            // m_lblElbow
            // 
            this.m_lblElbow.AutoSize = true;
            this.m_lblElbow.Location = new System.Drawing.Point(16, 57);
            this.m_lblElbow.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblElbow.Name = "m_lblElbow";
            this.m_lblElbow.Size = new System.Drawing.Size(36, 13);
            this.m_lblElbow.TabIndex = 1;
            this.m_lblElbow.Text = "Elbow";
            // 
            // m_lblBase
            // 
            this.m_lblBase.AutoSize = true;
            this.m_lblBase.Location = new System.Drawing.Point(16, 30);
            this.m_lblBase.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblBase.Name = "m_lblBase";
            this.m_lblBase.Size = new System.Drawing.Size(31, 13);
            this.m_lblBase.TabIndex = 0;
            this.m_lblBase.Text = "Base";
            // 
            // m_grpPreJointSetting
            // 
            this.m_grpPreJointSetting.Controls.Add(this.m_numJoint4);
            this.m_grpPreJointSetting.Controls.Add(this.m_chkUseAbs);
            this.m_grpPreJointSetting.Controls.Add(this.m_lblJoint6);
            this.m_grpPreJointSetting.Controls.Add(this.m_numJoint6);
            this.m_grpPreJointSetting.Controls.Add(this.m_lblJoint3);
            this.m_grpPreJointSetting.Controls.Add(this.m_numJoint3);
            this.m_grpPreJointSetting.Controls.Add(this.m_lblJoint5);
            this.m_grpPreJointSetting.Controls.Add(this.m_numJoint5);
            this.m_grpPreJointSetting.Controls.Add(this.m_lblJoint2);
            this.m_grpPreJointSetting.Controls.Add(this.m_numJoint2);
            this.m_grpPreJointSetting.Controls.Add(this.m_lblJoint4);
            this.m_grpPreJointSetting.Controls.Add(this.m_lblJoint1);
            this.m_grpPreJointSetting.Controls.Add(this.m_numJoint1);
            this.m_grpPreJointSetting.Location = new System.Drawing.Point(9, 137);
            this.m_grpPreJointSetting.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_grpPreJointSetting.Name = "m_grpPreJointSetting";
            this.m_grpPreJointSetting.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_grpPreJointSetting.Size = new System.Drawing.Size(245, 124);
            this.m_grpPreJointSetting.TabIndex = 1;
            this.m_grpPreJointSetting.TabStop = false;
            this.m_grpPreJointSetting.Text = "Previous Joint Setting";
            // 
            // m_numJoint4
            // 
            this.m_numJoint4.Location = new System.Drawing.Point(180, 23);
            this.m_numJoint4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_numJoint4.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.m_numJoint4.Minimum = new decimal(new int[] {
            720,
            0,
            0,
            -2147483648});
            this.m_numJoint4.Name = "m_numJoint4";
            this.m_numJoint4.Size = new System.Drawing.Size(50, 20);
            this.m_numJoint4.TabIndex = 13;
            // 
            // m_chkUseAbs
            // 
            this.m_chkUseAbs.AutoSize = true;
            this.m_chkUseAbs.Location = new System.Drawing.Point(19, 102);
            this.m_chkUseAbs.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_chkUseAbs.Name = "m_chkUseAbs";
            this.m_chkUseAbs.Size = new System.Drawing.Size(101, 17);
            this.m_chkUseAbs.TabIndex = 12;
            this.m_chkUseAbs.Text = "Use PathBefore";
            this.m_chkUseAbs.UseVisualStyleBackColor = true;
            this.m_chkUseAbs.CheckedChanged += new System.EventHandler(this.m_chkUseAbs_CheckedChanged);
            // 
            // m_lblJoint6
            // 
            this.m_lblJoint6.AutoSize = true;
            this.m_lblJoint6.Location = new System.Drawing.Point(140, 71);
            this.m_lblJoint6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblJoint6.Name = "m_lblJoint6";
            this.m_lblJoint6.Size = new System.Drawing.Size(35, 13);
            this.m_lblJoint6.TabIndex = 11;
            this.m_lblJoint6.Text = "Joint6";
            // 
            // m_numJoint6
            // 
            this.m_numJoint6.Location = new System.Drawing.Point(180, 69);
            this.m_numJoint6.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_numJoint6.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.m_numJoint6.Minimum = new decimal(new int[] {
            720,
            0,
            0,
            -2147483648});
            this.m_numJoint6.Name = "m_numJoint6";
            this.m_numJoint6.Size = new System.Drawing.Size(50, 20);
            this.m_numJoint6.TabIndex = 10;
            // 
            // m_lblJoint3
            // 
            this.m_lblJoint3.AutoSize = true;
            this.m_lblJoint3.Location = new System.Drawing.Point(16, 71);
            this.m_lblJoint3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblJoint3.Name = "m_lblJoint3";
            this.m_lblJoint3.Size = new System.Drawing.Size(35, 13);
            this.m_lblJoint3.TabIndex = 9;
            this.m_lblJoint3.Text = "Joint3";
            // 
            // m_numJoint3
            // 
            this.m_numJoint3.Location = new System.Drawing.Point(56, 69);
            this.m_numJoint3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_numJoint3.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.m_numJoint3.Minimum = new decimal(new int[] {
            720,
            0,
            0,
            -2147483648});
            this.m_numJoint3.Name = "m_numJoint3";
            this.m_numJoint3.Size = new System.Drawing.Size(50, 20);
            this.m_numJoint3.TabIndex = 8;
            // 
            // m_lblJoint5
            // 
            this.m_lblJoint5.AutoSize = true;
            this.m_lblJoint5.Location = new System.Drawing.Point(140, 50);
            this.m_lblJoint5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblJoint5.Name = "m_lblJoint5";
            this.m_lblJoint5.Size = new System.Drawing.Size(35, 13);
            this.m_lblJoint5.TabIndex = 7;
            this.m_lblJoint5.Text = "Joint5";
            // 
            // m_numJoint5
            // 
            this.m_numJoint5.Location = new System.Drawing.Point(180, 46);
            this.m_numJoint5.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_numJoint5.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.m_numJoint5.Minimum = new decimal(new int[] {
            720,
            0,
            0,
            -2147483648});
            this.m_numJoint5.Name = "m_numJoint5";
            this.m_numJoint5.Size = new System.Drawing.Size(50, 20);
            this.m_numJoint5.TabIndex = 6;
            // 
            // m_lblJoint2
            // 
            this.m_lblJoint2.AutoSize = true;
            this.m_lblJoint2.Location = new System.Drawing.Point(16, 48);
            this.m_lblJoint2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblJoint2.Name = "m_lblJoint2";
            this.m_lblJoint2.Size = new System.Drawing.Size(35, 13);
            this.m_lblJoint2.TabIndex = 5;
            this.m_lblJoint2.Text = "Joint2";
            // 
            // m_numJoint2
            // 
            this.m_numJoint2.Location = new System.Drawing.Point(56, 46);
            this.m_numJoint2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_numJoint2.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.m_numJoint2.Minimum = new decimal(new int[] {
            720,
            0,
            0,
            -2147483648});
            this.m_numJoint2.Name = "m_numJoint2";
            this.m_numJoint2.Size = new System.Drawing.Size(50, 20);
            this.m_numJoint2.TabIndex = 4;
            // 
            // m_lblJoint4
            // 
            this.m_lblJoint4.AutoSize = true;
            this.m_lblJoint4.Location = new System.Drawing.Point(140, 27);
            this.m_lblJoint4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblJoint4.Name = "m_lblJoint4";
            this.m_lblJoint4.Size = new System.Drawing.Size(35, 13);
            this.m_lblJoint4.TabIndex = 3;
            this.m_lblJoint4.Text = "Joint4";
            // 
            // m_lblJoint1
            // 
            this.m_lblJoint1.AutoSize = true;
            this.m_lblJoint1.Location = new System.Drawing.Point(16, 25);
            this.m_lblJoint1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblJoint1.Name = "m_lblJoint1";
            this.m_lblJoint1.Size = new System.Drawing.Size(35, 13);
            this.m_lblJoint1.TabIndex = 1;
            this.m_lblJoint1.Text = "Joint1";
            // 
            // m_numJoint1
            // 
            this.m_numJoint1.Location = new System.Drawing.Point(56, 24);
            this.m_numJoint1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_numJoint1.Maximum = new decimal(new int[] {
            720,
            0,
            0,
            0});
            this.m_numJoint1.Minimum = new decimal(new int[] {
            720,
            0,
            0,
            -2147483648});
            this.m_numJoint1.Name = "m_numJoint1";
            this.m_numJoint1.Size = new System.Drawing.Size(50, 20);
            this.m_numJoint1.TabIndex = 0;
            // 
            // m_lblStepAng
            // 
            this.m_lblStepAng.AutoSize = true;
            this.m_lblStepAng.Location = new System.Drawing.Point(7, 284);
            this.m_lblStepAng.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_lblStepAng.Name = "m_lblStepAng";
            this.m_lblStepAng.Size = new System.Drawing.Size(100, 13);
            this.m_lblStepAng.TabIndex = 2;
            this.m_lblStepAng.Text = "Step Angle(Degree)";
            // 
            // m_cmbStepAng
            // 
            this.m_cmbStepAng.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStepAng.FormattingEnabled = true;
            this.m_cmbStepAng.Items.AddRange(new object[] {
            "5",
            "10",
            "20",
            "30"});
            this.m_cmbStepAng.Location = new System.Drawing.Point(152, 284);
            this.m_cmbStepAng.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_cmbStepAng.Name = "m_cmbStepAng";
            this.m_cmbStepAng.Size = new System.Drawing.Size(104, 21);
            this.m_cmbStepAng.TabIndex = 3;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(104, 327);
            this.m_OK.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(56, 19);
            this.m_OK.TabIndex = 4;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(188, 327);
            this.m_Cancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(56, 19);
            this.m_Cancel.TabIndex = 5;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // FormOptimizationSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 363);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_cmbStepAng);
            this.Controls.Add(this.m_lblStepAng);
            this.Controls.Add(this.m_grpPreJointSetting);
            this.Controls.Add(this.m_grpSolutionConfig);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptimizationSetting";
            this.Text = "Optimization Setting";
            this.m_grpSolutionConfig.ResumeLayout(false);
            this.m_grpSolutionConfig.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_grpPreJointSetting.ResumeLayout(false);
            this.m_grpPreJointSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numJoint1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
