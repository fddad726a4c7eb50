// Stand-in for the simulation host's 4-component vector (a matrix column).
namespace ABB.Robotics.Math
{
    public struct Vector4
    {
        public double x;
        public double y;
        public double z;
        public double w;

        public Vector4(double x, double y, double z, double w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        /// <summary>A direction (w = 0).</summary>
        public Vector4(double x, double y, double z) : this(x, y, z, 0) { }

        public Vector4(Vector3 v, double w) : this(v.x, v.y, v.z, w) { }

        public double this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : w; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else w = value; }
        }

        /// <summary>Normalizes the x, y, z part in place.</summary>
        public void Normalize()
        {
            double l = System.Math.Sqrt(x * x + y * y + z * z);
            if (l > 0) { x /= l; y /= l; z /= l; }
        }

        public Vector4 Multiply(double s)
        {
            return new Vector4(x * s, y * s, z * s, w * s);
        }

        public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
        public static Vector4 operator -(Vector4 a) { return new Vector4(-a.x, -a.y, -a.z, -a.w); }

        public override string ToString()
        {
            return "[" + x + "," + y + "," + z + "," + w + "]";
        }
    }
}
