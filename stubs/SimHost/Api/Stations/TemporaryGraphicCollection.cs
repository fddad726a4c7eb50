// Stand-in for the simulation host's station model: the temporary graphics drawn in a view; each Draw call records one.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class TemporaryGraphicCollection : IEnumerable<TemporaryGraphic>
    {
        readonly List<TemporaryGraphic> items = new List<TemporaryGraphic>();

        public int Count => items.Count;

        TemporaryGraphic Add(string kind, Matrix4 matrix, Color color, params Vector3[] points)
        {
            TemporaryGraphic g = new TemporaryGraphic(this, kind, matrix, color, points);
            items.Add(g);
            return g;
        }

        /// <summary>
        /// The width is ignored here, unlike RobotStudio, which draws the line that thick; only the
        /// two end points are kept.
        /// </summary>
        public TemporaryGraphic DrawLine(Vector3 start, Vector3 end, double width, Color color) => Add("Line", Matrix4.Identity, color, start, end);
        public TemporaryGraphic DrawArrow(Vector3 end, Vector3 start, double tipLength, double width, Color color) => Add("Arrow", Matrix4.Identity, color, start, end);
        /// <summary>An arc in the matrix's xy plane about its origin, between the angles.</summary>
        public TemporaryGraphic DrawArc(Matrix4 position, double radius, double startAngle, double endAngle, double width, Color color) =>
            Add("Arc", position, color, position.MultiplyPoint(new Vector3(radius * System.Math.Cos(startAngle), radius * System.Math.Sin(startAngle), 0)),
                position.MultiplyPoint(new Vector3(radius * System.Math.Cos(endAngle), radius * System.Math.Sin(endAngle), 0)));
        /// <summary>
        /// Radius, height and width go unused in these shapes, unlike RobotStudio, which draws them
        /// that size; only the frame's origin is kept.
        /// </summary>
        public TemporaryGraphic DrawCircle(Matrix4 position, double radius, double width, Color color) => Add("Circle", position, color, position.Translation);
        public TemporaryGraphic DrawSphere(Vector3 center, double radius, Color color) => Add("Sphere", new Matrix4(center), color, center);
        /// <summary>A box, a cone and a cylinder placed by a frame (size, or radius and height along its z axis).</summary>
        public TemporaryGraphic DrawBox(Matrix4 frame, Vector3 size, Color color) => Add("Box", frame, color, frame.Translation, frame.MultiplyPoint(size));
        public TemporaryGraphic DrawCone(Matrix4 frame, double radius, double height, Color color) => Add("Cone", frame, color, frame.Translation);
        public TemporaryGraphic DrawCylinder(Matrix4 frame, double radius, double height, Color color) => Add("Cylinder", frame, color, frame.Translation);
        public TemporaryGraphic DrawTrace(Vector3 start, double width, double maxLength) => Add("Trace", Matrix4.Identity, Color.White, start);

        public bool Remove(TemporaryGraphic graphic) => items.Remove(graphic);
        public void RemoveAll() => items.Clear();

        public IEnumerator<TemporaryGraphic> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
