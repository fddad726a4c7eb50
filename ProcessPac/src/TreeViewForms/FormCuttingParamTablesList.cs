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
            FormCuttingParamTable.LayOut(this, Ctrl, (m_Cancel, eInterfaceButtonType.Cancel), (m_OK, eInterfaceButtonType.OK));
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
