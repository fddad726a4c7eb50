// Stand-in for the simulation host's geometric helper functions.
namespace ABB.Robotics.Math
{
    public static class MathFunctions
    {
        /// <summary>
        /// Circle through three points. Returns false, leaving the outputs unchanged, when the points
        /// are coincident or collinear. The normal follows p1 → p2 → p3 counter-clockwise.
        /// </summary>
        public static bool ThreePointCircle(Vector3 p1, Vector3 p2, Vector3 p3, ref double radius, ref Vector3 center, ref Vector3 normal)
        {
            Vector3 a = p1 - p3;
            Vector3 b = p2 - p3;
            Vector3 axb = a.Cross(b);
            double n2 = axb.Dot(axb);
            double scale = a.Dot(a) * b.Dot(b);
            if (scale == 0 || n2 <= 1e-20 * scale)
                return false;
            Vector3 c = p3 + (b * a.Dot(a) - a * b.Dot(b)).Cross(axb) / (2 * n2);
            Vector3 n = (p2 - p1).Cross(p3 - p1);
            n.Normalize();
            center = c;
            radius = (p1 - c).Length();
            normal = n;
            return true;
        }
    }
}
