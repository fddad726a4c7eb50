/*
 * Describes one external axis by linking a joint of a mechanism to a logical axis of a mechanical
 * unit. AxesCanBeMoved reads that joint's entry in caller-supplied limit arrays to decide whether
 * the axis has a usable range. LogicalAxisName turns the logical number into the label that
 * InfoString shows.
 */
using System;
using ABB.Robotics.RobotStudio.Stations;

namespace ProcessPac.ppSupport
{
    public class ExtAxesMapping
    {
        public string MechanicalUnitName;
        public string MechanismName;
        public int JointIndex;
        public int LogicalAxis;
        public JointType JointType;
        private string _RobotTypeName = string.Empty;

        public ExtAxesMapping(string MechanicalUnitName, string MechanismName, int JointIndex, int LogicalAxis, JointType JointType, string RobotTypeName)
        {
            this.MechanicalUnitName = MechanicalUnitName;
            this.MechanismName = MechanismName;
            this.JointIndex = JointIndex;
            this.LogicalAxis = LogicalAxis;
            this.JointType = JointType;
            _RobotTypeName = RobotTypeName;
        }

        public string InfoString
        {
            get
            {
                return MechanismName + "  J" + JointIndex + "  :   " + MechanicalUnitName + "  " + LogicalAxisName;
            }
        }

        /// <summary>
        /// Only logical axes 7 to 12 qualify, except axis 10 on the one named robot type. A
        /// qualifying axis can move if its limit span at JointIndex reaches 1E-3 for a linear
        /// joint, or π/180 (one degree in radians) for any other joint type. For example,
        /// rotational limits -0.01 and 0.005 span 0.015, so the result is false. Min and Max are
        /// only read.
        /// </summary>
        public bool AxesCanBeMoved(ref double[] Min, ref double[] Max)
        {
            if (_RobotTypeName == "ROB2_660_180_RC" && LogicalAxis == 10)
            {
                return false;
            }
            if (LogicalAxis < 7 || LogicalAxis > 12)
            {
                return false;
            }
            if (JointType == JointType.Linear)
            {
                if (Math.Abs(Max[JointIndex] - Min[JointIndex]) >= 1E-3)
                    return true;
                return false;
            }
            else
            {
                if (Math.Abs(Max[JointIndex] - Min[JointIndex]) >= 0.017453292519943295)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Axes 7 to 12 give ExtAx_a to ExtAx_f; any other number gives ExtAx_X.
        /// </summary>
        public string LogicalAxisName
        {
            get
            {
                switch (LogicalAxis)
                {
                    case 7:
                        return "ExtAx_a";
                    case 8:
                        return "ExtAx_b";
                    case 9:
                        return "ExtAx_c";
                    case 10:
                        return "ExtAx_d";
                    case 11:
                        return "ExtAx_e";
                    case 12:
                        return "ExtAx_f";
                    default:
                        return "ExtAx_X";
                }
            }
        }
    }
}
