// Stand-in for the simulation host's station model: writes station values as RAPID literals (mm and degrees).
using System.Globalization;
using System.Linq;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    internal static class RapidText
    {
        public static string Num(double v)
        {
            if (System.Math.Abs(v) >= 8.9E9) return "9E+09";
            return System.Math.Round(v, 6).ToString("0.######", CultureInfo.InvariantCulture);
        }

        public static string Pos(Vector3 p) => "[" + Num(p.x * 1000) + "," + Num(p.y * 1000) + "," + Num(p.z * 1000) + "]";

        public static string Orient(Quaternion q) => "[" + Num(q.q1) + "," + Num(q.q2) + "," + Num(q.q3) + "," + Num(q.q4) + "]";

        public static string Pose(Matrix4 m) => "[" + Pos(m.Translation) + "," + Orient(m.Quaternion) + "]";

        public static string Degrees(double[] radians) => "[" + string.Join(",", radians.Select(r => Num(r * 180.0 / System.Math.PI))) + "]";

        public static string ExtAxes(ExternalAxisValues e) => "[" + string.Join(",", e.GetAxisValues().Select(Num)) + "]";
    }
}
