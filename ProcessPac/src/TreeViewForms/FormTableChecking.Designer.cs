namespace ProcessPac.TreeViewForms
{
    partial class FormTableChecking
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
            this.bnt_ok = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.btn_udpate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bnt_ok
            // 
            this.bnt_ok.AutoSize = true;
            this.bnt_ok.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bnt_ok.Location = new System.Drawing.Point(448, 343);
            this.bnt_ok.Margin = new System.Windows.Forms.Padding(2);
            this.bnt_ok.Name = "bnt_ok";
            this.bnt_ok.Size = new System.Drawing.Size(29, 23);
            this.bnt_ok.TabIndex = 2;
            this.bnt_ok.Text = "ok";
            this.bnt_ok.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(492, 344);
            this.tabControl1.TabIndex = 3;
            // 
            // btn_udpate
            // 
            this.btn_udpate.AutoSize = true;
            this.btn_udpate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_udpate.Location = new System.Drawing.Point(333, 344);
            this.btn_udpate.Margin = new System.Windows.Forms.Padding(2);
            this.btn_udpate.Name = "btn_udpate";
            this.btn_udpate.Size = new System.Drawing.Size(52, 23);
            this.btn_udpate.TabIndex = 4;
            this.btn_udpate.Text = "Update";
            this.btn_udpate.UseVisualStyleBackColor = true;
            this.btn_udpate.Click += new System.EventHandler(this.btn_udpate_Click);
            // 
            // FormTableChecking
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(492, 364);
            this.Controls.Add(this.btn_udpate);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bnt_ok);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormTableChecking";
            this.Text = "FormTableChecking";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bnt_ok;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button btn_udpate;
    }
}
