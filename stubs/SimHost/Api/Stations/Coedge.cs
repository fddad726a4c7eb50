// Stand-in for the simulation host's station model: the use of an edge by a loop or wire.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class Coedge : ProjectObject
    {
        public Coedge(Edge edge) { Edge = edge; }

        public Edge Edge { get; }
        public Body Body => Edge.Body;
    }
}
