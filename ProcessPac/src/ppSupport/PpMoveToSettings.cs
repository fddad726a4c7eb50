namespace ProcessPac.ppSupport
{
    /// <summary>
    /// Step sizes and checks of Move To: distances in metres and radians, wait time in
    /// milliseconds; the configuration check limit (a joint's move between two targets) and the
    /// wrist singularity limit in radians.
    /// </summary>
    public class PpMoveToSettings
    {
        public double MaxDistPos = 0.002;
        public double MaxDistOri = 0.02;
        public int MaxJointIncrements = 50;
        public int MaxLinIncrements = 100;
        public int IncrementWaitTime = 10;
        public double LimitConfigCheck = System.Math.PI / 2;
        public double LimitSingularityCheck_Axis5 = 0.035;

        public PpMoveToSettings()
        {
        }
    }
}
