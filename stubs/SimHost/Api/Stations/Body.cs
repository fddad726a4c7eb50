// Stand-in for the simulation host's station model: a body of a part (planar faces with straight and circular edges, or free wires).
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Body : ProjectObject
    {
        public Body()
        {
            Shells = new ProjectObjectCollection<Shell>(this);
            Transform = new Transform(() => Parent is GraphicComponent g ? g.Transform.GlobalMatrix : Matrix4.Identity);
        }

        /// <summary>The body's frame relative to its part.</summary>
        public Transform Transform { get; }
        public ProjectObjectCollection<Shell> Shells { get; }
        internal Matrix4 GlobalMatrix => Transform.GlobalMatrix;

        /// <summary>The faces of all shells.</summary>
        public ProjectObjectCollection<Face> Faces
        {
            get
            {
                ProjectObjectCollection<Face> faces = new ProjectObjectCollection<Face>(null);
                foreach (Shell s in Shells) foreach (Face f in s.Faces) faces.AddFound(f);
                return faces;
            }
        }

        /// <summary>True when the point (body coordinates) lies inside the closed faces: a ray from it crosses them an odd number of times.</summary>
        public bool IsPointInside(Vector3 point)
        {
            Vector3 ray = new Vector3(0.5773, 0.5774, 0.5772);
            int crossings = 0;
            foreach (Face f in Faces)
            {
                double d = ray.Dot(f.Normal);
                if (System.Math.Abs(d) < 1e-12) continue;
                double t = (f.Origin - point).Dot(f.Normal) / d;
                if (t > 0 && f.Contains(point + ray * t)) crossings++;
            }
            return crossings % 2 == 1;
        }

        internal IEnumerable<Edge> Edges()
        {
            foreach (Shell s in Shells)
            {
                foreach (Face f in s.Faces) foreach (Edge e in f.GetEdges()) yield return e;
                foreach (Wire w in s.Wires) foreach (Coedge c in w.Coedges) yield return c.Edge;
            }
        }

        public Vertex FindClosestVertex(Vector3 point)
        {
            Vertex best = null;
            foreach (Edge e in Edges())
                foreach (Vertex v in new[] { e.StartVertex, e.EndVertex })
                    if (best == null || v.Position.Distance(point) < best.Position.Distance(point)) best = v;
            return best;
        }

        /// <summary>The body of one shell holding the faces and wires; its edges learn their body.</summary>
        internal static Body Build(IEnumerable<Face> faces, IEnumerable<Wire> wires)
        {
            Body body = new Body();
            Shell shell = new Shell();
            body.Shells.Add(shell);
            if (faces != null) foreach (Face f in faces) shell.Faces.Add(f);
            if (wires != null) foreach (Wire w in wires) shell.Wires.Add(w);
            foreach (Edge e in body.Edges()) e.Body = body;
            return body;
        }

        /// <summary>A wire body of one straight edge.</summary>
        public static Body CreateLine(Vector3 start, Vector3 end) => Build(null, new[] { new Wire(new Edge(new Vertex(start), new Vertex(end))) });

        /// <summary>A sphere, kept as its centre and radius (no faces).</summary>
        public static Body CreateSolidSphere(Vector3 center, double radius)
        {
            Body b = Build(null, null);
            b.sphereCenter = center;
            b.sphereRadius = radius;
            return b;
        }

        Vector3 sphereCenter;
        double sphereRadius = -1;

        /// <summary>Wire bodies, one for each chain of wires that meet end to start.</summary>
        public static Body[] JoinCurves(Wire[] wires)
        {
            List<Edge> edges = new List<Edge>();
            foreach (Wire w in wires) foreach (Coedge c in w.Coedges) if (!edges.Contains(c.Edge)) edges.Add(c.Edge);
            return JoinEdges(edges.ToArray(), 0);
        }

        /// <summary>Wire bodies, one for each chain of the edges whose ends meet within the tolerance.</summary>
        public static Body[] JoinEdges(Edge[] edges, double tolerance)
        {
            List<Edge> left = new List<Edge>();
            foreach (Edge e in edges) if (!left.Contains(e)) left.Add(e);
            List<Body> bodies = new List<Body>();
            double tol = System.Math.Max(tolerance, 1e-9);
            while (left.Count > 0)
            {
                List<Edge> chain = new List<Edge> { left[0] };
                left.RemoveAt(0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    foreach (Edge e in left)
                    {
                        if (e.StartVertex.Position.Distance(chain[chain.Count - 1].EndVertex.Position) <= tol) { chain.Add(e); left.Remove(e); grown = true; break; }
                        if (e.EndVertex.Position.Distance(chain[0].StartVertex.Position) <= tol) { chain.Insert(0, e); left.Remove(e); grown = true; break; }
                    }
                }
                bodies.Add(Build(null, new[] { new Wire(chain.ToArray()) }));
            }
            return bodies.ToArray();
        }

        /// <summary>A body of the points where a wire body runs inside a sphere body; null when they do not meet.</summary>
        public static Body CreateIntersectionCurve(Body first, Body second)
        {
            Body sphere = second.sphereRadius >= 0 ? second : first.sphereRadius >= 0 ? first : null;
            Body other = sphere == second ? first : second;
            if (sphere == null) return null;
            Vector3 c = sphere.GlobalMatrix.MultiplyPoint(sphere.sphereCenter);
            foreach (Edge e in other.Edges())
            {
                e.Facet(0, e.Length, 1e-4, sphere.sphereRadius / 2, 0.1, out Vector3[] pts, out double[] _);
                foreach (Vector3 p in pts)
                    if (other.GlobalMatrix.MultiplyPoint(p).Distance(c) <= sphere.sphereRadius) return CreateLine(p, p);
            }
            return null;
        }

        /// <summary>A box from the origin to the size, with outward normals.</summary>
        internal static Body Box(Vector3 size) => Plate(size, new Vector3[0], new double[0]);

        /// <summary>A box (plate) from the origin to the size with round through-holes (centre x/y on the top, radius) cut along z.</summary>
        internal static Body Plate(Vector3 size, Vector3[] holeCenters, double[] holeRadii)
        {
            double x = size.x, y = size.y, z = size.z;
            Vector3[] c =
            {
                new Vector3(0, 0, 0), new Vector3(x, 0, 0), new Vector3(x, y, 0), new Vector3(0, y, 0),
                new Vector3(0, 0, z), new Vector3(x, 0, z), new Vector3(x, y, z), new Vector3(0, y, z),
            };
            Vertex[] v = new Vertex[8];
            for (int i = 0; i < 8; i++) v[i] = new Vertex(c[i]);
            Dictionary<string, Edge> edges = new Dictionary<string, Edge>();
            Edge E(int a, int b)
            {
                string key = System.Math.Min(a, b) + "-" + System.Math.Max(a, b);
                if (!edges.TryGetValue(key, out Edge e)) edges[key] = e = new Edge(v[a], v[b]);
                return e;
            }
            Loop Quad(int a, int b, int d, int e) => new Loop(E(a, b), E(b, d), E(d, e), E(e, a));
            List<Loop> topLoops = new List<Loop> { Quad(4, 5, 6, 7) };
            List<Loop> bottomLoops = new List<Loop> { Quad(0, 3, 2, 1) };
            List<Face> faces = new List<Face>();
            for (int i = 0; i < holeCenters.Length; i++)
            {
                Vector3 top = new Vector3(holeCenters[i].x, holeCenters[i].y, z), bottom = new Vector3(holeCenters[i].x, holeCenters[i].y, 0);
                Edge topCircle = new Edge(new Vertex(top + new Vector3(holeRadii[i], 0, 0)), top, new Vector3(0, 0, -1), 2 * System.Math.PI);
                Edge bottomCircle = new Edge(new Vertex(bottom + new Vector3(holeRadii[i], 0, 0)), bottom, new Vector3(0, 0, 1), 2 * System.Math.PI);
                topLoops.Add(new Loop(topCircle));
                bottomLoops.Add(new Loop(bottomCircle));
            }
            faces.Add(new Face(c[4], new Vector3(0, 0, 1), topLoops.ToArray()));
            faces.Add(new Face(c[0], new Vector3(0, 0, -1), bottomLoops.ToArray()));
            faces.Add(new Face(c[0], new Vector3(0, -1, 0), Quad(0, 1, 5, 4)));
            faces.Add(new Face(c[1], new Vector3(1, 0, 0), Quad(1, 2, 6, 5)));
            faces.Add(new Face(c[2], new Vector3(0, 1, 0), Quad(2, 3, 7, 6)));
            faces.Add(new Face(c[3], new Vector3(-1, 0, 0), Quad(3, 0, 4, 7)));
            return Build(faces, null);
        }
    }
}
