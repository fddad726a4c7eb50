using System.Linq;
using System.Windows.Forms;
using ProcessPac;
using ProcessPac.PathViews;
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
                string active = "Steel2mm(" + ResManager.GetString("LS_TABLE_ACTIVE") + ")";
                Assert.Equal(new[] { active, "Alu1mm" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));

                string title = null;
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => title = f.Text);
                b.Menu(tables.Nodes[1], "BROWSER_POPUPMENU_PROPERTIES", "...");
                Assert.EndsWith("Alu1mm", title);

                AddInSession.AnswerNextDialog(DialogResult.Yes);
                b.Menu(tables.Nodes[1], "BROWSER_POPUPMENU_DELETE");
                Assert.Equal(new[] { active }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // The last table stays: deleting it only tells so.
                AddInSession.AnswerNextDialog(DialogResult.OK);
                b.Menu(tables.Nodes[0], "BROWSER_POPUPMENU_DELETE");
                Assert.Single(tables.Nodes);
            }
        }
    }
}
