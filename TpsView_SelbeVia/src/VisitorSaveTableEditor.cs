/*
 * Copies what the user edited in the table editor's tab pages back into a CuttingParamTable.
 * VisitTable keeps a clone of the first cutting group and the first piercing group and empties
 * both group lists. It then walks the tab pages in order, sending the Head page to the table head
 * and building one new group from the first group for each Cut or Pier page. VisitGroup finds each
 * list row's attribute by name, and VisitAtt copies that row's Value column into it. Every method
 * logs and reports its own exceptions and returns false instead of throwing.
 */
using System;
using ABB.Robotics;
using ABB.Robotics.Tps.Windows.Forms;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// This class defined the operation methods of controls on Table Editor.
    /// </summary>
    public class VisitorSaveTableEditor : TpsView_Calibration.LsVisitor
    {
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            if (table == null)
                return false;
            bool rVal = true;

            try
            {
                TabControl tabControl = obj as TabControl;
                // Index 0 groups never get a tab page, so they are cloned before the lists are
                // cleared and put back as the first entry; they are also the source each rebuilt
                // group is made from.
                ParamGroup tMainCutPara = table.CuttingParamGroups[0].Clone() as ParamGroup;
                ParamGroup tMainPierctPara = table.PiercingParamGroups[0].Clone() as ParamGroup;
                // From here on the group lists hold only the index 0 group plus one group per
                // matching tab page, in tab order; groups without a page are not rebuilt.
                table.CuttingParamGroups.Clear();
                table.CuttingParamGroups.Add(tMainCutPara);
                table.PiercingParamGroups.Clear();
                table.PiercingParamGroups.Add(tMainPierctPara);

                ParamGroup newGroup;
                foreach (TabPage tablePage in tabControl.TabPages)
                {
                    // Pages are told apart by substrings of their text, checked in the order Head,
                    // Cut, Pier; a {*} marker in front does not stop the match.
                    if (-1 != tablePage.Text.IndexOf("Head"))
                    {
                        table.TableHead.Accept(tablePage,this);

                    }
                    else if (-1 != tablePage.Text.IndexOf("Cut"))
                    {
                        // The group number is the last character of the page text, so a page
                        // titled {*}Cut3 gives the group name CuttingParamGroups{3}, the same
                        // digit the show visitor took from the group name.
                        newGroup = new ParamGroup(table.CuttingParamGroups[0],"CuttingParamGroups{" + tablePage.Text.Substring(tablePage.Text.Length - 1,1) + "}");
                        newGroup.Accept(tablePage,this);
                        table.CuttingParamGroups.Add(newGroup);
                    }
                    else if (-1 != tablePage.Text.IndexOf("Pier"))
                    {
                        // Same naming rule as for cutting pages, e.g. Pier2 gives
                        // PiercingParamGroups{2}.
                        newGroup = new ParamGroup(table.PiercingParamGroups[0],"PiercingParamGroups{" + tablePage.Text.Substring(tablePage.Text.Length - 1,1) + "}");
                        newGroup.Accept(tablePage,this);
                        table.PiercingParamGroups.Add(newGroup);
                    }
                }
            }
            catch (GeneralException gE) 
            {
                FPDebug.WriteToLog("GeneralException with VisitorSaveTableEditor.VisitTable",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorSaveTableEditor.VisitTable" + gE.Message);
                rVal = false;
            } 
            catch (Exception ex) 
            {
                FPDebug.WriteToLog("SystemException with VisitorSaveTableEditor.VisitTable",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorSaveTableEditor.VisitTable" + ex.Message);
                rVal = false;
            } 

            return rVal;
        }

        public override bool VisitGroup(object obj, ParamGroup group)
        {
            if (group == null)
                return false;
            bool rVal = true;
            try 
            {
                TabPage tableEditPage = obj as TabPage;

                // The list view is read as the page's first control and the optional rule label as
                // its second, the order in which the show visitor adds them.
                ListView listView = (ListView)tableEditPage.Controls[0];
                TpsLabel ruleLabel = null;
                // A second control that is not a TpsLabel makes the cast throw; the inner catch
                // turns that into no rule instead of failing the group.
                try
                {
                    if(tableEditPage.Controls.Count > 1)
                    {
                        ruleLabel = (TpsLabel)tableEditPage.Controls[1];
                    }
                }
                catch
                {
                    ruleLabel = null;
                }
                foreach (ListViewItem listParam in listView.Items)
                {
                    // Rows are matched to attributes by the name in the first column; only the
                    // first match is updated, and attributes with no row, such as ones left out on
                    // the show side, are not touched here.
                    for (int i = 0; i < group.attList.Count; i++)
                    {
                        if (group.attList[i]._name == listParam.SubItems[0].Text)
                        {
                            group.attList[i].Accept(listParam,this);    
                            break;
                        }                                        
                    }
                }
                //set group rule if get it.
                if (ruleLabel != null)
                {
                    // The label only exists when the show visitor found both SDKWrapper group
                    // indexes at -1.
                    group.setRule(ruleLabel.Text);
                }
            }
            catch (GeneralException gE) 
            {
                FPDebug.WriteToLog("GeneralException with VisitorSaveTableEditor.VisitGroup",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorSaveTableEditor.VisitGroup " + gE.Message);
                rVal = false;
            } 
            catch (Exception ex) 
            {
                FPDebug.WriteToLog("SystemException with VisitorSaveTableEditor.VisitGroup",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorSaveTableEditor.VisitGroup" + ex.Message);
                rVal = false;
            } 

            return rVal;
        }

        public override bool VisitAtt(object obj,ParamAtt att)
        {
            if (att == null)
                return false;
            bool rVal = true;
            try 
            {
                ListViewItem listParam = obj as ListViewItem;
                // Column 1 is the Value column; an item that is null or has too few subitems
                // throws, and the catch below turns that into a false result.
                att._value = listParam.SubItems[1].Text;
            }
            catch (GeneralException gE) 
            {
                FPDebug.WriteToLog("GeneralException with VisitorSaveTableEditor.VisitAtt",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorSaveTableEditor.VisitAtt " + gE.Message);
                rVal = false;
            } 
            catch (Exception ex) 
            {
                FPDebug.WriteToLog("SystemException with VisitorSaveTableEditor.VisitAtt",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorSaveTableEditor.VisitAtt" + ex.Message);
                rVal = false;
            } 

            return rVal;
        }

    }
}
