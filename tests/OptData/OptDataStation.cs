using System.Collections.Generic;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac.ObjectLogic;
using Tests.AddIn;

namespace Tests.OptData
{
    // A process section on the sample station's plate, built the way the path tools leave it:
    // linear moves of tLaser in wobjTable, tool Z down onto the plate, a process start, vias and
    // an end, each target marked as changed by the add-in. Positions are in the work object (m).
    static class OptDataStation
    {
        public static RsTask Task(AddInSession s) => s.Station.Irc5Controllers[0].Tasks[0];

        public static List<LgMoveInstruction> Section(AddInSession s, string pathName, params Vector3[] points)
        {
            RsTask task = Task(s);
            LgTask lgTask = new LgTask(task);
            RsWorkObject wobj = lgTask.FindWorkObject("wobjTable");
            RsPathProcedure path = new RsPathProcedure(pathName) { ModuleName = "Module1" };
            task.PathProcedures.Add(path);
            List<LgMoveInstruction> moves = new List<LgMoveInstruction>();
            for (int i = 0; i < points.Length; i++)
            {
                RsRobTarget rt = new RsRobTarget { Name = pathName + "_p" + (i + 1), ModuleName = "Module1" };
                task.DataDeclarations.Add(rt);
                RsTarget target = new RsTarget(wobj, rt);
                target.Transform.Matrix = new Matrix4(points[i], new Vector3(System.Math.PI, 0, 0));
                task.Targets.Add(target);
                RsMoveInstruction move = new RsMoveInstruction(task, "Move", "Default", MotionType.Linear, "wobjTable", rt.Name, "tLaser");
                path.Instructions.Add(move);
                int type = i == 0 ? (int)LgTarget.e_InstructionType.ProcStart
                    : i == points.Length - 1 ? (int)LgTarget.e_InstructionType.ProcEnd : (int)LgTarget.e_InstructionType.ProcVia;
                new LgTarget(target).InstructionType = type;
                rt.ConfigurationStatus = ConfigurationStatus.ChangedByAddin;
                moves.Add(new LgMoveInstruction(move));
            }
            return moves;
        }
    }
}
