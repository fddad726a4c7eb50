/*
 * Exercises the part node's context menu on the sample stations: export to a file and import back,
 * synchronization to the virtual controller, the production manager dialog, opening paths and
 * reloading the default templates, plus a setup path's open, export and import. Results are
 * checked in the tree, in the first task's path procedures, and in the RAPID text of modules read
 * from the virtual controller through VcModule. A dialog opened from inside another dialog is
 * answered by registering the inner answer within the outer answer's handler, just before pressing
 * the button that opens the inner one.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // The part node's items (export, import, sync, open) and the template branch's reload.
    public class PartMenuTests
    {
        /// <summary>
        /// The first task of the first IRC5 controller in the station.
        /// </summary>
        static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];

        /// <summary>
        /// Reads a module by name from task T_ROB1 of the first virtual controller; Single throws
        /// if no task, or more than one, has that name.
        /// </summary>
        internal static ABB.Robotics.Controllers.RapidDomain.Module VcModule(string name) =>
            MainClass.myVc.RsVirtControllers.List[0].VirtController.Rapid.GetTasks().Single(t => t.Name == "T_ROB1").GetModule(name);

        [Fact]
        public void PartIsExportedToAFileAndImportedBackAsAPart()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode part = PartAndPathTests.CreatePart(s);
                string file = Path.Combine(s.Dir, "Part_1.xml");

                // Export is answered with the file name and then OK on the dialog that follows;
                // the file must name the part's path.
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(part, "PTH_MENU_EXPORT_PART", "...");
                Assert.Contains("Part_1_Pth_1", File.ReadAllText(file));

                // After deleting the part the task holds no path procedures at all, so what the
                // import brings can only come from the file.
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                b.Menu(part, "BROWSER_POPUPMENU_DELETE");
                Assert.Empty(Task(s).PathProcedures);

                // Imported on the parts node, the file gives one part with one path, and the
                // part's name is again a procedure of the task.
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(b.Node(Type.PartCycles), "PTH_MENU_IMPORT_PART", "...");
                part = b.Node(Type.PartCycle);
                Assert.Single(part.Nodes);
                Assert.Contains(part.Text, Task(s).PathProcedures.Cast<RsPathProcedure>().Select(p => p.Name));

                // Imported on a part, the new part is put behind that part.
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(part, "PTH_MENU_IMPORT_PART", "...");
                TreeNode[] parts = b.Node(Type.PartCycles).Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(2, parts.Length);
                // Same shows the earlier node stays first and the import comes second, each with
                // one path and a procedure of its name.
                Assert.Same(part, parts[0]);
                Assert.Single(parts[1].Nodes);
                Assert.Contains(parts[1].Text, Task(s).PathProcedures.Cast<RsPathProcedure>().Select(p => p.Name));
            }
        }

        [Fact]
        public void PartAndPathAreSynchronizedToTheController()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode part = PartAndPathTests.CreatePart(s);
                RsPathProcedure path = Task(s).PathProcedures["Part_1_Pth_1"];

                // The sync dialog is accepted by clicking the one OK button found anywhere among
                // its controls.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => f.Controls.Find("m_OK", true).OfType<Button>().Single().PerformClick());
                b.Menu(part, "Menu_Synchronize_To_VC", "...");
                // The procedure must appear in the virtual controller's module named as the path's
                // module.
                Assert.Contains("PROC Part_1_Pth_1()", VcModule(path.ModuleName).GetText());

                // A second path, synced from its own node, is checked in its own module the same
                // way.
                b.Menu(part, "BROWSER_POPUPMENU_CREATE_PROCESS_PATH");
                TreeNode second = b.m_ActiveProcTree.SelectedNode;
                AddInSession.AnswerNextDialog(DialogResult.OK, f => f.Controls.Find("m_OK", true).OfType<Button>().Single().PerformClick());
                b.Menu(second, "Menu_Synchronize_To_VC", "...");
                Assert.Contains("PROC " + second.Text + "()", VcModule(Task(s).PathProcedures[second.Text].ModuleName).GetText());
            }
        }

        // On the second sample station (production manager), the new part's Production manager
        // dialog sets its part data, which the part's sync stores on the controller.
        [Fact]
        public void ProductionManagerDialogSetsThePartDataStoredOnTheController()
        {
            // The second station and system pair, which has two robot tasks.
            using (AddInSession s = new AddInSession("SampleStation2", "SampleSystem2"))
            {
                s.Activate();
                // The part dialog's handler registers the production manager answer, presses
                // m_btnProductionManager, then accepts the part; the inner handler sets the
                // description, ticks T_ROB2 and presses m_btnOk.
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    AddInSession.AnswerNextDialog(DialogResult.OK, pm =>
                    {
                        pm.Controls.Find("m_Description", true).Single().Text = "Plate with two holes";
                        pm.Controls.Find("m_grTasks", true).Single().Controls.OfType<CheckBox>().Single(c => c.Text == "T_ROB2").Checked = true;
                        PathView.PathViewTests.Press(pm, "m_btnOk");
                    });
                    PathView.PathViewTests.Press(((FormPartProperties)f).Ctrl.Controls.Find("m_btnProductionManager", true).OfType<Button>().Single());
                    PathView.PathViewTests.Press(f, "m_OK");
                });
                s.Browser.Menu(s.Browser.Node(Type.PartCycles), "BROWSER_POPUPMENU_CREATE_PART", "...");
                TreeNode part = s.Browser.Node(Type.PartCycle);
                AddInSession.AnswerNextDialog(DialogResult.OK, f => f.Controls.Find("m_OK", true).OfType<Button>().Single().PerformClick());
                s.Browser.Menu(part, "Menu_Synchronize_To_VC", "...");
                // The partdata holds the part name, the description and the task list, which reads
                // T_ROB1:T_ROB2 with T_ROB2 ticked.
                Assert.Contains("partdata pd_Part_1:=[\"Part_1\",\"Plate with two holes\",\"T_ROB1:T_ROB2\"", VcModule(Task(s).PathProcedures["Part_1"].ModuleName).GetText());
                // No logger message starting with pvUpdateTpuImagePaths may contain the session
                // folder.
                Assert.DoesNotContain(ABB.Robotics.RobotStudio.Logger.Messages, m => m.Text.StartsWith("pvUpdateTpuImagePaths") && m.Text.Contains(s.Dir));
            }
        }

        // The production manager dialog shows a box for each robot task inside its task group,
        // so the user can see and tick each one.
        [Fact]
        public void ProductionManagerShowsTheBoxOfEachTaskInsideItsGroup()
        {
            using (AddInSession s = new AddInSession("SampleStation2", "SampleSystem2"))
            {
                s.Activate();
                string[] boxes = null, outside = null;
                // Both dialogs are cancelled; the inner handler only records every box's text and
                // the texts of boxes whose bounds fall outside the group's client rectangle.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f =>
                {
                    AddInSession.AnswerNextDialog(DialogResult.Cancel, pm =>
                    {
                        Control group = pm.Controls.Find("m_grTasks", true).Single();
                        boxes = group.Controls.OfType<CheckBox>().Select(c => c.Text).ToArray();
                        outside = group.Controls.OfType<CheckBox>().Where(c => !group.ClientRectangle.Contains(c.Bounds)).Select(c => c.Text).ToArray();
                    });
                    PathView.PathViewTests.Press(((FormPartProperties)f).Ctrl.Controls.Find("m_btnProductionManager", true).OfType<Button>().Single());
                });
                s.Browser.Menu(s.Browser.Node(Type.PartCycles), "BROWSER_POPUPMENU_CREATE_PART", "...");
                // Both robot tasks get a box, and none of them lies outside its group.
                Assert.Equal(new[] { "T_ROB1", "T_ROB2" }, boxes);
                Assert.Empty(outside);
            }
        }

        [Fact]
        public void PartOpensItsPathsOffersOnlyCloseWhileOpenAndCreatesTheNextPart()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode part = PartAndPathTests.CreatePart(s);
                // Open path on a part opens its paths, checked on the first one; while open, the
                // part's menu offers only Close path.
                b.Menu(part, "BROWSER_POPUPMENU_OPEN_PATH");
                Assert.True(((NodePath)part.Nodes[0].Tag).PathIsOpen);
                Assert.Equal(new[] { ResManager.GetString("BROWSER_POPUPMENU_CLOSE_PATH") }, b.Items(part));
                b.Menu(part, "BROWSER_POPUPMENU_CLOSE_PATH");
                Assert.False(((NodePath)part.Nodes[0].Tag).PathIsOpen);

                // A part created from a part proposes the next name after the last part.
                AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
                // Created from a part, the new part is Part_2 and has a procedure of that name.
                b.Menu(part, "BROWSER_POPUPMENU_CREATE_PART", "...");
                Assert.Equal(new[] { "Part_1", "Part_2" }, b.Node(Type.PartCycles).Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.NotNull(Task(s).PathProcedures["Part_2"]);
            }
        }

        [Fact]
        public void ReloadTemplatesImportsTheDefaultTemplatesAgain()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                // All process definitions are removed and the installed flag cleared, so only the
                // reload can bring them back and set the flag again.
                LgTask task = new LgTask(Task(s));
                foreach (RsProcessDefinition d in Task(s).ProcessDefinitions.ToList()) Task(s).ProcessDefinitions.Remove(d);
                task.DefaultTemplatesInstalled = false;
                // Yes confirms the reload question.
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                s.Browser.Menu(s.Browser.Node(Type.Templates), "BROWSER_POPUPMENU_RELOAD_TMPL", "...");
                Assert.True(task.DefaultTemplatesInstalled);
                // The controller's own process definitions (in its RS folder) are read in again.
                Assert.Contains("LsCutSlot", Task(s).ProcessDefinitions.Select(d => d.Name));
            }
        }
            // A setup path opens and closes, is exported and imported back, beside it, as a setup path.
        [Fact]
        public void SetupPathIsOpenedExportedAndImportedIntoTheSetupBranch()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                // A setup path created under the setup branch through its own menu item.
                TreeNode setup = SetupAndServicePathTests.CreatePath(s, Type.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
                b.Menu(setup, "BROWSER_POPUPMENU_OPEN_PATH");
                Assert.True(((NodePath)setup.Tag).PathIsOpen);
                b.Menu(setup, "BROWSER_POPUPMENU_CLOSE_PATH");
                Assert.False(((NodePath)setup.Tag).PathIsOpen);

                string file = Path.Combine(s.Dir, "setup.xml");
                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(setup, "PTH_MENU_EXPORT_PATH", "...");
                // The export file must contain the setup path's name.
                Assert.Contains(setup.Text, File.ReadAllText(file));

                BrowserMenu.AnswerFileDialog(file, f => PathView.PathViewTests.Press(f, "m_OK"));
                b.Menu(setup, "PTH_MENU_IMPORT_PATH", "...");
                // Imported on the setup path, the new path sits second in the setup branch as a
                // SetupCycle, with a task procedure of its node's name.
                TreeNode[] paths = b.Node(Type.SetupCycles).Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(2, paths.Length);
                Assert.Equal(Type.SetupCycle, ((NodeBase)paths[1].Tag).NodeType);
                Assert.NotNull(Task(s).PathProcedures[paths[1].Text]);
            }
        }
    }
}
