// Stand-in for the simulation host's axis-aligned bounding box.
namespace ABB.Robotics.Math
{
    public struct BoundingBox
    {
        public Vector3 min;
        public Vector3 max;

        public BoundingBox(Vector3 min, Vector3 max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
