/*
 * Builds a setup path with two linear moves to targets at x 1.0 and 1.2 and opens it in the path
 * view. It then drives a LinCircMove over the segment between the path's first two motion items.
 * After each interpolated step, it checks that the tool's global x has not moved back and that it
 * ends on the second target.
 */
using System;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.Operations;
using ProcessPac.PathViews;
using ProcessPac.ppUserControls;
using ProcessPac.RobotConfigurationTools;
using Tests.AddIn;
using Tests.Browser;
using Xunit;

namespace Tests.AddInViews
{
    public class MoveToTests
    {
        /// <summary>
        /// Targets share y, z and the orientation rotated π about y, and differ only in x, so
        /// moving between two of them changes only x. Each is created as an air-move target with a
        /// default configuration.
        /// </summary>
        private static RsTarget Target(LgTask task, double x)
        {
            var pose = new Matrix4(new Vector3(x, -0.3, 0.4), new Vector3(0, Math.PI, 0));
            return task.CreateTarget(new LgTargetMath(Matrix4.Identity, pose), new RobotConfiguration(), (int)LgTarget.e_InstructionType.Air);
        }

        /// <summary>A setup path with two linear moves, opened in the path view.</summary>
        private static ProcessPac.PathViews.PathView OpenTwoTargetPath(AddInSession session, out RsPathProcedure path)
        {
            // The code takes child 2 of the first process tree node as the setup paths group.
            // After CreatePath its first child is the new path, whose text names the procedure.
            TreeNode setups = session.Browser.m_ActiveProcTree.Nodes[0].Nodes[2];
            Tests.Browser.SetupAndServicePathTests.CreatePath(session, ProcessPac.TreeViewNodeData.NodeBase.ENodeType.SetupCycles, "BROWSER_POPUPMENU_CREATE_SETUP_PATH");
            session.Browser.m_ActiveProcTree.SelectedNode = setups.Nodes[0];
            RsTask task = session.Station.Irc5Controllers[0].Tasks[0];
            path = task.PathProcedures[setups.Nodes[0].Text];
            var lgTask = new LgTask(task);
            foreach (double x in new[] { 1.0, 1.2 })
            {
                // Each move uses the task's active work object and tool, so the tool's global
                // frame in the test below follows these targets.
                path.Instructions.Add(new RsMoveInstruction(task, "Move", "Default", MotionType.Linear, task.ActiveWorkObject.Name, Target(lgTask, x).Name, task.ActiveTool.Name));
            }
            session.Browser.Menu(setups.Nodes[0], "BROWSER_POPUPMENU_OPEN_PATH");
            // The path view opened by the menu command is read from the browser's private
            // m_PathView field.
            return (ProcessPac.PathViews.PathView)session.Browser.GetType().GetField("m_PathView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(session.Browser);
        }

        /// <summary>
        /// Move To along a linear segment of an open path: the robot steps through the interpolated
        /// poses, from the first target to the second.
        /// </summary>
        [Fact]
        public void MoveToStepsTheRobotAlongTheSegment()
        {
            using (var session = new AddInSession())
            {
                session.Activate();
                RsPathProcedure path;
                ProcessPac.PathViews.PathView view = OpenTwoTargetPath(session, out path);
                RsTask task = session.Station.Irc5Controllers[0].Tasks[0];
                ItemListView list = view.ItemLists.ActiveView;
                PathItem first = list.GetNextMotionItem(0), second = list.GetNextMotionItem(first.Index);

                // The test asks for at least 20 interpolated poses over the 0.2 long segment
                // between the two targets.
                var move = new LinCircMove(new PathSegment(first, second), 0.01, 0.05, 100, 100);
                Assert.True(move.ValidSegment);
                Assert.True(move.IpmCount >= 20);
                double lastX = 0;
                for (int i = 0; i < move.IpmCount; i++)
                {
                    // Each step must succeed, with the move's error message shown otherwise. x may
                    // fall by at most 1e-6 between steps, which allows rounding but no step back.
                    // lastX starts at 0, so the first step always passes.
                    Assert.True(move.MoveToIndex(i, false).Result, move.ErrorMessage);
                    double x = task.ActiveTool.Frame.GlobalMatrix.Translation.x;
                    Assert.True(x >= lastX - 1e-6);
                    lastX = x;
                }
                // The last pose must reach the second target's x, 1.2, to three decimals.
                Assert.Equal(1.2, lastX, 3);
            }
        }
    }
}
