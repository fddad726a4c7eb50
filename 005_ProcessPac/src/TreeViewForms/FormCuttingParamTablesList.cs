using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.PathViews;
using ProcessPac.TreeViewUserControls;

namespace ProcessPac.TreeViewForms
{
    /// <summary>
    /// Dialog over ucCuttingParamTablesList: the cutting tables of a task, with new, edit, copy,
    /// delete, import and set active. The list is edited in place; OK hands it on.
    /// </summary>
    public class FormCuttingParamTablesList : CommonFormInterface
    {
        public ucCuttingParamTablesList Ctrl;
        private readonly Button m_OK = new Button();
        private readonly Button m_Cancel = new Button();
        private CuttingParamTableList _tables;

        public FormCuttingParamTablesList(string Header)
        {
            FormHeader = Header;
            Text = Header;
            Ctrl = new ucCuttingParamTablesList();
            Ctrl.Location = new Point(4, 4);
            Controls.Add(Ctrl);
            Controls.Add(m_OK);
            Controls.Add(m_Cancel);
            InterfaceHelper.DefineButton(this, m_Cancel, (int)eInterfaceButtonType.Cancel, -1);
            InterfaceHelper.DefineButton(this, m_OK, (int)eInterfaceButtonType.OK, -1);
            ClientSize = new Size(Ctrl.Width + 8, Ctrl.Bottom + m_OK.Height + 12);
            m_Cancel.Location = new Point(ClientSize.Width - m_Cancel.Width - 8, Ctrl.Bottom + 4);
            m_OK.Location = new Point(m_Cancel.Left - m_OK.Width - 4, m_Cancel.Top);
        }

        /// <summary>The tables as edited in the dialog.</summary>
        public CuttingParamTableList ParamTableList
        {
            get { return _tables; }
        }

        public void UpdateControl(CuttingParamTableList Tables, string ActiveTableName, string ControllerDirectory)
        {
            _tables = Tables;
            Ctrl.UpdateControl(Tables, null, ActiveTableName, ControllerDirectory);
        }

        /// <summary>
        /// Shows the selected table in the caption (the plain header when none).
        /// </summary>
        public void updateFormHead(CuttingParamTable Table)
        {
            Text = Table == null ? FormHeader : FormHeader + ": " + Table.Name;
        }
    }
}
