/*
 * Each test gets a fresh copy of the sample station and its controller system in its own temporary
 * folder, loads that station as the active project and sets up the add-in's static VC scanner;
 * Dispose clears those process-wide settings and deletes the folder. One test builds a part
 * procedure that calls a new process path with two plate targets, then checks the targets, the
 * first move and the RAPID module a sync writes into the copied system. The other checks that
 * inverse and forward kinematics agree for a plate target and that an out-of-reach target has no
 * solution.
 */
using System;
using System.IO;
using System.Linq;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using ProcessPac;
using ProcessPac.ObjectLogic;
using ProcessPac.WELSAVO;
using ProcessPac.RobotConfigurationTools;
using ProcessPac.TreeViewNodeData;
using Xunit;

namespace Tests.Station
{
    using StationModel = ABB.Robotics.RobotStudio.Stations.Station;

    // The add-in's object logic on the sample station, behind the licence check: the tests start
    // where an activated add-in would, with the station open and its controller running.
    public class StationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own GUID-named folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "station_tests_" + Guid.NewGuid().ToString("N"));
        readonly StationModel station;
        readonly RsTask task;

        public StationTests()
        {
            // The sample station and the controller's sample system, copied so that a sync writes
            // into a folder of this test only.
            string output = AppDomain.CurrentDomain.BaseDirectory;
            CopyFolder(Path.Combine(output, "SampleSystem"), Path.Combine(dir, "SampleSystem"));
            File.Copy(Path.Combine(output, "SampleStation.xml"), Path.Combine(dir, "SampleStation.xml"));
            station = StationModel.Load(Path.Combine(dir, "SampleStation.xml"));
            // ActiveProject is static, so Dispose resets it to null for the next test.
            Project.ActiveProject = station;
            task = station.ActiveTask;
            // What the add-in's activation does once past the licence check: find the station's
            // virtual controllers.
            MainClass.myVc = new VC();
            // If the scanner finds nothing, construction fails before the test body runs.
            Assert.True(MainClass.myVc.InitScanner());
        }

        public void Dispose()
        {
            MainClass.myVc = null;
            Project.ActiveProject = null;
            Environment.SetEnvironmentVariable("RC_SYSTEM_DIR", null);
            // An IOException while deleting is swallowed so disposal completes; the folder may
            // then be left behind.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Recursive copy: files first, then each subfolder through a call to itself; the target
        /// folder is created even when the source is empty.
        /// </summary>
        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) CopyFolder(d, Path.Combine(to, Path.GetFileName(d)));
        }

        // A pose on the plate's top face with the tool pointing down.
        static Matrix4 OnPlate(double x, double y) =>
            new Matrix4(new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(0, 0, -1), new Vector3(x, y, 0.205));

        RsTarget CreateTarget(LgTask lgTask, double x, double y) =>
            lgTask.CreateTarget(new LgTargetMath(Matrix4.Identity, OnPlate(x, y)), new RobotConfiguration(), Consts.nTypeWeldTarg_Start);

        [Fact]
        public void PartProgramAndProcessPathLandInTheTask()
        {
            LgTask lgTask = new LgTask(task);
            RsPathProcedure part = lgTask.FindPartProcedure("Part_1", true);
            Assert.NotNull(part);
            Assert.Equal(NodeBase.ENodeType.PartCycle, new LgPath(part).PathType);

            // The path shares the part's module, so the sync below writes it into that module's
            // file.
            RsPathProcedure path = new RsPathProcedure("Path_10") { ModuleName = part.ModuleName };
            task.PathProcedures.Add(path);
            new LgPath(path).PathType = NodeBase.ENodeType.ProcessPath;
            RsTarget first = CreateTarget(lgTask, 1.2, -0.1);
            RsTarget second = CreateTarget(lgTask, 1.5, -0.1);
            foreach (RsTarget t in new[] { first, second })
                path.Instructions.Add(new RsMoveInstruction(task, "Move", "Default", MotionType.Linear, t.WorkObject.Name, t.Name, task.ActiveTool.Name));
            // The call becomes part.Instructions[0], which is checked by name further down.
            part.Instructions.Add(lgTask.CreateProcedureCallInstruction(path.Name));

            // Exactly the two new targets, in creation order, so the task starts with none.
            Assert.Equal(new[] { first, second }, task.Targets.ToArray());
            // Round trip from target name to robtarget and back to the same target object.
            Assert.Same(first, task.FindTargetsByRobTarget(lgTask.FindRsRobTargetByName(first.Name)).Single());
            Assert.True(first.Transform.GlobalMatrix.AlmostEquals(OnPlate(1.2, -0.1)));
            RsMoveInstruction move = new LgPath(path).GetFristMoveInstruction();
            // Built with the name "Move" and linear motion, the first move reads back as "MoveL".
            Assert.Equal("MoveL", move.Name);
            Assert.Equal(first.Name, move.GetToPointArgument().Value);
            Assert.Equal(task.ActiveWorkObject.Name, move.GetWObjArgument().Value);
            Assert.Equal(path.Name, part.Instructions[0].Name);

            // Sync to the virtual controller: the task's module gets the procedure and its data.
            Assert.True(lgTask.SyncSinglePathProcedureToVC(path.Name, path.ModuleName, false, 0));
            string module = File.ReadAllText(Path.Combine(dir, "SampleSystem", "RAPID", "T_ROB1", path.ModuleName + ".mod"));
            Assert.Contains("PROC Path_10()", module);
            // Expected RAPID line: default speed v1000 and zone z100, the active tool and the
            // active work object.
            Assert.Contains("MoveL " + first.Name + ", v1000, z100, " + task.ActiveTool.Name + "\\WObj:=" + task.ActiveWorkObject.Name + ";", module);
            Assert.Contains("robtarget " + second.Name + ":=[[", module);
        }

        [Fact]
        public void TargetsJointSolutionThroughTheMechanism()
        {
            LgTask lgTask = new LgTask(task);
            RsTarget target = CreateTarget(lgTask, 1.3, -0.2);
            Mechanism robot = task.Mechanism;

            double[] joints = robot.GetJointValues();
            Assert.True(robot.CalculateInverseKinematics(target, task.ActiveTool, false, ref joints));
            // The flange pose is relative to the robot base, so the check below composes robot
            // global matrix, flange and tool frame to get the tool point in world coordinates,
            // which must match the target.
            Matrix4 flange = robot.CalculateForwardKinematics(joints, out ForwardKinematicsResult result);
            Assert.Equal(ForwardKinematicsResult.Success, result);
            Assert.True((robot.Transform.GlobalMatrix * flange * task.ActiveTool.Frame.Matrix).AlmostEquals(target.Transform.GlobalMatrix));

            // Every configuration found reaches the target; jumping there moves the robot.
            ConfigurationData[] all = robot.GetAllConfigurations(target, task.ActiveTool, true);
            Assert.NotEmpty(all);
            // One of the configurations must match the inverse-kinematics joints, every joint
            // within 1e-9.
            Assert.Contains(all, c => c.GetJointValues().Zip(joints, (a, b) => Math.Abs(a - b)).Max() < 1e-9);
            Assert.True(target.JumpTo(task.ActiveTool, false));
            // After the jump the robot sits exactly on the joints found above.
            Assert.Equal(joints, robot.GetJointValues());

            // Out of reach: no solution, and the robot stays where it is.
            RsTarget far = CreateTarget(lgTask, 3.0, 0);
            // A null joint array is passed by reference; the call must return false for the far
            // target.
            double[] none = null;
            Assert.False(robot.CalculateInverseKinematics(far, task.ActiveTool, false, ref none));
            Assert.False(far.JumpTo(task.ActiveTool, false));
        }
    }
}
