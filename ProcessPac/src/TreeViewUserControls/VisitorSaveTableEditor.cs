/*
 * Copies edits from a tabbed table editor back into a cutting parameter table through visitor
 * double dispatch. VisitTable rebuilds both group lists from their head groups and the tab pages,
 * and VisitGroup matches grid rows to attributes by name, leaving VisitAtt to copy each row's
 * value. Any exception is logged and turns the result into false.
 */
using ProcessPac.InstTemplates;
using ProcessPac.ppSupport;
using System;
using System.Windows.Forms;

namespace ProcessPac.TreeViewUserControls
{
    public class VisitorSaveTableEditor : LsVisitor
    {
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            if (table == null)
            {
                return false;
            }

            bool bRet = true;
            try
            {
                TabControl.TabPageCollection tabList = obj as TabControl.TabPageCollection;

                // Heads are cloned before Clear so they survive; an empty list throws here, before
                // anything is cleared, leaving the table unchanged.
                ParamGroup tHead = table.CuttingParamGroups[0].Clone() as ParamGroup;
                ParamGroup pHead = table.PiercingParamGroups[0].Clone() as ParamGroup;
                table.CuttingParamGroups.Clear();
                table.CuttingParamGroups.Add(tHead);
                table.PiercingParamGroups.Clear();
                table.PiercingParamGroups.Add(pHead);

                foreach (TabPage page in tabList)
                {
                    // Tooltip text decides each page's role: head pages are skipped, pages
                    // matching neither list are ignored, and a tooltip containing both names goes
                    // to cutting.
                    if (-1 == page.ToolTipText.IndexOf("TableHead"))
                    {
                        if (-1 != page.ToolTipText.IndexOf("CuttingParamGroups"))
                        {
                            // The new group is built from the head clone that now sits at index 0.
                            ParamGroup group = new ParamGroup(table.CuttingParamGroups[0], page.ToolTipText);
                            group.Accept(page, this);
                            table.CuttingParamGroups.Add(group);
                        }
                        else if (-1 != page.ToolTipText.IndexOf("PiercingParamGroups"))
                        {
                            ParamGroup group = new ParamGroup(table.PiercingParamGroups[0], page.ToolTipText);
                            group.Accept(page, this);
                            table.PiercingParamGroups.Add(group);
                        }
                    }
                }
            }
            catch
            {
                PPDebug.WriteToLog("SystemException with VisitorSaveTableEditor.VisitTable", DebugLevel.General);
                bRet = false;
            }

            return bRet;
        }

        public override bool VisitGroup(object obj, ParamGroup group)
        {
            if (group == null)
            {
                return false;
            }

            bool bRet = true;
            try
            {
                TabPage tabPage = obj as TabPage;

                // Only the first grid on the page is used; with none, the group is left untouched
                // and true is returned.
                DataGridView dg = null;
                foreach (Control control in tabPage.Controls)
                {
                    if (control is DataGridView)
                    {
                        dg = control as DataGridView;
                        break;
                    }
                }

                if (dg != null)
                {
                    foreach (DataGridViewRow row in dg.Rows)
                    {
                        // Column 0 holds the attribute name; rows with unknown names are skipped,
                        // while a null name throws, stopping after the rows already written.
                        ParamAtt att = group[row.Cells[0].Value.ToString()];
                        if (att != null)
                        {
                            att.Accept(row, this);
                        }
                    }
                }
            }
            catch
            {
                PPDebug.WriteToLog("SystemException with VisitorSaveTableEditor.VisitGroup", DebugLevel.General);
                bRet = false;
            }

            return bRet;
        }

        public override bool VisitAtt(object obj, ParamAtt att)
        {
            if (att == null)
            {
                return false;
            }

            bool bRet = true;
            try
            {
                DataGridViewRow row = obj as DataGridViewRow;

                // Column 2 holds the value text; a null cell throws and leaves the old value.
                att._value = row.Cells[2].Value.ToString();     //only value
            }
            catch
            {
                PPDebug.WriteToLog("SystemException with VisitorSaveTableEditor.VisitAtt", DebugLevel.General);
                bRet = false;
            }

            return bRet;
        }
    }
}
