using System;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.CreateForms;
using ProcessPac.PathViews;
using Tests.AddIn;
using Xunit;

namespace Tests.AddInViews
{
    public class AddInViewTests
    {
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Invoke(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>Creates a setup path (its dialog answered with OK) and returns its browser node.</summary>
        private static TreeNode CreateSetupPath(AddInSession session)
        {
            TreeNode setups = session.Browser.m_ActiveProcTree.Nodes[0].Nodes[2];
            session.Browser.m_ActiveProcTree.SelectedNode = setups;
            AddInSession.AnswerNextDialog(DialogResult.OK);
            session.Browser.CreateSetupPath();
            Assert.Equal(1, setups.Nodes.Count);
            return setups.Nodes[0];
        }

        /// <summary>S3: the browser's create setup path command adds the path to the tree and the task.</summary>
        [Fact]
        public void BrowserCreatesSetupPath()
        {
            using (var session = new AddInSession())
            {
                session.Activate();
                RsTask task = session.Station.Irc5Controllers[0].Tasks[0];
                int paths = task.PathProcedures.Count;
                TreeNode pathNode = CreateSetupPath(session);
                Assert.True(task.PathProcedures.Count > paths);
                Assert.NotNull(task.PathProcedures[pathNode.Text]);
            }
        }

        /// <summary>S4: the path view opens the path, its create panel adds an instruction, delete removes it.</summary>
        [Fact]
        public void PathViewCreatesAndDeletesInstruction()
        {
            using (var session = new AddInSession())
            {
                session.Activate();
                TreeNode pathNode = CreateSetupPath(session);
                RsPathProcedure path = session.Station.Irc5Controllers[0].Tasks[0].PathProcedures[pathNode.Text];
                Invoke(session.Browser, "mnuPathOpen_Click", session.Browser, EventArgs.Empty);
                PathView view = Field<PathView>(session.Browser, "m_PathView");
                Assert.NotNull(view.ItemLists.ActiveView);

                Invoke(view, "ShowCreateAbsInst");
                var panel = Field<ucCreateAbsInst>(view, "m_ucCreateAbsInst");
                panel.m_OK_Click(panel, EventArgs.Empty);
                Assert.Equal(1, path.Instructions.Count);

                Invoke(view, "mnuDeleteItem_Click", view, EventArgs.Empty);
                Assert.Equal(0, path.Instructions.Count);
            }
        }
    }
}
