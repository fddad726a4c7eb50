using System;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.PathViews;
using ProcessPac.TreeViewUserControls;

namespace ProcessPac.TreeViewForms
{
    /// <summary>
    /// Dialog that edits one cutting parameter table (its name and values) in ucCuttingParamTables.
    /// Apply and OK write the edits into the table; OK and Cancel close the dialog.
    /// </summary>
    public class FormCuttingParamTable : CommonFormInterface
    {
        public ucCuttingParamTables Ctrl;
        private readonly Button m_OK = new Button();
        private readonly Button m_Apply = new Button();
        private readonly Button m_Cancel = new Button();

        public FormCuttingParamTable(string Header)
        {
            FormHeader = Header;
            Text = Header;
            Ctrl = new ucCuttingParamTables();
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

        public void UpdateControl(CuttingParamTable Table, LsArrayList<string> ExistingNames)
        {
            Text = FormHeader + ": " + Table.Name;
            Ctrl.UpdateControl(Table, FormHeader, ExistingNames);
        }

        public override void m_Apply_Click(object sender, EventArgs e)
        {
            if (Ctrl.ApplyChanges())
            {
                base.m_Apply_Click(sender, e);
            }
        }

        public override void m_OK_Click(object sender, EventArgs e)
        {
            if (Ctrl.ApplyChanges())
            {
                base.m_OK_Click(sender, e);
            }
        }

        public override void DeactivateControl()
        {
            Ctrl.DeactivateControl();
        }
    }
}
