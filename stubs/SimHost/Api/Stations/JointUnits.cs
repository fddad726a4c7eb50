// Stand-in for the simulation host's station model: converts axis values between SI units (stored) and the degrees RAPID shows.
using System.Linq;

namespace ABB.Robotics.RobotStudio.Stations
{
    internal static class JointUnits
    {
        const double RadToDeg = 180.0 / System.Math.PI;

        /// <summary>Copies the values, converting when the given side is not in SI units.</summary>
        public static RobotAxisValues Robot(RobotAxisValues v, bool inSiUnit, bool toSi)
        {
            double f = inSiUnit ? 1 : toSi ? 1 / RadToDeg : RadToDeg;
            return new RobotAxisValues(v.GetAxisValues().Select(x => x * f).ToArray());
        }

        /// <summary>External axes are taken as rotational; 9E9 (not in use) passes unchanged.</summary>
        public static ExternalAxisValues External(ExternalAxisValues v, bool inSiUnit, bool toSi)
        {
            double f = inSiUnit ? 1 : toSi ? 1 / RadToDeg : RadToDeg;
            return new ExternalAxisValues(v.GetAxisValues().Select(x => System.Math.Abs(x) >= 8.9E9 ? x : x * f).ToArray());
        }
    }
}
