/*
 * Reports a parallel arm when the static limit span of the second joint (index 1) differs from its
 * current limit span.
 */
using System;
using ABB.Robotics.RobotStudio;
using ABB.Robotics.RobotStudio.Stations;
using System.Windows.Forms;

namespace ProcessPac.ppSupport
{
    public class RobotSupport
    {
        public static bool RobotHasParallelArm(Mechanism Mech)
        {
            double[] Min;
            double[] Max;
            Mech.GetStaticJointLimits(out Min, out Max);
            double[] CMin;
            double[] CMax;
            Mech.GetJointLimits(out CMin, out CMax);
            double StaticRange = Max[1] - Min[1];
            double Range = CMax[1] - CMin[1];
            // The comparison is exact: a static span of 2.0 against a current span of 1.9 returns
            // true, and equal spans return false.
            if (StaticRange == Range)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
