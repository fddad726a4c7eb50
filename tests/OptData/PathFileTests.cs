/*
 * Exports a part's path to an XML file from the browser's menu, imports that file back into the
 * same part, and compares the two paths point by point. Each file dialog and form is answered
 * before its menu item is clicked.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.ObjectLogic;
using Tests.AddIn;
using Xunit;

namespace Tests.OptData
{
    // Path files (S6): a part's path exported from the browser to a file and imported back into
    // the part, through the file dialogs and the export and import forms.
    public class PathFileTests
    {
        [Fact]
        public void ExportedPathImportsBackIntoThePart()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                // PartSection leaves the section's first node selected, so its parent is the path
                // node and the path node's parent is the part node.
                OptDataStation.PartSection(s, new Vector3(0.1, 0.1, 0.005), new Vector3(0.2, 0.1, 0.005), new Vector3(0.3, 0.2, 0.005));
                TreeNode pathNode = s.Browser.m_ActiveProcTree.SelectedNode.Parent;
                TreeNode partNode = pathNode.Parent;
                string file = Path.Combine(s.Dir, "exported.xml");

                s.Browser.m_ActiveProcTree.SelectedNode = pathNode;
                // The file dialog is answered with the target file, and the export form that
                // follows is confirmed with its OK button.
                Tests.Browser.BrowserMenu.AnswerFileDialog(file, f => Tests.PathView.PathViewTests.Press(f, "m_OK"));
                // The menu text is the resource string with "..." appended, matching the item's
                // text exactly.
                OptDataStation.ClickMenuItem(s, ResManager.GetString("PTH_MENU_EXPORT_PATH") + "...");
                Assert.True(File.Exists(file));

                // The import is started from the part node, so the new path is added under that
                // part.
                s.Browser.m_ActiveProcTree.SelectedNode = partNode;
                Tests.Browser.BrowserMenu.AnswerFileDialog(file, f => Tests.PathView.PathViewTests.Press(f, "m_OK"));
                OptDataStation.ClickMenuItem(s, ResManager.GetString("PTH_MENU_IMPORT_PATH") + "...");

                // The part now holds the exported path and the imported one.
                Assert.Equal(2, partNode.Nodes.Count);
                LgTask lgTask = new LgTask(OptDataStation.Task(s));
                Vector3[] Points(TreeNode node) => lgTask.FindPathProcedure(node.Text).Instructions.OfType<RsMoveInstruction>()
                    .Select(m => new LgMoveInstruction(m).ToPoint.Transform.GlobalMatrix.Translation).ToArray();
                Vector3[] exported = Points(partNode.Nodes[0]), imported = Points(partNode.Nodes[1]);
                Assert.Equal(3, imported.Length);
                for (int i = 0; i < 3; i++) Assert.True(exported[i].AlmostEquals(imported[i]), i.ToString());
            }
        }
    }
}
