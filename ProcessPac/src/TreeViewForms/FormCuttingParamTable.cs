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
    public class FormCuttingParamTable : CuttingEditDialog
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
            LayOut(this, Ctrl, (m_Cancel, eInterfaceButtonType.Cancel), (m_Apply, eInterfaceButtonType.Apply), (m_OK, eInterfaceButtonType.OK));
        }

        /// <summary>
        /// Lays a cutting dialog out: the control at the top, and under it the buttons, right-aligned
        /// in the order given from the right.
        /// </summary>
        internal static void LayOut(CommonFormInterface form, Control ctrl, params (Button Button, eInterfaceButtonType Type)[] buttons)
        {
            ctrl.Location = new Point(4, 4);
            form.Controls.Add(ctrl);
            for (int i = buttons.Length - 1; i >= 0; i--) form.Controls.Add(buttons[i].Button);
            foreach (var b in buttons) InterfaceHelper.DefineButton(form, b.Button, (int)b.Type, -1);
            form.ClientSize = new Size(ctrl.Width + 8, ctrl.Bottom + buttons[buttons.Length - 1].Button.Height + 12);
            int right = form.ClientSize.Width - 8 + 4;
            foreach (var b in buttons)
            {
                b.Button.Location = new Point(right - 4 - b.Button.Width, ctrl.Bottom + 4);
                right = b.Button.Left;
            }
        }

        public void UpdateControl(CuttingParamTable Table, LsArrayList<string> ExistingNames)
        {
            Text = FormHeader + ": " + Table.Name;
            Ctrl.UpdateControl(Table, FormHeader, ExistingNames);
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
