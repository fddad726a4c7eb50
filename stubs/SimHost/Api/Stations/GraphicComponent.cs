// Stand-in for the simulation host's station model: an object placed in the station that can be drawn and picked.
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class GraphicComponent : ProjectObject, IAttachableChild
    {
        public GraphicComponent()
        {
            Transform = new Transform(() => Parent is GraphicComponent g ? g.Transform.GlobalMatrix : Matrix4.Identity);
        }

        public Transform Transform { get; }
        public bool Visible { get; set; } = true;
        public bool PickingEnabled { get; set; } = true;

        public virtual ProjectObject Copy()
        {
            GraphicComponent copy = new GraphicComponent { Name = Name, Visible = Visible, PickingEnabled = PickingEnabled };
            copy.Transform.Matrix = Transform.Matrix;
            return copy;
        }

        public GraphicComponent CopyInstance() => (GraphicComponent)Copy();

        /// <summary>The box around the component, in the world or in its own frame.</summary>
        public virtual BoundingBox GetBoundingBox(bool globalReference)
        {
            Vector3 p = globalReference ? Transform.GlobalMatrix.Translation : new Vector3(0, 0, 0);
            return new BoundingBox(p, p);
        }

        /// <summary>The closest point on the component's surfaces and the surface normal there (world coordinates).</summary>
        public bool GetNormalToSurface(Vector3 point, ref Vector3 closestPoint, ref Vector3 normal)
        {
            Face face = null;
            return GetNormalToSurface(point, ref closestPoint, ref normal, ref face);
        }

        public virtual bool GetNormalToSurface(Vector3 point, ref Vector3 closestPoint, ref Vector3 normal, ref Face face) => false;
    }
}
