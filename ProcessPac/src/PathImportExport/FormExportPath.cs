/*
 * Dialog that hosts a ucExportPath control and lays out its own OK and Cancel buttons below it.
 * Both constructors build the layout and then place the form near a start point through
 * PpHelper.AdjustedFormStartLocation. Only the header-only constructor sets FormType, and it takes
 * the start point from the mouse position. OK and Cancel each deactivate the hosted control before
 * the base handler runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ProcessPac.ppSupport;
using ProcessPac.PathViews;

namespace ProcessPac.PathImportExport
{
    public class FormExportPath : CommonFormInterface
    {
        public ucExportPath Ctrl;

        public FormExportPath(string Header)
        {
            FormType = eFormType.CreateData;
            FormHeader = Header;
            StartLocation = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            InitializeComponent();
            BuildControls();
            Location = PpHelper.AdjustedFormStartLocation(StartLocation.X, StartLocation.Y, Width, Height, true);
        }

        /// <summary>
        /// Unlike the header-only constructor, this one does not set FormType and uses the given
        /// point instead of the mouse position.
        /// </summary>
        public FormExportPath(string Header, Point StartLocation)
        {
            FormHeader = Header;
            this.StartLocation = StartLocation;
            InitializeComponent();
            BuildControls();
            Location = PpHelper.AdjustedFormStartLocation(this.StartLocation.X, this.StartLocation.Y, Width, Height, true);
        }

        /// <summary>
        /// Sizes the hosted control to the client width minus a 4-pixel margin on each side. It
        /// puts Cancel below the control 12 pixels from the right edge, with OK 4 pixels to its
        /// left, then sets the client height to end just under the buttons plus the bottom border.
        /// </summary>
        private void BuildControls()
        {
            SuspendLayout();
            Text = FormHeader;
            InterfaceHelper.FormSettings(this, 2);
            Width = 600;
            int hSpace = 4, vSpace = 4;
            Ctrl = new ucExportPath(ClientSize.Width - 2 * hSpace);
            Ctrl.Location = new Point(hSpace, vSpace);
            Ctrl.TabIndex = 2;
            // Anchored without Bottom while the client height is changed below, so that resize
            // does not stretch the control; Bottom is added afterwards so later resizing by the
            // user does.
            Ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(Ctrl);

            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 3 * hSpace, Ctrl.Top + Ctrl.Height + 2);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - hSpace, m_Cancel.Top);
            ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);
            InterfaceHelper.DefineButton(this, m_Cancel, 4, 9);
            InterfaceHelper.DefineButton(this, m_OK, 256, 9);
            Ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The current size becomes the minimum and the maximum keeps the same height, so the
            // user can only widen the form, up to 1000 pixels.
            MinimumSize = Size;
            MaximumSize = new Size(1000, Height);
            ResumeLayout(true);
        }

        /// <summary>
        /// Deactivates the hosted control before the base form, which requires BuildControls to
        /// have created Ctrl.
        /// </summary>
        public override void DeactivateControl()
        {
            Ctrl.DeactivateControl();
            base.DeactivateControl();
        }

        public override void m_OK_Click(object sender, EventArgs e)
        {
            DeactivateControl();
            base.m_OK_Click(sender, e);
        }

        public override void m_Cancel_Click(object sender, EventArgs e)
        {
            DeactivateControl();
            base.m_Cancel_Click(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button m_OK;
        private System.Windows.Forms.Button m_Cancel;
        private void InitializeComponent()
        {
            this.m_OK = new System.Windows.Forms.Button();
            this.m_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(152, 135);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(60, 25);
            this.m_OK.TabIndex = 0;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(218, 135);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(60, 25);
            this.m_Cancel.TabIndex = 1;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
            // 
            // FormExportPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 175);
            this.ControlBox = false;
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportPath";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "FormSavePathAsText";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
