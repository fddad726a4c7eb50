// Stand-in for the simulation host's station model: a graphic drawn for a while; recorded, not rendered.
using System.Collections.Generic;
using System.Drawing;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class TemporaryGraphic
    {
        readonly TemporaryGraphicCollection owner;

        internal TemporaryGraphic(TemporaryGraphicCollection owner, string kind, Matrix4 matrix, Color color, params Vector3[] points)
        {
            this.owner = owner;
            Kind = kind;
            Matrix = matrix;
            Color = color;
            Points = new List<Vector3>(points);
        }

        /// <summary>What was drawn: "Line", "Arrow", "Arc", "Circle", "Sphere", "Box", "Cone", "Cylinder" or "Trace".</summary>
        public string Kind { get; }
        public Matrix4 Matrix { get; set; }
        public Color Color { get; set; }
        public List<Vector3> Points { get; }
        public bool Visible { get; set; } = true;
        public bool Highlighted { get; private set; }

        public void Highlight(bool on) => Highlighted = on;
        public void Delete() => owner.Remove(this);

        /// <summary>Adds a point to a trace, the segment to it drawn in the colour (or left as a gap).</summary>
        public void ContinueTrace(Vector3 point, Color color, bool gap) => Points.Add(point);
    }
}
