/*
 * Hosts a ucProcessProperties control for one task and process, with OK, Apply and Cancel buttons
 * in a row under it. UpdateControl passes a task and process to the control only when they differ
 * from the last ones shown or a refresh is forced. DeactivateControl clears that memory, so the
 * next UpdateControl call always refreshes.
 */
namespace ProcessPac.TreeViewForms
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using ABB.Robotics.RobotStudio;
    using ABB.Robotics.RobotStudio.Stations;
    using ProcessPac.InstTemplates;
    using ProcessPac.ObjectLogic;
    using ProcessPac.PathViews;
    using ProcessPac.ppSupport;
    using ProcessPac.TreeViewUserControls;

    public class FormProcessProperties : CommonFormInterface
    {
        public ucProcessProperties Ctrl;
        private Button m_Apply;
        private Button m_Cancel;
        private Button m_OK;
        private IContainer components;
        /// <summary>
        /// Names of the last task and process shown; empty means nothing is shown.
        /// </summary>
        private string _TaskNAme = "";
        private string _ProcessName = "";

        public FormProcessProperties(string Header)
        {
            FormHeader = Header;
            InitializeComponent();
            BuildControls();
        }

        public void UpdateControl(RsTask Task, Process Process, bool ForceUpdate)
        {
            // A repeat call with the same task and process names and ForceUpdate false does
            // nothing. A null Task or Process throws when Name is read.
            if(((_TaskNAme != Task.Name) || (_ProcessName != Process.Name)) || ForceUpdate)
            {
                Text = FormHeader + ": " + Process.Name;
                m_Apply.Enabled = true;
                Ctrl.UpdateControl(Task, Process, Text);
                _TaskNAme = Task.Name;
                _ProcessName = Process.Name;
            }
        }

        public override void DeactivateControl()
        {
            _TaskNAme = string.Empty;
            _ProcessName = string.Empty;
            Ctrl.DeactivateControl();
        }


        private void BuildControls()
        {
            SuspendLayout();

            Text = FormHeader;
            InterfaceHelper.FormSettings(this, 3);
            // Replaces any earlier limit, so the form can grow up to 10000 by 10000 pixels.
            MaximumSize = new Size(10000, 10000);

            int Top = 4;
            int Left = 4;
            Ctrl = new ucProcessProperties();
            Controls.Add(Ctrl);
            Ctrl.Location = new Point(Left, Top);
            Width = 2 * Left + Ctrl.Width;

            // The buttons run right to left as Cancel, Apply, OK, 4 pixels apart on Cancel's row.
            // Their positions use the button widths as they are before DefineButton runs.
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 12, Ctrl.Top + Ctrl.Height + 2);
            m_Apply.Location = new Point(m_Cancel.Left - m_Apply.Width - 4, m_Cancel.Top);
            m_OK.Location = new Point(m_Apply.Left - m_OK.Width - 4, m_Cancel.Top);

            ClientSize = new Size(ClientSize.Width, m_Cancel.Top + m_Cancel.Height + InterfaceHelper.BottomBorder);

            Ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The form width was set from Ctrl, so Ctrl is refitted to the client area minus a
            // 4-pixel margin on each side. For example, a 300-pixel control in a 308-wide form
            // with a 292 client gets 284.
            Ctrl.Width = ClientSize.Width - Ctrl.Left*2;

            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, 10);
            InterfaceHelper.DefineButton(this, m_Apply, (int)eInterfaceButtonType.Apply, 10);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, 10);

            ResumeLayout(true);
        }

        private void Ctrl_EnableApply(object r, bool e)
        {
            m_Apply.Enabled = e;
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
            m_Apply = new Button();
            m_Cancel = new Button();
            m_OK = new Button();
            SuspendLayout();
            // 
            // m_Apply
            // 
            m_Apply.Anchor = AnchorStyles.None;
            m_Apply.Location = new Point(156, 231);
            m_Apply.Name = "m_Apply";
            m_Apply.Size = new Size(56, 23);
            m_Apply.TabIndex = 0;
            m_Apply.Text = "Apply";
            m_Apply.UseVisualStyleBackColor = true;
            // 
            // m_Cancel
            // 
            m_Cancel.Anchor = AnchorStyles.None;
            m_Cancel.Location = new Point(218, 231);
            m_Cancel.Name = "m_Cancel";
            m_Cancel.Size = new Size(59, 23);
            m_Cancel.TabIndex = 1;
            m_Cancel.Text = "Cancel";
            m_Cancel.UseVisualStyleBackColor = true;
            // 
            // m_OK
            // 
            m_OK.Location = new Point(91, 231);
            m_OK.Name = "m_OK";
            m_OK.Size = new Size(59, 23);
            m_OK.TabIndex = 2;
            m_OK.Text = "OK";
            m_OK.UseVisualStyleBackColor = true;
            // 
            // FormProcessProperties
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 266);
            Controls.Add(m_OK);
            Controls.Add(m_Cancel);
            Controls.Add(m_Apply);
            Name = "FormProcessProperties";
            StartPosition = FormStartPosition.Manual;
            Text = "Process Properties";
            ResumeLayout(false);
        }
    }
}
