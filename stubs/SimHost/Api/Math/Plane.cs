// Stand-in for the simulation host's plane type.
namespace ABB.Robotics.Math
{
    public struct Plane
    {
        public Plane(Vector3 normal, Vector3 point)
        {
            normal.Normalize();
            Normal = normal;
            Point = point;
        }

        /// <summary>The plane through three points; its normal follows p1 → p2 → p3 counter-clockwise.</summary>
        public Plane(Vector3 p1, Vector3 p2, Vector3 p3) : this((p2 - p1).Cross(p3 - p1), p1) { }

        public Vector3 Normal { get; }
        public Vector3 Point { get; }

        /// <summary>The foot of the perpendicular from <paramref name="p"/> onto the plane.</summary>
        public Vector3 ProjectPoint(Vector3 p)
        {
            return p - Normal * (p - Point).Dot(Normal);
        }
    }
}
