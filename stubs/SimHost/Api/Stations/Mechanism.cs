// Stand-in for the simulation host's station model: a robot or external mechanism, a serial chain of joints with forward and inverse kinematics.
using System;
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    /// <summary>
    /// Each joint i is a modified Denavit-Hartenberg row: the frame of joint i is the frame of joint
    /// i-1 rotated by Alpha about x, moved by A along x, rotated by Theta (+ the joint value) about z
    /// and moved by D (+ the joint value for a prismatic joint) along z. The flange is the last
    /// joint's frame turned half a turn about z, so that at zero joint values of a six-axis robot
    /// its z axis points forward along the base x axis. Values are in metres and radians.
    /// </summary>
    public class Mechanism : GraphicComponent
    {
        readonly DenavitHartenbergParameters[] rows;
        readonly JointType[] jointTypes;
        readonly double[] lowerLimits;
        readonly double[] upperLimits;
        double[] jointValues;
        readonly Flange flange;

        public Mechanism(string name, string modelName, MechanismType type, DenavitHartenbergParameters[] rows, JointType[] jointTypes, double[] lowerLimits, double[] upperLimits)
        {
            Name = name;
            ModelName = modelName;
            MechanismType = type;
            this.rows = rows;
            this.jointTypes = jointTypes;
            this.lowerLimits = lowerLimits;
            this.upperLimits = upperLimits;
            jointValues = new double[rows.Length];
            flange = new Flange(this, Chain(jointValues, rows.Length));
        }

        public string ModelName { get; }
        public MechanismType MechanismType { get; }
        public int JointCount => rows.Length;
        public RsTask Task { get; internal set; }

        /// <summary>The base frame of the mechanism in the world.</summary>
        public Matrix4 ModelBaseFrame => Transform.GlobalMatrix;

        public event EventHandler JointValuesChanged;

        public DenavitHartenbergParameters[] GetDenavitHartenbergParameters() => (DenavitHartenbergParameters[])rows.Clone();
        public JointType[] GetJointTypes() => (JointType[])jointTypes.Clone();

        /// <summary>The axis numbers (from 1) of the mechanism's joints.</summary>
        public int[] GetActiveJoints()
        {
            int[] axes = new int[rows.Length];
            for (int i = 0; i < axes.Length; i++) axes[i] = i + 1;
            return axes;
        }

        /// <summary>The frame of joint i relative to the base at zero joint values.</summary>
        public Matrix4 GetJointTransform(int joint) => Chain(new double[rows.Length], joint + 1, false);

        public Flange[] GetFlanges() => new[] { flange };

        public void GetJointLimits(out double[] lower, out double[] upper)
        {
            lower = (double[])lowerLimits.Clone();
            upper = (double[])upperLimits.Clone();
        }

        public void GetStaticJointLimits(out double[] lower, out double[] upper) => GetJointLimits(out lower, out upper);

        public double[] GetJointValues() => (double[])jointValues.Clone();

        /// <summary>Moves the joints; false (and nothing moved) when a value is outside its limits.</summary>
        public bool SetJointValues(double[] values, bool updateController)
        {
            if (values == null || values.Length < rows.Length || !WithinLimits(values)) return false;
            Array.Copy(values, jointValues, rows.Length);
            JointValuesChanged?.Invoke(this, EventArgs.Empty);
            CollisionDetector.Check(Station.ActiveStation);
            return true;
        }

        /// <summary>The flange frame relative to the base for the given joint values; identity unless the result is Success.</summary>
        public Matrix4 CalculateForwardKinematics(double[] values, out ForwardKinematicsResult result)
        {
            result = values == null || values.Length < rows.Length ? ForwardKinematicsResult.InvalidJointValues
                : WithinLimits(values) ? ForwardKinematicsResult.Success : ForwardKinematicsResult.OutsideJointLimits;
            return result == ForwardKinematicsResult.Success ? Chain(values, rows.Length) : Matrix4.Identity;
        }

        /// <summary>The flange frame in the world at the present joint values.</summary>
        internal Matrix4 FlangeGlobalMatrix => Transform.GlobalMatrix * Chain(jointValues, rows.Length);

        public ConfigurationData GetConfiguration() => GetConfiguration(jointValues);

        /// <summary>The quadrants of axes 1, 4 and 6 and the cfx bits (1 wrist flipped, 2 elbow below the line to the wrist, 4 wrist behind axis 1).</summary>
        public ConfigurationData GetConfiguration(double[] values)
        {
            if (rows.Length < 6) return new ConfigurationData(0, 0, 0, 0, values);
            int cfx = 0;
            if (values[4] < 0) cfx |= 1;
            if (values[2] + ElbowAngle < 0) cfx |= 2;
            Matrix4 f = Chain(values, rows.Length);
            Vector3 wrist = f.Translation - new Vector3(f.z) * rows[5].D;
            if (System.Math.Cos(values[0]) * wrist.x + System.Math.Sin(values[0]) * wrist.y - rows[1].A < 0) cfx |= 4;
            return new ConfigurationData(Quadrant(values[0]), Quadrant(values[3]), Quadrant(values[5]), cfx, values);
        }

        static int Quadrant(double angle) => (int)System.Math.Floor(angle / (System.Math.PI / 2) + 1e-9);

        public bool CalculateInverseKinematics(RsTarget target, RsToolData tool, bool useConfiguration, ref double[] jointValues)
        {
            Matrix4 targetInBase = Transform.GlobalMatrix.Inverse() * target.Transform.GlobalMatrix;
            ConfigurationData? wanted = useConfiguration && target.RobTarget.ConfigurationStatus != ConfigurationStatus.Uninitialized ? target.RobTarget.ConfigurationData : null;
            return Solve(targetInBase * tool.Frame.Matrix.Inverse(), wanted, ref jointValues);
        }

        /// <summary>The target is given relative to the mechanism's base and the tool frame relative to the flange.</summary>
        public bool CalculateInverseKinematics(Matrix4 targetInBase, Matrix4 toolFrame, bool useConfiguration, ref double[] jointValues)
        {
            return Solve(targetInBase * toolFrame.Inverse(), null, ref jointValues);
        }

        /// <summary>Every configuration that reaches the target within the joint limits.</summary>
        public ConfigurationData[] GetAllConfigurations(RsTarget target, RsToolData tool, bool withinLimits)
        {
            Matrix4 flangeInBase = Transform.GlobalMatrix.Inverse() * target.Transform.GlobalMatrix * tool.Frame.Matrix.Inverse();
            List<ConfigurationData> result = new List<ConfigurationData>();
            foreach (double[] s in Solutions(flangeInBase))
                if (!withinLimits || WithinLimits(s)) result.Add(GetConfiguration(s));
            return result.ToArray();
        }

        /// <summary>True when some solution within the limits puts the frame (relative to the base) onto the target (also relative to the base).</summary>
        public bool CanReach(Matrix4 targetInBase, Matrix4 toolFrame)
        {
            double[] j = null;
            return Solve(targetInBase * toolFrame.Inverse(), null, ref j);
        }

        bool Solve(Matrix4 flangeInBase, ConfigurationData? wanted, ref double[] result)
        {
            double[] seed = result != null && result.Length >= rows.Length ? result : jointValues;
            double[] best = null;
            double bestDistance = double.MaxValue;
            foreach (double[] s in Solutions(flangeInBase))
            {
                if (!WithinLimits(s)) continue;
                if (wanted != null)
                {
                    ConfigurationData c = GetConfiguration(s);
                    if (c.Cf1 != wanted.Value.Cf1 || c.Cf4 != wanted.Value.Cf4 || c.Cf6 != wanted.Value.Cf6 || (c.Cfx & 7) != (wanted.Value.Cfx & 7)) continue;
                }
                double d = 0;
                for (int i = 0; i < s.Length; i++) d += (s[i] - seed[i]) * (s[i] - seed[i]);
                if (d < bestDistance) { bestDistance = d; best = s; }
            }
            if (best == null) return false;
            result = best;
            return true;
        }

        bool WithinLimits(double[] values)
        {
            for (int i = 0; i < rows.Length; i++)
                if (values[i] < lowerLimits[i] - 1e-9 || values[i] > upperLimits[i] + 1e-9) return false;
            return true;
        }

        /// <summary>The angle of the line from the elbow to the wrist centre, seen from the upper arm's x axis.</summary>
        double ElbowAngle => System.Math.Atan2(rows[3].D, rows[3].A);

        /// <summary>
        /// The solutions for a six-axis arm whose axes 2 and 3 are parallel and whose wrist axes meet
        /// (the layout of the rows above): axis 1 from the wrist centre, axes 2 and 3 from the triangle
        /// upper arm / forearm, axes 4 to 6 from the remaining rotation as z-y-z angles. Each is checked
        /// by forward kinematics; turns of axes 4 and 6 by a full circle are added.
        /// </summary>
        IEnumerable<double[]> Solutions(Matrix4 flangeInBase)
        {
            if (rows.Length != 6 || MechanismType != MechanismType.Robot) yield break;
            double h = rows[0].D, a1 = rows[1].A, a2 = rows[2].A, l = System.Math.Sqrt(rows[3].A * rows[3].A + rows[3].D * rows[3].D);
            double beta = ElbowAngle;
            Vector3 w = flangeInBase.Translation - new Vector3(flangeInBase.z) * rows[5].D;
            double baseAngle = System.Math.Atan2(w.y, w.x);
            foreach (double q1 in new[] { baseAngle, Wrap(baseAngle + System.Math.PI) })
            {
                double r = System.Math.Cos(q1) * w.x + System.Math.Sin(q1) * w.y - a1;
                double s = w.z - h;
                double c = (r * r + s * s - a2 * a2 - l * l) / (2 * a2 * l);
                if (c < -1 - 1e-9 || c > 1 + 1e-9) continue;
                c = System.Math.Max(-1, System.Math.Min(1, c));
                foreach (double gamma in new[] { System.Math.Acos(c), -System.Math.Acos(c) })
                {
                    double q3 = gamma - beta;
                    double q2 = System.Math.Atan2(r, s) - System.Math.Atan2(l * System.Math.Sin(gamma), a2 + l * System.Math.Cos(gamma));
                    double[] arm = { q1, Wrap(q2), Wrap(q3), 0, 0, 0 };
                    Matrix4 m = (Chain(arm, 4).Inverse() * flangeInBase) * RotZ(System.Math.PI).Inverse();
                    double sb = System.Math.Sqrt(m[0, 2] * m[0, 2] + m[1, 2] * m[1, 2]);
                    foreach (double sign in new[] { 1.0, -1.0 })
                    {
                        double b = System.Math.Atan2(sign * sb, m[2, 2]);
                        double a, g;
                        if (sb < 1e-9)
                        {
                            a = jointValues[3];
                            g = System.Math.Atan2(m[1, 0], m[0, 0]) - (m[2, 2] > 0 ? a : -a);
                        }
                        else
                        {
                            a = System.Math.Atan2(sign * m[1, 2], sign * m[0, 2]);
                            g = System.Math.Atan2(sign * m[2, 1], -sign * m[2, 0]);
                        }
                        foreach (double q4 in Turns(Wrap(a), 3))
                            foreach (double q6 in Turns(Wrap(g), 5))
                            {
                                double[] sol = { arm[0], arm[1], arm[2], q4, Wrap(-b), q6 };
                                Matrix4 check = Chain(sol, 6);
                                if (check.Translation.Distance(flangeInBase.Translation) < 1e-6 && Close(check, flangeInBase))
                                    yield return sol;
                            }
                        if (sb < 1e-9) break;
                    }
                }
            }
        }

        IEnumerable<double> Turns(double angle, int joint)
        {
            for (int k = -2; k <= 2; k++)
            {
                double v = angle + k * 2 * System.Math.PI;
                if (v >= lowerLimits[joint] - 1e-9 && v <= upperLimits[joint] + 1e-9) yield return v;
            }
        }

        static bool Close(Matrix4 a, Matrix4 b)
        {
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    if (System.Math.Abs(a[r, c] - b[r, c]) > 1e-6) return false;
            return true;
        }

        static double Wrap(double a)
        {
            while (a > System.Math.PI) a -= 2 * System.Math.PI;
            while (a <= -System.Math.PI) a += 2 * System.Math.PI;
            return a;
        }

        Matrix4 Chain(double[] values, int count) => Chain(values, count, count == rows.Length);

        Matrix4 Chain(double[] values, int count, bool toFlange)
        {
            Matrix4 m = Matrix4.Identity;
            for (int i = 0; i < count; i++)
            {
                DenavitHartenbergParameters p = rows[i];
                bool prismatic = jointTypes[i] == JointType.Prismatic;
                m = m * RotX(p.Alpha) * Move(p.A, 0) * RotZ(p.Theta + (prismatic ? 0 : values[i])) * Move(0, p.D + (prismatic ? values[i] : 0));
            }
            return toFlange && MechanismType == MechanismType.Robot ? m * RotZ(System.Math.PI) : m;
        }

        static Matrix4 Move(double x, double z) => new Matrix4(new Vector3(x, 0, z));

        static Matrix4 RotX(double a) =>
            new Matrix4(new Vector3(1, 0, 0), new Vector3(0, System.Math.Cos(a), System.Math.Sin(a)), new Vector3(0, -System.Math.Sin(a), System.Math.Cos(a)), new Vector3(0, 0, 0));

        static Matrix4 RotZ(double a) =>
            new Matrix4(new Vector3(System.Math.Cos(a), System.Math.Sin(a), 0), new Vector3(-System.Math.Sin(a), System.Math.Cos(a), 0), new Vector3(0, 0, 1), new Vector3(0, 0, 0));
    }
}
