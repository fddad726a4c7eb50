using System.Drawing;
using System.Windows.Forms;
namespace ProcessPac.EditForms
{
    partial class ucEditAxesValues
    {
        
        
        // Required designer variable.
        
        private System.ComponentModel.IContainer components;
        
        /// Clean up any resources being used.
        
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            DeactivateControl();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        // m_grRobotAxes
        
        private GroupBox m_grRobotAxes;
        
        // m_grExternalAxes
        
        private GroupBox m_grExternalAxes;
        
        private Button m_Cancel;
        private Button m_Apply;
        private CheckBox m_FineTune;
        
        private Button m_Present;
        
        private System.Windows.Forms.ToolTip m_ToolTip;
        private System.Windows.Forms.Timer tiUndoEnd;

        #region Windows Form Designer generated code

        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grRobotAxes = new System.Windows.Forms.GroupBox();
            this.m_grExternalAxes = new System.Windows.Forms.GroupBox();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_Apply = new System.Windows.Forms.Button();
            this.m_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_Present = new System.Windows.Forms.Button();
            this.m_FineTune = new System.Windows.Forms.CheckBox();
            this.tiUndoEnd = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            // m_grRobotAxes
            //
            this.m_grRobotAxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grRobotAxes.Location = new System.Drawing.Point(8, 4);
            this.m_grRobotAxes.Name = "m_grRobotAxes";
            this.m_grRobotAxes.Size = new System.Drawing.Size(350, 136);
            this.m_grRobotAxes.TabIndex = 0;
            this.m_grRobotAxes.TabStop = false;
            this.m_grRobotAxes.Text = "Robot axes";
            //
            // m_grExternalAxes
            //
            this.m_grExternalAxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grExternalAxes.Location = new System.Drawing.Point(8, 152);
            this.m_grExternalAxes.Name = "m_grExternalAxes";
            this.m_grExternalAxes.Size = new System.Drawing.Size(350, 152);
            this.m_grExternalAxes.TabIndex = 1;
            this.m_grExternalAxes.TabStop = false;
            this.m_grExternalAxes.Text = "External axes";
            //
            // m_Cancel
            //
            this.m_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Cancel.Location = new System.Drawing.Point(278, 312);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(72, 24);
            this.m_Cancel.TabIndex = 2;
            this.m_Cancel.Text = "Cancel";
            //
            // m_Apply
            //
            this.m_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Apply.Location = new System.Drawing.Point(206, 312);
            this.m_Apply.Name = "m_Apply";
            this.m_Apply.Size = new System.Drawing.Size(64, 24);
            this.m_Apply.TabIndex = 3;
            this.m_Apply.Text = "Apply";
            //
            // m_Present
            //
            this.m_Present.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Present.Location = new System.Drawing.Point(137, 312);
            this.m_Present.Name = "m_Present";
            this.m_Present.Size = new System.Drawing.Size(64, 24);
            this.m_Present.TabIndex = 7;
            this.m_Present.Text = "Present";
            //
            // m_FineTune
            //
            this.m_FineTune.AutoSize = true;
            this.m_FineTune.Location = new System.Drawing.Point(12, 312);
            this.m_FineTune.Name = "m_FineTune";
            this.m_FineTune.Size = new System.Drawing.Size(74, 17);
            this.m_FineTune.TabIndex = 8;
            this.m_FineTune.Text = "Fine Tune";
            this.m_FineTune.UseVisualStyleBackColor = true;
            this.m_FineTune.CheckedChanged += new System.EventHandler(this.m_FineTune_CheckedChanged);
            //
            // tiUndoEnd
            //
            this.tiUndoEnd.Interval = 1000;
            this.tiUndoEnd.Tick += new System.EventHandler(this.tiUndoEnd_Tick);
            //
            // FormEditAxesValues
            //
            this.Controls.Add(this.m_FineTune);
            this.Controls.Add(this.m_Present);
            this.Controls.Add(this.m_Apply);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_grExternalAxes);
            this.Controls.Add(this.m_grRobotAxes);
            this.MaximumSize = new System.Drawing.Size(500, 500);
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "FormEditAxesValues";
            this.Size = new System.Drawing.Size(366, 349);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
