using System;
using ProcessPac.PathViews;

namespace ProcessPac.TreeViewForms
{
    /// <summary>
    /// A cutting dialog whose Apply and OK go on only when ApplyChanges takes the edits of its
    /// control, so a value the control refuses keeps the dialog open.
    /// </summary>
    public abstract class CuttingEditDialog : CommonFormInterface
    {
        public abstract bool ApplyChanges();

        public override void m_Apply_Click(object sender, EventArgs e)
        {
            if (ApplyChanges())
            {
                base.m_Apply_Click(sender, e);
            }
        }

        public override void m_OK_Click(object sender, EventArgs e)
        {
            if (ApplyChanges())
            {
                base.m_OK_Click(sender, e);
            }
        }
    }
}
