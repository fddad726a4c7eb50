namespace ProcessPac.ModifyUserControls
{
    partial class ucConvertToProcess
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mlbProcess = new System.Windows.Forms.Label();
            this.mProcess = new System.Windows.Forms.ComboBox();
            this.mAddApproach = new System.Windows.Forms.CheckBox();
            this.mAddDepart = new System.Windows.Forms.CheckBox();
            this.mSeamName = new System.Windows.Forms.TextBox();
            this.mlbSeamName = new System.Windows.Forms.Label();
            this.mToolTipProcess = new System.Windows.Forms.ToolTip(this.components);
            this.mApplyNewProcess = new System.Windows.Forms.CheckBox();
            this.mCancel = new System.Windows.Forms.Button();
            this.mOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mlbProcess
            // 
            this.mlbProcess.AutoSize = true;
            this.mlbProcess.Location = new System.Drawing.Point(0, 41);
            this.mlbProcess.Name = "m_lbProcess";
            this.mlbProcess.Size = new System.Drawing.Size(45, 13);
            this.mlbProcess.TabIndex = 0;
            this.mlbProcess.Text = "Process";
            // 
            // mProcess
            // 
            this.mProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mProcess.FormattingEnabled = true;
            this.mProcess.Location = new System.Drawing.Point(0, 57);
            this.mProcess.Name = "m_Process";
            this.mProcess.Size = new System.Drawing.Size(231, 21);
            this.mProcess.TabIndex = 1;
            this.mProcess.SelectedIndexChanged += new System.EventHandler(this.OnProcessSelected_IndexChanged);
            // 
            // mAddApproach
            // 
            this.mAddApproach.AutoSize = true;
            this.mAddApproach.Location = new System.Drawing.Point(3, 84);
            this.mAddApproach.Name = "m_AddApproach";
            this.mAddApproach.Size = new System.Drawing.Size(93, 17);
            this.mAddApproach.TabIndex = 2;
            this.mAddApproach.Text = "Add approach";
            this.mAddApproach.UseVisualStyleBackColor = true;
            this.mAddApproach.CheckedChanged += new System.EventHandler(this.OnApproachIncluded_CheckedChanged);
            // 
            // mAddDepart
            // 
            this.mAddDepart.AutoSize = true;
            this.mAddDepart.Location = new System.Drawing.Point(3, 107);
            this.mAddDepart.Name = "m_AddDepart";
            this.mAddDepart.Size = new System.Drawing.Size(78, 17);
            this.mAddDepart.TabIndex = 3;
            this.mAddDepart.Text = "Add depart";
            this.mAddDepart.UseVisualStyleBackColor = true;
            this.mAddDepart.CheckedChanged += new System.EventHandler(this.OnDepartIncluded_CheckedChanged);
            // 
            // mSeamName
            // 
            this.mSeamName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mSeamName.Location = new System.Drawing.Point(0, 16);
            this.mSeamName.Name = "m_SeamName";
            this.mSeamName.Size = new System.Drawing.Size(231, 20);
            this.mSeamName.TabIndex = 4;
            // 
            // mlbSeamName
            // 
            this.mlbSeamName.AutoSize = true;
            this.mlbSeamName.Location = new System.Drawing.Point(0, 0);
            this.mlbSeamName.Name = "m_lbSeamName";
            this.mlbSeamName.Size = new System.Drawing.Size(63, 13);
            this.mlbSeamName.TabIndex = 5;
            this.mlbSeamName.Text = "Seam name";
            // 
            // mApplyNewProcess
            // 
            this.mApplyNewProcess.AutoSize = true;
            this.mApplyNewProcess.Location = new System.Drawing.Point(3, 130);
            this.mApplyNewProcess.Name = "m_ApplyNewProcess";
            this.mApplyNewProcess.Size = new System.Drawing.Size(144, 17);
            this.mApplyNewProcess.TabIndex = 6;
            this.mApplyNewProcess.Text = "Apply process arguments";
            this.mApplyNewProcess.UseVisualStyleBackColor = true;
            // 
            // mCancel
            // 
            this.mCancel.Location = new System.Drawing.Point(170, 159);
            this.mCancel.Name = "m_Cancel";
            this.mCancel.Size = new System.Drawing.Size(59, 25);
            this.mCancel.TabIndex = 8;
            this.mCancel.Text = "Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            // 
            // mOk
            // 
            this.mOk.Location = new System.Drawing.Point(108, 159);
            this.mOk.Name = "m_OK";
            this.mOk.Size = new System.Drawing.Size(59, 25);
            this.mOk.TabIndex = 7;
            this.mOk.Text = "OK";
            this.mOk.UseVisualStyleBackColor = true;
            // 
            // ucConvertToProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mCancel);
            this.Controls.Add(this.mOk);
            this.Controls.Add(this.mApplyNewProcess);
            this.Controls.Add(this.mlbSeamName);
            this.Controls.Add(this.mSeamName);
            this.Controls.Add(this.mAddDepart);
            this.Controls.Add(this.mAddApproach);
            this.Controls.Add(this.mProcess);
            this.Controls.Add(this.mlbProcess);
            this.Name = "ucConvertToProcess";
            this.Size = new System.Drawing.Size(231, 187);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mlbProcess;
        private System.Windows.Forms.ComboBox mProcess;
        private System.Windows.Forms.CheckBox mAddApproach;
        private System.Windows.Forms.CheckBox mAddDepart;
        private System.Windows.Forms.TextBox mSeamName;
        private System.Windows.Forms.Label mlbSeamName;
        private System.Windows.Forms.ToolTip mToolTipProcess;
        private System.Windows.Forms.CheckBox mApplyNewProcess;
        private System.Windows.Forms.Button mCancel;
        private System.Windows.Forms.Button mOk;
    }
}
