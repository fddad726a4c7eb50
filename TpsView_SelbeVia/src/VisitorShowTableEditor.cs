/*
 * Builds the table editor's tab pages from a CuttingParamTable and lets the user open a parameter
 * editor on a list row. VisitTable adds a Head page and one page for each cutting and piercing
 * group after the first, using at most six groups of each kind. VisitGroup fills a page with a
 * Name/Value list view and, when both SDKWrapper group indexes are -1, a rule label beneath it;
 * VisitAtt adds one row per attribute. Each list view keeps its group in Tag and reports
 * activation to listView_Click, which uses the table name and last activated index stored on this
 * visitor instance.
 */
using System;
using ABB.Robotics;
using ABB.Robotics.Tps.Windows.Forms;
using TpsView_SelbeVia.CustomizedCtrls;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// This class defines the operation methods of controls on Table Editor.
    /// </summary>
    public class VisitorShowTableEditor : TpsView_Calibration.LsVisitor
    {
        #region local var
        /// <summary>
        /// Set by VisitTable and read by listView_Click, which passes it to the parameter editor.
        /// </summary>
        private string strTableName = string.Empty;
        // selected index
        private int _itemSelected = -1;
        #endregion
        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            if (table == null)
                return false;
            bool rVal = true;

            try
            {
                //table name
                strTableName = table.Name;
                // create tab pages
                ABB.Robotics.Tps.Windows.Forms.TabControl tabControl = obj as ABB.Robotics.Tps.Windows.Forms.TabControl;
                // The Head page is filled before it is added to the tab control, as are the group
                // pages below.
                TabPage tablePage = new TabPage("Head");
                // update view
                table.TableHead.Accept(tablePage, this);
                tabControl.TabPages.Add(tablePage);

                int numCutGrp = table.CuttingParamGroups.Count;
                // At most six groups are used, and index 0 is never shown, so there are at most
                // five Cut pages; for example 8 groups give a warning and pages for indices 1 to
                // 5.
                if (numCutGrp > 6) 
                {
                    GRM.ShowWarningMsg(null, table.Name+".CuttingParamGroups " + GRM.TpsRM.GetString("WARNING_GROUPNUM_TOO_BIG"));
                    numCutGrp = 6;
                }
                // Index 0 is skipped; the save visitor keeps that group as the source for the
                // others.
                for(int i = 1;i < numCutGrp;i++) 
                {
                    // The page label takes the second-to-last character of the group name, so
                    // CuttingParamGroups{2} becomes Cut2; a name shorter than two characters
                    // throws and ends the build with false, keeping the pages already added.
                    tablePage = new TabPage("Cut" + table.CuttingParamGroups[i].GroupName.Substring(table.CuttingParamGroups[i].GroupName.Length - 2,1));
                    // The group whose index equals the controller's current cutting group index
                    // gets a {*} prefix, e.g. {*}Cut2.
                    if (i == SDKWrapper.IndexCuttingGroup) 
                    {
                        tablePage.Text = "{*}" + tablePage.Text;
                    }
                    table.CuttingParamGroups[i].Accept(tablePage, this);
                    tabControl.TabPages.Add(tablePage);
                }

                int numPierGrp = table.PiercingParamGroups.Count;
                if (numPierGrp > 6)
                {
                    GRM.ShowWarningMsg(null,table.Name+".PiercingParamGroups "+ GRM.TpsRM.GetString("WARNING_GROUPNUM_TOO_BIG"));
                    numPierGrp = 6;
                }

                // Same limit, numbering and marking as the cutting pages.
                for(int i = 1;i < numPierGrp;i++) 
                {
                    tablePage = new TabPage("Pier" + table.PiercingParamGroups[i].GroupName.Substring(table.PiercingParamGroups[i].GroupName.Length - 2,1));
                    if (i == SDKWrapper.IndexPiercingGroup) 
                    {
                        tablePage.Text = "{*}" + tablePage.Text;
                    }
                    table.PiercingParamGroups[i].Accept(tablePage, this);
                    tabControl.TabPages.Add(tablePage);
                }

            }		
            catch (GeneralException gE) 
            {
                FPDebug.WriteToLog("GeneralException with VisitorShowTableEditor.VisitTable",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorShowTableEditor.VisitTable " + gE.Message);
                rVal = false;
            } 
            catch (Exception ex) 
            {
                FPDebug.WriteToLog("SystemException with VisitorShowTableEditor.VisitTable",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorShowTableEditor.VisitTable" + ex.Message);
                rVal = false;
            } 

            return rVal;
        }

        /// <summary>
        /// Handles ItemActivate: activating a row whose index differs from the stored one only
        /// records that index, and activating the same index again opens TpsForm_paramEditor. For
        /// example activating row 2 stores 2, and a second activation of row 2 opens the editor
        /// with the table name, group name, attribute name and value.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            try
            {
                ListView lsView = sender as ListView;
                // Tag was set to the group in VisitGroup and supplies the group name passed to the
                // editor.
                ParamGroup tGroup = (ParamGroup)lsView.Tag;
                // if user press same item
                if (this._itemSelected == lsView.SelectedIndex)
                {
                    ListViewItem item = lsView.SelectedItem;
                    if (item != null)
                    {
                        TpsForm_paramEditor tpEditor = new TpsForm_paramEditor();
                        // The row is kept in the editor's Tag, giving the editor access to the row
                        // it edits.
                        tpEditor.Tag = item;
                        tpEditor.updateControl(strTableName, tGroup.GroupName, item.SubItems[0].Text, item.SubItems[1].Text);
                        // The editor is added to the page holding the list and brought to the
                        // front there, then shown relative to the control three levels above the
                        // list view.
                        lsView.Parent.Controls.Add(tpEditor);
                        tpEditor.BringToFront();
                        tpEditor.Visible = true;
                        tpEditor.ShowMe(lsView.Parent.Parent.Parent);
                    }
                }
                // if user another item, or this is the first time
                else
                {
                    _itemSelected = lsView.SelectedIndex;
                }

            }
            catch (GeneralException gE)
            {
                FPDebug.WriteToLog("GeneralException with listView_DoubleClick", DebugLevel.General);
                GRM.ShowExceptionMsg(null, "listView_DoubleClick " + gE.Message);
            }
            catch (Exception ex)
            {
                FPDebug.WriteToLog("SystemException with listView_DoubleClick", DebugLevel.General);
                GRM.ShowExceptionMsg(null, "listView_DoubleClick" + ex.Message);
            }
        }
        public override bool VisitGroup(object obj, ParamGroup group)
        {
            if (group == null)
                return false;
            bool rVal = true;
            try 
            {
                bool highLevel = false;
                // When both SDKWrapper indexes are -1, the page uses the layout with a rule label.
                if ((-1 == SDKWrapper.IndexCuttingGroup)&&(-1 == SDKWrapper.IndexPiercingGroup))
                {
                    highLevel = true;
                }


                TabPage tablePage = obj as TabPage;
                ListView listView = new ListView();

                listView.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
                listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
                listView.Location = new System.Drawing.Point(0,0);
                if (highLevel)
                {
                    // The shorter list leaves room for the 24-pixel rule label, placed one pixel
                    // below it at y = 0 + 260 + 1 = 261.
                    listView.Size = new System.Drawing.Size(640,260);
                }
                else
                {
                    listView.Size = new System.Drawing.Size(640,287);
                }
                listView.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
                listView.TabIndex = 0;
                listView.TopItemIndex = 0;
                listView.View = System.Windows.Forms.View.Details;
                listView.Columns.Add("Name",310,System.Windows.Forms.HorizontalAlignment.Left);
                listView.Columns.Add("Value",330,System.Windows.Forms.HorizontalAlignment.Left);
                // Tag links the list back to its group for listView_Click.
                listView.Tag = group;
                listView.MultiSelect = false;
                listView.ShowSelection = true;
                listView.ItemActivate += new EventHandler(listView_Click);
                foreach (ParamAtt att in group.attList) 
                {
                    // Stops at the first attribute whose row cannot be added and returns false;
                    // rows added before it stay.
                    if (!att.Accept(listView, this)) 
                    {
                        rVal = false;
                        break;
                    }
                }
                // The list is added before the rule label, giving the control order the save
                // visitor reads by index.
                tablePage.Controls.Add(listView);
                if (highLevel)
                {
                    TpsLabel ruleLabel = new TpsLabel();
                    ruleLabel.Text = group.getRule();
                    ruleLabel.Location = new System.Drawing.Point(listView.Left,listView.Top+listView.Height + 1);
                    ruleLabel.Size = new System.Drawing.Size(640,24);
                    tablePage.Controls.Add(ruleLabel);
                }

            }
            catch (GeneralException gE) 
            {
                FPDebug.WriteToLog("GeneralException with VisitorShowTableEditor.VisitGroup",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorShowTableEditor.VisitGroup " + gE.Message);
                rVal = false;
            } 
            catch (Exception ex) 
            {
                FPDebug.WriteToLog("SystemException with VisitorShowTableEditor.VisitGroup",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorShowTableEditor.VisitGroup" + ex.Message);
                rVal = false;
            } 

            return rVal;
        }

        public override bool VisitAtt(object obj, ParamAtt att)
        {
            if (att == null)
                return false;
            bool rVal = true;
            try 
            {
                #region do not update duty_max and duty_min when Voltage type
                bool okToAdd = true;
                // When SDKWrapper.IsPulse is false, duty_max and duty_min (in any letter case) get
                // no row, so the save visitor never reads them back; the method still returns true
                // for them.
                if (!SDKWrapper.IsPulse())
                {
                    if ((att._name.ToLower().Equals("duty_max"))||(att._name.ToLower().Equals("duty_min")))
                    {
                        okToAdd = false;
                    }
                }
                #endregion
                if (okToAdd)
                {
                    ListView listView = obj as ListView;
                    ListViewItem listParam = new ListViewItem(att._name);
                    // The value goes into the second column, from which the save visitor reads it
                    // back.
                    listParam.SubItems.Add(att._value);
                    listView.Items.Add(listParam);
                }
            }
            catch (GeneralException gE) 
            {
                FPDebug.WriteToLog("GeneralException with VisitorShowTableEditor.VisitAtt",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorShowTableEditor.VisitAtt " + gE.Message);
                rVal = false;
            } 
            catch (Exception ex) 
            {
                FPDebug.WriteToLog("SystemException with VisitorShowTableEditor.VisitAtt",DebugLevel.General);
                GRM.ShowExceptionMsg(null, "VisitorShowTableEditor.VisitAtt" + ex.Message);
                rVal = false;
            } 

            return rVal;
        }
    }
}
