// Stand-in for the simulation host's station model: the kind of curve an edge follows.
namespace ABB.Robotics.RobotStudio.Stations
{
    public enum EdgeType
    {
        Line, CircleEdge, Ellipse, External
    }
}
