/*
 * Drives the add-in's browser tree through its context menus and checks both the tree nodes and
 * the station's task data. Every dialog a menu entry opens is answered by a handler queued just
 * before that menu call. CreatePath and ExportAndImport are the shared building blocks, and
 * CreatePath is also called by other test classes. Each test opens its own AddInSession in a using
 * block and activates it before touching the browser, so every test starts from a fresh station.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // Setup and service paths: created from their branch, renamed through their properties,
    // imported into their branch and synchronized to their module.
    public class SetupAndServicePathTests
    {
        /// <summary>
        /// Returns the branch's first child, which is the new path only when the branch had no
        /// paths before. Each caller creates at most one path per branch in a fresh session.
        /// </summary>
        internal static TreeNode CreatePath(AddInSession s, Type branch, string key)
        {
            // The answer is queued before the menu call that opens the dialog; it presses m_OK and
            // returns OK.
            AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
            // The trailing "..." selects the item whose text is the resource string for the key
            // followed by "...", which is how dialog-opening entries are labelled.
            s.Browser.Menu(s.Browser.Node(branch), key, "...");
            return s.Browser.Node(branch).Nodes[0];
        }

        // Exports the path to a file and imports that file on the given node.
        static void ExportAndImport(AddInSession s, TreeNode path, TreeNode on)
        {
            // One file carries the path from the export to the import.
            string file = Path.Combine(s.Dir, "path.xml");
            // Each file dialog answer is used by the next menu call, so two are queued, one before
            // each call.
            BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
            s.Browser.Menu(path, "PTH_MENU_EXPORT_PATH", "...");
            BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
            s.Browser.Menu(on, "PTH_MENU_IMPORT_PATH", "...");
        }

        [Fact]
        public void ImportPathOnTheSetupBranchImportsIntoIt()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                TreeNode setup = CreatePath(s, Type.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                // The import targets the SetupCycles branch node itself, not the exported path.
                ExportAndImport(s, setup, s.Browser.Node(Type.SetupCycles));
                TreeNode[] paths = s.Browser.Node(Type.SetupCycles).Nodes.Cast<TreeNode>().ToArray();
                // The exported path plus the imported copy, in that order.
                Assert.Equal(2, paths.Length);
                Assert.Equal(Type.SetupCycle, ((NodeBase)paths[1].Tag).NodeType);
                // The imported procedure is looked up by its node text and must land in
                // SetupModule, the same as a setup path created from the menu.
                Assert.Equal("SetupModule", s.Station.Irc5Controllers[0].Tasks[0].PathProcedures[paths[1].Text].ModuleName);
            }
        }

        // After an import on a setup path (which saves the part cycles), Synchronize to RAPID from
        // the path writes both paths into SetupModule; the path dialogs find the option registry.
        [Fact]
        public void SetupPathIsSynchronizedToSetupModule()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                // Only messages logged after this point are checked at the end, through Skip(log).
                int log = Logger.Messages.Count;
                TreeNode setup = CreatePath(s, Type.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                // Here the import targets the setup path node, not the branch.
                ExportAndImport(s, setup, setup);
                AddInSession.AnswerNextDialog(DialogResult.OK, f => f.Controls.Find("m_OK", true).OfType<Button>().Single().PerformClick());
                s.Browser.Menu(setup, "Menu_Synchronize_To_VC", "...");
                string module = PartMenuTests.VcModule("SetupModule").GetText();
                // Every path under the branch, the created one and the imported one, must appear
                // in the module as a parameterless PROC.
                foreach (TreeNode path in s.Browser.Node(Type.SetupCycles).Nodes)
                    Assert.Contains("PROC " + path.Text + "()", module);
                Assert.DoesNotContain(Logger.Messages.Skip(log), m => m.Text.Contains("option_registry"));
            }
        }

        [Fact]
        public void SetupAndServicePathsAreCreatedAndRenamedByTheirProperties()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                TreeNode setup = CreatePath(s, Type.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                TreeNode service = CreatePath(s, Type.ServiceCycles, "BROWSER_POPUPMENU_CREATE_SERVICE_PATH");
                Assert.Equal(Type.SetupCycle, ((NodeBase)setup.Tag).NodeType);
                Assert.Equal(Type.ServiceCycle, ((NodeBase)service.Tag).NodeType);
                Assert.NotNull(task.PathProcedures[setup.Text]);
                Assert.NotNull(task.PathProcedures[service.Text]);

                // before holds the name generated at creation; shown is filled by the dialog
                // handler.
                string before = setup.Text, shown = null;
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    FormPathProperties form = (FormPathProperties)f;
                    // The name box lies inside the form's Ctrl and is found by a recursive search.
                    TextBox name = (TextBox)form.Ctrl.Controls.Find("m_PathName", true).Single();
                    shown = name.Text;
                    name.Text = "SetupA";
                    PathView.PathViewTests.Press(form, "m_OK");
                });
                b.Menu(setup, "BROWSER_POPUPMENU_PROPERTIES", "...");
                // The dialog opens showing the path's current name.
                Assert.Equal(before, shown);
                Assert.Equal("SetupA", setup.Text);
                // After the rename, the task's procedure is reachable under the new name.
                Assert.NotNull(task.PathProcedures["SetupA"]);
            }
        }

        // The menudata name shown follows the path name typed in the properties.
        [Fact]
        public void PathNameTypedInThePropertiesShowsItsMenuDataName()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                TreeNode setup = CreatePath(s, Type.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                string shown = null;
                // Cancel leaves the path unchanged; the test only reads the data name the form
                // shows while the name is being typed.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f =>
                {
                    Control ctrl = ((FormPathProperties)f).Ctrl;
                    ((TextBox)ctrl.Controls.Find("m_PathName", true).Single()).Text = "SetupA";
                    shown = ctrl.Controls.Find("m_DataName", true).Single().Text;
                });
                s.Browser.Menu(setup, "BROWSER_POPUPMENU_PROPERTIES", "...");
                Assert.StartsWith("md", shown);
                Assert.EndsWith("SetupA", shown);
            }
        }
    }
}
