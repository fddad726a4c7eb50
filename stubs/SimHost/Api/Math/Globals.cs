// Stand-in for the simulation host's math constants and helpers.
namespace ABB.Robotics.Math
{
    public static class Globals
    {
        public const double Epsilon = 1e-6;

        public static bool AlmostEquals(double a, double b)
        {
            return System.Math.Abs(a - b) < Epsilon;
        }

        public static double DegToRad(double deg)
        {
            return deg * System.Math.PI / 180.0;
        }

        public static double RadToDeg(double rad)
        {
            return rad * 180.0 / System.Math.PI;
        }
    }
}
