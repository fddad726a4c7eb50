// Stand-in for the simulation host's station model: a chain of edges not bounding a face (a curve).
using ABB.Robotics.Math;

namespace ABB.Robotics.RobotStudio.Stations
{
    public class Wire : ProjectObject
    {
        public Wire(params Edge[] edges)
        {
            Coedges = new ProjectObjectCollection<Coedge>(this);
            foreach (Edge e in edges)
            {
                Coedge c = new Coedge(e);
                Coedges.Add(c);
                if (e.Parent == null) e.Parent = c;
            }
        }

        public ProjectObjectCollection<Coedge> Coedges { get; }
        public Body Body => (Parent as Shell)?.Parent as Body;
        public bool Reversed { get; private set; }
        public Vertex StartVertex => Reversed ? Coedges[Coedges.Count - 1].Edge.EndVertex : Coedges[0].Edge.StartVertex;
        public Vertex EndVertex => Reversed ? Coedges[0].Edge.StartVertex : Coedges[Coedges.Count - 1].Edge.EndVertex;
        public bool Closed => Coedges[0].Edge.StartVertex == Coedges[Coedges.Count - 1].Edge.EndVertex;

        public double Length
        {
            get
            {
                double l = 0;
                foreach (Coedge c in Coedges) l += c.Edge.Length;
                return l;
            }
        }

        public void ReverseDirection() => Reversed = !Reversed;

        public Vertex FindClosestVertex(Vector3 point)
        {
            Vertex best = null;
            foreach (Coedge c in Coedges)
                foreach (Vertex v in new[] { c.Edge.StartVertex, c.Edge.EndVertex })
                    if (best == null || v.Position.Distance(point) < best.Position.Distance(point)) best = v;
            return best;
        }
    }
}
