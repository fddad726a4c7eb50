/*
 * Drives the cutting parameter table branch of the browser through its context menu and checks
 * both the node texts and the files or saved data behind them. Each test opens its own
 * AddInSession, activates it, finds the tables node by node type and clicks menu items by resource
 * key. Any dialog a click opens gets its answer set up beforehand, through AnswerNextDialog or
 * BrowserMenu.AnswerFileDialog. The active table's node text carries the LS_TABLE_ACTIVE resource
 * text in parentheses, so expected names are built from that resource and not written out. Tests
 * run one at a time because the assembly turns off parallel runs, and they share the application's
 * open forms.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.TreeViewForms;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // Cutting parameter tables, read from the controller's table folder.
    public class CuttingTableTests
    {
        [Fact]
        public void TablesAreListedOpenedAndDeleted()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode tables = b.Node(Type.CuttingParamTables);
                // Expected text of the active table, for example Steel2mm followed by the resource
                // text in parentheses; the assertion fixes the sample order as the active Steel2mm
                // first and Alu1mm second.
                string active = "Steel2mm(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")";
                Assert.Equal(new[] { active, "Alu1mm" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));

                string title = null;
                // The properties dialog is only cancelled, its caption captured; a title ending in
                // Alu1mm shows the second node, not the active one, was opened.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => title = f.Text);
                // The "..." suffix is passed because Menu matches the whole item text, and items
                // that open a dialog carry it.
                b.Menu(tables.Nodes[1], "BROWSER_POPUPMENU_PROPERTIES", "...");
                Assert.EndsWith("Alu1mm", title);

                // Yes answers the delete question, after which only the active table is listed.
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                b.Menu(tables.Nodes[1], "BROWSER_POPUPMENU_DELETE");
                Assert.Equal(new[] { active }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // The last table stays: deleting it only tells so.
                AddInSession.AnswerNextDialog(DialogResult.OK);
                // The menu is opened on the one remaining node, so the OK set up above answers the
                // message that it stays.
                b.Menu(tables.Nodes[0], "BROWSER_POPUPMENU_DELETE");
                Assert.Single(tables.Nodes);
            }
        }

        /// <summary>
        /// Node texts of the branch in tree order, active mark included.
        /// </summary>
        static string[] Tables(TreeNode tables) => tables.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        [Fact]
        public void TablesListSetsTheActiveTable()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode tables = b.Node(Type.CuttingParamTables);
                // This handler runs while the list dialog is up: it selects the row whose material
                // is AlMg3, presses m_Active, and the dialog then closes with OK.
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    Control list = ((FormCuttingParamTablesList)f).Ctrl;
                    DataGridView grid = list.Controls.OfType<DataGridView>().Single();
                    Assert.Equal("AlMg3", grid.Rows[1].Cells["ColumnMaterial"].Value);
                    grid.Rows[1].Selected = true;
                    ((Button)list.Controls.Find("m_Active", true).Single()).PerformClick();
                });
                b.Menu(tables, "BROWSER_POPUPMENU_PROPERTIES", "...");
                // The mark has moved from Steel2mm to Alu1mm, both in the tree and in the
                // controller's active table read with index 0.
                Assert.Equal(new[] { "Steel2mm", "Alu1mm(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")" }, Tables(tables));
                Assert.Equal("Alu1mm", MainClass.myVc.GetActiveTable(0));
            }
        }

        [Fact]
        public void TableIsCopiedSavedAndImported()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode tables = b.Node(Type.CuttingParamTables);
                // The copy dialog is accepted as proposed; the copy is listed third with _1
                // appended to the name.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(b.Node(Type.CuttingParamTable, "Alu1mm"), "BROWSER_POPUPMENU_COPY_PROC_TMPL");
                Assert.Equal("Alu1mm_1", tables.Nodes[2].Text);

                string file = Path.Combine(s.Dir, "Alu1mm_1.mod");
                BrowserMenu.AnswerFileDialog(file);
                // Saving writes a RAPID module file whose MODULE line carries the table name.
                b.Menu(tables.Nodes[2], "BROWSER_POPUPMENU_SAVE_CUTTING_PARAM_TABLE", "...");
                Assert.Contains("MODULE Alu1mm_1", File.ReadAllText(file));

                AddInSession.AnswerNextDialog(DialogResult.Yes);
                // Deleting the copy first leaves two nodes, so the third node and saved entry
                // checked after the import can only come from the file.
                b.Menu(tables.Nodes[2], "BROWSER_POPUPMENU_DELETE");
                Assert.Equal(2, tables.Nodes.Count);

                BrowserMenu.AnswerFileDialog(file);
                b.Menu(tables, "BROWSER_POPUPMENU_IMPORT_PROC_TMPL", "...");
                Assert.Equal("Alu1mm_1", tables.Nodes[2].Text);
                // A fresh LgTask(0, 0) reads the saved table list, showing the import reached
                // stored data and not only the tree.
                Assert.Contains(new LgTask(0, 0).SavedCuttingParamTables.tableList.Cast<ProcessPac.InstTemplates.CuttingParamTable>(), t => t.Name == "Alu1mm_1");
            }
        }

        // OK on the properties of the active table saves it into its own file, not into one named
        // with the active mark.
        [Fact]
        public void PropertiesOfTheActiveTableSaveItsOwnFile()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                // Table files are kept as .mod files in HOME/LsCutTables under the system folder.
                string dir = Path.Combine(s.SystemDir, "HOME", "LsCutTables");
                AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
                // Nodes[0] is the active table, whose node text holds the mark.
                b.Menu(b.Node(Type.CuttingParamTables).Nodes[0], "BROWSER_POPUPMENU_PROPERTIES", "...");
                // Exactly the two plain names, sorted, means no file took the marked node text as
                // its name.
                Assert.Equal(new[] { "Alu1mm.mod", "Steel2mm.mod" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            }
        }

        // A table whose name is the start of another table's name is listed too.
        [Fact]
        public void TableWhoseNameIsPartOfAnotherIsListed()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                string dir = Path.Combine(s.SystemDir, "HOME", "LsCutTables");
                // Alu1.mod is a copy of Alu1mm.mod with every occurrence of the name replaced, so
                // Alu1 is a prefix of Alu1mm.
                File.WriteAllText(Path.Combine(dir, "Alu1.mod"), File.ReadAllText(Path.Combine(dir, "Alu1mm.mod")).Replace("Alu1mm", "Alu1"));
                // A second browser is built so the list is read afresh from the folder now holding
                // Alu1.mod; the using disposes it.
                using (PpBrowser again = new PpBrowser())
                    Assert.Contains("Alu1", Tables(again.Node(Type.CuttingParamTables)));
            }
        }

        [Fact]
        public void TableRulePropertiesWriteTheRules()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                b.Menu(b.Node(Type.CuttingTableRule), "BROWSER_POPUPMENU_PROPERTIES", "...");
                // No dialog answer is set up and the form is still open when the click returns, so
                // it is reached through the browser's m_CuttingTableRuleProperties field.
                FormCuttingTableRule form = b.Field<FormCuttingTableRule>("m_CuttingTableRuleProperties");
                DataGridView grid = form.Ctrl.Controls.OfType<DataGridView>().Single();
                // The grid lists the rules in the order Special2D, Gen2D, Gen3D.
                Assert.Equal(new object[] { "Special2D", "Gen2D", "Gen3D" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Type"].Value));
                // A maximum that is no number is refused: the form stays open and the rule keeps its value.
                double max = new LgTask(0, 0).SavedCuttingTableRule.rules[0].max;
                grid.Rows[0].Cells["Max"].Value = "abc";
                PathView.PathViewTests.Press(form, "m_OK");
                Assert.True(form.Visible && form.FormVisible);
                Assert.Equal(max, new LgTask(0, 0).SavedCuttingTableRule.rules[0].max);
                // A valid 40 is accepted: the form hides, the saved rule takes 40, and the rule
                // file under HOME/RS/LsCuttingParamTables holds it as a max element.
                grid.Rows[0].Cells["Max"].Value = "40";
                PathView.PathViewTests.Press(form, "m_OK");
                Assert.False(form.FormVisible);
                Assert.Equal(40, new LgTask(0, 0).SavedCuttingTableRule.rules[0].max);
                Assert.Contains("<max>40</max>", File.ReadAllText(Path.Combine(s.SystemDir, "HOME", "RS", "LsCuttingParamTables", "TableRule.xml")));
            }
        }
    }
}
