/*
 * Shows a cutting parameter table for editing. UpdateControl fills the name box and passes the
 * table to VisitorShowTableEditor, which adds tab pages of grids with name, type, value and unit
 * rows for the cutting and piercing groups. ApplyChanges checks the edited name against a copy of
 * the other table names and renames the table only if no name matches. It then runs
 * VisitorSaveTableEditor over the same tab pages. After DeactivateControl clears the table
 * reference, ApplyChanges returns false and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using ABB.Robotics.RobotStudio;
using ProcessPac.ppSupport;
using ProcessPac.InstTemplates;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;

namespace ProcessPac.TreeViewUserControls
{
    public partial class ucCuttingParamTables : CommonUCInterface
    {
        private CuttingParamTable _cuttingParamTable;
        private LsArrayList<string> _nameList;
        public CuttingParamTable CuttingParameterTable { get { return _cuttingParamTable; } }

        public ucCuttingParamTables()
        {
            InitializeComponent();
            BuildControls();
        }

        private void BuildControls()
        {
            label1.Text = ResManager.GetString("TXT_TABLEEDITOR_TABLENAME");
        }

        public void UpdateControl(CuttingParamTable cuttingParamTable, string Header, LsArrayList<string> nameList)
        {
            _cuttingParamTable = cuttingParamTable;
            // The names are copied into a new list, so later changes to the caller's list do not
            // affect the check in ApplyChanges.
            _nameList = new LsArrayList<string>();

            foreach (string st in nameList)
            {
                _nameList.Add(st.ToString());
            }

            textBox_CuttingParamTableName.Text = _cuttingParamTable.Name;

            LsVisitor visitor = new VisitorShowTableEditor();
            (visitor as VisitorShowTableEditor).SetSize(tabCuttingParamterTable.Size.Width, tabCuttingParamterTable.Size.Height);
            _cuttingParamTable.Accept(tabCuttingParamterTable.TabPages, visitor);
        }

        public override void DeactivateControl()
        {
            GraphicHelper.StopProgressBar();
            _cuttingParamTable = null;
        }

        public bool ApplyChanges()
        {
            if (_cuttingParamTable == null)
            {
                return false;
            }

            bool flag = true;
            string name = textBox_CuttingParamTableName.Text;

            // The name check runs only when the name has changed, so keeping the current name
            // always passes. The comparison is exact and case-sensitive. Example: with nameList
            // {A, B}, renaming table A to B is rejected and logged, while renaming it to C
            // succeeds.
            if (name != _cuttingParamTable.Name && _nameList != null)
            {
                foreach (string tt in _nameList)
                {
                    if (name == tt)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            if (flag)
            {
                _cuttingParamTable.Name = textBox_CuttingParamTableName.Text;
            }
            else
            {
                MainClass.OutputLog(LogMessageSeverity.Error, "Invalid name", " The table's new name is invalid. Please check! ");
            }

            // The save visitor runs even when the name was rejected, so grid edits are stored
            // while the name stays as it was.
            LsVisitor visitor = new VisitorSaveTableEditor();
            _cuttingParamTable.Accept(tabCuttingParamterTable.TabPages, visitor);
            return flag;
        }
    }

    /// <summary>
    /// Builds WinForms pages for a table. VisitTable adds pages to the TabPageCollection passed as
    /// obj. VisitGroup fills one TabPage with a grid and a rule label. VisitAtt adds one grid row.
    /// Each of them logs any exception and returns false, and a null table, group or attribute also
    /// gives false.
    /// </summary>
    public class VisitorShowTableEditor : LsVisitor
    {
        private string strTableName = string.Empty;
        private int width = 654;
        private int height = 461;

        public VisitorShowTableEditor()
        { }
        public void SetSize(int dWidth, int dHeight)
        {
            this.width = dWidth;
            this.height = dHeight;
        }

        public override bool VisitTable(object obj, CuttingParamTable table)
        {
            if (table == null)
            {
                return false;
            }

            bool flag = true;

            try
            {
                this.strTableName = table.Name;
                TabControl.TabPageCollection conls = obj as TabControl.TabPageCollection;

                int Num = table.CuttingParamGroups.Count;
                // At most six groups of each kind are counted, and the loop starts at index 1.
                // With six or more groups the pages are Cut1 to Cut5, and group 0 gets no page.
                if (Num > 6)
                {
                    MainClass.OutputLog(table.Name + ".CuttingParamGroups " + ResManager.GetString("WARNING_GROUPNUM_TOO_BIG"));
                    Num = 6;
                }

                for (int i = 1; i < Num; i++)
                {
                    TabPage gp = new TabPage("Cut" + i.ToString());
                    gp.ToolTipText = table.CuttingParamGroups[i].GroupName;
                    // The group is visited with the new page before that page is added to the
                    // collection.
                    table.CuttingParamGroups[i].Accept(gp, this);
                    conls.Add(gp);
                }

                int Num2 = table.PiercingParamGroups.Count;
                if (Num2 > 6)
                {
                    MainClass.OutputLog(table.Name + ".PiercingParamGroups " + ResManager.GetString("WARNING_GROUPNUM_TOO_BIG"));
                    Num2 = 6;
                }
                for (int j = 1; j < Num2; j++)
                {
                    TabPage gp = new TabPage("Pier" + j.ToString());
                    gp.ToolTipText = table.PiercingParamGroups[j].GroupName;
                    table.PiercingParamGroups[j].Accept(gp, this);
                    conls.Add(gp);
                }
            }
            catch
            {
                PPDebug.WriteToLog("SystemException with VisitorShowTableEditor.VisitTable", DebugLevel.General);
                flag = false;
            }

            return flag;
        }

        public override bool VisitGroup(object obj, ParamGroup group)
        {
            if (group == null)
            {
                return false;
            }

            bool flag = true;

            try
            {
                TabPage tap = obj as TabPage;
                tap.SuspendLayout();
                tap.Location = new Point(4, 25);
                // Example with the default 654 by 461 size: the page is 646 wide, and the grid is
                // 646 by 411 at (2, 2). That puts the rule label at y = 2 + 411 + 6 = 419, inside
                // the 50 pixels left below the grid.
                tap.Size = new Size(this.width - 8, this.height);
                tap.TabIndex = 3;
                tap.UseVisualStyleBackColor = true;

                DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn();
                column1.HeaderText = "Name";
                // Column and grid names get the group name appended so they differ from page to
                // page. Only the Value column is editable.
                column1.Name = "columnName" + group.GroupName;
                column1.ReadOnly = true;
                DataGridViewTextBoxColumn column2 = new DataGridViewTextBoxColumn();
                column2.HeaderText = "Type";
                column2.Name = "columnType" + group.GroupName;
                column2.ReadOnly = true;
                DataGridViewTextBoxColumn column3 = new DataGridViewTextBoxColumn();
                column3.HeaderText = "Value";
                column3.Name = "columnValue" + group.GroupName;
                column3.ReadOnly = false;
                DataGridViewTextBoxColumn column4 = new DataGridViewTextBoxColumn();
                column4.HeaderText = "Unit";
                column4.Name = "columnUnit" + group.GroupName;
                column4.ReadOnly = true;

                DataGridView dv = new DataGridView();
                dv.AllowUserToAddRows = false;
                dv.AllowUserToDeleteRows = false;
                dv.AllowUserToResizeRows = false;
                dv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                dv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                dv.Columns.AddRange(new DataGridViewColumn[] { column1, column2, column3, column4 });
                dv.Location = new Point(2, 2);
                dv.MultiSelect = false;
                dv.Name = "dataGridView" + group.GroupName;
                dv.RowHeadersVisible = false;
                dv.RowTemplate.Height = 24;
                dv.Size = new Size(this.width - 8, this.height - 50);
                dv.TabIndex = 1;

                // Each attribute adds its own row through Accept. The first failure stops further
                // rows and makes the result false, but the grid and label are still placed on the
                // page.
                foreach (ParamAtt pp in group.attList)
                {
                    if (!pp.Accept(dv, this))
                    {
                        flag = false;
                        break;
                    }
                }

                Label tips = new Label();
                tips.Text = group.getRule();
                tips.Location = new Point(dv.Left, dv.Top + dv.Height + 6);
                tips.Size = new Size(this.width, 20);

                tap.Controls.Add(dv);
                tap.Controls.Add(tips);
            }
            catch
            {
                PPDebug.WriteToLog("SystemException with VisitorShowTableEditor.VisitGroup", DebugLevel.General);
                flag = false;
            }
            return flag;
        }

        public override bool VisitAtt(object obj, ParamAtt att)
        {
            if (att == null)
            {
                return false;
            }

            bool flag = true;

            try
            {
                DataGridView dv = obj as DataGridView;
                // Cells follow the column order set in VisitGroup: name, type, value, unit.
                string[] rData = { att._name, att._type, att._value, att._unit };
                dv.Rows.Add(rData);
            }
            catch
            {
                PPDebug.WriteToLog("SystemException with VisitorShowTableEditor.VisitAtt", DebugLevel.General);
                flag = false;
            }

            return flag;
        }
    }
}
