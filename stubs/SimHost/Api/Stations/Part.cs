// Stand-in for the simulation host's station model: a part holding bodies.
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Part : GraphicComponent, IAttachableChild
    {
        readonly List<IAttachableChild> attached = new List<IAttachableChild>();

        public Part() { Bodies = new BodyCollection(this); }

        public BodyCollection Bodies { get; }
        public bool HasGeometry => Bodies.Count > 0;

        /// <summary>
        /// This stub ignores mount and offset, so the child is only recorded and never moved,
        /// unlike RobotStudio, where Attach with mount set moves the child onto the part at the
        /// given offset.
        /// </summary>
        public void Attach(IAttachableChild child, bool mount, Matrix4 offset)
        {
            if (attached.Contains(child)) return;
            attached.Add(child);
            (ContainingProject as Station)?.Attachments.Add(new Attachment(this, (ProjectObject)child));
        }

        public void Detach(IAttachableChild child)
        {
            attached.Remove(child);
            (ContainingProject as Station)?.Attachments.RemoveAll(a => a.AttachmentParent == this && a.AttachmentChild == child);
        }

        public override ProjectObject Copy()
        {
            Part copy = new Part { Name = Name, Visible = Visible, PickingEnabled = PickingEnabled };
            copy.Transform.Matrix = Transform.Matrix;
            foreach (Body b in Bodies) copy.Bodies.Add(b);
            return copy;
        }

        /// <summary>The box around the bodies' vertices.</summary>
        public override BoundingBox GetBoundingBox(bool globalReference)
        {
            Matrix4 frame = globalReference ? Transform.GlobalMatrix : Matrix4.Identity;
            Vector3 min = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue), max = -min;
            bool any = false;
            foreach (Body b in Bodies)
                foreach (Edge e in b.Edges())
                {
                    e.Facet(0, e.Length, 1e-3, 0, 0.5, out Vector3[] pts, out double[] _);
                    foreach (Vector3 p in pts)
                    {
                        Vector3 q = frame.MultiplyPoint(b.Transform.Matrix.MultiplyPoint(p));
                        min = new Vector3(System.Math.Min(min.x, q.x), System.Math.Min(min.y, q.y), System.Math.Min(min.z, q.z));
                        max = new Vector3(System.Math.Max(max.x, q.x), System.Math.Max(max.y, q.y), System.Math.Max(max.z, q.z));
                        any = true;
                    }
                }
            return any ? new BoundingBox(min, max) : base.GetBoundingBox(globalReference);
        }

        /// <summary>The nearest face whose plane the point projects into.</summary>
        public override bool GetNormalToSurface(Vector3 point, ref Vector3 closestPoint, ref Vector3 normal, ref Face face)
        {
            double best = double.MaxValue;
            foreach (Body b in Bodies)
                foreach (Face f in b.Faces)
                {
                    Vector3 p = new Vector3(), n = new Vector3();
                    if (f.GetNormalToSurface(point, ref p, ref n) && p.Distance(point) < best)
                    {
                        best = p.Distance(point);
                        closestPoint = p; normal = n; face = f;
                    }
                }
            return best < double.MaxValue;
        }
    }
}
