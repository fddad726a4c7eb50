// Stand-in for the simulation host's station model: a point where edges meet (body coordinates).
using System.Collections.Generic;
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Vertex : ProjectObject
    {
        internal readonly List<Edge> Edges = new List<Edge>();

        public Vertex(Vector3 position) { Position = position; }

        public Vector3 Position { get; }
        public Edge[] GetEdges() => Edges.ToArray();
    }
}
