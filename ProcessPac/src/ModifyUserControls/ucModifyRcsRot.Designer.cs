namespace ProcessPac.ModifyUserControls
{
    partial class ucModifyRcsRot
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucModifyRcsRot));
            this.m_RefCoordSystem = new ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox();
            this.m_lbRefCoordSystem = new System.Windows.Forms.Label();
            this.m_LinkToTarget = new System.Windows.Forms.CheckBox();
            this.m_InfoLabel = new System.Windows.Forms.Label();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_ModRelative = new System.Windows.Forms.CheckBox();
            this.m_RefModifyType = new System.Windows.Forms.ComboBox();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_RefCoordSystem
            // 
            this.m_RefCoordSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefCoordSystem.GraphicalFrameSize = 0.25;
            this.m_RefCoordSystem.GraphicalFrameWidth = 5;
            this.m_RefCoordSystem.Location = new System.Drawing.Point(0, 40);
            this.m_RefCoordSystem.Name = "m_RefCoordSystem";
            this.m_RefCoordSystem.RefCoordSys = null;
            this.m_RefCoordSystem.ShowGraphicalFrame = true;
            this.m_RefCoordSystem.Size = new System.Drawing.Size(288, 21);
            this.m_RefCoordSystem.TabIndex = 0;
            this.m_RefCoordSystem.Text = "referenceComboBox1";
            // 
            // m_lbRefCoordSystem
            // 
            this.m_lbRefCoordSystem.AutoSize = true;
            this.m_lbRefCoordSystem.Location = new System.Drawing.Point(0, 20);
            this.m_lbRefCoordSystem.Name = "m_lbRefCoordSystem";
            this.m_lbRefCoordSystem.Size = new System.Drawing.Size(57, 13);
            this.m_lbRefCoordSystem.TabIndex = 1;
            this.m_lbRefCoordSystem.Text = "Reference";
            // 
            // m_LinkToTarget
            // 
            this.m_LinkToTarget.AutoSize = true;
            this.m_LinkToTarget.Location = new System.Drawing.Point(113, 67);
            this.m_LinkToTarget.Name = "m_LinkToTarget";
            this.m_LinkToTarget.Size = new System.Drawing.Size(90, 17);
            this.m_LinkToTarget.TabIndex = 4;
            this.m_LinkToTarget.Text = "LinkToTarget";
            this.m_LinkToTarget.UseVisualStyleBackColor = true;
            this.m_LinkToTarget.CheckedChanged += new System.EventHandler(this.m_LinkToTarget_CheckedChanged);
            // 
            // m_InfoLabel
            // 
            this.m_InfoLabel.AutoSize = true;
            this.m_InfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_InfoLabel.Location = new System.Drawing.Point(0, 0);
            this.m_InfoLabel.Name = "m_InfoLabel";
            this.m_InfoLabel.Size = new System.Drawing.Size(146, 15);
            this.m_InfoLabel.TabIndex = 5;
            this.m_InfoLabel.Text = "Apply on process instructions";
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "NotSelected.ico");
            this.m_ImageList.Images.SetKeyName(1, "Selected.ico");
            // 
            // m_ModRelative
            // 
            this.m_ModRelative.AutoSize = true;
            this.m_ModRelative.Location = new System.Drawing.Point(0, 67);
            this.m_ModRelative.Name = "m_ModRelative";
            this.m_ModRelative.Size = new System.Drawing.Size(65, 17);
            this.m_ModRelative.TabIndex = 9;
            this.m_ModRelative.Text = "Relative";
            this.m_ModRelative.UseVisualStyleBackColor = true;
            this.m_ModRelative.CheckedChanged += new System.EventHandler(this.m_ModRelative_CheckedChanged);
            // 
            // m_RefModifyType
            // 
            this.m_RefModifyType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RefModifyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_RefModifyType.FormattingEnabled = true;
            this.m_RefModifyType.Location = new System.Drawing.Point(0, 90);
            this.m_RefModifyType.Name = "m_RefModifyType";
            this.m_RefModifyType.Size = new System.Drawing.Size(288, 21);
            this.m_RefModifyType.TabIndex = 10;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(226, 238);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(59, 25);
            this.m_Cancel.TabIndex = 12;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(164, 238);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(56, 25);
            this.m_OK.TabIndex = 11;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // ucModifyRcsRot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_RefModifyType);
            this.Controls.Add(this.m_ModRelative);
            this.Controls.Add(this.m_InfoLabel);
            this.Controls.Add(this.m_LinkToTarget);
            this.Controls.Add(this.m_lbRefCoordSystem);
            this.Controls.Add(this.m_RefCoordSystem);
            this.Name = "ucModifyRcsRot";
            this.Size = new System.Drawing.Size(288, 266);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ABB.Robotics.RobotStudio.Stations.Forms.ReferenceComboBox m_RefCoordSystem;
        private System.Windows.Forms.Label m_lbRefCoordSystem;
        private System.Windows.Forms.CheckBox m_LinkToTarget;
        private System.Windows.Forms.Label m_InfoLabel;
        private System.Windows.Forms.ImageList m_ImageList;
        private System.Windows.Forms.CheckBox m_ModRelative;
        private System.Windows.Forms.ComboBox m_RefModifyType;
        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_OK;
    }
}
