using System;
using System.Collections.Generic;

namespace ProcessPac.EditForms
{
    partial class ucModifyOffset
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node0", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.m_MaskSel = new System.Windows.Forms.TreeView();
            this.m_InfoLabel = new System.Windows.Forms.Label();
            this.m_ModRelative = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(253, 135);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(59, 25);
            this.m_Cancel.TabIndex = 0;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(188, 135);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(59, 25);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_MaskSel
            // 
            this.m_MaskSel.CheckBoxes = true;
            this.m_MaskSel.Location = new System.Drawing.Point(8, 45);
            this.m_MaskSel.Name = "m_MaskSel";
            treeNode1.Checked = true;
            treeNode1.Name = "Node1";
            treeNode1.Text = "Node1";
            treeNode2.Checked = true;
            treeNode2.Name = "Node0";
            treeNode2.Text = "Node0";
            this.m_MaskSel.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode2});
            this.m_MaskSel.Size = new System.Drawing.Size(108, 118);
            this.m_MaskSel.TabIndex = 2;
            this.m_MaskSel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_MaskSel_AfterSelect);
            // 
            // m_InfoLabel
            // 
            this.m_InfoLabel.AutoSize = true;
            this.m_InfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_InfoLabel.Location = new System.Drawing.Point(12, 9);
            this.m_InfoLabel.Name = "m_InfoLabel";
            this.m_InfoLabel.Size = new System.Drawing.Size(147, 15);
            this.m_InfoLabel.TabIndex = 3;
            this.m_InfoLabel.Text = "Apply on Process instructions";
            // 
            // m_ModRelative
            // 
            this.m_ModRelative.AutoSize = true;
            this.m_ModRelative.Location = new System.Drawing.Point(12, 27);
            this.m_ModRelative.Name = "m_ModRelative";
            this.m_ModRelative.Size = new System.Drawing.Size(65, 17);
            this.m_ModRelative.TabIndex = 4;
            this.m_ModRelative.Text = "Relative";
            this.m_ModRelative.UseVisualStyleBackColor = true;
            this.m_ModRelative.CheckedChanged += new System.EventHandler(this.m_ModRelative_CheckedChanged);
            // 
            // ucModifyOffset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ModRelative);
            this.Controls.Add(this.m_InfoLabel);
            this.Controls.Add(this.m_MaskSel);
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.Name = "FormModifyOffset";
            this.Size = new System.Drawing.Size(315, 173);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_Cancel;
        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.TreeView m_MaskSel;
        private System.Windows.Forms.Label m_InfoLabel;
        private System.Windows.Forms.CheckBox m_ModRelative;
    }
}
