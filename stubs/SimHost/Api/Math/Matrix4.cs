// Stand-in for the simulation host's 4x4 homogeneous transform: columns x, y, z (axes) and t (translation).
namespace ABB.Robotics.Math
{
    public struct Matrix4
    {
        public Vector4 x;
        public Vector4 y;
        public Vector4 z;
        public Vector4 t;

        /// <summary>The identity transform.</summary>
        public Matrix4()
        {
            x = new Vector4(1, 0, 0, 0);
            y = new Vector4(0, 1, 0, 0);
            z = new Vector4(0, 0, 1, 0);
            t = new Vector4(0, 0, 0, 1);
        }

        /// <summary>A pure translation.</summary>
        public Matrix4(Vector3 translation) : this()
        {
            Translation = translation;
        }

        /// <summary>Translation plus rotation given as Euler ZYX angles (radians).</summary>
        public Matrix4(Vector3 translation, Vector3 eulerZYX) : this()
        {
            EulerZYX = eulerZYX;
            Translation = translation;
        }

        public Matrix4(Vector3 translation, Quaternion rotation) : this()
        {
            Quaternion = rotation;
            Translation = translation;
        }

        public Matrix4(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis, Vector3 translation)
        {
            x = new Vector4(xAxis, 0);
            y = new Vector4(yAxis, 0);
            z = new Vector4(zAxis, 0);
            t = new Vector4(translation, 1);
        }

        public Matrix4(Vector4 x, Vector4 y, Vector4 z, Vector4 t)
        {
            this.x = x; this.y = y; this.z = z; this.t = t;
        }

        public static Matrix4 Identity { get { return new Matrix4(); } }

        /// <summary>Element at row r, column c.</summary>
        public double this[int r, int c]
        {
            get { return Column(c)[r]; }
            set
            {
                switch (c)
                {
                    case 0: x[r] = value; break;
                    case 1: y[r] = value; break;
                    case 2: z[r] = value; break;
                    default: t[r] = value; break;
                }
            }
        }

        private Vector4 Column(int c)
        {
            return c == 0 ? x : c == 1 ? y : c == 2 ? z : t;
        }

        public Vector3 Translation
        {
            get { return new Vector3(t); }
            set { t = new Vector4(value, 1); }
        }

        /// <summary>Rotation as angles (x, y, z) in radians with R = Rz(z)·Ry(y)·Rx(x).</summary>
        public Vector3 EulerZYX
        {
            get
            {
                double b = System.Math.Atan2(-this[2, 0], System.Math.Sqrt(this[0, 0] * this[0, 0] + this[1, 0] * this[1, 0]));
                if (System.Math.Abs(System.Math.Cos(b)) < 1e-9)
                    return new Vector3(System.Math.Atan2(-this[1, 2], this[1, 1]), b, 0);
                return new Vector3(System.Math.Atan2(this[2, 1], this[2, 2]), b, System.Math.Atan2(this[1, 0], this[0, 0]));
            }
            set { SetRotation(Mul(Mul(Rot(2, value.z), Rot(1, value.y)), Rot(0, value.x))); }
        }

        /// <summary>Rotation as angles (x, y, z) in radians with R = Rx(x)·Ry(y)·Rz(z).</summary>
        public Vector3 EulerXYZ
        {
            get
            {
                double b = System.Math.Atan2(this[0, 2], System.Math.Sqrt(this[0, 0] * this[0, 0] + this[0, 1] * this[0, 1]));
                if (System.Math.Abs(System.Math.Cos(b)) < 1e-9)
                    return new Vector3(System.Math.Atan2(this[2, 1], this[1, 1]), b, 0);
                return new Vector3(System.Math.Atan2(-this[1, 2], this[2, 2]), b, System.Math.Atan2(-this[0, 1], this[0, 0]));
            }
            set { SetRotation(Mul(Mul(Rot(0, value.x), Rot(1, value.y)), Rot(2, value.z))); }
        }

        /// <summary>Rotation part as a unit quaternion (q1 scalar, q1 ≥ 0).</summary>
        public Quaternion Quaternion
        {
            get
            {
                double m00 = this[0, 0], m11 = this[1, 1], m22 = this[2, 2];
                double tr = m00 + m11 + m22;
                double w, qx, qy, qz;
                if (tr > 0)
                {
                    double s = System.Math.Sqrt(tr + 1.0) * 2;
                    w = 0.25 * s;
                    qx = (this[2, 1] - this[1, 2]) / s;
                    qy = (this[0, 2] - this[2, 0]) / s;
                    qz = (this[1, 0] - this[0, 1]) / s;
                }
                else if (m00 > m11 && m00 > m22)
                {
                    double s = System.Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
                    w = (this[2, 1] - this[1, 2]) / s;
                    qx = 0.25 * s;
                    qy = (this[0, 1] + this[1, 0]) / s;
                    qz = (this[0, 2] + this[2, 0]) / s;
                }
                else if (m11 > m22)
                {
                    double s = System.Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
                    w = (this[0, 2] - this[2, 0]) / s;
                    qx = (this[0, 1] + this[1, 0]) / s;
                    qy = 0.25 * s;
                    qz = (this[1, 2] + this[2, 1]) / s;
                }
                else
                {
                    double s = System.Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
                    w = (this[1, 0] - this[0, 1]) / s;
                    qx = (this[0, 2] + this[2, 0]) / s;
                    qy = (this[1, 2] + this[2, 1]) / s;
                    qz = 0.25 * s;
                }
                double n = System.Math.Sqrt(w * w + qx * qx + qy * qy + qz * qz);
                if (w < 0) n = -n;
                return new Quaternion(w / n, qx / n, qy / n, qz / n);
            }
            set
            {
                double n = System.Math.Sqrt(value.Dot(value));
                double w = value.q1 / n, a = value.q2 / n, b = value.q3 / n, c = value.q4 / n;
                double[,] r = {
                    { 1 - 2 * (b * b + c * c), 2 * (a * b - w * c), 2 * (a * c + w * b) },
                    { 2 * (a * b + w * c), 1 - 2 * (a * a + c * c), 2 * (b * c - w * a) },
                    { 2 * (a * c - w * b), 2 * (b * c + w * a), 1 - 2 * (a * a + b * b) } };
                SetRotation(r);
            }
        }

        public Vector3 GetAxisVector(Axis axis)
        {
            switch (axis)
            {
                case Axis.X: case Axis.x: case Axis.Vx: return new Vector3(x);
                case Axis.Y: case Axis.y: case Axis.Vy: return new Vector3(y);
                default: return new Vector3(z);
            }
        }

        public Matrix4 Multiply(Matrix4 m)
        {
            Matrix4 r = new Matrix4();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += this[i, k] * m[k, j];
                    r[i, j] = s;
                }
            return r;
        }

        public static Matrix4 operator *(Matrix4 a, Matrix4 b)
        {
            return a.Multiply(b);
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            return MultiplyVector(p) + Translation;
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(x) * v.x + new Vector3(y) * v.y + new Vector3(z) * v.z;
        }

        /// <summary>The inverse transform (the 3x3 part is inverted in general, not just transposed).</summary>
        public Matrix4 Inverse()
        {
            double a = this[0, 0], b = this[0, 1], c = this[0, 2];
            double d = this[1, 0], e = this[1, 1], f = this[1, 2];
            double g = this[2, 0], h = this[2, 1], k = this[2, 2];
            double det = a * (e * k - f * h) - b * (d * k - f * g) + c * (d * h - e * g);
            double[,] inv = {
                { (e * k - f * h) / det, (c * h - b * k) / det, (b * f - c * e) / det },
                { (f * g - d * k) / det, (a * k - c * g) / det, (c * d - a * f) / det },
                { (d * h - e * g) / det, (b * g - a * h) / det, (a * e - b * d) / det } };
            Matrix4 r = new Matrix4();
            r.SetRotation(inv);
            r.Translation = -r.MultiplyVector(Translation);
            return r;
        }

        public void Invert()
        {
            this = Inverse();
        }

        /// <summary>Inverts in place assuming a rigid transform (the rotation is transposed).</summary>
        public void InvertRigid()
        {
            Matrix4 r = new Matrix4();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] = this[j, i];
            r.Translation = -r.MultiplyVector(Translation);
            this = r;
        }

        public bool AlmostEquals(Matrix4 m)
        {
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    if (!Globals.AlmostEquals(this[i, j], m[i, j])) return false;
            return true;
        }

        /// <summary>True when the axes are orthonormal, right-handed and the bottom row is 0,0,0,1.</summary>
        public bool IsRigid()
        {
            const double tol = 1e-5;
            Vector3 vx = new Vector3(x), vy = new Vector3(y), vz = new Vector3(z);
            return System.Math.Abs(vx.Length() - 1) < tol && System.Math.Abs(vy.Length() - 1) < tol && System.Math.Abs(vz.Length() - 1) < tol
                && System.Math.Abs(vx.Dot(vy)) < tol && System.Math.Abs(vy.Dot(vz)) < tol && System.Math.Abs(vz.Dot(vx)) < tol
                && vx.Cross(vy).Dot(vz) > 0
                && System.Math.Abs(x.w) < tol && System.Math.Abs(y.w) < tol && System.Math.Abs(z.w) < tol && System.Math.Abs(t.w - 1) < tol;
        }

        /// <summary>Makes the rotation orthonormal again, keeping the X axis direction and the XY plane.</summary>
        public void CleanRigid()
        {
            Vector3 vx = new Vector3(x), vy = new Vector3(y);
            vx.Normalize();
            Vector3 vz = vx.Cross(vy);
            vz.Normalize();
            vy = vz.Cross(vx);
            x = new Vector4(vx, 0);
            y = new Vector4(vy, 0);
            z = new Vector4(vz, 0);
            t.w = 1;
        }

        /// <summary>Rotates this frame by <paramref name="angle"/> radians about a world axis through <paramref name="point"/>.</summary>
        public void Rotate(Vector3 point, Vector3 axis, double angle)
        {
            axis.Normalize();
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle), v = 1 - c;
            double ax = axis.x, ay = axis.y, az = axis.z;
            Matrix4 r = new Matrix4();
            r.SetRotation(new double[,] {
                { ax * ax * v + c, ax * ay * v - az * s, ax * az * v + ay * s },
                { ay * ax * v + az * s, ay * ay * v + c, ay * az * v - ax * s },
                { az * ax * v - ay * s, az * ay * v + ax * s, az * az * v + c } });
            r.Translation = point - r.MultiplyVector(point);
            this = r.Multiply(this);
        }

        /// <summary>Moves the frame along the world axes.</summary>
        public void Translate(double dx, double dy, double dz)
        {
            Translation = Translation + new Vector3(dx, dy, dz);
        }

        public void Translate(Vector3 d)
        {
            Translate(d.x, d.y, d.z);
        }

        /// <summary>Moves the frame along its own axes.</summary>
        public void TranslateLocal(double dx, double dy, double dz)
        {
            Translation = MultiplyPoint(new Vector3(dx, dy, dz));
        }

        public void TranslateLocal(Vector3 d)
        {
            TranslateLocal(d.x, d.y, d.z);
        }

        /// <summary>Frame with X along p1→p2, origin at the foot of p3 on that line, and p3 on +Y.</summary>
        public static Matrix4 FromThreePoint(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            Vector3 vx = p2 - p1;
            vx.Normalize();
            Vector3 origin = p1 + vx * (p3 - p1).Dot(vx);
            return FromTwoPointXY(origin, origin + vx, p3);
        }

        /// <summary>Frame with origin p1, X along p1→p2 and p3 in the XY plane on the +Y side.</summary>
        public static Matrix4 FromTwoPointXY(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            Vector3 vx = p2 - p1;
            vx.Normalize();
            Vector3 vz = vx.Cross(p3 - p1);
            vz.Normalize();
            Vector3 vy = vz.Cross(vx);
            return new Matrix4(vx, vy, vz, p1);
        }

        private void SetRotation(double[,] r)
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    this[i, j] = r[i, j];
        }

        private static double[,] Rot(int axis, double a)
        {
            double c = System.Math.Cos(a), s = System.Math.Sin(a);
            if (axis == 0) return new double[,] { { 1, 0, 0 }, { 0, c, -s }, { 0, s, c } };
            if (axis == 1) return new double[,] { { c, 0, s }, { 0, 1, 0 }, { -s, 0, c } };
            return new double[,] { { c, -s, 0 }, { s, c, 0 }, { 0, 0, 1 } };
        }

        private static double[,] Mul(double[,] a, double[,] b)
        {
            double[,] r = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int k = 0; k < 3; k++)
                        r[i, j] += a[i, k] * b[k, j];
            return r;
        }

        public override string ToString()
        {
            return "[" + x + "," + y + "," + z + "," + t + "]";
        }
    }
}
