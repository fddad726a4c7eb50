using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using ProcessPac.PathViews;
using Tests.AddIn;

namespace Tests.OptData
{
    // A process section on the sample station's plate, built the way the path tools leave it:
    // linear moves of tLaser in wobjTable, tool Z down onto the plate, a process start, vias and
    // an end, each target as the program makes it. Positions are in the work object (m).
    // Section adds them to a new path; AddTo appends them to a path of the browser's tree.
    static class OptDataStation
    {
        public static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];

        public static List<LgMoveInstruction> Section(AddInSession s, string pathName, params Vector3[] points)
        {
            RsPathProcedure path = new RsPathProcedure(pathName) { ModuleName = "Module1" };
            Task(s).PathProcedures.Add(path);
            return AddTo(s, path, points);
        }

        public static List<LgMoveInstruction> AddTo(AddInSession s, RsPathProcedure path, params Vector3[] points)
        {
            string pathName = path.Name;
            RsTask task = Task(s);
            LgTask lgTask = new LgTask(task);
            RsWorkObject wobj = lgTask.FindWorkObject("wobjTable");
            List<LgMoveInstruction> moves = new List<LgMoveInstruction>();
            for (int i = 0; i < points.Length; i++)
            {
                RsRobTarget rt = new RsRobTarget { Name = pathName + "_p" + (i + 1), ModuleName = path.ModuleName };
                task.DataDeclarations.Add(rt);
                RsTarget target = new RsTarget(wobj, rt);
                target.Transform.Matrix = new Matrix4(points[i], new Vector3(System.Math.PI, 0, 0));
                task.Targets.Add(target);
                RsMoveInstruction move = new RsMoveInstruction(task, "Move", "Default", MotionType.Linear, "wobjTable", rt.Name, "tLaser");
                path.Instructions.Add(move);
                int type = i == 0 ? (int)LgTarget.e_InstructionType.ProcStart
                    : i == points.Length - 1 ? (int)LgTarget.e_InstructionType.ProcEnd : (int)LgTarget.e_InstructionType.ProcVia;
                new LgTarget(target).InstructionType = type;
                moves.Add(new LgMoveInstruction(move));
            }
            return moves;
        }

        // A new part from the browser's menu (its dialog confirmed as proposed), with the section on the
        // part's first path; the section's node is selected.
        public static List<LgMoveInstruction> PartSection(AddInSession s, params Vector3[] points)
        {
            PpBrowser browser = s.Browser;
            TreeNode pathNode = Tests.Browser.PartAndPathTests.CreatePart(s).Nodes[0];
            List<LgMoveInstruction> moves = AddTo(s, new LgTask(Task(s)).FindPathProcedure(pathNode.Text), points);
            browser.UpdateProcessPathNode(pathNode);
            browser.m_ActiveProcTree.SelectedNode = pathNode.Nodes[0];
            return moves;
        }

        // Opens the browser's context menu on the selected node and clicks the item.
        public static void ClickMenuItem(AddInSession s, string text)
        {
            ContextMenu menu = (ContextMenu)typeof(PpBrowser).GetField("m_Menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s.Browser);
            typeof(Menu).Assembly.GetType("System.Windows.Forms.ContextMenu").GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
            menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
        }
    }
}
