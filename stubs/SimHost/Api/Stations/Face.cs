// Stand-in for the simulation host's station model: a planar face bounded by loops (the first is the outer one).
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Face : ProjectObject
    {
        public Face(Vector3 origin, Vector3 normal, params Loop[] loops)
        {
            Origin = origin;
            Normal = normal / normal.Length();
            Loops = new ProjectObjectCollection<Loop>(this);
            foreach (Loop l in loops) Loops.Add(l);
        }

        public Vector3 Origin { get; }
        /// <summary>The outward normal (body coordinates).</summary>
        public Vector3 Normal { get; }
        public ProjectObjectCollection<Loop> Loops { get; }
        public Body Body => (Parent as Shell)?.Parent as Body;

        public Edge[] GetEdges()
        {
            List<Edge> edges = new List<Edge>();
            foreach (Loop l in Loops) foreach (Coedge c in l.Coedges) edges.Add(c.Edge);
            return edges.ToArray();
        }

        /// <summary>The point's projection onto the face's plane and the outward normal, in world coordinates.</summary>
        public bool GetNormalToSurface(Vector3 point, ref Vector3 closestPoint, ref Vector3 normal)
        {
            Matrix4 toWorld = Body?.GlobalMatrix ?? Matrix4.Identity;
            Vector3 local = toWorld.Inverse().MultiplyPoint(point);
            Vector3 projected = local - Normal * (local - Origin).Dot(Normal);
            if (!Contains(projected)) return false;
            closestPoint = toWorld.MultiplyPoint(projected);
            normal = toWorld.MultiplyVector(Normal);
            return true;
        }

        /// <summary>True when the point (in the plane) lies inside the outer loop and outside the others.</summary>
        internal bool Contains(Vector3 p)
        {
            // A point on a bounding edge (within a micrometre) belongs to the face.
            foreach (Edge e in GetEdges())
                if ((e.GetPointAtParameter(e.GetParameterAtPoint(p)) - p).Length() < 1e-6) return true;
            for (int i = 0; i < Loops.Count; i++)
            {
                bool inside = Inside(Loops[i], p);
                if (i == 0 ? !inside : inside) return false;
            }
            return true;
        }

        bool Inside(Loop loop, Vector3 p)
        {
            // The winding angle of the loop's facet polygon around the point, about the face normal.
            double total = 0;
            foreach (Coedge c in loop.Coedges)
            {
                c.Edge.GetParameterRange(out ParameterRange r);
                c.Edge.Facet(r.Start, r.End, 1e-4, 0, 0.2, out Vector3[] pts, out double[] _);
                for (int i = 1; i < pts.Length; i++)
                {
                    Vector3 a = pts[i - 1] - p, b = pts[i] - p;
                    total += System.Math.Atan2(a.Cross(b).Dot(Normal), a.Dot(b));
                }
            }
            return System.Math.Abs(total) > System.Math.PI;
        }
    }
}
