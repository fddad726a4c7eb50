// Stand-in for the simulation host's 3D vector.
namespace ABB.Robotics.Math
{
    public struct Vector3
    {
        public double x;
        public double y;
        public double z;

        public Vector3(double x, double y, double z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public Vector3(Vector4 v) : this(v.x, v.y, v.z) { }

        public static Vector3 ZeroVector { get { return new Vector3(0, 0, 0); } }
        public static Vector3 XVector { get { return new Vector3(1, 0, 0); } }
        public static Vector3 YVector { get { return new Vector3(0, 1, 0); } }
        public static Vector3 ZVector { get { return new Vector3(0, 0, 1); } }
        public static Vector3 ZAxis { get { return ZVector; } }

        public double this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }

        public double Length()
        {
            return System.Math.Sqrt(x * x + y * y + z * z);
        }

        /// <summary>Scales this vector to unit length in place; a zero vector stays zero.</summary>
        public void Normalize()
        {
            double l = Length();
            if (l > 0) { x /= l; y /= l; z /= l; }
        }

        public Vector3 Cross(Vector3 v)
        {
            return new Vector3(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        }

        public double Dot(Vector3 v)
        {
            return x * v.x + y * v.y + z * v.z;
        }

        /// <summary>Angle in radians between the two vectors, 0..pi.</summary>
        public double Angle(Vector3 v)
        {
            double l = Length() * v.Length();
            if (l == 0) return 0;
            return System.Math.Atan2(Cross(v).Length(), Dot(v));
        }

        public double Distance(Vector3 v)
        {
            return (this - v).Length();
        }

        public bool AlmostEquals(Vector3 v)
        {
            return Globals.AlmostEquals(x, v.x) && Globals.AlmostEquals(y, v.y) && Globals.AlmostEquals(z, v.z);
        }

        public Vector3 Multiply(double s) { return this * s; }
        public Vector3 Add(Vector3 v) { return this + v; }
        public Vector3 Subtract(Vector3 v) { return this - v; }
        public Vector3 Divide(double s) { return this / s; }

        /// <summary>Takes this point from frame <paramref name="from"/> to frame <paramref name="to"/>.</summary>
        public Vector3 TransformPoint(Matrix4 from, Matrix4 to)
        {
            return to.Inverse().MultiplyPoint(from.MultiplyPoint(this));
        }

        /// <summary>Takes this direction from frame <paramref name="from"/> to frame <paramref name="to"/>.</summary>
        public Vector3 TransformVector(Matrix4 from, Matrix4 to)
        {
            return to.Inverse().MultiplyVector(from.MultiplyVector(this));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, double s) { return new Vector3(a.x * s, a.y * s, a.z * s); }
        public static Vector3 operator *(double s, Vector3 a) { return a * s; }
        public static Vector3 operator /(Vector3 a, double s) { return new Vector3(a.x / s, a.y / s, a.z / s); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is Vector3 && this == (Vector3)obj; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 1) ^ (z.GetHashCode() << 2); }
        public override string ToString() { return "[" + x + "," + y + "," + z + "]"; }
    }
}
