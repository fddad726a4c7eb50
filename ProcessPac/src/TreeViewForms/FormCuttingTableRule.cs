using System;
using System.Drawing;
using System.Windows.Forms;
using ProcessPac.InstTemplates;
using ProcessPac.PathViews;
using ProcessPac.TreeViewUserControls;

namespace ProcessPac.TreeViewForms
{
    /// <summary>
    /// Dialog that edits the cutting table rules of a task in ucCuttingTableRules; Apply and OK
    /// go on only when the rules take the edits.
    /// </summary>
    public class FormCuttingTableRule : CuttingEditDialog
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
            FormCuttingParamTable.LayOut(this, Ctrl, (m_Cancel, eInterfaceButtonType.Cancel), (m_Apply, eInterfaceButtonType.Apply), (m_OK, eInterfaceButtonType.OK));
        }

        public void UpdateControl(LsTableRules Rules)
        {
            Ctrl.UpdateControl(Rules);
        }

        public override bool ApplyChanges()
        {
            return Ctrl.ApplyChanges();
        }

        public override void DeactivateControl()
        {
            Ctrl.DeactivateControl();
        }
    }
}
