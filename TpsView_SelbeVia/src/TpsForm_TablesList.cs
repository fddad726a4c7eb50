/*
 * Shows the cutting parameter tables found on the controller in a list and lets the user open one
 * for editing or mark one as active. refresh loads the table files, attaches rule text read from
 * an XML file to each table's parameter groups, and adds one row per table, with the active table
 * prefixed by "(*)". Row positions are used as indices into tableList, so the list view and
 * tableList must stay in the same order. A shared editor form is created on first use; when it
 * closes with an edited table in TableEditHelp.Table, that table replaces the one with the same
 * name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Timers;
using System.Text;
using System.Resources;
using System.Xml;
using System.IO;

using ABB.Robotics;
using ABB.Robotics.Tps.Resources;
using ABB.Robotics.Tps.Taf;
using ABB.Robotics.Tps.Windows.Forms;
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.FileSystemDomain;
using ABB.Robotics.Controllers.IOSystemDomain;

using MenuItem = ABB.Robotics.Tps.Windows.Forms.MenuItem;
using ListViewItem = ABB.Robotics.Tps.Windows.Forms.ListViewItem;
using ColumnHeader = ABB.Robotics.Tps.Windows.Forms.ColumnHeader;

namespace TpsView_SelbeVia
{
    public class TpsForm_TablesList : TpsForm
    {
        private ABB.Robotics.Tps.Windows.Forms.ListView listView1;

        /// <summary>
        /// Display text of each rule from the rule XML file, in file order; entry j is given to
        /// parameter group j + 1 of every table.
        /// </summary>
        private LsArrayList<string> _Rules;

        private MenuItem menuItem_edit;
        private MenuItem menuItem_active;
        private MenuItem menuItem_back;
        private MenuItem menuItem_refresh;
        /// <summary>
        /// Created on the first edit request and reused afterwards, so its Closed handler is
        /// attached only once.
        /// </summary>
        private TpsForm_TableEditor tableEditor;

        private CuttingParamTableList tableList = new CuttingParamTableList();
        private string _homeDir = FileSysHandle.RemoteDir;

        System.ComponentModel.IContainer components;
        /// <summary>
        /// Index of the row last activated once; a second activation of the same row opens the
        /// editor. -1 means none, and it is reset after each reload so that the next activation
        /// only selects.
        /// </summary>
        private int _itemSelected = -1;

        #region text

        private void UpdateUIText()
        {
            Text = GRM.TpsRM.GetString("TXT_TABLE_TABLELIST");
            menuItem_active.Text = GRM.TpsRM.GetString("TXT_TABLE_ACTIVE");
            menuItem_back.Text = GRM.TpsRM.GetString("TXT_TABLE_CANCEL");
            menuItem_edit.Text = GRM.TpsRM.GetString("TXT_TABLE_EDIT");
            menuItem_refresh.Text = GRM.TpsRM.GetString("TXT_MENU_REFRESH");
        }
        #endregion


        #region constructor
        /// <summary>
        /// The controls must exist before UpdateUIText sets their text. refresh(true) adds the
        /// columns here once; later refreshes pass false so the columns are not added again.
        /// </summary>
        public TpsForm_TablesList()
        {

            InitializeComponent();

            UpdateUIText();
            refresh(true);
        }
        #endregion

        #region private
        /// <summary>
        /// Clears the rows, then loads tables only if at least one .mod file exists in the table
        /// directory under the home directory; otherwise it returns before tableList is cleared or
        /// reloaded. Columns are added only when bNewColumns is true. Their header texts must match
        /// attribute names in each table head, because ShowTableList looks values up by header
        /// text.
        /// </summary>
        private void AutoLoadTableList(bool bNewColumns)
        {
            listView1.Items.Clear();

            FPDebug.WriteToLog(" AutoLoadTableList - check the calling time ", DebugLevel.Debug);
            bool ok = false;
            string _tableModFilePath = _homeDir
                + GRM.TpsRM.GetString("DIR_TABLE_MOD");
            FPDebug.WriteToLog("start ControllerFileSystemInfo test ", DebugLevel.FunctionCheck);
            ControllerFileSystemInfo[] fileList = SDKWrapper.FileSystem.GetFilesAndDirectories(_tableModFilePath + "/*.mod");

            if (fileList.Length > 0)
            {
                ok = true;
            }
            else
                FPDebug.WriteToLog(_tableModFilePath
                + "doesn't exist.(pre-check in TpsForm_TablesList.AutoLoadTableList) ", DebugLevel.FunctionCheck);

            if (bNewColumns)
            {
                listView1.ShowNumberOfItems = false;
                listView1.Columns.Add("Name", 200, HorizontalAlignment.Left);
                listView1.Columns.Add("Robot", 80, HorizontalAlignment.Left);
                listView1.Columns.Add("CutPower", 80, HorizontalAlignment.Left);
                listView1.Columns.Add("Material", 60, HorizontalAlignment.Left);
                listView1.Columns.Add("Thickness", 80, HorizontalAlignment.Left);
                listView1.Columns.Add("FocalPoint", 80, HorizontalAlignment.Left);
            }

            if (!ok)
            {
                return;
            }
            FPDebug.WriteToLog("Before this.tableList.loadFiles ", DebugLevel.FunctionCheck);

            // The list is emptied before loadFiles so that a reload starts from an empty list.
            tableList.Clear();
            tableList.loadFiles();
            FPDebug.WriteToLog(" tableList.Count ="
                + tableList.Count.ToString()
                + "  after TpsForm_TablesList.AutoLoadTableList ", DebugLevel.Debug);

            // Rules are read only when there is at least one table to give them to.
            if (tableList.Count > 0)
            {
                // Create Modify Rule for each variable in CuttingParamTable
                UpdateTableListWithRules();
            }

            if (tableList.Count < 1)
            {
                FPDebug.WriteToLog(" tableList.Count<1 after TpsForm_TablesList.AutoLoadTableList ",
                    DebugLevel.FunctionCheck);
                return;
            }
        }

        //for set modify rules to each item of table
        private void LoadRules()
        {
            // The rule file is copied from the template directory on the controller to the local
            // directory and parsed there. The local copy is deleted afterwards, whether parsing
            // succeeded or not.
            string remotePathT = SDKWrapper.FileSystem.RemoteDirectory
                + '/'
                + GRM.TpsRM.GetString("DIR_XML_FILE_TABLE_TEMPLATE");

            string originalFileNameT = remotePathT
                + '/'
                + GRM.TpsRM.GetString("XML_FILE_RULE");
            string tmpFileName = SDKWrapper.FileSystem.LocalDirectory + '/' +
                GRM.TpsRM.GetString("XML_FILE_RULE");
            FileSysHandle.CopyHomeFileToTemp(originalFileNameT, tmpFileName);

            FPDebug.WriteToLog("ruleFileName=  " + tmpFileName,
                DebugLevel.Debug, DebugRegion.Rule);

            // Reuses the list and empties it, so each call leaves only the rules from the latest
            // file.
            if (_Rules == null)
            {
                _Rules = new LsArrayList<string>();
            }
            else
            {
                _Rules.Clear();
            }

            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();

                FPDebug.WriteToLog("xmlDoc.Load(ruleFileName)...  ",
                    DebugLevel.Debug, DebugRegion.Rule);
                xmlDoc.Load(tmpFileName);

                FPDebug.WriteToLog("xmlDoc.Load(ruleFileName)...done  ",
                    DebugLevel.Debug, DebugRegion.Rule);

                FPDebug.WriteToLog("ruleFileName=  " + tmpFileName,
                    DebugLevel.Debug, DebugRegion.Rule);

                // Each LsTableRule element gives one rule. Its type, min and max child elements
                // are read and any other children are ignored; a missing child leaves an empty
                // string.
                XmlNodeList ruleNodeList = xmlDoc.GetElementsByTagName("LsTableRule");

                FPDebug.WriteToLog("RuleNodeList.Count  " + ruleNodeList.Count,
                    DebugLevel.Debug, DebugRegion.Rule);

                for (int i = 0; i < ruleNodeList.Count; i++)
                {
                    FPDebug.WriteToLog(i.ToString(), DebugLevel.Debug, DebugRegion.Rule);

                    XmlNode TestNode = ruleNodeList[i];
                    FPDebug.WriteToLog("value = " + TestNode.Value + "name" + TestNode.Name,
                        DebugLevel.Debug, DebugRegion.Rule);

                    string type = string.Empty;
                    string min = string.Empty;
                    string max = string.Empty;

                    foreach (XmlNode child in TestNode.ChildNodes)
                    {
                        if (child.Name.Equals("type"))
                            type = child.InnerText;
                        else if (child.Name.Equals("min"))
                            min = child.InnerText;
                        else if (child.Name.Equals("max"))
                            max = child.InnerText;

                        FPDebug.WriteToLog("value = " + child.InnerText + "name = " + child.Name,
                            DebugLevel.Debug, DebugRegion.Rule);
                    }//foreach

                    FPDebug.WriteToLog("type= " + type
                        + "  min= " + min
                        + " max=" + max,
                        DebugLevel.Debug, DebugRegion.Rule);

                    // For example, the first rule with type "2D_gen", min 5 and max 20 gives
                    // "{rule text-1}   shape text- 2D ", then the large-shape text, then "
                    // [5,20]". The "2D" test is case sensitive, while "gen" is matched in any
                    // case. Any type without "2D" is treated as 3D and shows no range.
                    StringBuilder sb = new StringBuilder("{" + GRM.TpsRM.GetString("TXT_TABLE_RULE") + "-" + (i + 1).ToString() + "}   ");
                    sb.Append(GRM.TpsRM.GetString("TXT_RULE_SHAPE_TYPE") + "- ");
                    if (type.IndexOf("2D") != -1)
                    {
                        sb.Append("2D ");
                        if (type.ToLower().IndexOf("gen") != -1)
                        {
                            sb.Append(GRM.TpsRM.GetString("TXT_RULE_LARGE_SHAPE"));
                        }
                        else
                        {
                            sb.Append(GRM.TpsRM.GetString("TXT_RULE_SMALL_SHAPE"));
                        }
                        sb.Append(" [");
                        sb.Append(min);
                        sb.Append(",");
                        sb.Append(max);
                        sb.Append("]");
                    }
                    else
                    {
                        sb.Append("3D ");
                        if (type.ToLower().IndexOf("gen") != -1)
                        {
                            sb.Append(GRM.TpsRM.GetString("TXT_RULE_LARGE_SHAPE"));
                        }
                        else
                        {
                            sb.Append(GRM.TpsRM.GetString("TXT_RULE_SMALL_SHAPE"));
                        }
                    }
                    _Rules.Add(sb.ToString());
                }//for
            }
            catch (GeneralException ge)
            {
                // On a read or parse error the error is logged and shown, and _Rules keeps
                // whatever rules were added before it.
                FPDebug.WriteToLog(" TpsForm_TablesList.LoadRules" + ge.Message, DebugLevel.General, DebugRegion.Rule);
                GRM.ShowExceptionMsg(null, "TpsForm_TablesList.LoadRules " + ge.Message);
            }
            catch (Exception e)
            {
                FPDebug.WriteToLog(" TpsForm_TablesList.LoadRules" + e.Message, DebugLevel.General, DebugRegion.Rule);
                GRM.ShowExceptionMsg(null, "TpsForm_TablesList.LoadRules" + e.Message);
            }
            if (xmlDoc != null)
            {
                xmlDoc = null;
            }

            // Runs outside the try, so the temporary copy is removed even after a parse error.
            if (File.Exists(tmpFileName))
            {
                File.Delete(tmpFileName);
            }
            if (_Rules.Count == 0)
            {
                FPDebug.WriteToLog("this._Rules.Count == 0 after TpsForm_TablesList.LoadRules",
                    DebugLevel.General, DebugRegion.Rule);
                return;
            }
        }

        /// <summary>
        /// Gives rule j to parameter group j + 1 of each table, so group 0 gets no rule. The loop
        /// stops at whichever runs out first. For example, a table with 4 groups and 6 rules gets
        /// rules 0 to 2 on groups 1 to 3, and rules 3 to 5 go unused.
        /// </summary>
        private void UpdateTableListWithRules()
        {
            if (tableList.Count < 1)
            {
                FPDebug.WriteToLog(" tableList.Count<1 after UpdateTableListWithRules ",
                    DebugLevel.FunctionCheck, DebugRegion.Rule);
                return;
            }
            FPDebug.WriteToLog(" LoadRules ... ", DebugLevel.Debug, DebugRegion.Rule);
            LoadRules();
            FPDebug.WriteToLog(" LoadRules ...done ", DebugLevel.Debug, DebugRegion.Rule);

            CuttingParamTable tempTable;
            ParamGroup groupTemp;
            for (int i = 0; i < tableList.Count; i++)
            {
                tempTable = tableList[i];
                for (int j = 0; j < tempTable.CuttingParamGroups.Count - 1 && j < _Rules.Count; j++)
                {
                    groupTemp = (tempTable.CuttingParamGroups)[j + 1];
                    groupTemp.setRule(_Rules[j]);
                }
            }

        }

        /// <summary>
        /// Adds one row per table in tableList order, so row i shows tableList[i]. It does not
        /// clear existing rows; callers do that before calling. A name is prefixed "(*)" when it
        /// equals the controller's active table.
        /// </summary>
        private void ShowTableList()
        {
            if (tableList.Count < 1)
            {
                FPDebug.WriteToLog(" tableList.Count<1 (pre-check in TpsForm_TablesList.ShowTableList) ",
                    DebugLevel.FunctionCheck);
                return;
            }

            string active = SDKWrapper.GetActiveParamTable();
            foreach (CuttingParamTable table in tableList.LsArray)
            {
                string tempName = table.Name;
                if (table.Name == active)
                    tempName = "(*)" + tempName;

                ListViewItem item = new ListViewItem(tempName);
                // Column 0 holds the name. Each other column takes the value of the first head
                // attribute whose name equals the header text, or an empty string if none matches,
                // so every row gets one cell per column.
                for (int i = 1; i < listView1.Columns.Count; i++)
                {
                    ColumnHeader columnTemp = listView1.Columns[i];
                    string valueTemp = string.Empty;
                    foreach (ParamAtt att in table.TableHead.attList)
                    {
                        if (att._name == columnTemp.Text)
                        {
                            valueTemp = att._value;
                            break;
                        }
                    }
                    item.SubItems.Add(valueTemp);
                }
                listView1.Items.Add(item);
            }

            // These checks only log mismatches; the rows are left as built.
            if (listView1.Items.Count != tableList.Count)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("this.listView1.Items.Count(");
                sb.Append(listView1.Items.Count);
                sb.Append(") != tableList.Count(");
                sb.Append(tableList.Count);
                sb.Append("(post-check in TpsForm_TablesList.ShowTableList)");
                FPDebug.WriteToLog(sb.ToString(), DebugLevel.FunctionCheck);
            }

            foreach (ListViewItem item in listView1.Items)
            {
                if (item.SubItems.Count != listView1.Columns.Count)
                    FPDebug.WriteToLog(
                        item.Text + " item.SubItems.Count != this.listView1.Columns.Count (post-check in TpsForm_TablesList.ShowTableList) ",
                        DebugLevel.FunctionCheck);
            }
            return;
        }

        #region override
        /// <summary>
        /// Handlers are detached and the menu items and list view are disposed only when disposing
        /// is true. base.Dispose runs in finally, so the base form is released even if one of these
        /// steps throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                try
                {
                    if (disposing)
                    {
                        #region disposing menuItem
                        if (menuItem_active != null)
                        {
                            menuItem_active.Click -= new System.EventHandler(menuItem_active_Click);
                            menuItem_active.Dispose();
                            menuItem_active = null;
                        }
                        if (menuItem_back != null)
                        {
                            menuItem_back.Click -= new System.EventHandler(menuItem_back_Click);
                            menuItem_back.Dispose();
                            menuItem_back = null;
                        }

                        if (menuItem_edit != null)
                        {
                            menuItem_edit.Click -= new System.EventHandler(menuItem_edit_Click);
                            menuItem_edit.Dispose();
                            menuItem_edit = null;
                        }
                        if (tableList != null && tableList.Count != 0)
                        {
                            tableList.Clear();
                            tableList = null;
                        }
                        #endregion

                        #region disposing listview
                        if (listView1 != null)
                        {
                            listView1.Dispose();
                            listView1 = null;
                        }
                        #endregion

                        if (components != null)
                        {
                            components.Dispose();
                        }
                    }// if(disposing)
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
        #endregion
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuItem_edit = new MenuItem();
            this.menuItem_active = new MenuItem();
            this.menuItem_back = new MenuItem();
            this.menuItem_refresh = new MenuItem();
            this.listView1 = new ABB.Robotics.Tps.Windows.Forms.ListView();
            this.SuspendLayout();

            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.Font = ABB.Robotics.Tps.Windows.Forms.TpsFont.Font12b;
            this.listView1.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.listView1.ListViewItemFont = 12f;
            this.listView1.Location = new System.Drawing.Point(0, 23);
            this.listView1.ScrollButtonSize = ABB.Robotics.Tps.Windows.Forms.ScrollImageSize.Large;
            this.listView1.ShowNumberOfItems = true;
            this.listView1.ShowSelection = true;
            this.listView1.Size = new System.Drawing.Size(640, 325);
            this.listView1.Sorting = ABB.Robotics.Tps.Windows.Forms.SortOrder.None;
            this.listView1.TabIndex = 1;
            this.listView1.TopItemIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new EventHandler(listView1_ItemActivate);

            // 
            // menuItem_edit
            // 
            this.menuItem_edit.Checked = false;
            this.menuItem_edit.DockToRight = false;
            this.menuItem_edit.Enabled = true;
            this.menuItem_edit.Image = null;
            this.menuItem_edit.ImageSelected = null;
            this.menuItem_edit.Index = 0;
            this.menuItem_edit.Pressed = false;
            this.menuItem_edit.Width = 128;
            this.menuItem_edit.Click += new EventHandler(menuItem_edit_Click);
            // 
            // menuItem_active
            // 
            this.menuItem_active.Checked = false;
            this.menuItem_active.DockToRight = false;
            this.menuItem_active.Enabled = true;
            this.menuItem_active.Image = null;
            this.menuItem_active.ImageSelected = null;
            this.menuItem_active.Index = 1;
            this.menuItem_active.Pressed = false;
            this.menuItem_active.Width = 128;
            this.menuItem_active.Click += new EventHandler(menuItem_active_Click);
            // 
            // menuItem_back
            // 
            this.menuItem_back.Checked = false;
            this.menuItem_back.DockToRight = true;
            this.menuItem_back.Enabled = true;
            this.menuItem_back.Image = null;
            this.menuItem_back.ImageSelected = null;
            this.menuItem_back.Index = 3;
            this.menuItem_back.Pressed = false;
            this.menuItem_back.Width = 128;
            this.menuItem_back.Click += new EventHandler(menuItem_back_Click);
            // 
            // menuItem_refresh
            // 
            this.menuItem_refresh.Checked = false;
            this.menuItem_refresh.DockToRight = false;
            this.menuItem_refresh.Enabled = true;
            this.menuItem_refresh.Image = null;
            this.menuItem_refresh.ImageSelected = null;
            this.menuItem_refresh.Index = 2;
            this.menuItem_refresh.Pressed = false;
            this.menuItem_refresh.Width = 128;
            this.menuItem_refresh.Click += new EventHandler(menuItem_refresh_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.listView1);
            this.MainMenu.MenuItems.Add(this.menuItem_edit);
            this.MainMenu.MenuItems.Add(this.menuItem_active);
            this.MainMenu.MenuItems.Add(this.menuItem_refresh);
            this.MainMenu.MenuItems.Add(this.menuItem_back);
            this.Size = new System.Drawing.Size(640, 325 + 45);
            this.Text = "TableList";
            this.Controls.SetChildIndex(this.listView1, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region MenuItem
        /// <summary>
        /// Needs a selected row, and the row index is used directly as the index into tableList.
        /// The editor receives the table and its name, is brought to the front in the parent
        /// container and shown. The list is updated only when the editor closes.
        /// </summary>
        private void menuItem_edit_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndex == -1)
            {
                GTPUMessageBox.Show(this, null,
                    GRM.TpsRM.GetString("WARNING_SELECTED_NO_TABLE"), null);
                return;
            }

            if (tableEditor == null)
            {
                tableEditor = new TpsForm_TableEditor();
                tableEditor.Closed += new EventHandler(form_TableEditor_Closed);
                Parent.Controls.Add(tableEditor);
            }

            CuttingParamTable table = tableList[listView1.SelectedIndex];
            tableEditor.UpdateControl(table, table.Name);
            tableEditor.BringToFront();
            tableEditor.Visible = true;
            tableEditor.ShowMe(Parent);
        }
        /// <summary>
        /// Replaces the first table with the same name by removing it and appending the new one, so
        /// an edited table moves to the end of tableList and of the rebuilt rows. A table with a
        /// new name is simply appended.
        /// </summary>
        private void UpdateTableList(CuttingParamTable newTable)
        {
            for (int i = 0; i < tableList.Count; i++)
            {
                if (tableList[i].Name.Equals(newTable.Name))
                {
                    tableList.RemoveAt(i);
                    break;
                }
            }
            tableList.Add(newTable);
        }

        /// <summary>
        /// TableEditHelp.Table carries the edited table back from the editor; when it is null
        /// nothing changes. It is set to null after use, so a later close without an edit does not
        /// apply it again. The rows are rebuilt because table positions change.
        /// </summary>
        private void form_TableEditor_Closed(object sender, EventArgs e)
        {
            if (TableEditHelp.Table != null)
            {
                UpdateTableList(TableEditHelp.Table);
                TableEditHelp.Table = null;
                listView1.Items.Clear();
                ShowTableList();
                _itemSelected = -1;
            }
        }

        /// <summary>
        /// The name is read from the first cell, which carries "(*)" on the active row. A row that
        /// is already marked, or whose text equals the active name, is left as is.
        /// </summary>
        private void menuItem_active_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView1.SelectedIndex == -1)
                {
                    GTPUMessageBox.Show(this, null,
                        GRM.TpsRM.GetString("WARNING_SELECTED_NO_TABLE"), null);
                    return;
                }
                string orignalActive = SDKWrapper.GetActiveParamTable();
                ListViewItem item = listView1.SelectedItem;
                string tableName = item.SubItems[0].Text;
                if (tableName.IndexOf("(*)") == -1 && tableName != orignalActive)
                {
                    //to find the active table and remove the "(*)" in the list { optional}
                    for (int i = 0; i < listView1.Items.Count; i++)
                    {
                        // Removes the marker from the first marked row. Remove(0, 3) drops the
                        // three characters of "(*)", turning "(*)T1" back into "T1".
                        string name = listView1.Items[i].SubItems[0].Text;
                        if (name.IndexOf("(*)") != -1)
                        {
                            listView1.Items[i].SubItems[0].Text = name.Remove(0, 3);
                            break;
                        }
                    }
                    //to set the selected table to be aactive
                    SDKWrapper.SetActiveParamTable(tableName);
                    // The marker is added only after the controller call returns, so the row shows
                    // "(*)" only once the controller has accepted the change.
                    tableName = "(*)" + tableName;
                    item.SubItems[0].Text = tableName;
                }
                // This is a check only: it logs when the selected row lacks the marker or does not
                // contain the controller's active name.
                ListViewItem itemNow = listView1.SelectedItem;
                if (itemNow.SubItems[0].Text.IndexOf("(*)") == -1
                    ||
                    itemNow.SubItems[0].Text.IndexOf(
                    SDKWrapper.GetActiveParamTable()) == -1
                    )
                {
                    FPDebug.WriteToLog(itemNow.SubItems[0].Text
                        + "is not a valid active table name after button_active_Click",
                        DebugLevel.FunctionCheck);
                }
            }
            catch (GeneralException ge)
            {
                FPDebug.WriteToLog("GeneralException with button_active_Click",
                    DebugLevel.General);
                GRM.ShowExceptionMsg(this, "button_active_Click() " + ge.Message);
            }
            catch (Exception exc)
            {
                FPDebug.WriteToLog("SystemException with button_active_Click",
                    DebugLevel.General);
                GRM.ShowExceptionMsg(this, "button_active_Click() " + exc.Message);
            }
        }

        private void menuItem_back_Click(object sender, EventArgs e)
        {
            CloseMe();
        }

        /// <summary>
        /// Opening takes two activations of the same row, because the first one only records the
        /// row's index. For example, activating row 2 with _itemSelected at -1 stores 2 and
        /// returns. Activating row 2 again opens that table, while activating row 3 instead only
        /// moves the record to 3.
        /// </summary>
        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            if (listView1.SelectedIndex == -1)
            {
                GTPUMessageBox.Show(this, null,
                    GRM.TpsRM.GetString("WARNING_SELECTED_NO_TABLE"), null);
                return;
            }
            if (_itemSelected != listView1.SelectedIndex)
            {
                _itemSelected = listView1.SelectedIndex;
                return;
            }

            if (tableEditor == null)
            {
                tableEditor = new TpsForm_TableEditor();
                tableEditor.Closed += new EventHandler(form_TableEditor_Closed);
                Parent.Controls.Add(tableEditor);
            }

            CuttingParamTable table = tableList[listView1.SelectedIndex];
            tableEditor.UpdateControl(table, table.Name);
            tableEditor.BringToFront();
            tableEditor.Visible = true;
            tableEditor.ShowMe(Parent);
        }
        #endregion

        /// <summary>
        /// Rows are cleared inside AutoLoadTableList before ShowTableList adds them again.
        /// _itemSelected is reset because row positions may have changed.
        /// </summary>
        private void refresh(bool NewColumn)
        {
            AutoLoadTableList(NewColumn);
            ShowTableList();
            _itemSelected = -1;
        }
        private void menuItem_refresh_Click(object sender, EventArgs e)
        {
            // Passes false because the columns already exist from the constructor.
            refresh(false);
        }
    }
}
