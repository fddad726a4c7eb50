/*
 * Exercises the process template menu items on the default ProcessAsMove template: editing its
 * properties, copying, saving, deleting and importing. Each check looks at the tree through
 * Templates and at the task's process definitions. Dialogs are answered before the menu call that
 * opens them, and file dialogs are answered with a path under the session directory.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using ProcessPac.TreeViewForms;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // The process template items of the browser's context menu, on the default template.
    public class TemplateTests
    {
        /// <summary>
        /// Template names in tree order under the ProcessTemplates branch.
        /// </summary>
        static string[] Templates(PpBrowser b) => b.Node(Type.ProcessTemplates).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        [Fact]
        public void PropertiesSetTheActiveInstructionOfAStep()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                RsProcessTemplate air = s.Station.Irc5Controllers[0].Tasks[0].ProcessDefinitions["ProcessAsMove_0"].ProcessTemplates[0];
                b.Menu(b.Node(Type.ProcessTemplate, "ProcessAsMove"), "BROWSER_POPUPMENU_PROPERTIES", "...");
                FormProcessProperties form = b.Field<FormProcessProperties>("m_ProcessProperties");
                ComboBox instruction = (ComboBox)form.Ctrl.Controls.Find("m_AirInstruction", true).Single();
                // The step offers MoveJ and MoveL, with MoveJ selected at first.
                Assert.Equal(new[] { "MoveJ", "MoveL" }, instruction.Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal("MoveJ", instruction.SelectedItem.ToString());

                // Index 1 is MoveL; after OK the template's active motion type becomes Linear.
                instruction.SelectedIndex = 1;
                PathView.PathViewTests.Press(form, "m_OK");
                Assert.Equal(MotionType.Linear, air.ActiveMotionType);
            }
        }

        [Fact]
        public void TemplateIsCopiedSavedDeletedAndImported()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];

                AddInSession.AnswerNextDialog(DialogResult.OK, f => PathView.PathViewTests.Press(f, "m_OK"));
                // Confirming the copy dialog appends ProcessAsMove_2 after the original.
                b.Menu(b.Node(Type.ProcessTemplate, "ProcessAsMove"), "BROWSER_POPUPMENU_COPY_PROC_TMPL");
                Assert.Equal(new[] { "ProcessAsMove", "ProcessAsMove_2" }, Templates(b));
                Assert.NotNull(task.ProcessDefinitions["ProcessAsMove_2_5"]);

                string file = Path.Combine(s.Dir, "Saved.xml");
                BrowserMenu.AnswerFileDialog(file);
                b.Menu(b.Node(Type.ProcessTemplate, "ProcessAsMove_2"), "BROWSER_POPUPMENU_SAVE_PROC_TMPL", "...");
                // The name written comes from the file name Saved.xml, not from the template's
                // ProcessAsMove_2.
                Assert.Contains("<Name>Saved</Name>", File.ReadAllText(file));

                // Yes confirms the delete.
                AddInSession.AnswerNextDialog(DialogResult.Yes);
                b.Menu(b.Node(Type.ProcessTemplate, "ProcessAsMove_2"), "BROWSER_POPUPMENU_DELETE");
                Assert.Equal(new[] { "ProcessAsMove" }, Templates(b));
                Assert.Null(task.ProcessDefinitions["ProcessAsMove_2_0"]);

                // A template file names the process definition document its steps come from; the
                // import builds the process from that document under the document's name.
                BrowserMenu.AnswerFileDialog(file);
                // The file saved above is imported on the branch node.
                b.Menu(b.Node(Type.ProcessTemplates), "BROWSER_POPUPMENU_IMPORT_PROC_TMPL", "...");
                Assert.Equal(new[] { "ProcessAsMove", "ProcessDefinitions_Move" }, Templates(b));
                Assert.NotNull(task.ProcessDefinitions["ProcessDefinitions_Move_5"]);
            }
        }

        [Fact]
        public void CopyLeavesTheOriginalsNameAndDescription()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                TreeNode original = b.Node(Type.ProcessTemplate, "ProcessAsMove");
                // The Process behind the original's node is kept, to check that the copy does not
                // change it.
                ProcessPac.InstTemplates.Process process = ((ProcessPac.TreeViewNodeData.NodeProcess)original.Tag).Process;
                string description = process.ArcProcessProperties.Description;

                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    // The copy dialog's description is edited to "Copied" before OK.
                    f.Controls.Find("m_Description", true).Single().Text = "Copied";
                    PathView.PathViewTests.Press(f, "m_OK");
                });
                b.Menu(original, "BROWSER_POPUPMENU_COPY_PROC_TMPL");
                Assert.Equal(new[] { "ProcessAsMove", "ProcessAsMove_2" }, Templates(b));

                // The next copy of the original offers the original's own description.
                string offered = null;
                // Cancel makes no third template; only the offered description is recorded.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => offered = f.Controls.Find("m_Description", true).Single().Text);
                b.Menu(original, "BROWSER_POPUPMENU_COPY_PROC_TMPL");
                Assert.Equal(description, offered);
                // The copy leaves the original's name unchanged as well.
                Assert.Equal("ProcessAsMove", process.ArcProcessProperties.Name);
            }
        }
    }
}
