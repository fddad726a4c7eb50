using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // Export of a path to a path file and its import back under the part.
    public class ExportImportTests
    {
        [Fact]
        public void ExportedPathIsImportedBackIntoThePart()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                TreeNode part = PartAndPathTests.CreatePart(s);
                string file = Path.Combine(s.Dir, "Part_1_Pth_1.xml");

                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(part.Nodes[0], "PTH_MENU_EXPORT_PATH", "...");
                Assert.Contains("Part_1_Pth_1", File.ReadAllText(file));

                AddInSession.AnswerNextDialog(DialogResult.Yes);
                b.Menu(part.Nodes[0], "BROWSER_POPUPMENU_DELETE");
                Assert.Null(task.PathProcedures["Part_1_Pth_1"]);

                // The import proposes a new path name, here the task's next free one.
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(part, "PTH_MENU_IMPORT_PATH", "...");
                Assert.Equal(new[] { "Path_1" }, part.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("mPart_1", task.PathProcedures["Path_1"].ModuleName);
            }
        }

        // The import takes the path name the user types over the proposed one, and a loaded
        // module's name typed in double quotes into its module box as that module.
        [Fact]
        public void ImportTakesTheTypedPathNameAndQuotedModuleName()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                TreeNode part = PartAndPathTests.CreatePart(s);
                string file = Path.Combine(s.Dir, "Part_1_Pth_1.xml");
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                s.Browser.Menu(part.Nodes[0], "PTH_MENU_EXPORT_PATH", "...");

                BrowserMenu.AnswerFileDialog(file, f =>
                {
                    f.Controls.Find("m_NewPathPartName", true).Single().Text = "Typed_1";
                    ComboBox module = (ComboBox)PathView.PathViewTests.Get(f, "m_ModuleName");
                    module.Focus();
                    module.Text = "\"mPart_1\"";
                    PathView.PathViewTests.Press(f, "m_OK");
                });
                s.Browser.Menu(part, "PTH_MENU_IMPORT_PATH", "...");
                Assert.Equal("mPart_1", s.Station.Irc5Controllers[0].Tasks[0].PathProcedures["Typed_1"].ModuleName);
            }
        }

        // A part imported beside itself gets a new part name whose path names are all free: here
        // Part_2 is passed over, as Part_2_Pth_2 is taken by a renamed path.
        [Fact]
        public void ImportedPartGetsANameWhoseEveryPathNameIsFree()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode part = PartAndPathTests.CreatePart(s);
                b.Menu(part, "BROWSER_POPUPMENU_CREATE_PROCESS_PATH");
                string file = Path.Combine(s.Dir, "Part_1.xml");
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(part, "PTH_MENU_EXPORT_PART", "...");
                b.Menu(part.Nodes[1], "BROWSER_POPUPMENU_RENAME");
                typeof(PpBrowser).GetMethod("ActiveProcTree_AfterLabelEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(b, new object[] { b.m_ActiveProcTree, new NodeLabelEditEventArgs(part.Nodes[1], "Part_2_Pth_2") });

                string proposed = null;
                BrowserMenu.AnswerFileDialog(file, f => { proposed = f.Controls.Find("m_NewPathPartName", true).Single().Text; PathView.PathViewTests.Press(f, "m_OK"); });
                b.Menu(b.Node(Type.PartCycles), "PTH_MENU_IMPORT_PART", "...");
                Assert.Equal("Part_3", proposed);
            }
        }
    }
}
