/*
 * Shows a ucPartProperties control in a dialog with OK and Cancel buttons placed under it. The
 * constructor builds the layout and then subscribes to the control's SizeUpdated and ApplyEnabled
 * events. Each size change re-places the buttons, refits the client height and moves the form near
 * StartLocation. OK passes to the base handler only after the control accepts its data. In Modify
 * mode OK starts disabled until the control re-enables it.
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

    public class FormPartProperties : CommonFormInterface
    {
        public ucPartProperties Ctrl;
        private Button m_Cancel;
        private Button m_OK;
        /// <summary>
        /// True when editing existing data. It is passed inverted to DataIsValid and also locks the
        /// path list.
        /// </summary>
        private bool _Modify;
        private IContainer components;

        public FormPartProperties(string Header, Point StartLocation, bool Modify)
        {
            _Modify = Modify;
            InitializeComponent();
            BuildControls();
            FormHeader = Header;
            this.StartLocation = StartLocation;
            this.Text = Header;
            Ctrl.SizeUpdated += Ctrl_SizeUpdated;
            Ctrl.ApplyEnabled += Ctrl_EnableApply;
            // This runs after BuildControls, because Ctrl and m_OK must exist before they are
            // changed here.
            if(_Modify) 
            {
                m_OK.Enabled = false;
                Ctrl.PathListModifiable = false;
            }
        }

        private void BuildControls()
        {
            SuspendLayout();
            int Height = 8;
            int Left = 4;
            Ctrl = new ucPartProperties();
            Controls.Add(Ctrl);
            Ctrl.Location = new Point(Left, Height);

            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);

            // The buttons sit 4 pixels below Ctrl: with Ctrl at y 8 and 200 high, they are placed
            // at y 212. The client height then ends 4 pixels below OK.
            Height = Ctrl.Top + Ctrl.Height + 4;
            Width = Ctrl.Width + 20;
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Height);
            // OK is placed relative to Cancel's left edge, so Cancel must be positioned first.
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, Height);

            Height = Height + m_OK.Height + 4;
            ClientSize = new Size(ClientSize.Width, Height);
            ResumeLayout(true);
        }

        private void Ctrl_SizeUpdated(object r, EventArgs e)
        {
            SuspendLayout();
            int Height = Ctrl.Top + Ctrl.Height + 4;
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Height);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, Height);
            Height = Height + m_OK.Height + 4;
            ClientSize = new Size(ClientSize.Width, Height);
            ResumeLayout(true);
            // Anchors are set after the repositioning, so later user resizing stretches Ctrl and
            // keeps both buttons at the bottom right.
            Ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // Requests a spot a quarter of the form's size up and left of StartLocation. A 280 by
            // 240 form opened at (400, 300) asks for (330, 240).
            this.Location = PpHelper.AdjustedFormStartLocation(StartLocation.X - this.Width/4, StartLocation.Y - this.Height/4, Width, this.Height);

        }


        public override void m_OK_Click(object sender, EventArgs e)
        {
            if(Ctrl.DataIsValid(!_Modify))
            {
                // Runs only when validation passes, and before the base OK handling.
                Ctrl.RefreshCollisionSetting();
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
            this.m_Cancel = new System.Windows.Forms.Button();
            this.m_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_Cancel
            // 
            this.m_Cancel.Location = new System.Drawing.Point(204, 220);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.Size = new System.Drawing.Size(61, 24);
            this.m_Cancel.TabIndex = 0;
            this.m_Cancel.Text = "Cancel";
            this.m_Cancel.UseVisualStyleBackColor = true;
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
            // FormPartProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 256);
            this.ControlBox = false;
            this.Controls.Add(this.m_OK);
            this.Controls.Add(this.m_Cancel);
            this.MaximizeBox = false;
            this.Name = "FormPartProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormPartProperties";
            this.ResumeLayout(false);

        }
    }
}
