/*
 * Records one sample of a robot's joint motion during simulation. The constructors store each
 * joint in degrees, along with its position within its limits as a percentage. The GetJointValues
 * overloads return radians, and one of them interpolates toward a later sample. The
 * UpdateAngleSpeed overloads fill JointSpeed from neighbouring samples. TcpPoisition, TargetData,
 * TargetChanged and Index are not set here: callers must set TcpPoisition before the three-sample
 * UpdateAngleSpeed and TargetData before ToString.
 */
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio;

namespace ProcessPac.SimulationLog
{
    public class SimulationMotionLogItem
    { // used to keep track of joint values during app simulation
        // joint values used for simulation logging and recording

        public int Index;
        public double TimeStamp;
        public string TaskName;
        public double ProcessTimeStamp;
        public bool ProcessOn;
        public int ProcessCount;
        public bool TargetChanged;
        public TargetChangedData TargetData;

        /// <summary>
        /// The methods here work on the JointValues, JointRange and JointSpeed lists, not on these
        /// per-axis fields.
        /// </summary>
        public double Axis_1, Axis_2, Axis_3, Axis_4, Axis_5, Axis_6;
        public double Speed;

        public double Range_1 = 0;
        public double Range_2 = 0;
        public double Range_3 = 0;
        public double Range_4 = 0;
        public double Range_5 = 0;
        public double Range_6 = 0;

        public double AngSpeedAxis_1 = 0;
        public double AngSpeedAxis_2 = 0;
        public double AngSpeedAxis_3 = 0;
        public double AngSpeedAxis_4 = 0;
        public double AngSpeedAxis_5 = 0;
        public double AngSpeedAxis_6 = 0;

        public Vector3 TcpPoisition;
        public Quaternion TcpQuaternion;

        /// <summary>
        /// Entry i of each list belongs to joint i: JointValues in degrees, JointRange as a
        /// percentage of the limit span, JointSpeed in degrees per TimeStamp unit.
        /// </summary>
        public System.Collections.Generic.List<double> JointValues = new System.Collections.Generic.List<double>();
        public System.Collections.Generic.List<double> JointRange = new System.Collections.Generic.List<double>();
        public System.Collections.Generic.List<double> JointSpeed = new System.Collections.Generic.List<double>();

        private double pi = System.Math.PI;


        /// <summary>
        /// MinLimits and MaxLimits must be at least as long as jv; if they are shorter, the index
        /// throws, the error is logged, and the lists keep only the joints added before the failing
        /// index.
        /// </summary>
        public SimulationMotionLogItem(double TimeStamp, string TaskName, double[] jv, double[] MinLimits, double[] MaxLimits)
        {
            this.TimeStamp = TimeStamp;
            this.TaskName = TaskName;

            ProcessOn = false;
            ProcessCount = 0;
            // jv --> joints value in radians, MinLimits & MaxLimits --> joints Range in radians
            try
            {
                JointValues.Clear();
                JointRange.Clear();
                JointSpeed.Clear();

                for (int i = 0; i < jv.Length; i++)
                {
                    JointValues.Add(jv[i] / pi * 180.0);
                    // Example: jv = 0 with limits -π..π gives 50, and π/2 gives 75; equal limits
                    // divide by zero and yield Infinity or NaN rather than throwing.
                    JointRange.Add((jv[i] - MinLimits[i]) / (MaxLimits[i] - MinLimits[i]) * 100.0);
                    JointSpeed.Add(0.0);
                }
            }
            catch (System.Exception ex)
            {
                ProcessPac.MainClass.OutputLog(LogMessageSeverity.Error, "Simulation Log", ex.ToString());
            }
        }

        public SimulationMotionLogItem(double TimeStamp, string TaskName, double[] jv)
        {
            this.TimeStamp = TimeStamp;
            this.TaskName = TaskName;

            ProcessOn = false;
            ProcessCount = 0;
            // jv --> joints value in radians
            try
            {
                JointValues.Clear();
                JointRange.Clear();
                JointSpeed.Clear();

                // Fixed ±π limits cover six joints, so a seventh entry in jv throws, is logged,
                // and leaves six entries in each list.
                double[] MinLimits = new double[] { -pi, -pi, -pi, -pi, -pi, -pi };
                double[] MaxLimits = new double[] { +pi, +pi, +pi, +pi, +pi, +pi };

                for (int i = 0; i < jv.Length; i++)
                {
                    JointValues.Add(jv[i] / pi * 180.0);
                    JointRange.Add((jv[i] - MinLimits[i]) / (MaxLimits[i] - MinLimits[i]) * 100.0);
                    JointSpeed.Add(0.0);
                }
            }
            catch (System.Exception ex)
            {
                ProcessPac.MainClass.OutputLog(LogMessageSeverity.Error, "Simulation Log", ex.ToString());
            }
        }

        public double[] GetJointValues()
        {
            //Return joints value in radians
            System.Collections.Generic.List<double> Joints = new System.Collections.Generic.List<double>();

            foreach (double value in JointValues)
            {
                Joints.Add(value * pi / 180.0);
            }

            return Joints.ToArray();
        }

        public double[] GetJointValues(double Time, SimulationMotionLogItem NextIMotionItem)
        {
            //Return joints value in radians
            System.Collections.Generic.List<double> Joints = new System.Collections.Generic.List<double>();

            foreach (double value in JointValues)
            {
                Joints.Add(value * pi / 180.0);
            }

            // Fraction of the way from this sample to the next, e.g. stamps 1.0 and 1.5 with Time
            // 1.25 give 0.5, so joints 0 and π/2 blend to π/4; Time outside the span extrapolates,
            // and equal stamps divide by zero.
            double lamda = (Time - TimeStamp) / (NextIMotionItem.TimeStamp - TimeStamp);
            double[] TargetJoints = NextIMotionItem.GetJointValues();

            // Every joint present in both items is blended.
            for (int i = 0; i < Joints.Count && i < TargetJoints.Length; i++)
            {
                Joints[i] = (lamda) * (TargetJoints[i] - Joints[i]) + Joints[i];
            }

            return Joints.ToArray();
        }

        /// <summary>
        /// Returns a new array of the stored degrees, so changes to it do not reach JointValues.
        /// </summary>
        public double[] GetJointValuesDeg()
        {
            //Return joints value in degrees
            System.Collections.Generic.List<double> AxisPositions = new System.Collections.Generic.List<double>();

            foreach (double value in JointValues)
            {
                AxisPositions.Add(value);
            }

            return AxisPositions.ToArray();
        }

        /// <summary>
        /// The constructors fill JointSpeed with a zero per joint, and this assigns them by index,
        /// so it must hold at least as many entries as LastItem.JointSpeed, or the indexer throws.
        /// </summary>
        public void UpdateAngleSpeed(SimulationMotionLogItem LastItem)
        {
            if (LastItem == null)
            {
                return;
            }
            double deltaTime = TimeStamp - LastItem.TimeStamp;

            // A gap below 0.02, including a negative one, copies the previous speeds instead of
            // dividing by a tiny or negative interval.
            if (deltaTime < 0.02)
            {
                for (int i = 0; i < LastItem.JointSpeed.Count; i++)
                {
                    this.JointSpeed[i] = LastItem.JointSpeed[i];
                }
                return;
            }

            for (int i = 0; i < LastItem.JointSpeed.Count; i++)
            {
                // Backward difference, e.g. 10° to 12° over 0.1 gives 20; LastItem.JointValues
                // must be at least as long as LastItem.JointSpeed.
                this.JointSpeed[i] = (JointValues[i] - LastItem.JointValues[i]) / deltaTime;
            }
        }

        /// <summary>
        /// No null checks are made, and the loops run over this item's JointSpeed count, so both
        /// neighbours must hold at least as many joints.
        /// </summary>
        public void UpdateAngleSpeed(SimulationMotionLogItem LastItem, SimulationMotionLogItem NextItem)
        {
            double LastDistance = this.TcpPoisition.Subtract(LastItem.TcpPoisition).Length();
            double NextDistance = NextItem.TcpPoisition.Subtract(this.TcpPoisition).Length();
            double LastDeltaTime = TimeStamp - LastItem.TimeStamp;
            double NextDeltaTime = NextItem.TimeStamp - TimeStamp;

            // The non-short-circuit | evaluates both gaps; if either is under 0.01, the joint
            // speeds and Speed are taken from LastItem.
            if ((LastDeltaTime < 0.01) | (NextDeltaTime < 0.01))
            {
                for (int i = 0; i < JointSpeed.Count; i++)
                {
                    this.JointSpeed[i] = LastItem.JointSpeed[i];
                }
                Speed = LastItem.Speed;
                return;
            }

            for (int i = 0; i < JointSpeed.Count; i++)
            {
                // Average of the backward and forward joint speeds.
                this.JointSpeed[i] = ((JointValues[i] - LastItem.JointValues[i]) / LastDeltaTime +
                    (NextItem.JointValues[i] - JointValues[i]) / NextDeltaTime) / 2.0;
            }

            // Averages the backward and forward TCP distance rates and scales them by 1000, e.g.
            // 0.01 and 0.03 over 0.1 each give (0.1 + 0.3) / 2 × 1000 = 200, which ToString labels
            // mm/s.
            this.Speed = 1000 * ((LastDistance / LastDeltaTime + NextDistance / NextDeltaTime) / 2.0);
        }


        public override string ToString()
        {
            string res = string.Empty;

            // TargetData is dereferenced on both paths, because the target name is printed below,
            // so a null TargetData throws; index 3 at time 1.5 starts "3  [1.500 ] ".
            if (TargetChanged)
            {
                res = TargetData.TargetIndex.ToString() + "  [" + TimeStamp.ToString("0.000") + " ] ";
            }
            else
            {
                res = "   -[" + TimeStamp.ToString("0.000") + " ] ";
            }

            res = res + " ( " + TargetData.TargetName + " ) ";
            res = res + " (V " + Speed.ToString("0.0") + " mm/s)";

            return res;
        }
    }
}
