using System.Linq;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.PathViews;
using ProcessPac.TreeViewForms;
using ProcessPac.TreeViewNodeData;
using Tests.AddIn;
using Xunit;
using Type = ProcessPac.TreeViewNodeData.NodeBase.ENodeType;

namespace Tests.Browser
{
    // Setup and service paths: created from their branch, renamed through their properties.
    public class SetupAndServicePathTests
    {
        internal static TreeNode CreatePath(AddInSession s, Type branch, string key)
        {
            AddInSession.AnswerNextDialog(DialogResult.OK, f => ((FormPathProperties)f).m_OK_Click(null, null));
            s.Browser.Menu(s.Browser.Node(branch), key, "...");
            return s.Browser.Node(branch).Nodes[0];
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

                string before = setup.Text, shown = null;
                AddInSession.AnswerNextDialog(DialogResult.OK, f =>
                {
                    FormPathProperties form = (FormPathProperties)f;
                    TextBox name = (TextBox)form.Ctrl.Controls.Find("m_PathName", true).Single();
                    shown = name.Text;
                    name.Text = "SetupA";
                    form.m_OK_Click(null, null);
                });
                b.Menu(setup, "BROWSER_POPUPMENU_PROPERTIES", "...");
                Assert.Equal(before, shown);
                Assert.Equal("SetupA", setup.Text);
                Assert.NotNull(task.PathProcedures["SetupA"]);
            }
        }
    }
}
