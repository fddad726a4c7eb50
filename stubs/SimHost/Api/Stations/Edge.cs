// Stand-in for the simulation host's station model: a straight or circular edge, parameterized by arc length (body coordinates).
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Edge : ProjectObject
    {
        readonly Vector3 center, axisX, axisY;
        readonly double radius, sweep;

        /// <summary>A straight edge between two vertices.</summary>
        public Edge(Vertex start, Vertex end)
        {
            StartVertex = start; EndVertex = end;
            EdgeType = EdgeType.Line;
            Length = start.Position.Distance(end.Position);
            Link();
        }

        /// <summary>A circular arc about the centre in the plane with that normal, from the start vertex through the sweep angle (radians, counter-clockwise about the normal; 2 pi for a full circle).</summary>
        public Edge(Vertex start, Vector3 center, Vector3 normal, double sweep)
        {
            this.center = center;
            Vector3 r = start.Position - center;
            radius = r.Length();
            axisX = r / radius;
            Vector3 n = normal / normal.Length();
            axisY = n.Cross(axisX);
            this.sweep = sweep;
            EdgeType = EdgeType.CircleEdge;
            Length = radius * System.Math.Abs(sweep);
            StartVertex = start;
            EndVertex = System.Math.Abs(System.Math.Abs(sweep) - 2 * System.Math.PI) < 1e-9 ? start : new Vertex(GetPointAtParameter(Length));
            Link();
        }

        void Link()
        {
            StartVertex.Edges.Add(this);
            if (EndVertex != StartVertex) EndVertex.Edges.Add(this);
        }

        public EdgeType EdgeType { get; }
        public Vertex StartVertex { get; }
        public Vertex EndVertex { get; }
        public double Length { get; }
        public double Radius => radius;
        public Vector3 Center => center;
        public Vector3 MidPoint => GetPointAtParameter(Length / 2);

        /// <summary>The body the edge belongs to (through its coedge, loop, face and shell).</summary>
        public Body Body { get; internal set; }

        /// <summary>The edge's parameter range (0 to its length); false for an edge of no length.</summary>
        public bool GetParameterRange(out ParameterRange range)
        {
            range = new ParameterRange(0, Length);
            return Length > 0;
        }

        public Vector3 GetPointAtParameter(double parameter)
        {
            if (EdgeType == EdgeType.Line)
                return Length == 0 ? StartVertex.Position : StartVertex.Position + (EndVertex.Position - StartVertex.Position) * (parameter / Length);
            double a = parameter / radius * System.Math.Sign(sweep);
            return center + axisX * (radius * System.Math.Cos(a)) + axisY * (radius * System.Math.Sin(a));
        }

        /// <summary>The unit direction of travel at the parameter.</summary>
        public Vector3 GetTangent(double parameter)
        {
            if (EdgeType == EdgeType.Line) return (EndVertex.Position - StartVertex.Position) / Length;
            double a = parameter / radius * System.Math.Sign(sweep);
            return (axisX * -System.Math.Sin(a) + axisY * System.Math.Cos(a)) * System.Math.Sign(sweep);
        }

        /// <summary>The tangent at the point of the edge closest to the given point.</summary>
        public Vector3 GetTangent(Vector3 point) => GetTangent(GetParameterAtPoint(point));

        public double GetLengthAtParameter(double parameter) => parameter;
        public double GetParameterAtLength(double length) => length;

        /// <summary>The parameter of the point on the edge closest to the given point.</summary>
        public double GetParameterAtPoint(Vector3 point)
        {
            if (EdgeType == EdgeType.Line)
            {
                double t = (point - StartVertex.Position).Dot(GetTangent(0));
                return System.Math.Max(0, System.Math.Min(Length, t));
            }
            Vector3 d = point - center;
            double angle = System.Math.Atan2(d.Dot(axisY), d.Dot(axisX)) * System.Math.Sign(sweep);
            if (angle < 0) angle += 2 * System.Math.PI;
            return System.Math.Min(Length, angle * radius);
        }

        /// <summary>Points along [start, end]: a line gives its two ends; an arc gets steps no longer than maxLength and no wider than maxAngle, and within the chord tolerance.</summary>
        public void Facet(double start, double end, double tolerance, double maxLength, double maxAngle, out Vector3[] points, out double[] parameters)
        {
            int steps = 1;
            if (EdgeType != EdgeType.Line)
            {
                double span = System.Math.Abs(end - start) / radius;
                if (tolerance > 0 && tolerance < radius) steps = System.Math.Max(steps, (int)System.Math.Ceiling(span / (2 * System.Math.Acos(1 - tolerance / radius))));
                if (maxAngle > 0) steps = System.Math.Max(steps, (int)System.Math.Ceiling(span / maxAngle));
            }
            if (maxLength > 0) steps = System.Math.Max(steps, (int)System.Math.Ceiling(System.Math.Abs(end - start) / maxLength));
            List<Vector3> p = new List<Vector3>();
            List<double> t = new List<double>();
            for (int i = 0; i <= steps; i++)
            {
                double u = start + (end - start) * i / steps;
                t.Add(u);
                p.Add(GetPointAtParameter(u));
            }
            points = p.ToArray();
            parameters = t.ToArray();
        }
    }
}
