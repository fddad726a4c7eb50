/*
 * Checks a Kin inverse-kinematics solver against the forward kinematics of a six-joint DH
 * mechanism. Robot builds the mechanism and Solver prepares Kin for it with DefineRobotDH, SetBase
 * and PrepareIKCalculation, in that order, before any query. Each test computes poses as
 * ModelBaseFrame times the forward kinematics, the same frame the solver is given as its base.
 * Each solution must reproduce the pose, and the tests also cover the count of solutions and an
 * unreachable pose.
 */
using System;
using ABB.Robotics.Math;
using ABB.Robotics.Process.Motion;
using ABB.Robotics.RobotStudio.Stations;
using Xunit;

namespace Tests.Motion
{
    public class KinTests
    {
        // A 6-axis arm (metres, radians): J2 at 0.445 above the base, shoulder offset 0.15, lower
        // arm 0.70, elbow offset 0.115, upper arm 0.795, wrist to flange 0.085.
        static Mechanism Robot(double j4Limit = 3.49)
        {
            // A quarter turn, used for the link twists and the second joint's zero offset.
            double h = Math.PI / 2;
            // One row per joint; fields left unset stay at their defaults.
            var rows = new[]
            {
                new DenavitHartenbergParameters { D = 0.445 },
                new DenavitHartenbergParameters { Alpha = -h, A = 0.15, Theta = -h },
                new DenavitHartenbergParameters { A = 0.70 },
                new DenavitHartenbergParameters { Alpha = -h, A = 0.115, D = 0.795 },
                new DenavitHartenbergParameters { Alpha = h },
                new DenavitHartenbergParameters { Alpha = -h, D = 0.085 },
            };
            var types = new JointType[6];
            // All six joints are revolute.
            for (int i = 0; i < 6; i++) types[i] = JointType.Revolute;
            // Joint limits in radians. J4 uses ±j4Limit: the default 3.49 is about ±200 degrees,
            // and 6.98 is about ±400 degrees.
            var mech = new Mechanism("ROB_1", "IRB 2600", MechanismType.Robot, rows, types,
                new[] { -3.14, -1.65, -3.14, -j4Limit, -2.09, -6.98 }, new[] { 3.14, 2.70, 1.30, j4Limit, 2.09, 6.98 });
            // The mechanism is placed away from identity, so ModelBaseFrame matters both for the
            // poses and for SetBase.
            mech.Transform.Matrix = new Matrix4(new Vector3(1.0, 0.5, 0.2), new Vector3(0, 0, 0.3));
            return mech;
        }

        static Kin Solver(Mechanism mech)
        {
            var kin = new Kin();
            kin.DefineRobotDH(mech);
            kin.SetBase(mech.ModelBaseFrame);
            kin.PrepareIKCalculation();
            return kin;
        }

        [Fact]
        public void SolutionsGiveBackThePose()
        {
            Mechanism mech = Robot();
            Kin kin = Solver(mech);
            // Every value lies inside the default limits; for example J3 = -0.2 is within [-3.14,
            // 1.30] and J4 = 1.0 is within ±3.49.
            double[] joints = { 0.3, 0.4, -0.2, 1.0, 0.8, -0.5 };
            Matrix4 pose = mech.ModelBaseFrame * mech.CalculateForwardKinematics(joints, out _);

            // Returns the number of solutions; msg stays null when solving succeeds.
            int n = kin.GetAllIKSolutions(pose, out double[][] solutions, out string msg);

            Assert.Null(msg);
            Assert.True(n > 1);
            bool original = false;
            for (int s = 0; s < n; s++)
            {
                Assert.True((mech.ModelBaseFrame * mech.CalculateForwardKinematics(solutions[s], out _)).AlmostEquals(pose));
                double d = 0;
                // d is the largest per-joint difference from the input joints; a value under 1e-6
                // marks the original solution among the others.
                for (int i = 0; i < 6; i++) d = Math.Max(d, Math.Abs(solutions[s][i] - joints[i]));
                original |= d < 1e-6;
            }
            Assert.True(original);
        }

        // With J4 and J6 at ±400 degrees each wrist solution also comes with its ±2π turns, more
        // than 32 solutions in all; every one is found.
        [Fact]
        public void WideWristLimitsGiveAllSolutions()
        {
            Mechanism mech = Robot(6.98);
            Kin kin = Solver(mech);
            // J4 = 0.1 can also be 0.1 ± 2π (6.38 and -6.18), and J6 = -0.1 can also be 6.18 and
            // -6.38, all within ±6.98, so each can take three values.
            Matrix4 pose = mech.ModelBaseFrame * mech.CalculateForwardKinematics(new[] { 0.3, 0.4, -0.2, 0.1, 0.8, -0.1 }, out _);

            int n = kin.GetAllIKSolutions(pose, out double[][] solutions, out string msg);

            Assert.Null(msg);
            // On failure, the count is shown as the assertion message.
            Assert.True(n > 32, n.ToString());
            for (int s = 0; s < n; s++)
                Assert.True((mech.ModelBaseFrame * mech.CalculateForwardKinematics(solutions[s], out _)).AlmostEquals(pose));
        }

        [Fact]
        public void OutOfReachPoseIsReported()
        {
            Mechanism mech = Robot();
            Kin kin = Solver(mech);
            // All six joints at zero, then the pose is moved 3 m along x, further than the arm's
            // links add up to (about 1.8 m).
            Matrix4 pose = mech.ModelBaseFrame * mech.CalculateForwardKinematics(new double[6], out _);
            pose.Translate(3, 0, 0);

            // An unreachable pose gives zero solutions with no message, while the query for
            // configuration {0,0,0} reports OutsideReach.
            Assert.Equal(0, kin.GetAllIKSolutions(pose, out _, out string msg));
            Assert.Null(msg);
            Assert.Equal(MotionErrorType.OutsideReach, kin.GetIKSolutionInConfig(pose, new[] { 0, 0, 0 }, out _, out msg));
        }
    }
}
