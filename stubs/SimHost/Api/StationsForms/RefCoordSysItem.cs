// Stand-in for the simulation host: a reference frame that positions can be given in (world, UCS, work object, local).
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations.Forms
{
    public abstract class RefCoordSysItem
    {
        protected RefCoordSysItem(string text) { Text = text ?? string.Empty; }

        public string Text { get; set; }

        /// <summary>The frame's placement; null means the world frame.</summary>
        public Transform Transform { get; set; }

        /// <summary>A matrix given in <paramref name="relativeTo"/>'s frame (world when null), expressed in this frame.</summary>
        public Matrix4 GetMatrixInReference(RefCoordSysItem relativeTo, Matrix4 matrix)
        {
            Matrix4 global = relativeTo == null ? matrix : relativeTo.GetGlobalMatrixFromReference(matrix);
            return Transform == null ? global : Transform.GlobalMatrix.Inverse() * global;
        }

        /// <summary>A matrix given in this frame, expressed in the world frame.</summary>
        public Matrix4 GetGlobalMatrixFromReference(Matrix4 matrix) => Transform == null ? matrix : Transform.GlobalMatrix * matrix;

        public override string ToString() => Text;
    }
}
