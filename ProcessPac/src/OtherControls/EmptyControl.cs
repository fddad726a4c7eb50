/*
 * An empty UserControl that scrolls automatically and scales with its font. The constructor
 * applies these layout settings, and Dispose releases the designer's component container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ProcessPac.OtherControls
{
    public class EmptyControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public EmptyControl()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless components are added to it, so the null check is needed
            // before disposing.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "EmptyControl";
            this.ResumeLayout(false);

        }
    }
}
