// Stand-in for the simulation host's station model: a shell of a body, holding its faces and free wires.
namespace ABB.Robotics.RobotStudio.Stations
{
    public class Shell : ProjectObject
    {
        public Shell()
        {
            Faces = new ProjectObjectCollection<Face>(this);
            Wires = new ProjectObjectCollection<Wire>(this);
        }

        public ProjectObjectCollection<Face> Faces { get; }
        public ProjectObjectCollection<Wire> Wires { get; }
    }
}
