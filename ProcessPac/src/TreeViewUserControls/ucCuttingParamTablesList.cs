/*
 * Shows a chosen set of cutting parameter tables as rows of a grid, and lets the user create,
 * edit, copy, delete, import and mark tables as active. UpdateControl hands in the table list and
 * the indices to show. Those indices become _dict, keyed by table name, and UpdateItemStrings
 * rewrites the grid rows from _dict and rebuilds its keys from the current table names. Each
 * button handler reads the name in the selected or first row and resolves it through _dict to a
 * table. It then changes _cuttingParamTables and _dict together and refreshes the grid and the
 * button states. When the grid selection changes, the selected table goes to updateFormHead on the
 * hosting FormCuttingParamTablesList. The handlers and updateButtonStatus read _dict, which only
 * UpdateControl or UpdateItemStrings creates, so UpdateControl has to run before the control is
 * used.
 */
using ABB.Robotics.Controllers;
using ABB.Robotics.Controllers.ConfigurationDomain;
using ABB.Robotics.Controllers.IOSystemDomain;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Environment;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.Common;
using ProcessPac.InstTemplates;
using ProcessPac.PathViews;
using ProcessPac.Resources;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewUserControls;
using ProcessPac.ppSupport;

using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

using ProcessPac.OtherForms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;

namespace ProcessPac.TreeViewUserControls
{
    /// <summary>
    /// Grid of cutting parameter tables. _dict maps each table name to its index in
    /// _cuttingParamTables, and every handler resolves the selected row through it, so the two must
    /// be kept in step.
    /// </summary>
    public class ucCuttingParamTablesList : CommonUCInterface
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Button m_New;
        private Button m_Edit;
        private Button m_Copy;
        private Button m_Delete;
        private Button m_Import;
        private Button m_Active;

        /// <summary>
        /// Key of the name column. Every lookup from a row to a table reads this cell, so it must
        /// equal the Name given to ColumnName in InitializeComponent.
        /// </summary>
        private const string strName = "ColumnName";

        /// <summary>
        /// Its key set decides which tables get rows, which can be fewer than _cuttingParamTables
        /// holds when UpdateControl passes an index list. The values stay valid only while every
        /// insertion appends to the list and every removal lowers the later values, as AddNewRow
        /// and m_Delete_Click do.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, int> _dict;
        /// <summary>
        /// Table list given to UpdateControl; New, Copy, Import and Delete call Add and RemoveAt
        /// directly on this object.
        /// </summary>
        private CuttingParamTableList _cuttingParamTables;

        /// <summary>
        /// Name of the table marked active in the IsActive column; callers read it after the dialog
        /// closes.
        /// </summary>
        public string UpdataActiveTableName
        {
            get
            {
                return _updatedActiveTableName;
            }
        }
        /// <summary>
        /// Starts empty, so no row reads "true" in IsActive until UpdateControl receives a
        /// non-empty name or Active is clicked.
        /// </summary>
        private string _updatedActiveTableName = string.Empty;

        /// <summary>
        /// Controller directory from UpdateControl. Import passes it to each CuttingParamTable it
        /// reads and offers its table subfolder as a place in the file dialog.
        /// </summary>
        private string _strControllerDir = string.Empty;

        public ucCuttingParamTablesList()
        {
            InitializeComponent();
            // BuildControls must follow InitializeComponent, since the buttons it captions are
            // created there.
            BuildControls();
        }

        /// <summary>
        /// Replaces the designer captions set in InitializeComponent with resource strings.
        /// </summary>
        private void BuildControls()
        {
            m_New.Text = ResManager.GetString("TXT_TABLElIST_NEW");
            m_Edit.Text = ResManager.GetString("TXT_TABLElIST_EDIT");
            m_Copy.Text = ResManager.GetString("TXT_TABLElIST_COPY");
            m_Delete.Text = ResManager.GetString("TXT_TABLElIST_DELETE");
            m_Import.Text = ResManager.GetString("TXT_TABLElIST_IMPORT");
            m_Active.Text = ResManager.GetString("TXT_TABLElIST_ACTIVE");
        }

        /// <summary>
        /// indexList holds int positions in cuttingParamTables, so {0, 2} shows only the first and
        /// third tables, keyed by their names. The grid and the button states are then rebuilt from
        /// the new mapping.
        /// </summary>
        public void UpdateControl(CuttingParamTableList cuttingParamTables, ArrayList indexList, string udActiveName, string strControllerDir)
        {
            _strControllerDir = strControllerDir;
            // An empty name keeps the previously stored active table.
            if (udActiveName != string.Empty)
            {
                _updatedActiveTableName = udActiveName;
            }

            _cuttingParamTables = cuttingParamTables;
            // A null indexList keeps the existing mapping; otherwise only the listed tables are
            // shown. Duplicate names in the list make Add throw.
            if (null != indexList)
            {
                if (null == _dict)
                {
                    _dict = new System.Collections.Generic.Dictionary<string, int>();
                }
                else
                {
                    _dict.Clear();
                }

                foreach (int index in indexList)
                {
                    _dict.Add(cuttingParamTables[index].Name.ToString(), index);
                }
            }

            // UpdateItemStrings runs first because it creates _dict when none exists yet, and
            // updateButtonStatus reads _dict.Count.
            UpdateItemStrings();
            updateButtonStatus();
        }

        /// <summary>
        /// Syncs grid rows with _dict: rows are updated in place or appended, and rows whose name
        /// is no longer a key are removed.
        /// </summary>
        private void UpdateItemStrings()
        {
            //backup currently selected item
            string selectedItemString = string.Empty;
            if (dataGridViewTablesList.SelectedRows.Count > 0)
            {
                // This value only decides, at the end, whether row 0 gets selected; the same row
                // is not looked up again by name.
                selectedItemString = dataGridViewTablesList.SelectedRows[0].Cells[strName].Value.ToString();
            }
            // Commits any cell edit in progress before rows are rewritten or removed.
            dataGridViewTablesList.EndEdit();

            // With an empty list no rows are written, and the removal pass below keeps only rows
            // whose names are still keys of _dict.
            if (_cuttingParamTables.Count > 0)
            {
                // With no mapping yet, every table is shown under its own index.
                if (null == _dict)
                {
                    _dict = new System.Collections.Generic.Dictionary<string, int>();
                    for (int index = 0; index < _cuttingParamTables.Count; ++index)
                    {
                        _dict.Add(_cuttingParamTables[index].Name, index);
                    }
                }

                if (_dict.Count > 0)
                {
                    // realList collects the tables in _dict order, and _dict is then rebuilt under
                    // the current table names, keeping each table's index in _cuttingParamTables.
                    CuttingParamTableList realList = new CuttingParamTableList();

                    foreach (KeyValuePair<string, int> kv in _dict)
                    {
                        CuttingParamTable paramTable = _cuttingParamTables[kv.Value];
                        // The header fields are looked up by localized resource names, and each
                        // cell shows that field's _value.
                        ParamGroup head = paramTable.TableHead;

                        // Order must match the grid columns: Name, Laser, Power, Material,
                        // Thickness, FocalLength, IsActive.
                        object[] argsList = { paramTable.Name,
                                        head[ResManager.GetString("LsCuttingTable_LaserType")]._value,
                                        head[ResManager.GetString("LsCuttingTable_CutPower")]._value,
                                        head[ResManager.GetString("LsCuttingTable_Material")]._value,
                                        head[ResManager.GetString("LsCuttingTable_Thickness")]._value,
                                        head[ResManager.GetString("LsCuttingTable_FocalLength")]._value,
                                        paramTable.Name == _updatedActiveTableName ? "true" : "false"
                                    };

                        bool bFound = false;
                        for (int row = 0; row < dataGridViewTablesList.Rows.Count; ++row)
                        {
                            // Rows are matched by the old key, not by the table's current name, so
                            // a table renamed in the editor still finds its row. Renaming "A" to
                            // "B" finds row "A", SetValues writes "B" into it, and _dict is then
                            // rebuilt with key "B" and the same index.
                            if (dataGridViewTablesList.Rows[row].Cells[strName].Value.ToString() == kv.Key)
                            {
                                bFound = true;
                                dataGridViewTablesList.Rows[row].SetValues(argsList);
                                break;
                            }
                        }

                        if (false == bFound)
                        {
                            // New rows are appended at the bottom, which AddNewRow relies on when
                            // it selects the last row.
                            dataGridViewTablesList.Rows.Add(argsList);
                        }

                        realList.Add(paramTable);
                    }

                    // Values is read before Clear and enumerates in the same order as the pairs
                    // above, so keptIndices[k] is the index of realList[k].
                    List<int> keptIndices = new List<int>(_dict.Values);
                    _dict.Clear();

                    for (int index = 0; index < realList.Count; ++index)
                    {
                        // If two shown tables now carry the same name, Add throws here.
                        _dict.Add(realList[index].Name, keptIndices[index]);
                    }
                }
            }

            //remove the outdated items
            bool bBreak = false;
            // Removes one row per pass and restarts, because RemoveAt shifts the following row
            // indices.
            while (!bBreak)
            {
                bool bFoundRemovable = false;

                for (int row = 0; row < dataGridViewTablesList.Rows.Count; ++row)
                {
                    string itemString = dataGridViewTablesList.Rows[row].Cells[strName].Value.ToString();
                    // Rows of tables dropped from _dict by UpdateControl or Delete have no
                    // matching key and are removed here.
                    if (false == _dict.ContainsKey(itemString))
                    {
                        dataGridViewTablesList.Rows.RemoveAt(row);
                        bFoundRemovable = true;
                        break;
                    }
                }

                if (false == bFoundRemovable)
                {
                    bBreak = true;
                }
            }

            // The selection is only forced onto the first row when nothing was selected before the
            // refresh.
            if (dataGridViewTablesList.Rows.Count > 0 && selectedItemString == string.Empty)
            {
                // Setting Selected raises SelectionChanged, which loads that row's table into the
                // parent form's head.
                dataGridViewTablesList.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Wired to the grid's SelectionChanged in InitializeComponent. It expects the control to
        /// sit on a FormCuttingParamTablesList, whose updateFormHead receives the selected table.
        /// </summary>
        private void listBox_paramTables_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An empty grid has nothing to show, so the form head is left as it was.
            if (dataGridViewTablesList.SelectedRows.Count == 0 && dataGridViewTablesList.Rows.Count == 0)
            {
                return;
            }

            // Selecting row 0 raises this handler again, so the lookup below also runs in that
            // nested call.
            if (dataGridViewTablesList.SelectedRows.Count == 0)
            {
                dataGridViewTablesList.Rows[0].Selected = true;
            }

            CuttingParamTable paramTable = null;
            string item = dataGridViewTablesList.SelectedRows[0].Cells[strName].Value.ToString();

            FormCuttingParamTablesList formList = this.ParentForm as FormCuttingParamTablesList;
            // A name missing from _dict passes null, which clears the form head.
            if (_dict.Count > 0 && _dict.ContainsKey(item))
            {
                paramTable = _cuttingParamTables[_dict[item]];
            }

            formList.updateFormHead(paramTable);
        }

        /// <summary>
        /// Opens FormCuttingParamTable modally for the selected row's table, and refreshes the grid
        /// afterwards through m_CuttingParamTables_udpate.
        /// </summary>
        private void m_Edit_Click(object sender, System.EventArgs e)
        {
            // The list window stays hidden while the editor is open and is shown again in
            // m_CuttingParamTables_udpate. If an exception is thrown first, it stays hidden.
            this.Parent.Hide();
            FormCuttingParamTable formCuttingTable = null;
            try
            {
                if (null == formCuttingTable)
                {
                    formCuttingTable = new FormCuttingParamTable(ResManager.GetString("BROWSER_POPUPMENU_PROPERTIES"));
                    // The editor opens at the list form's location.
                    formCuttingTable.Location = ParentForm.Location;
                    formCuttingTable.FormBorderStyle = FormBorderStyle.FixedDialog;
                }

                CuttingParamTable cuttingTable = _cuttingParamTables[_dict[dataGridViewTablesList.SelectedRows[0].Cells[strName].Value.ToString()]];
                LsArrayList<string> strList = new LsArrayList<string>();
                // The editor gets the names of every table in the list, including tables that have
                // no row in the grid.
                foreach (CuttingParamTable i in _cuttingParamTables)
                {
                    strList.Add(i.Name.ToString());
                }

                formCuttingTable.UpdateControl(cuttingTable, strList);

                // Modal with the main window as owner; the handler waits here until the editor
                // closes.
                DialogResult result = formCuttingTable.ShowDialog(UIEnvironment.MainWindow);
                // The grid is refreshed on Cancel too, since the editor may already have changed
                // the table object.
                if ((DialogResult.OK == result)
                    || (DialogResult.Cancel == result))
                {
                    m_CuttingParamTables_udpate();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, such as a missing selection or an unknown key, is only logged and
                // does not reach the caller.
                MainClass.OutputLog("Exception occured: ", ex.Message);
            }
            finally
            {
                if (null != formCuttingTable)
                {
                    // Forms shown with ShowDialog are not disposed when they close, so the editor
                    // is disposed here on every path.
                    formCuttingTable.Dispose();
                }
            }
        }

        private void m_CuttingParamTables_udpate()
        {
            // Shows the parent hidden by m_Edit_Click before the refresh.
            Parent.Show();
            UpdateItemStrings();
            if(dataGridViewTablesList.SelectedRows.Count == 0)
            {
                // Throws when the grid is empty after the refresh.
                dataGridViewTablesList.Rows[0].Selected = true;
                return;
            }
            // Clearing the selection and selecting again raises SelectionChanged, so the form head
            // is reloaded for the same row.
            int index = dataGridViewTablesList.SelectedRows[0].Index;
            dataGridViewTablesList.ClearSelection();
            dataGridViewTablesList.Rows[index].Selected = true;
        }
        /// <summary>
        /// Reads one CuttingParamTable per selected .mod or .xml file and adds the tables whose
        /// names are free.
        /// </summary>
        private void m_Import_Click(object sender, System.EventArgs e)
        {
            ShellOpenFileDialog filedlgOpen = new ShellOpenFileDialog();
            filedlgOpen.Title = ResManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM");
            filedlgOpen.InitialDirectory = AppSettings.cParamTableDirectory;
            filedlgOpen.DefaultExt = "mod";
            filedlgOpen.SetFilter("LSCuttingParamTable(*.mod)|*.mod|LSCuttingParamTable (*.xml)|*.xml");
            filedlgOpen.MultiSelect = true;
            List<string> places = new List<string>(5);
            // The controller's table folder is the first shortcut place, followed by the parameter
            // table directory and the user project directory.
            string controllerTableDir = System.IO.Path.Combine(_strControllerDir, ResManager.GetString("DirTableModFiles"));
            places.Add(controllerTableDir);
            places.Add(AppSettings.cParamTableDirectory);
            places.Add(AppConfiguration.UserProjectDirectory);
            filedlgOpen.SetPlaces(places.ToArray());
            if (DialogResult.OK == filedlgOpen.ShowDialog())
            {
                string[] fileNames = filedlgOpen.FileNames.ToArray();
                // The progress bar spans the whole loop over the selected files.
                GraphicHelper.StartProgressBar();
                for (int i = 0; i < fileNames.Length; ++i)
                {
                    // A table whose Name comes back empty is treated as unreadable and is only
                    // logged as an error.
                    CuttingParamTable paramTable = new CuttingParamTable(_strControllerDir, fileNames[i]);
                    if (paramTable.Name != string.Empty)
                    {
                        string strFilePath = fileNames[i];
                        string strFileName = System.IO.Path.GetFileNameWithoutExtension(strFilePath);
                        // The file name overrides the name stored inside the file.
                        if (paramTable.Name != strFileName)
                        {
                            paramTable.Name = strFileName;
                        }
                        bool bFlag = false;      //Table Name is not conflict. 
                        // The clash check covers every table in the list, not only the rows shown,
                        // and compares names case-sensitively.
                        for (int n = 0; n < _cuttingParamTables.Count; n++)
                        {
                            if (_cuttingParamTables[n].Name == paramTable.Name)
                            {
                                bFlag = true;
                                break;
                            }
                        }
                        // On a clash nothing is added, yet the import is still logged. AddNewRow
                        // would also rename a clashing table with makeNewName.
                        if (!bFlag)     //Table Name is not conflict
                        {
                            AddNewRow(paramTable);
                        }
                        else
                        {
                            // The grid is refreshed even when nothing was added.
                            UpdateItemStrings();
                        }
                        MainClass.OutputLog(LogMessageSeverity.Information, ResManager.GetString("OUTPUT_ImportedProcess") + ":", paramTable.Name);
                    }
                    else
                    {
                        MainClass.OutputLog(LogMessageSeverity.Error, ResManager.GetString("BROWSER_POPUPMENU_IMPORT_CUTTING_PARAM_TABLE_FORM"), "Name in the file is empty.");
                    }
                }
                GraphicHelper.StopProgressBar();
            }
            // Also runs when the dialog is cancelled; the button states simply follow _dict.
            updateButtonStatus();
        }

        /// <summary>
        /// True when no table in the whole list has exactly this name; the comparison is ordinal
        /// and case-sensitive.
        /// </summary>
        private bool isNewName(string newName)
        {
            bool bRet = true;

            for (int i = 0; i < _cuttingParamTables.Count; ++i)
            {
                if (_cuttingParamTables[i].Name == newName)
                {
                    bRet = false;
                    break;
                }
            }

            return bRet;
        }
        /// <summary>
        /// Appends the smallest free "_n" suffix, starting at 1. With "T" and "T_1" taken, the
        /// result is "T_2"; a free name is returned unchanged.
        /// </summary>
        private void makeNewName(ref string newName)
        {
            int index = 0;
            string suffix = "";

            // The first pass tests the bare name, since the suffix only starts once index is above
            // 0.
            do
            {
                if (index > 0)
                {
                    suffix = "_" + index;
                }

                index++;
            }
            while (!isNewName(newName + suffix));

            newName = newName + suffix;
        }

        /// <summary>
        /// Copies the first row's table under a name confirmed in FormCopyCuttingParamTable.
        /// makeNewName proposes a free name, such as "T_1" for a first row named "T" when "T_1" is
        /// unused.
        /// </summary>
        private void m_New_Click(object sender, System.EventArgs e)
        {
            CuttingParamTable paramTable = null;
            // The template is the table in the first grid row, not the selected one.
            if (dataGridViewTablesList.Rows != null && dataGridViewTablesList.Rows.Count > 0 && dataGridViewTablesList.Rows[0].Cells[0].Value != null && _cuttingParamTables != null && _dict != null)
            {
                paramTable = _cuttingParamTables[_dict[dataGridViewTablesList.Rows[0].Cells[strName].Value.ToString()]];
            }
            if (null == paramTable)
            {
                return;
            }

            string newName = null != paramTable ? paramTable.Name : string.Empty;
            makeNewName(ref newName);

            // paramTable is always set by this point.
            FormCopyCuttingParamTable formCopy = new FormCopyCuttingParamTable(paramTable.Name, new Point(Control.MousePosition.X, Control.MousePosition.Y), newName);
            if (formCopy.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                bool bRet = false;

                newName = formCopy.NewName;
                // The name typed in the dialog is checked again, because the user may have entered
                // a name already in use.
                if (isNewName(newName))
                {
                    // A null from Copy counts as a failure, the same as a name already taken.
                    CuttingParamTable newTable = paramTable.Copy(newName);
                    if (null != newTable)
                    {
                        AddNewRow(newTable);
                        bRet = true;
                    }
                }

                if (false == bRet)
                {
                    // A taken name and a failed copy both end in a UserMessage of type
                    // InvalidRapidName for the entered name.
                    new UserMessage(newName, UserMessage.eType.InvalidRapidName);
                }
            }
        }

        /// <summary>
        /// Shared by New, Copy and Import. Each of them has already checked the name, so
        /// makeNewName normally leaves it unchanged.
        /// </summary>
        private void AddNewRow(CuttingParamTable newTable)
        {
            // The table is added last, so its index is Count - 1; that keeps _dict matching
            // _cuttingParamTables.
            makeNewName(ref newTable.Name);

            _cuttingParamTables.Add(newTable);
            _dict.Add(newTable.Name, _cuttingParamTables.Count - 1);

            // Adds the row for the new key at the bottom of the grid.
            UpdateItemStrings();

            // Assumes the new row was appended at the bottom by UpdateItemStrings.
            dataGridViewTablesList.Rows[dataGridViewTablesList.RowCount - 1].Selected = true;

            // The first table added enables the buttons that need a row.
            updateButtonStatus();
        }

        /// <summary>
        /// Same flow as m_New_Click, but the source is the selected row's table, so a row is
        /// expected to be selected.
        /// </summary>
        private void m_Copy_Click(object sender, System.EventArgs e)
        {
            CuttingParamTable paramTable = _cuttingParamTables[_dict[dataGridViewTablesList.SelectedRows[0].Cells[strName].Value.ToString()]];
            string newName = paramTable.Name;
            makeNewName(ref newName);

            FormCopyCuttingParamTable formCopy = new FormCopyCuttingParamTable(paramTable.Name, new Point(Control.MousePosition.X, Control.MousePosition.Y), newName);
            if (formCopy.ShowDialog(UIEnvironment.MainWindow) == DialogResult.OK)
            {
                bool bRet = false;

                newName = formCopy.NewName;
                if (isNewName(newName))
                {
                    CuttingParamTable newTable = paramTable.Copy(newName);
                    if (null != newTable)
                    {
                        AddNewRow(newTable);
                        bRet = true;
                    }
                }

                if (false == bRet)
                {
                    new UserMessage(newName, UserMessage.eType.InvalidRapidName);
                }
            }
        }

        /// <summary>
        /// Removes the selected row's table from both the grid and the list, and refuses when only
        /// one row is left.
        /// </summary>
        private void m_Delete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (dataGridViewTablesList != null && dataGridViewTablesList.Rows.Count != 0)
                {
                    // SelectedRows[0] is read without a count check; with no selection it throws
                    // and ends in the catch below.
                    int row = dataGridViewTablesList.SelectedRows[0].Index;
                    string key = dataGridViewTablesList.Rows[row].Cells[strName].Value.ToString();
                    // The last remaining table can never be deleted.
                    if(dataGridViewTablesList.Rows.Count == 1)
                    {
                        System.Windows.Forms.MessageBox.Show(ppText.DEFAULT_LASER_TABLE_CANNOTBEDELETED, ppText.TOPMENU_ARCWELD_APPNAME);
                    }
                    else
                    {
                        int valueDelete = _dict[key];

                        dataGridViewTablesList.Rows[row].Selected = false;

                        // The selection moves to the row above before removal so that a row stays
                        // selected. Deleting row 0 leaves nothing selected until UpdateItemStrings
                        // runs.
                        if (row > 0)
                        {
                            dataGridViewTablesList.Rows[row - 1].Selected = true;
                        }

                        dataGridViewTablesList.Rows.RemoveAt(row);
                        // Removing from the list shifts the later tables down by one, so every
                        // dict index above the removed one is lowered to match. Keys are gathered
                        // first because a Dictionary cannot change while it is being enumerated.
                        _cuttingParamTables.RemoveAt(valueDelete);
                        _dict.Remove(key);
                        // For _dict {A:0, B:1, C:2}, deleting B removes list item 1, and C's value
                        // drops from 2 to 1.
                        ArrayList needToModifiy = new ArrayList();
                        foreach (KeyValuePair<string, int> kv in _dict)
                        {
                            if (kv.Value > valueDelete)
                            {
                                needToModifiy.Add(kv.Key);
                            }
                        }
                        foreach (string str in needToModifiy)
                        {
                            _dict[str] -= 1;
                        }

                        // Rebuilds the rows and the _dict keys from the shortened list.
                        UpdateItemStrings();
                        updateButtonStatus();
                    }
                }
            }
            catch (Exception Exp)
            {
                // Deletion errors are logged with Information severity and are not rethrown.
                Logger.AddMessage(new LogMessage(ppText.LaserTable_DeletionError + ":" + Exp.Message, ppText.TOPMENU_ARCWELD_APPNAME, LogMessageSeverity.Information));
            }
        }

        /// <summary>
        /// Button states follow _dict.Count, which is the number of shown tables, not the size of
        /// _cuttingParamTables.
        /// </summary>
        private void updateButtonStatus()
        {
            // With no tables mapped, only New and Import stay enabled.
            if (_dict.Count == 0)
            {
                m_Active.Enabled = false;
                m_Copy.Enabled = false;
                m_Delete.Enabled = false;
                m_Edit.Enabled = false;
            }
            else
            {
                m_Active.Enabled = true;
                m_Copy.Enabled = true;
                m_Delete.Enabled = true;
                m_Edit.Enabled = true;
            }
        }

        /// <summary>
        /// The choice stays in this control until a caller reads UpdataActiveTableName; the table
        /// objects themselves are not changed.
        /// </summary>
        private void m_Active_Click(object sender, System.EventArgs e)
        {
            if (dataGridViewTablesList.SelectedRows.Count == 0 || dataGridViewTablesList.Rows.Count == 0)
            {
                return;
            }

            // Only the marker is set here; the IsActive column is rebuilt by UpdateItemStrings.
            _updatedActiveTableName = dataGridViewTablesList.SelectedRows[0].Cells[strName].Value.ToString();
            // Rewrites the IsActive cell of every row, so the previously active row turns "false"
            // and the selected one turns "true".
            UpdateItemStrings();
        }
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The grid clears its rows and selection as it is disposed; the list no longer
                // follows them then.
                dataGridViewTablesList.SelectionChanged -= new System.EventHandler(this.listBox_paramTables_SelectedIndexChanged);
            }
            base.Dispose(disposing);
        }
        #region Windows Forms

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private DataGridView dataGridViewTablesList;
        /// <summary>
        /// The columns, in the order they are added to the grid, match the argsList order in
        /// UpdateItemStrings; ColumnRobot is the column headed Laser.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnRobot;
        private DataGridViewTextBoxColumn ColumnPower;
        private DataGridViewTextBoxColumn ColumnMaterial;
        private DataGridViewTextBoxColumn ColumnThickness;
        private DataGridViewTextBoxColumn ColumnFL;
        private DataGridViewTextBoxColumn ColumnIsActive;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_New = new System.Windows.Forms.Button();
            this.m_Edit = new System.Windows.Forms.Button();
            this.m_Copy = new System.Windows.Forms.Button();
            this.m_Delete = new System.Windows.Forms.Button();
            this.m_Import = new System.Windows.Forms.Button();
            this.m_Active = new System.Windows.Forms.Button();
            this.dataGridViewTablesList = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRobot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPower = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnThickness = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIsActive = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTablesList)).BeginInit();
            this.SuspendLayout();
            // 
            // m_New
            // 
            this.m_New.Location = new System.Drawing.Point(136, 310);
            this.m_New.Margin = new System.Windows.Forms.Padding(2);
            this.m_New.Name = "m_New";
            this.m_New.Size = new System.Drawing.Size(47, 23);
            this.m_New.TabIndex = 2;
            this.m_New.Text = "New";
            this.m_New.UseVisualStyleBackColor = true;
            this.m_New.Click += new System.EventHandler(this.m_New_Click);
            // 
            // m_Edit
            // 
            this.m_Edit.Location = new System.Drawing.Point(201, 310);
            this.m_Edit.Margin = new System.Windows.Forms.Padding(2);
            this.m_Edit.Name = "m_Edit";
            this.m_Edit.Size = new System.Drawing.Size(51, 23);
            this.m_Edit.TabIndex = 3;
            this.m_Edit.Text = "Modify";
            this.m_Edit.UseVisualStyleBackColor = true;
            this.m_Edit.Click += new System.EventHandler(this.m_Edit_Click);
            // 
            // m_Copy
            // 
            this.m_Copy.Location = new System.Drawing.Point(266, 310);
            this.m_Copy.Margin = new System.Windows.Forms.Padding(2);
            this.m_Copy.Name = "m_Copy";
            this.m_Copy.Size = new System.Drawing.Size(47, 23);
            this.m_Copy.TabIndex = 4;
            this.m_Copy.Text = "Copy";
            this.m_Copy.UseVisualStyleBackColor = true;
            this.m_Copy.Click += new System.EventHandler(this.m_Copy_Click);
            // 
            // m_Delete
            // 
            this.m_Delete.AutoSize = true;
            this.m_Delete.Location = new System.Drawing.Point(331, 310);
            this.m_Delete.Margin = new System.Windows.Forms.Padding(2);
            this.m_Delete.Name = "m_Delete";
            this.m_Delete.Size = new System.Drawing.Size(48, 23);
            this.m_Delete.TabIndex = 5;
            this.m_Delete.Text = "Delete";
            this.m_Delete.UseVisualStyleBackColor = true;
            this.m_Delete.Click += new System.EventHandler(this.m_Delete_Click);
            // 
            // m_Import
            // 
            this.m_Import.AutoSize = true;
            this.m_Import.Location = new System.Drawing.Point(401, 310);
            this.m_Import.Margin = new System.Windows.Forms.Padding(2);
            this.m_Import.Name = "m_Import";
            this.m_Import.Size = new System.Drawing.Size(47, 23);
            this.m_Import.TabIndex = 6;
            this.m_Import.Text = "Import";
            this.m_Import.UseVisualStyleBackColor = true;
            this.m_Import.Click += new System.EventHandler(this.m_Import_Click);
            // 
            // m_Active
            // 
            this.m_Active.AutoSize = true;
            this.m_Active.Location = new System.Drawing.Point(471, 310);
            this.m_Active.Margin = new System.Windows.Forms.Padding(2);
            this.m_Active.Name = "m_Active";
            this.m_Active.Size = new System.Drawing.Size(47, 23);
            this.m_Active.TabIndex = 7;
            this.m_Active.Text = "Active";
            this.m_Active.UseVisualStyleBackColor = true;
            this.m_Active.Click += new System.EventHandler(this.m_Active_Click);
            // 
            // dataGridViewTablesList
            // 
            this.dataGridViewTablesList.AllowUserToAddRows = false;
            this.dataGridViewTablesList.AllowUserToDeleteRows = false;
            this.dataGridViewTablesList.AllowUserToResizeRows = false;
            this.dataGridViewTablesList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewTablesList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTablesList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnRobot,
            this.ColumnPower,
            this.ColumnMaterial,
            this.ColumnThickness,
            this.ColumnFL,
            this.ColumnIsActive});
            this.dataGridViewTablesList.Location = new System.Drawing.Point(2, 0);
            this.dataGridViewTablesList.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewTablesList.MultiSelect = false;
            this.dataGridViewTablesList.Name = "dataGridViewTablesList";
            this.dataGridViewTablesList.RowHeadersVisible = false;
            this.dataGridViewTablesList.RowTemplate.Height = 24;
            this.dataGridViewTablesList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTablesList.Size = new System.Drawing.Size(526, 310);
            this.dataGridViewTablesList.TabIndex = 8;
            this.dataGridViewTablesList.SelectionChanged += new System.EventHandler(this.listBox_paramTables_SelectedIndexChanged);
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnRobot
            // 
            this.ColumnRobot.HeaderText = "Laser";
            this.ColumnRobot.Name = "ColumnRobot";
            this.ColumnRobot.ReadOnly = true;
            // 
            // ColumnPower
            // 
            this.ColumnPower.HeaderText = "Power";
            this.ColumnPower.Name = "ColumnPower";
            this.ColumnPower.ReadOnly = true;
            // 
            // ColumnMaterial
            // 
            this.ColumnMaterial.HeaderText = "Material";
            this.ColumnMaterial.Name = "ColumnMaterial";
            this.ColumnMaterial.ReadOnly = true;
            // 
            // ColumnThickness
            // 
            this.ColumnThickness.HeaderText = "Thickness";
            this.ColumnThickness.Name = "ColumnThickness";
            this.ColumnThickness.ReadOnly = true;
            // 
            // ColumnFL
            // 
            this.ColumnFL.HeaderText = "FocalLength";
            this.ColumnFL.Name = "ColumnFL";
            this.ColumnFL.ReadOnly = true;
            // 
            // ColumnIsActive
            // 
            this.ColumnIsActive.HeaderText = "IsActive";
            this.ColumnIsActive.Name = "ColumnIsActive";
            this.ColumnIsActive.ReadOnly = true;
            // 
            // ucCuttingParamTablesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewTablesList);
            this.Controls.Add(this.m_Active);
            this.Controls.Add(this.m_Import);
            this.Controls.Add(this.m_Delete);
            this.Controls.Add(this.m_Copy);
            this.Controls.Add(this.m_Edit);
            this.Controls.Add(this.m_New);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ucCuttingParamTablesList";
            this.Size = new System.Drawing.Size(528, 333);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTablesList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        #endregion
    }
}
