/*
 * Shows a ucPathProperties control in a dialog with OK and Close buttons under it, sized to fit
 * the control and limited in how far it can be resized. The constructor lays out the controls and
 * then follows the control's SizeUpdated and ApplyEnabled events. Each size change re-places the
 * buttons, refits the height, resets the size limits and moves the form near StartLocation. OK
 * passes to the base handler only when the control's DataIsValid accepts the data.
 */
namespace ProcessPac.TreeViewForms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using ProcessPac.PathViews;
    using ProcessPac.ppSupport;
    using ProcessPac.TreeViewUserControls;

    public class FormPathProperties : CommonFormInterface
    {
        public ucPathProperties Ctrl;
        private Button m_Close;
        private Button m_OK;
        private bool _Modify;
        private IContainer components;

        public FormPathProperties(string Header, Point StartLocation, bool Modify)
        {
            _Modify = Modify;
            InitializeComponent();
            BuildControls();
            FormHeader = Header;
            this.StartLocation = StartLocation;
            this.Text = Header;
            Ctrl.SizeUpdated += Ctrl_SizeUpdated;
            Ctrl.ApplyEnabled += Ctrl_EnableApply;
            // In Modify mode, OK stays disabled until the control raises ApplyEnabled with true.
            if(_Modify) m_OK.Enabled = false;
        }

        private void BuildControls()
        {
            SuspendLayout();
            int Height = 8;
            int Left = 4;
            InterfaceHelper.FormSettings(this);
            Ctrl = new ucPathProperties();
            Controls.Add(Ctrl);
            Ctrl.Location = new Point(Left, Height);

            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);
            InterfaceHelper.DefineButton(this, m_Close, (int)eInterfaceButtonType.Close, -1);

            Height = Ctrl.Top + Ctrl.Height + 4;
            // The outer width is Ctrl's width plus 16. The right-aligned buttons are computed from
            // the client width that results.
            Width = Ctrl.Width + 16;
            m_Close.Location = new Point(ClientSize.Width - m_Close.Width - 12, Height);
            m_OK.Location = new Point(m_Close.Left - m_OK.Width - 4, Height);

            Height = Height + m_OK.Height + 4;
            ClientSize = new Size(ClientSize.Width, Height);
            // The limits are set after ClientSize, so this.Height already includes the buttons. A
            // 61-pixel Close button gives a minimum width of 183. The height may grow to twice the
            // fitted height but not shrink below it.
            MinimumSize = new Size(3*m_Close.Width, this.Height);
            MaximumSize = new Size(MaximumSize.Width, 2*this.Height);

            ResumeLayout(true);
        }

        private void Ctrl_SizeUpdated(object r, EventArgs e)
        {
            SuspendLayout();
            int Height = Ctrl.Top + Ctrl.Height + 4;
            m_Close.Location = new Point(ClientSize.Width - m_Close.Width - 12, Height);
            m_OK.Location = new Point(m_Close.Left - m_OK.Width - 4, Height);
            Height = Height + m_OK.Height + 4;
            ClientSize = new Size(ClientSize.Width, Height);
            // The minimum width set in BuildControls is kept; only the height bounds follow the
            // new fitted height.
            MinimumSize = new Size(MinimumSize.Width, this.Height);
            MaximumSize = new Size(MaximumSize.Width, 2*this.Height);
            ResumeLayout(true);
            Ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_Close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // Asks for a position a quarter of the form's width and height up and left of
            // StartLocation.
            this.Location = PpHelper.AdjustedFormStartLocation(StartLocation.X - this.Width/4, StartLocation.Y - this.Height/4, Width, this.Height);
        }

        public override void m_OK_Click(object sender, EventArgs e)
        {
            if(Ctrl.DataIsValid(!_Modify))
            {
                base.m_OK_Click(sender, e);
            }
        }

        private void Ctrl_EnableApply(object r, bool e)
        {
            m_OK.Enabled = e;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_Close = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_Close
            // 
            this.m_Close.Location = new System.Drawing.Point(204, 220);
            this.m_Close.Name = "m_Close";
            this.m_Close.Size = new System.Drawing.Size(61, 24);
            this.m_Close.TabIndex = 0;
            this.m_Close.Text = "Close";
            this.m_Close.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            this.m_OK.Location = new System.Drawing.Point(129, 218);
            this.m_OK.Name = "m_OK";
            this.m_OK.Size = new System.Drawing.Size(69, 26);
            this.m_OK.TabIndex = 1;
            this.m_OK.Text = "OK";
            this.m_OK.UseVisualStyleBackColor = true;
            // 
            // FormPathProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 256);
            this.ControlBox = false;
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Close);
            this.MaximizeBox = false;
            this.Name = "FormPathProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormPathProperties";
            this.ResumeLayout(false);

        }
    }
}
