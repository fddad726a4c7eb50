/*
 * Exercises the task node's properties, refresh, synchronize and entry-point items in one session,
 * then the tool properties form in another. The first test builds on the shared helpers: a part
 * from PartAndPathTests supplies the path Part_1_Pth_1, and a service path from
 * SetupAndServicePathTests becomes the go-home choice. Results are read back from the station's
 * task through ObjAttributes.ReadString, or from the tree.
 */
using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.PathViews;
using ProcessPac.ppSupport;
using ProcessPac.Simulation;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // The task node's items and the tool properties of the browser's context menu.
    public class TaskMenuTests
    {
        [Fact]
        public void TaskPropertiesRefreshSyncAndMainEntryPoint()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                RsTask task = s.Station.Irc5Controllers[0].Tasks[0];
                // The part is created first so that Part_1_Pth_1 exists for the refresh check
                // below.
                TreeNode part = PartAndPathTests.CreatePart(s);
                TreeNode service = SetupAndServicePathTests.CreatePath(s, Type.ServiceCycles, "BROWSER_POPUPMENU_CREATE_SERVICE_PATH");
                // The Robot node stands for the task in these menu calls.
                TreeNode robot = b.Node(Type.Robot);

                // The form shows the task's process by name; OK applies the go-home path chosen in it.
                string process = null;
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    process = ((FormTaskProperties)f).Ctrl.Controls.Find("m_ApplicationProcess", true).Single().Text;
                    ComboBox home = (ComboBox)((FormTaskProperties)f).Ctrl.Controls.Find("m_MoveHomeProc", true).Single();
                    home.SelectedItem = service.Text;
                });
                b.Menu(robot, "BROWSER_POPUPMENU_PROPERTIES", "...");
                Assert.Equal("Cutting", process);
                // The chosen go-home path is stored as a string attribute on the task.
                Assert.Equal(service.Text, ObjAttributes.ReadString(task, "ppKeyGoHomePathName"));

                // A path renamed in the station is renamed in the tree by Refresh.
                task.PathProcedures["Part_1_Pth_1"].Name = "Moved";
                b.Menu(robot, "BROWSER_POPUPMENU_REFRESH");
                Assert.Equal("Moved", part.Nodes[0].Text);

                string seen = null;
                // Cancel closes the dialog; only the type of the form that opened is recorded.
                AddInSession.AnswerNextDialog(DialogResult.Cancel, f => seen = f.GetType().Name);
                b.Menu(robot, "Menu_Synchronize_To_VC", "...");
                Assert.Equal(nameof(UISynchronizeToVC), seen);

                // The entry-point item is not offered in this state; once the entry point is set
                // to PpTempSim it is offered, and choosing it sets main.
                Assert.DoesNotContain(ResManager.GetString("BROWSER_POPUPMENU_SET_ENTRY_POINT_TO_MAIN") + "...", b.Items(robot));
                task.EntryPoint = "PpTempSim";
                b.Menu(robot, "BROWSER_POPUPMENU_SET_ENTRY_POINT_TO_MAIN", "...");
                Assert.Equal("main", task.EntryPoint);
            }
        }

        [Fact]
        public void ToolPropertiesOpenWithTheToolAndOkWritesIt()
        {
            using (AddInSession s = new AddInSession())
            {
                s.Activate();
                PpBrowser b = s.Browser;
                RsToolData tool = (RsToolData)s.Station.Irc5Controllers[0].Tasks[0].DataDeclarations["tLaser"];
                // No dialog answer is queued: this form is modeless and is kept in the browser's
                // m_ToolProperties field, read below.
                b.Menu(b.Node(Type.ToolTemplate, "tLaser"), "BROWSER_POPUPMENU_PROPERTIES", "...");
                FormToolProperties form = b.Field<FormToolProperties>("m_ToolProperties");
                Assert.True(form.Visible);
                // The tool carries no properties attribute until OK is pressed.
                Assert.Equal(string.Empty, ObjAttributes.ReadString(tool, "ppToolProperties"));
                PathView.PathViewTests.Press(form, "m_OK");
                Assert.False(form.FormVisible);
                // OK hides the form and writes the tool properties, including NominalStickOut, to
                // the attribute.
                Assert.Contains("NominalStickOut", ObjAttributes.ReadString(tool, "ppToolProperties"));
            }
        }
    }
}
