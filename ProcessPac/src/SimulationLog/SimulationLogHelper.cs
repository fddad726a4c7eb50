/*
 * Holds two shared, mutable static time values for simulation logging.
 */
namespace ProcessPac.SimulationLog
{
    public class SimulationLogHelper
    {
        public static double Minmum_MotionSection_TimeOffset = 0.5;
        public static double Negative_Time_Stamp = -10.0;
    }
}
