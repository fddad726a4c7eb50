// Stand-in for the interpolation library's pose interpolator: linear or circular (through a
// middle pose) interpolation between two poses, in steps no longer than the given distance
// (metres) and rotation (radians).
using System;
using ABB.Robotics.Math;
using ABB.Robotics.RobotStudio.Stations;

namespace QualeLia.AdditionalTools
{
    public class CKT_IPOMatrix
    {
        private readonly Matrix4 _from;
        private readonly Matrix4 _to;
        private readonly bool _circular;
        private readonly Vector3 _center;
        private readonly Vector3 _axis;
        private readonly double _arcAngle;
        private int _count;

        public CKT_IPOMatrix(Matrix4 from, Matrix4 to, double maxDistPos, double maxDistOri)
        {
            _from = from;
            _to = to;
            double dist = from.Translation.Distance(to.Translation);
            _count = StepCount(dist, RotationAngle(from, to), maxDistPos, maxDistOri);
        }

        public CKT_IPOMatrix(Matrix4 from, Matrix4 circ, Matrix4 to, double maxDistPos, double maxDistOri)
            : this(from, to, maxDistPos, maxDistOri)
        {
            Vector3 p1 = from.Translation, p2 = circ.Translation, p3 = to.Translation;
            Vector3 a = p2 - p1, b = p3 - p1;
            Vector3 n = a.Cross(b);
            double n2 = n.Dot(n);
            if (n2 < 1e-18)
            {
                return; // the three points lie on one line: stays linear
            }
            // Circumcentre of the three points.
            _center = p1 + (b.Cross(n) * a.Dot(a) + n.Cross(a) * b.Dot(b)) / (2.0 * n2);
            _axis = n / Math.Sqrt(n2);
            _arcAngle = SignedAngle(p1 - _center, p3 - _center, _axis);
            _circular = true;
            double radius = (p1 - _center).Length();
            _count = StepCount(radius * _arcAngle, RotationAngle(from, to), maxDistPos, maxDistOri);
        }

        public CKT_IPOMatrix(RsToolData fromTool, RsToolData toTool, Matrix4 from, Matrix4 to, double maxDistPos, double maxDistOri)
            : this(from, to, maxDistPos, maxDistOri)
        {
        }

        public CKT_IPOMatrix(RsToolData fromTool, RsToolData toTool, Matrix4 from, Matrix4 circ, Matrix4 to, double maxDistPos, double maxDistOri)
            : this(from, circ, to, maxDistPos, maxDistOri)
        {
        }

        /// <summary>Number of poses, the first and last included (at least 2).</summary>
        public int Count
        {
            get { return _count; }
            set { _count = Math.Max(2, value); }
        }

        /// <summary>The pose of step index (0 = start, Count-1 = end).</summary>
        public Matrix4 ExecuteStep(int index)
        {
            double t = Math.Max(0.0, Math.Min(1.0, index / (double)(_count - 1)));
            Quaternion q = Slerp(_from.Quaternion, _to.Quaternion, t);
            Vector3 pos;
            if (_circular)
            {
                pos = _center + Rotate(_from.Translation - _center, _axis, _arcAngle * t);
            }
            else
            {
                pos = _from.Translation + (_to.Translation - _from.Translation) * t;
            }
            return new Matrix4(pos, q);
        }

        private static int StepCount(double dist, double angle, double maxDistPos, double maxDistOri)
        {
            double n = 1;
            if (maxDistPos > 0) n = Math.Max(n, Math.Ceiling(Math.Abs(dist) / maxDistPos));
            if (maxDistOri > 0) n = Math.Max(n, Math.Ceiling(Math.Abs(angle) / maxDistOri));
            return (int)Math.Min(n, 100000) + 1;
        }

        private static double RotationAngle(Matrix4 a, Matrix4 b)
        {
            double d = Math.Min(1.0, Math.Abs(a.Quaternion.Dot(b.Quaternion)));
            return 2.0 * Math.Acos(d);
        }

        private static double SignedAngle(Vector3 u, Vector3 v, Vector3 axis)
        {
            double angle = Math.Atan2(u.Cross(v).Dot(axis), u.Dot(v));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>Rodrigues rotation of v about the unit axis.</summary>
        private static Vector3 Rotate(Vector3 v, Vector3 axis, double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return v * c + axis.Cross(v) * s + axis * (axis.Dot(v) * (1 - c));
        }

        private static Quaternion Slerp(Quaternion a, Quaternion b, double t)
        {
            double dot = a.Dot(b);
            if (dot < 0)
            {
                b = new Quaternion(-b.q1, -b.q2, -b.q3, -b.q4);
                dot = -dot;
            }
            double wa, wb;
            if (dot > 0.9995)
            {
                wa = 1 - t;
                wb = t;
            }
            else
            {
                double theta = Math.Acos(dot);
                double sin = Math.Sin(theta);
                wa = Math.Sin((1 - t) * theta) / sin;
                wb = Math.Sin(t * theta) / sin;
            }
            var q = new Quaternion(wa * a.q1 + wb * b.q1, wa * a.q2 + wb * b.q2, wa * a.q3 + wb * b.q3, wa * a.q4 + wb * b.q4);
            double len = Math.Sqrt(q.Dot(q));
            return new Quaternion(q.q1 / len, q.q2 / len, q.q3 / len, q.q4 / len);
        }
    }
}
