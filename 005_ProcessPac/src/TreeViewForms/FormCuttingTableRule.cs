using System;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.PathViews;
using ProcessPac.TreeViewUserControls;

namespace ProcessPac.TreeViewForms
{
    /// <summary>
    /// Dialog that edits the cutting table rules of a task in ucCuttingTableRules; the caller
    /// calls ApplyChanges on Apply and OK.
    /// </summary>
    public class FormCuttingTableRule : CommonFormInterface
    {
        public ucCuttingTableRules Ctrl;
        private readonly Button m_OK = new Button();
        private readonly Button m_Apply = new Button();
        private readonly Button m_Cancel = new Button();

        public FormCuttingTableRule(string Header)
        {
            FormHeader = Header;
            Text = Header;
            Ctrl = new ucCuttingTableRules();
            Ctrl.Location = new Point(4, 4);
            Controls.Add(Ctrl);
            Controls.Add(m_OK);
            Controls.Add(m_Apply);
            Controls.Add(m_Cancel);
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, m_Apply, (int)eInterfaceButtonType.Apply, -1);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);
            ClientSize = new Size(Ctrl.Width + 8, Ctrl.Bottom + m_OK.Height + 12);
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 8, Ctrl.Bottom + 4);
            m_Apply.Location = new Point(m_Cancel.Left - m_Apply.Width - 4, m_Cancel.Top);
            m_OK.Location = new Point(m_Apply.Left - m_OK.Width - 4, m_Cancel.Top);
        }

        public void UpdateControl(LsTableRules Rules)
        {
            Ctrl.UpdateControl(Rules);
        }

        public bool ApplyChanges()
        {
            return Ctrl.ApplyChanges();
        }

        public override void DeactivateControl()
        {
            Ctrl.DeactivateControl();
        }
    }
}
