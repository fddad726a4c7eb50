namespace ProcessPac.TreeViewForms
{
    partial class FormWobj
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton_3pts = new System.Windows.Forms.RadioButton();
            this.radioButton_position = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.posInput3 = new ABB.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.posInput2 = new ABB.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.posInput1 = new ABB.Robotics.RobotStudio.Stations.Forms.PositionControl();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox_wobjName = new System.Windows.Forms.TextBox();
            this.formWobjBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formWobjBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton_3pts);
            this.groupBox1.Controls.Add(this.radioButton_position);
            this.groupBox1.Location = new System.Drawing.Point(12, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(342, 68);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // radioButton_3pts
            // 
            this.radioButton_3pts.AutoSize = true;
            this.radioButton_3pts.Checked = true;
            this.radioButton_3pts.Location = new System.Drawing.Point(180, 30);
            this.radioButton_3pts.Name = "radioButton_3pts";
            this.radioButton_3pts.Size = new System.Drawing.Size(79, 21);
            this.radioButton_3pts.TabIndex = 1;
            this.radioButton_3pts.TabStop = true;
            this.radioButton_3pts.Text = "3 points";
            this.radioButton_3pts.UseVisualStyleBackColor = true;
            this.radioButton_3pts.CheckedChanged += new System.EventHandler(this.radioButton_3pts_CheckedChanged);
            // 
            // radioButton_position
            // 
            this.radioButton_position.AutoSize = true;
            this.radioButton_position.Location = new System.Drawing.Point(16, 30);
            this.radioButton_position.Name = "radioButton_position";
            this.radioButton_position.Size = new System.Drawing.Size(79, 21);
            this.radioButton_position.TabIndex = 0;
            this.radioButton_position.TabStop = true;
            this.radioButton_position.Text = "Position";
            this.radioButton_position.UseVisualStyleBackColor = true;
            this.radioButton_position.CheckedChanged += new System.EventHandler(this.radioButton_position_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.posInput3);
            this.groupBox2.Controls.Add(this.posInput2);
            this.groupBox2.Controls.Add(this.posInput1);
            this.groupBox2.Location = new System.Drawing.Point(14, 137);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(339, 177);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // posInput3
            // 
            this.posInput3.ErrorProviderControl = null;
            this.posInput3.ExpressionErrorString = "Bad Expression";
            this.posInput3.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.posInput3.LabelText = null;
            this.posInput3.Location = new System.Drawing.Point(14, 125);
            this.posInput3.MaxValueErrorString = "Value exceeds maximum";
            this.posInput3.MinValueErrorString = "Value is below minimum";
            this.posInput3.Name = "posInput3";
            this.posInput3.NumTextBoxes = 3;
            this.posInput3.ReadOnly = false;
            this.posInput3.RefCoordSys = null;
            this.posInput3.ShowLabel = true;
            this.posInput3.Size = new System.Drawing.Size(319, 39);
            this.posInput3.TabIndex = 2;
            this.posInput3.VerticalLayout = false;
            this.posInput3.ValueChanged += new System.EventHandler(this.posInput3_ValueChanged);
            // 
            // posInput2
            // 
            this.posInput2.ErrorProviderControl = null;
            this.posInput2.ExpressionErrorString = "Bad Expression";
            this.posInput2.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.posInput2.LabelText = null;
            this.posInput2.Location = new System.Drawing.Point(14, 73);
            this.posInput2.MaxValueErrorString = "Value exceeds maximum";
            this.posInput2.MinValueErrorString = "Value is below minimum";
            this.posInput2.Name = "posInput2";
            this.posInput2.NumTextBoxes = 3;
            this.posInput2.ReadOnly = false;
            this.posInput2.RefCoordSys = null;
            this.posInput2.ShowLabel = true;
            this.posInput2.Size = new System.Drawing.Size(319, 39);
            this.posInput2.TabIndex = 1;
            this.posInput2.VerticalLayout = false;
            this.posInput2.ValueChanged += new System.EventHandler(this.posInput2_ValueChanged);
            // 
            // posInput1
            // 
            this.posInput1.ErrorProviderControl = null;
            this.posInput1.ExpressionErrorString = "Bad Expression";
            this.posInput1.LabelQuantity = ABB.Robotics.RobotStudio.BuiltinQuantity.Length;
            this.posInput1.LabelText = "Position";
            this.posInput1.Location = new System.Drawing.Point(14, 21);
            this.posInput1.MaxValueErrorString = "Value exceeds maximum";
            this.posInput1.MinValueErrorString = "Value is below minimum";
            this.posInput1.Name = "posInput1";
            this.posInput1.NumTextBoxes = 3;
            this.posInput1.ReadOnly = false;
            this.posInput1.RefCoordSys = null;
            this.posInput1.ShowLabel = true;
            this.posInput1.Size = new System.Drawing.Size(319, 39);
            this.posInput1.TabIndex = 0;
            this.posInput1.Text = "Position";
            this.posInput1.VerticalLayout = false;
            this.posInput1.ValueChanged += new System.EventHandler(this.posInput1_ValueChanged);
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(278, 320);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(74, 38);
            this.m_Cancel.TabIndex = 2;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(157, 321);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(78, 37);
            this.m_OK.TabIndex = 3;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox_wobjName);
            this.groupBox3.Location = new System.Drawing.Point(12, 1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(337, 50);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            // 
            // textBox_wobjName
            // 
            this.textBox_wobjName.Location = new System.Drawing.Point(10, 21);
            this.textBox_wobjName.Name = "textBox_wobjName";
            this.textBox_wobjName.Size = new System.Drawing.Size(313, 22);
            this.textBox_wobjName.TabIndex = 0;
            // 
            // formWobjBindingSource
            // 
            this.formWobjBindingSource.DataSource = typeof(ProcessPac.TreeViewForms.FormWobj);
            // 
            // FormWobj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 361);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormWobj";
            this.Text = "FormWobj";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formWobjBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton_3pts;
        private System.Windows.Forms.RadioButton radioButton_position;
        private System.Windows.Forms.GroupBox groupBox2;
        private ABB.Robotics.RobotStudio.Stations.Forms.PositionControl posInput3;
        private ABB.Robotics.RobotStudio.Stations.Forms.PositionControl posInput2;
        private ABB.Robotics.RobotStudio.Stations.Forms.PositionControl posInput1;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox_wobjName;
        private System.Windows.Forms.BindingSource formWobjBindingSource;
    }
}
