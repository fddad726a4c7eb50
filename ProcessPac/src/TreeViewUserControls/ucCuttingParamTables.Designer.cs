namespace ProcessPac.TreeViewUserControls
{
    partial class ucCuttingParamTables
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_CuttingParamTableName = new System.Windows.Forms.TextBox();
            this.tabCuttingParamterTable = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cutting Param Table Name";
            // 
            // textBox_CuttingParamTableName
            // 
            this.textBox_CuttingParamTableName.Location = new System.Drawing.Point(205, 6);
            this.textBox_CuttingParamTableName.Name = "textBox_CuttingParamTableName";
            this.textBox_CuttingParamTableName.Size = new System.Drawing.Size(446, 22);
            this.textBox_CuttingParamTableName.TabIndex = 1;
            // 
            // tabCuttingParamterTable
            // 
            this.tabCuttingParamterTable.Location = new System.Drawing.Point(4, 25);
            this.tabCuttingParamterTable.Name = "tabCuttingParamterTable";
            this.tabCuttingParamterTable.SelectedIndex = 0;
            this.tabCuttingParamterTable.Size = new System.Drawing.Size(654, 461);
            this.tabCuttingParamterTable.TabIndex = 2;
            // 
            // ucCuttingParamTables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCuttingParamterTable);
            this.Controls.Add(this.textBox_CuttingParamTableName);
            this.Controls.Add(this.label1);
            this.Name = "ucCuttingParamTables";
            this.Size = new System.Drawing.Size(668, 535);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_CuttingParamTableName;
        private System.Windows.Forms.TabControl tabCuttingParamterTable;
    }
}
