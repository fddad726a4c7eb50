/*
 * Wraps a WPF element in a Windows Forms settings control so it can appear as a ProcessPac panel.
 * An ElementHost filling the control shows the element, and the constructor applies the caption
 * and preferred size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ProcessPac.PpSettingCtrl;

namespace HostWpfUserControl
{
    public class UCHost : ProcessPac.PpSettingCtrl.UCBase
    {
        private IContainer components;
        System.Windows.Forms.Integration.ElementHost elementHost1;

        public UCHost(System.Windows.UIElement childControl, string caption, System.Windows.Size preferredSize)
        {
            InitializeComponent();

            // InitializeComponent must run first, since it creates elementHost1. The preferred
            // size replaces the designer's 358 by 598, and fractional WPF sizes are truncated.
            this.elementHost1.Child = childControl;
            this.Size = new System.Drawing.Size((int)preferredSize.Width, (int)preferredSize.Height);
            this.elementHost1.Size = this.Size;
            this.ControlHeaderText = caption;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.AutoSize = true;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(1, 1);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // UCHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "UCHost";
            this.Size = new System.Drawing.Size(358, 598);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
